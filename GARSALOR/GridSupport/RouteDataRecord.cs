/*
 * A plain record of route and seabed geometry. It holds scalar settings for slope, heading, depth,
 * route angle and radius, the coordinates of two vertices, barge heading and offset, a seabed
 * normal vector, and lists for a path, its normals, a point cloud, triangle indices and texture
 * points. The class only stores values: it derives nothing and keeps no two fields consistent with
 * each other.
 */
using System.Windows.Media.Media3D;
using System.Collections.Generic;
using System.Windows.Media;

namespace GARSALOR.GridSupport
{ 
    public class RouteDataRecord
    {
        private double _seabedslope;
        private double _slopeheading;
        private double _waterdepth;
        private double _routeangle;
        private double _routeradius;
        /// <summary>
        /// Each vertex is stored as three separate doubles, so under reflection-based display each
        /// coordinate appears as its own numeric entry, unlike SeabedNormal, which is a single
        /// Vector3D.
        /// </summary>
        private double _vertex1_x;
        private double _vertex1_y;
        private double _vertex1_z;
        private double _vertex2_x;
        private double _vertex2_y;
        private double _vertex2_z;
        private double _arcfromvertex;
        private double _routet1;
        private double _bargeheading;
        private double _bargeoffset;
        /// <summary>
        /// A Vector3D struct that starts as (0,0,0); this class does not normalize it.
        /// </summary>
        private Vector3D _seabednormal;
        private int _routetype;
        /// <summary>
        /// The two counts are set independently of the lists, so nothing here keeps CloudPointCount
        /// equal to the number of cloud points, or TriangleCount tied to the length of
        /// TriangleIndices.
        /// </summary>
        private int _cloudpointcount;
        private int _trianglecount;
        /// <summary>
        /// All list and collection fields start as null, because no constructor creates them;
        /// callers must assign a list before adding to it.
        /// </summary>
        private List<Point3D> _routepath;
        private List<Vector3D> _routenormalpath;
        /// <summary>
        /// Through VerticalRecord(Object), these collection properties become rows with Value 0.
        /// Through PrintDataGrid, Convert.ToString prints each list as its type name, not its
        /// contents.
        /// </summary>
        private List<Point3D> _cloudpoints;
        private List<int> _triangleindices;
        private PointCollection _textures;

        // route data record

        public double SeabedSlope
        {
            get { return _seabedslope; }
            set { _seabedslope = value; }
        }

        public double SlopeHeading
        {
            get { return _slopeheading; }
            set { _slopeheading = value; }
        }

        public double WaterDepth
        {
            get { return _waterdepth; }
            set { _waterdepth = value; }
        }

        public double RouteAngle
        {
            get { return _routeangle; }
            set { _routeangle = value; }
        }

        public double RouteRadius
        {
            get { return _routeradius; }
            set { _routeradius = value; }
        }

        public double Vertex1_x
        {
            get { return _vertex1_x; }
            set { _vertex1_x = value; }
        }

        public double Vertex1_y
        {
            get { return _vertex1_y; }
            set { _vertex1_y = value; }
        }

        public double Vertex1_z
        {
            get { return _vertex1_z; }
            set { _vertex1_z = value; }
        }

        public double Vertex2_x
        {
            get { return _vertex2_x; }
            set { _vertex2_x = value; }
        }

        public double Vertex2_y
        {
            get { return _vertex2_y; }
            set { _vertex2_y = value; }
        }

        public double Vertex2_z
        {
            get { return _vertex2_z; }
            set { _vertex2_z = value; }
        }

        public double ArcFromVertex
        {
            get { return _arcfromvertex; }
            set { _arcfromvertex = value; }
        }

        public double RouteT1
        {
            get { return _routet1; }
            set { _routet1 = value; }
        }

        public double BargeHeading
        {
            get { return _bargeheading; }
            set { _bargeheading = value; }
        }

        public double BargeOffset
        {
            get { return _bargeoffset; }
            set { _bargeoffset = value; }
        }

        public Vector3D SeabedNormal
        {
            get { return _seabednormal; }
            set { _seabednormal = value; }
        }

        public int RouteType
        {
            get { return _routetype; }
            set { _routetype = value; }
        }

        public int CloudPointCount
        {
            get { return _cloudpointcount; }
            set { _cloudpointcount = value; }
        }

        public int TriangleCount
        {
            get { return _trianglecount; }
            set { _trianglecount = value; }
        }

        public List<Point3D> RoutePath
        {
            get { return _routepath; }
            set { _routepath = value; }
        }

        public List<Vector3D> RouteNormalPath
        {
            get { return _routenormalpath; }
            set { _routenormalpath = value; }
        }

        public List<Point3D> CloudPoints
        {
            get { return _cloudpoints; }
            set { _cloudpoints = value; }
        }

        public List<int> TriangleIndices
        {
            get { return _triangleindices; }
            set { _triangleindices = value; }
        }

        public PointCollection Textures
        {
            get { return _textures; }
            set { _textures = value; }
        }
        }
    }
