/*
 * Holds the state a chart binds to: grid style, the list of data series, the legend, and two
 * integer collections for time-series nodes and inputs. Each property setter stores the new
 * reference and then raises PropertyChanged with that property's name, so bound views refresh when
 * an object is replaced.
 */
using System.Collections.Generic;
using System.ComponentModel;
using System.Windows.Documents;
using GARSALOR.GridSupport;

namespace GARSALOR.Charts
{
    public class ChartView : INotifyPropertyChanged
    {
        private ChartStyleGridlines _mychartstyle;
        private List<DataSeries> _mychartseries;
        private Legend _mychartlegend;
        private SmartCollection<int> _timeseriesnodearray;
        private SmartCollection<int> _timeseriesinputarray;

        public event PropertyChangedEventHandler PropertyChanged;
        public ChartStyleGridlines MyChartStyle 
        { 
            get => _mychartstyle; 
            set 
            { 
                _mychartstyle = value;
                OnPropertyChanged("MyChartStyle");
            } 
        }
        /// <summary>
        /// Adding or removing items in this List raises no notification here; only assigning a new
        /// list fires PropertyChanged.
        /// </summary>
        public List<DataSeries> MyChartSeries 
        {
            get => _mychartseries; 
            set 
            { 
                _mychartseries = value;
                OnPropertyChanged("MyChartSeries");
            } 
        }
        public Legend MyChartLegend
        {
            get => _mychartlegend;
            set
            {
                _mychartlegend = value;
                OnPropertyChanged("MyChartLegend");
            }
        }
        public SmartCollection<int> TimeSeriesNodeArray
        {
            get => _timeseriesnodearray;
            set
            {
                _timeseriesnodearray = value;
                OnPropertyChanged("TimeSeriesNodeArray");
            }
        }
        public SmartCollection<int> TimeSeriesInputArray
        {
            get => _timeseriesinputarray;
            set
            {
                _timeseriesinputarray = value;
                OnPropertyChanged("TimeSeriesInputArray");
            }
        }

        /// <summary>
        /// Assigns through the setters, so each raises PropertyChanged, though no handler can be
        /// attached yet; afterwards every property is non-null.
        /// </summary>
        public ChartView()
        {
            this.MyChartStyle = new ChartStyleGridlines();
            this.MyChartSeries = new List<DataSeries>();
            this.MyChartLegend = new Legend();
            this.TimeSeriesNodeArray = new SmartCollection<int>();
            this.TimeSeriesInputArray = new SmartCollection<int>();
            // The input collection starts with one element, 0, while the node collection starts
            // empty.
            this.TimeSeriesInputArray.Add(0);
        }

        /// <summary>
        /// Setters pass string literals, so renaming a property needs its literal changed too or
        /// bound views stop refreshing; with no subscribers nothing is raised.
        /// </summary>
        private void OnPropertyChanged(string property)
        {
            PropertyChanged?.Invoke(this, new PropertyChangedEventArgs(property));
        }
    }
}
