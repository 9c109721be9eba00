/*
 * Holds the geometry and per-node result values of one pipe for a WPF 3D view, and raises
 * PropertyChanged when most of its collections and settings are replaced. Path supplies the node
 * positions. MomentTexture and AxialTexture each carry one value per node, and TextureType picks
 * which of them checkpipeproperties copies into Texture. That method then stores the copied
 * values' minimum and maximum in TrueMinTexture and TrueMaxTexture. Callers fill Path and both
 * textures first, then call checkpipeproperties before reading Texture or its range.
 */
using HelixToolkit.Wpf;
using GARSALOR.GridSupport;
using System;
using System.Linq;
using System.Windows.Media;
using System.Windows.Media.Media3D;

namespace GARSALOR.Pipelay
{
    public class PipeModel : System.ComponentModel.INotifyPropertyChanged

    {
        #region Properties

        /// <summary>
        /// This is not kept in step with Path automatically: checkpipeproperties overwrites it with
        /// Path's count, so any value set here beforehand is lost.
        /// </summary>
        public int NumberOfNodes { get; set; }
        public double SpanLength { get; set; }

        private DoubleCollection _elementlengths;
        public DoubleCollection ElementLengths
        {
            get { return _elementlengths; }
            set
            {
                _elementlengths = value;
                OnPropertyChanged("ElementLengths");
            }
        }

        private Point3DCollection _path;
        public Point3DCollection Path
        {
            get { return _path; }
            set
            {
                _path = value; OnPropertyChanged("Path");
            }
        }

        private Point3DCollection _seabedpath;
        public Point3DCollection SeabedPath
        {
            get { return _seabedpath; }
            set
            {
                _seabedpath = value;
                OnPropertyChanged("SeabedPath");
            }
        }

        private Point3DCollection _slopepath;
        public Point3DCollection SlopePath
        {
            get { return _slopepath; }
            set
            {
                _slopepath = value;
                OnPropertyChanged("SlopePath");
            }
        }

        /// <summary>
        /// This is a plain auto-property, so replacing it raises no notification.
        /// checkpipeproperties fills or overwrites its contents in place rather than assigning a
        /// new collection.
        /// </summary>
        public DoubleCollection Texture { get; set; }

        private DoubleCollection _momenttexture;
        public DoubleCollection MomentTexture
        {
            get { return _momenttexture; }
            set
            {
                _momenttexture = value;
                OnPropertyChanged("MomentTexture");
            }
        }

        private DoubleCollection _axialtexture;
        public DoubleCollection AxialTexture
        {
            get { return _axialtexture; }
            set
            {
                _axialtexture = value;
                OnPropertyChanged("AxialTexture"); ;
            }
        }

        private int _texturetype;
        /// <summary>
        /// Selects the texture copied into Texture: 1 selects MomentTexture, and every other value,
        /// including the default 0, selects AxialTexture.
        /// </summary>
        public int TextureType
        {
            get { return _texturetype; }
            set
            {
                _texturetype = value;
                OnPropertyChanged("TextureType");
            }
        }

        /// <summary>
        /// Only checkpipeproperties sets these, from the values copied into Texture, and they raise
        /// no PropertyChanged.
        /// </summary>
        public double TrueMinTexture { get; set; }
        public double TrueMaxTexture { get; set; }

        private RouteDataRecord _routedata;

        public RouteDataRecord RouteData
        {
            get { return _routedata; }
            set
            {
                _routedata = value;
                OnPropertyChanged("RouteData");
            }
        }


        private SceneBox _myscenebox;

        public SceneBox SceneBox
        {
            get { return _myscenebox; }
            set
            {
                _myscenebox = value;
                OnPropertyChanged("SceneBox");

            }
        }


        private Point3D _globx;

        public Point3D GlobxV
        {
            get { return _globx; }
            set
            {
                _globx = value;
                OnPropertyChanged("GlobxV");
            }
        }

        private Point3D _globy;

        public Point3D GlobyV
        {
            get { return _globy; }
            set
            {
                _globy = value;
                OnPropertyChanged("GlobyV");
            }
        }

        private Point3D _globz;

        public Point3D GlobzV
        {
            get { return _globz; }
            set
            {
                _globz = value; 
                OnPropertyChanged("GlobzV");
            }
        }
        #endregion

        public event System.ComponentModel.PropertyChangedEventHandler PropertyChanged;

        /// <summary>
        /// Assigns through the property setters, which call OnPropertyChanged. No handler can be
        /// attached yet, so the null check there keeps these calls from failing. The three Glob
        /// points start at the origin.
        /// </summary>
        public PipeModel()
        {
            NumberOfNodes = 0;
            SpanLength = 0.0;
            ElementLengths = new DoubleCollection();
            Path = new Point3DCollection();
            SeabedPath = new Point3DCollection();
            Texture = new DoubleCollection();
            AxialTexture = new DoubleCollection();
            MomentTexture = new DoubleCollection();
            RouteData = new RouteDataRecord();
            SceneBox = new SceneBox();
            GlobxV = new Point3D();
            GlobyV = new Point3D();
            GlobzV = new Point3D();

        }

        /// <summary>
        /// Sets NumberOfNodes from Path, copies the selected texture into Texture and records its
        /// range. Returns false, leaving Texture and the range unchanged, when there are no nodes
        /// or either texture count differs from the node count.
        /// </summary>
        public bool checkpipeproperties()
        {
            // The node count is taken from Path, so both textures must hold exactly one value per
            // path point. For example, 5 points with 5 axial values and 4 moment values fail the
            // next check.
            NumberOfNodes = Path.Count();

            if (NumberOfNodes == 0 || AxialTexture.Count != NumberOfNodes || MomentTexture.Count != NumberOfNodes)
            {
                return false;
            }


            if (TextureType == 1)
            {
                // An empty Texture is filled by appending. A non-empty one is overwritten index by
                // index, so the collection object already assigned to Texture is kept.
                if (Texture.Count == 0)
                {
                    foreach (var d in MomentTexture) { Texture.Add(d); }
                }
                else
                {
                    for (int i = 0; i < NumberOfNodes; i++)
                    { Texture[i] = MomentTexture[i]; }
                }
            }
            else
            {
                if (Texture.Count == 0)
                {
                    foreach (var d in AxialTexture) { Texture.Add(d); }
                }
                else
                {
                    for (int i = 0; i < NumberOfNodes; i++)
                    { Texture[i] = AxialTexture[i]; }
                }

            }

            // Texture cannot be empty here, because the count check guarantees at least one node,
            // so Min and Max do not throw. For example, moment values {3, -1, 5} give
            // TrueMinTexture -1 and TrueMaxTexture 5.
            TrueMinTexture = Texture.Min();
            TrueMaxTexture = Texture.Max();

            return true;
        }

        #region Notifications

        // Create the OnPropertyChanged method to raise the event
        private void OnPropertyChanged(string property)
        {
            // Raises PropertyChanged only when a handler is attached; the name passed must match
            // the property for WPF bindings to refresh.
            if (PropertyChanged != null)
            { PropertyChanged(this, new System.ComponentModel.PropertyChangedEventArgs(property)); }
        }


        #endregion
    }
}
