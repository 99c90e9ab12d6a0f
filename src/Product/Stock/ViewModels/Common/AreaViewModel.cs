/*
 * Drives a three-level province, city and county picker over one list of region rows.
 * OnDialogOpened loads the rows and fills the province list. Each selection setter then filters
 * the rows into the next list and clears the choices below it, so a stale city or county is not
 * kept after a higher level changes. Confirm looks up the row matching all three names and returns
 * it as the dialog result. Cancel closes with no data.
 */
using Prism.Commands;
using Prism.Mvvm;
using Prism.Services.Dialogs;
using Product.Core.Interfaces.Stock;
using Product.Model;
using System;
using System.Collections.Generic;
using System.Linq;

namespace Product.Stock.ViewModels.Common
{
    /// <summary>
    /// Area dialog of the supplier form: picks province, city and county from the region rows and
    /// returns the chosen row under "result" with OK.
    /// </summary>
    public class AreaViewModel : BindableBase, IDialogAware
    {
        private readonly IProductStockList _productStockList;
        /// <summary>
        /// Starts as an empty list, so a selection made before loading finishes filters to empty
        /// lists instead of failing on null.
        /// </summary>
        private List<CityAreaModel> _areas = new List<CityAreaModel>();

        public AreaViewModel(IProductStockList productStockList)
        {
            _productStockList = productStockList;
            ConfirmCommand = new DelegateCommand(ConfirmMethod);
            CancelCommand = new DelegateCommand(CancelMethod);
        }

        public DelegateCommand ConfirmCommand { get; }
        public DelegateCommand CancelCommand { get; }

        private List<string> _provinceList;
        public List<string> ProvinceList
        {
            get { return _provinceList; }
            set { SetProperty(ref _provinceList, value); }
        }

        private List<string> _cityList;
        public List<string> CityList
        {
            get { return _cityList; }
            set { SetProperty(ref _cityList, value); }
        }

        private List<string> _countyList;
        public List<string> CountyList
        {
            get { return _countyList; }
            set { SetProperty(ref _countyList, value); }
        }

        private string _selectedProvince;
        /// <summary>
        /// A new province refills the cities and clears the city and county.
        /// </summary>
        public string SelectedProvince
        {
            get { return _selectedProvince; }
            set
            {
                // SetProperty returns false for an unchanged value, so picking the same province
                // again keeps the current city and county.
                if (!SetProperty(ref _selectedProvince, value)) return;
                CityList = _areas.Where(x => x.provinceName == value).Select(x => x.cityName).Distinct().ToList();
                // Setting the city to null runs its setter too, which rebuilds CountyList for a
                // null city and clears the county. If the city was already null, nothing happens.
                SelectedCity = null;
            }
        }

        private string _selectedCity;
        public string SelectedCity
        {
            get { return _selectedCity; }
            set
            {
                if (!SetProperty(ref _selectedCity, value)) return;
                // Filtering on the province as well keeps a city name that appears under two
                // provinces from mixing their counties.
                CountyList = _areas.Where(x => x.provinceName == SelectedProvince && x.cityName == value).Select(x => x.countyName).Distinct().ToList();
                SelectedCounty = null;
            }
        }

        private string _selectedCounty;
        public string SelectedCounty
        {
            get { return _selectedCounty; }
            set { SetProperty(ref _selectedCounty, value); }
        }

        /// <summary>
        /// Closes only once a row matches the three chosen names.
        /// </summary>
        private void ConfirmMethod()
        {
            // With a province and city picked but no county, SelectedCounty is null, no row
            // matches, and the dialog stays open.
            var area = _areas.FirstOrDefault(x => x.provinceName == SelectedProvince && x.cityName == SelectedCity && x.countyName == SelectedCounty);
            if (area == null) return;
            RequestClose?.Invoke(new DialogResult(ButtonResult.OK, new DialogParameters { { "result", area } }));
        }

        private void CancelMethod()
        {
            RequestClose?.Invoke(new DialogResult(ButtonResult.Cancel));
        }

        #region "IDialogAware"
        public string Title => string.Empty;

        public event Action<IDialogResult> RequestClose;

        public bool CanCloseDialog()
        {
            return true;
        }

        public void OnDialogClosed()
        {
        }

        /// <summary>
        /// The service returns null when the region file cannot be had; the lists stay empty then.
        /// </summary>
        public async void OnDialogOpened(IDialogParameters parameters)
        {
            // ProvinceList is set only after the await, so the picker is empty while the rows
            // load.
            _areas = await _productStockList.GetProvincesCityArea() ?? new List<CityAreaModel>();
            ProvinceList = _areas.Select(x => x.provinceName).Distinct().ToList();
        }
        #endregion
    }
}
