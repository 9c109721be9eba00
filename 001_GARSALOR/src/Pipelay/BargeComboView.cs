using GARSALOR.Pipelay;
using System.ComponentModel;
using System.Windows.Media.Media3D;

namespace GARSALOR.Pipelay
{
  /// <summary>
  /// Groups a pipe, barge and stinger model with a title pair. Each setter raises PropertyChanged
  /// under its own property name, which bindings match on.
  /// </summary>
  public class BargeComboView : INotifyPropertyChanged
  {
    private string _mytitle;
    public string MyTitle
    {
      get { return _mytitle; }
      set { _mytitle = value; OnPropertyChanged("MyTitle"); }
    }

    private string _mysubtitle;
    public string MySubTitle
    {
      get { return _mysubtitle; }
      set { _mysubtitle = value; OnPropertyChanged("MySubTitle"); }
    }

    private PipeModel _mycombopipemodel;
    public PipeModel MyComboPipeModel
    {
      get { return _mycombopipemodel; }
      set { _mycombopipemodel = value; OnPropertyChanged("MyComboPipeModel"); }
    }

    private BargeModel _mycombobargemodel;
    public BargeModel MyComboBargeModel
    {
      get { return _mycombobargemodel; }
      set { _mycombobargemodel = value; OnPropertyChanged("MyComboBargeModel"); }
    }

    private StingerModel _mycombostingermodel;
    public StingerModel MyComboStingerModel
    {
      get { return _mycombostingermodel; }
      set { _mycombostingermodel = value; OnPropertyChanged("MyComboStingerModel"); }
    }

    /// <summary>
    /// Barge and stinger models always exist on a new instance. MyComboPipeModel stays null until
    /// assigned.
    /// </summary>
    public BargeComboView()
    {
      MyComboBargeModel = new BargeModel();
      MyComboStingerModel = new StingerModel();
    }

    public event PropertyChangedEventHandler PropertyChanged;
    private void OnPropertyChanged(string property)
    {
      if (PropertyChanged != null)
      {
        PropertyChanged(this, new PropertyChangedEventArgs(property));
      }
    }

  }
}
