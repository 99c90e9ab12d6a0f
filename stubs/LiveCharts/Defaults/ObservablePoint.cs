// Stand-in for LiveCharts (core): only the members this program uses.
using System.ComponentModel;

namespace LiveCharts.Defaults
{
    /// <summary>A point with its own X and Y that reports changes of either.</summary>
    public class ObservablePoint : INotifyPropertyChanged
    {
        private double _x;
        private double _y;

        public ObservablePoint()
        {
        }

        public ObservablePoint(double x, double y)
        {
            _x = x;
            _y = y;
        }

        public double X
        {
            get => _x;
            set
            {
                _x = value;
                PropertyChanged?.Invoke(this, new PropertyChangedEventArgs(nameof(X)));
            }
        }

        public double Y
        {
            get => _y;
            set
            {
                _y = value;
                PropertyChanged?.Invoke(this, new PropertyChangedEventArgs(nameof(Y)));
            }
        }

        public event PropertyChangedEventHandler PropertyChanged;
    }
}
