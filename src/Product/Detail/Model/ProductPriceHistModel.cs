/*
 * Holds bindable state for a product's price-history view: the history rows, option lists for
 * change type, operator and operation time, the product id, a start and end time text, and two
 * visibility switches. Unlike the detail model it implements INotifyPropertyChanged directly, and
 * every setter skips notification when the new value equals the stored one. Collections start
 * empty rather than null, and both time texts are filled from the clock when the instance is
 * built.
 */
using System;
using System.Collections.ObjectModel;
using System.ComponentModel;

namespace Product.Detail.Model
{
    public class ProductPriceHistModel : INotifyPropertyChanged
    {
        /// <summary>
        /// Nullable because no handler may be attached; OnPropertyChanged checks it before raising.
        /// </summary>
        public event PropertyChangedEventHandler? PropertyChanged;

        protected void OnPropertyChanged(string propertyName)
        {
            // The null-conditional call makes raising with no subscribers a no-op; bound views
            // match on the name passed, so it must be the property's exact name, which the setters
            // ensure with nameof.
            PropertyChanged?.Invoke(this, new PropertyChangedEventArgs(propertyName));
        }

        private ObservableCollection<PriceHisData> productPriceHistoryList = new ObservableCollection<PriceHisData>();
        public ObservableCollection<PriceHisData> ProductPriceHistoryList
        {
            get { return productPriceHistoryList; }
            set
            {
                // Collections compare by reference, so only assigning a different collection
                // notifies; row additions and removals are reported by the ObservableCollection
                // itself.
                if (Equals(productPriceHistoryList, value))
                {
                    return;
                }

                productPriceHistoryList = value;
                OnPropertyChanged(nameof(ProductPriceHistoryList));
            }
        }

        private ObservableCollection<PriceChangeType> priceChangeTypeList = new ObservableCollection<PriceChangeType>();
        public ObservableCollection<PriceChangeType> PriceChangeTypeList
        {
            get { return priceChangeTypeList; }
            set
            {
                if (Equals(priceChangeTypeList, value))
                {
                    return;
                }

                priceChangeTypeList = value;
                OnPropertyChanged(nameof(PriceChangeTypeList));
            }
        }

        private ObservableCollection<ComboBoxInfo> operatorList = new ObservableCollection<ComboBoxInfo>();
        public ObservableCollection<ComboBoxInfo> OperatorList
        {
            get { return operatorList; }
            set
            {
                if (Equals(operatorList, value))
                {
                    return;
                }

                operatorList = value;
                OnPropertyChanged(nameof(OperatorList));
            }
        }

        private ObservableCollection<ComboBoxInfo> operatorTimeList = new ObservableCollection<ComboBoxInfo>();
        public ObservableCollection<ComboBoxInfo> OperatorTimeList
        {
            get { return operatorTimeList; }
            set
            {
                if (Equals(operatorTimeList, value))
                {
                    return;
                }

                operatorTimeList = value;
                OnPropertyChanged(nameof(OperatorTimeList));
            }
        }

        private long productId;
        public long ProductId
        {
            get { return productId; }
            set
            {
                if (productId == value)
                {
                    return;
                }

                productId = value;
                OnPropertyChanged(nameof(ProductId));
            }
        }

        /// <summary>
        /// Filled once at construction from local time; the ':' in this custom format is the
        /// current culture's time separator, so the text can vary by culture, and start and end are
        /// read separately, so they can differ if the second rolls over between the two
        /// initializers.
        /// </summary>
        private string startDateTime = System.DateTime.Now.ToString("yyyy-MM-dd HH:mm:ss");
        public string StartDateTime
        {
            get { return startDateTime; }
            set
            {
                if (string.Equals(startDateTime, value, StringComparison.Ordinal))
                {
                    return;
                }

                startDateTime = value;
                OnPropertyChanged(nameof(StartDateTime));
            }
        }

        private string endDateTime = System.DateTime.Now.ToString("yyyy-MM-dd HH:mm:ss");
        public string EndDateTime
        {
            get { return endDateTime; }
            set
            {
                if (string.Equals(endDateTime, value, StringComparison.Ordinal))
                {
                    return;
                }

                endDateTime = value;
                OnPropertyChanged(nameof(EndDateTime));
            }
        }

        private bool isShowDateTime;
        public bool IsShowDateTime
        {
            get { return isShowDateTime; }
            set
            {
                if (isShowDateTime == value)
                {
                    return;
                }

                isShowDateTime = value;
                OnPropertyChanged(nameof(IsShowDateTime));
            }
        }

        /// <summary>
        /// Starts true while IsShowDateTime starts false; neither setter touches the other flag.
        /// </summary>
        private bool isShowMessage = true;
        public bool IsShowMessage
        {
            get { return isShowMessage; }
            set
            {
                if (isShowMessage == value)
                {
                    return;
                }

                isShowMessage = value;
                OnPropertyChanged(nameof(IsShowMessage));
            }
        }
    }
}
