using System.Windows.Media.Media3D;

namespace GARSALOR.Pipelay
{
    /// <summary>
    /// Limits of the 3D pipelay scene, its grid divisions and its origin on the seabed, as
    /// DataMaster.getscenebox sets them.
    /// </summary>
    public class SceneBox
    {
        public double XMin { get; set; }
        public double XMax { get; set; }
        public double YMin { get; set; }
        public double YMax { get; set; }
        public double ZMin { get; set; }
        public double ZMax { get; set; }
        public int MajorDiv { get; set; }
        public int MinorDiv { get; set; }
        public Vector3D SceneOrigin { get; set; }
    }
}
