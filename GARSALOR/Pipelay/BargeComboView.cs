using System.ComponentModel;
using System.Windows.Media.Media3D;

namespace GARSALOR.Pipelay
{
    /// <summary>
    /// Represents a barge and tower combination and their interactions.
    /// </summary>
    public class BargeComboView : INotifyPropertyChanged
    {
        private string _mytitle;
        private string _mysubtitle;
        /// <summary>
        /// The constructor leaves this null and creates only the barge and stinger models, so
        /// bindings to pipe members show nothing until a pipe model is assigned.
        /// </summary>
        private PipeModel _mycombopipemodel;
        private BargeModel _mycombobargemodel;
        private StingerModel _mycombostingermodel;

        public event PropertyChangedEventHandler PropertyChanged;

        /// <summary>
        /// Gets or sets the title.
        /// </summary>
        /// <value>
        /// The title.
        /// </value>
        public string MyTitle
        {
            get { return _mytitle; }
            // Every assignment raises the notification, even when the value is unchanged. The
            // string must match the property name exactly, or bound views will not refresh.
            set { _mytitle = value; OnPropertyChanged("MyTitle"); }
        }

        /// <summary>
        /// Gets or sets the subtitle.
        /// </summary>
        /// <value>
        /// The subtitle.
        /// </value>
        public string MySubTitle
        {
            get { return _mysubtitle; }
            set { _mysubtitle = value; OnPropertyChanged("MySubTitle"); }
        }

        /// <summary>
        /// Gets or sets the pipe model used in this barge ComboView.
        /// </summary>
        /// <value>
        /// The pipe model.
        /// </value>
        public PipeModel MyComboPipeModel
        {
            get { return _mycombopipemodel; }
            set { _mycombopipemodel = value; OnPropertyChanged("MyComboPipeModel"); }
        }

        /// <summary>
        /// Gets or sets the barge model used in this barge ComboView.
        /// </summary>
        /// <value>
        /// The barge model.
        /// </value>
        public BargeModel MyComboBargeModel
        {
            get { return _mycombobargemodel; }
            set { _mycombobargemodel = value; OnPropertyChanged("MyComboBargeModel"); }
        }

        /// <summary>
        /// Gets or sets the stinger model used in this barge ComboView.
        /// </summary>
        /// <value>
        /// The stinger model.
        /// </value>
        public StingerModel MyComboStingerModel
        {
            get { return _mycombostingermodel; }
            set { _mycombostingermodel = value; OnPropertyChanged("MyComboStingerModel"); }
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="BargeComboView"/> class.
        /// </summary>
        public BargeComboView()
        {
            // These setters raise PropertyChanged, but no handler can be attached during
            // construction, so no view receives these first notifications.
            MyComboBargeModel = new BargeModel();
            MyComboStingerModel = new StingerModel();
        }

        /// <summary>
        /// Method to set the property to be used in binding and observing changes
        /// </summary>
        /// <param name="property">The property name as string</param>
        private void OnPropertyChanged(string property)
        {
            // The event is null while nothing has subscribed, and invoking it then would throw a
            // NullReferenceException.
            if (PropertyChanged != null)
            {
                PropertyChanged(this, new PropertyChangedEventArgs(property));
            }
        }
    }
}
