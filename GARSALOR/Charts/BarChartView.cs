/*
 * Holds a bar chart's style and its list of data series as bindable properties, and raises
 * PropertyChanged whenever either reference is replaced. The constructor fills both with fresh,
 * empty instances, so neither is null unless a caller assigns null. Adding or removing series
 * inside the existing list raises no notification; only assigning a new list does.
 */
using System.Collections.Generic;
using System.ComponentModel;

namespace GARSALOR.Charts
{
    public class BarChartView : INotifyPropertyChanged
    {
        private ChartStyleGridlines _mybarchartstyle;
        private List<DataSeries> _mybarchartseries;

        // chart styling
        public ChartStyleGridlines MyBarChartStyle
        {
            get { return _mybarchartstyle; }
            set
            {
                _mybarchartstyle = value;
                OnPropertyChanged("MyBarChartStyle");
            }
        }

        //Bar chart series
        public List<DataSeries> MyBarChartSeries
        {
            get { return _mybarchartseries; }
            set
            {
                _mybarchartseries = value;
                OnPropertyChanged("MyBarChartSeries");
            }
        }

        // constructor
        public BarChartView()
        {
            MyBarChartStyle = new ChartStyleGridlines();
            MyBarChartSeries = new List<DataSeries>();
        }
        ///These methods are required for the INotifyPropertyChanged interface
        public event PropertyChangedEventHandler PropertyChanged;

        /// <summary>
        /// Raises PropertyChanged only if at least one handler is attached. The string passed must
        /// match the property name exactly, or bound targets will not refresh.
        /// </summary>
        private void OnPropertyChanged(string property)
        {
            if (this.PropertyChanged != null)
            {
                this.PropertyChanged(this, new PropertyChangedEventArgs(property));
            }
        }
    }
}
