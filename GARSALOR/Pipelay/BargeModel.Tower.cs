/*
 * Holds the barge's tower angle and tower hinge location. Each setter calls OnPropertyChanged with
 * the property name so bound views refresh. pierceptb is a plain auto-property and raises no
 * notification.
 */
using System.ComponentModel;
using System.Collections.ObjectModel;
using System.Windows.Media.Media3D;


namespace GARSALOR.Pipelay
{
  public partial class BargeModel : INotifyPropertyChanged
  {
    #region Class Variables

    private double _towerangle;
    private Vector3D _towerhingelocation;
    #endregion

    #region Properties
    public Point3D pierceptb { get; set; }

    public double TowerAngle
    {
      get { return _towerangle; }
      set { _towerangle = value; OnPropertyChanged("TowerAngle"); }
    }

    public Vector3D TowerHingeLocation
    {
      get { return _towerhingelocation; }
      set { _towerhingelocation = value; OnPropertyChanged("TowerHingeLocation"); }
    }

    #endregion
  }
}
