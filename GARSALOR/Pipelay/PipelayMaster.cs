/*
 * Gathers the barge, stinger and pipe models of a pipelay scene in one object, together with
 * collections for results over time, and raises PropertyChanged when any of them is replaced. The
 * constructor creates empty models and collections. populatebargemodel and populatestingermodel
 * then write fixed geometry. populatepipemodel sizes the pipe path and both textures from
 * PipeModel.NumberOfNodes, using setstaticpipecoordinates and setstaticpipetexture. NumberOfNodes
 * starts at 0, so it has to be set before populatepipemodel; otherwise the pipe stays empty and
 * PipeModel.checkpipeproperties returns false.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using System.Windows.Media.Media3D;
using System.ComponentModel;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Documents;
using System.Windows.Media;
using System.Windows.Shapes;

using GARSALOR.GridSupport;

namespace GARSALOR.Pipelay
{
    public class PipelayMaster: INotifyPropertyChanged
    {
        #region Properties
        private BargeModel _bargemodel;
        public BargeModel BargeModel
        {
            get { return _bargemodel; }
            set
            {
                _bargemodel = value;
                OnPropertyChanged("BargeModel");
            }
        }

        private StingerModel _stingermodel;
        public StingerModel StingerModel
        {
            get { return _stingermodel; }
            set
            {
                _stingermodel = value;
                OnPropertyChanged("StingerModel");
            }
        }

        private PipeModel _pipemodel;
        public PipeModel PipeModel
        {
            get { return _pipemodel; }
            set
            {
                _pipemodel = value;
                OnPropertyChanged("PipeModel");
            }
        }

        private int _totaltimesteps = 0;
        public int TotalTimeSteps
        {
            get { return _totaltimesteps; }
            set
            {
                _totaltimesteps = value;
                OnPropertyChanged("TotalTimeSteps");
            }
        }

        private SmartCollection<double> _timesteps;
        public SmartCollection<double> TimeSteps
        {
            get { return _timesteps; }
            set
            {
                _timesteps = value;
                OnPropertyChanged("TimeSteps");
            }
        }

        private SmartCollection<int> _nodenumbers;
        public SmartCollection<int> NodeNumbers
        {
            get { return _nodenumbers; }
            set
            {
                _nodenumbers = value;
                OnPropertyChanged("NodeNumbers");
            }
        }

        private SmartCollection<int> _rollernumbers;
        public SmartCollection<int> RollerNumbers
        {
            get { return _rollernumbers; }
            set
            {
                _rollernumbers = value;
                OnPropertyChanged("RollerNumbers");
            }
        }

        private double _currenttimestep;
        public double CurrentTimeStep
        {
            get { return _currenttimestep; }
            set
            {
                _currenttimestep = value;
                OnPropertyChanged("CurrentTimeStep");
            }
        }

        private Point3D _tensionerlocation;

        public Point3D TensionerLocation
        {
            get { return _tensionerlocation; }
            set
            {
                _tensionerlocation = value;
                OnPropertyChanged("TensionerLocation");
            }
        }

        /// <summary>
        /// This is stored as a SmartCollection but exposed as an ObservableCollection. The setter
        /// casts, so assigning any other ObservableCollection throws InvalidCastException, while
        /// null is accepted.
        /// </summary>
        private SmartCollection<PipeModel> _dynamicpipemodel;
        public ObservableCollection<PipeModel> DynamicPipeModel
        {
            get { return _dynamicpipemodel; }
            set
            {
                _dynamicpipemodel = (SmartCollection<PipeModel>)value;
                OnPropertyChanged("DynamicPipeModel");
            }
        }

        private SmartCollection<PipeModel> _uniformdynamicpipemodel;
        /// <summary>
        /// The same cast rule as DynamicPipeModel applies: only a SmartCollection&lt;PipeModel&gt;
        /// or null can be assigned.
        /// </summary>
        public ObservableCollection<PipeModel> UniformDynamicPipeModel
        {
            get { return _uniformdynamicpipemodel; }
            set
            {
                _uniformdynamicpipemodel = (SmartCollection<PipeModel>)value;
                OnPropertyChanged("UniformDynamicPipeModel");
            }
        }

        private List<Vector3D> _rollerforces;
        public List<Vector3D> RollerForces
        {
            get { return _rollerforces; }
            set
            {
                _rollerforces = value;
                OnPropertyChanged("RollerForces");
            }
        }

        /// <summary>
        /// Holds one list of roller force vectors per entry, whereas RollerForces holds a single
        /// list.
        /// </summary>
        private SmartCollection<List<Vector3D>> _dynamicrollerforces;
        public SmartCollection<List<Vector3D>> DynamicRollerForces
        {
            get { return _dynamicrollerforces; }
            set
            {
                _dynamicrollerforces = value;
                OnPropertyChanged("DynamicRollerForces");
            }
        }

        private double _firstoutputtime;
        public double FirstOutputTime
        {
            get { return _firstoutputtime; }
            set
            {
                _firstoutputtime = value;
                OnPropertyChanged("FirstOutputTime");
            }
        }

        private int _outputtimestep = 0;
        public int OutputTimeStep
        {
            get { return _outputtimestep; }
            set
            {
                _outputtimestep = value;
                OnPropertyChanged("OutputTimeStep");
            }
        }

        #endregion

        public event PropertyChangedEventHandler PropertyChanged;

        /// <summary>
        /// Assigns through the setters, and passes SmartCollection instances to DynamicPipeModel
        /// and UniformDynamicPipeModel so their casts succeed. OutputTimeStep is set to 2 here,
        /// overriding its field default of 0, while FirstOutputTime and CurrentTimeStep keep 0.
        /// </summary>
        public PipelayMaster()
        {
            BargeModel = new BargeModel();
            StingerModel = new StingerModel();
            PipeModel = new PipeModel();
            DynamicPipeModel = new SmartCollection<PipeModel>();
            UniformDynamicPipeModel = new SmartCollection<PipeModel>();
            TimeSteps = new SmartCollection<double>();
            NodeNumbers = new SmartCollection<int>();
            RollerNumbers = new SmartCollection<int>();
            TensionerLocation = new Point3D();

            RollerForces = new List<Vector3D>();
            DynamicRollerForces = new SmartCollection<List<Vector3D>>();
            OutputTimeStep = 2;
        }

        /// <summary>
        /// Writes fixed values into the barge: its size, two CG points, a zero-angle initial
        /// rotation, and four rollers, each paired by index with an axis vector.
        /// </summary>
        public void populatebargemodel()
        {
            BargeModel.Length = 100;
            BargeModel.Width = 50;
            BargeModel.Height = 25;

            BargeModel.localcg = new Point3D(-10, 2, 0);
            BargeModel.GlobalCG = new Point3D(0, -5, 0);

            BargeModel.InitialBargeRotation = new AxisAngleRotation3D();
            BargeModel.InitialBargeRotation.Axis = new Vector3D(0, 0, 0);
            BargeModel.InitialBargeRotation.Angle = 0;



            Point3D pp1 = new Point3D(12,12,0);
            Point3D pp2 = new Point3D(20, 11, 0);
            Point3D pp3 = new Point3D(30, 7, 0);

            Vector3D v1 = new Vector3D(0, 0, 1);
            Vector3D v2 = new Vector3D(0, 0, 1);
            Vector3D v3 = new Vector3D(0, 1, 1);
            Vector3D v4 = new Vector3D(0, 1, -1);

            // Clearing first keeps repeated calls from adding duplicate rollers. pp3 is added
            // twice so the four coordinates line up index by index with the four axis vectors
            // below, with two rollers sharing (30, 7, 0).
            BargeModel.RollerCoordinates.Clear();
            BargeModel.RollerCoordinates.Add(pp1);
            BargeModel.RollerCoordinates.Add(pp2);
            BargeModel.RollerCoordinates.Add(pp3);
            BargeModel.RollerCoordinates.Add(pp3
    );

            // Normalize rescales each vector to length 1 in place. For example, (0, 1, 1) becomes
            // about (0, 0.7071, 0.7071) and (0, 1, -1) about (0, 0.7071, -0.7071), while the z
            // unit vectors stay unchanged.
            v1.Normalize();
            v2.Normalize();
            v3.Normalize();
            v4.Normalize();

            BargeModel.RollerAxisVectors.Clear();
            BargeModel.RollerAxisVectors.Add(v1);
            BargeModel.RollerAxisVectors.Add(v2);
            BargeModel.RollerAxisVectors.Add(v3);
            BargeModel.RollerAxisVectors.Add(v4);

            // This is derived from the coordinate list, so it is 4 here.
            BargeModel.RollerCount = BargeModel.RollerCoordinates.Count();
        }

        /// <summary>
        /// Builds three identical 30-unit sections hinged at the same global point, differing only
        /// in their starting rotation about the z axis.
        /// </summary>
        public void populatestingermodel()
        {
            StingerModel.NumberOfSections = 3;


            // Each section starts 15 degrees further round than the previous one, giving rotations
            // of -20, -35 and -50 degrees for the three sections in turn.
            double sectionrotation = -15;
            double currentrotation = -20;

            for (int i = 0; i < StingerModel.NumberOfSections; i++)
            {
                StingerSectionModel sm = new StingerSectionModel();
                sm.RollerCount = 4;
                sm.CrossMemberCount = 2;
                sm.Length = 30.0;

                // global position
                sm.CrossMemberVector = new Vector3D(0, 0, 1);
                sm.GlobalHingeLocation = new Vector3D(60, 2, 0);

                sm.InitialSectionRotation = new AxisAngleRotation3D(new Vector3D(0, 0, 1), currentrotation);

                currentrotation += sectionrotation;

                // Width follows from length: 30 / 5 gives 6.
                sm.Width = sm.Length / 5.0;

                StingerModel.Sections.Add(sm);

                // Each of the two positions gets two rollers. The axis list below alternates v1
                // and v2, so every position has one roller with each of the mirrored axes (0, 1,
                // 1) and (0, 1, -1).
                Point3D pp1 = new Point3D(15, 1, 0);
                Point3D pp2 = new Point3D(28, 1, 0);

                StingerModel.Sections[i].RollerCoordinates.Add(pp1);
                StingerModel.Sections[i].RollerCoordinates.Add(pp1);
                StingerModel.Sections[i].RollerCoordinates.Add(pp2);
                StingerModel.Sections[i].RollerCoordinates.Add(pp2);

                Vector3D v1 = new Vector3D(0, 1, 1);
                Vector3D v2 = new Vector3D(0, 1, -1);
                v1.Normalize();
                v2.Normalize();

                StingerModel.Sections[i].RollerAxisVectors.Add(v1);
                StingerModel.Sections[i].RollerAxisVectors.Add(v2);
                StingerModel.Sections[i].RollerAxisVectors.Add(v1);
                StingerModel.Sections[i].RollerAxisVectors.Add(v2);

                // Point3D is a struct, so the copies already stored as roller coordinates keep Y =
                // 1. Only the cross members are placed at (15, 0, 0) and (28, 0, 0).
                pp1.Y = 0;
                pp2.Y = 0;

                StingerModel.Sections[i].CrossMemberLocations.Add(pp1);
                StingerModel.Sections[i].CrossMemberLocations.Add(pp2);

            }


        }

        /// <summary>
        /// Sizes everything from PipeModel.NumberOfNodes, so with the default 0 the path and
        /// textures are empty. Each texture call returns a new collection, so the moment and axial
        /// textures never share an instance. TextureType 1 makes checkpipeproperties pick the
        /// moment values.
        /// </summary>
        public void populatepipemodel()
        {
            PipeModel.Path = setstaticpipecoordinates();
            PipeModel.MomentTexture = setstaticpipetexture();
            PipeModel.AxialTexture = setstaticpipetexture();

            PipeModel.TextureType = 1;

        }

        /// <summary>
        /// Returns a new collection of NumberOfNodes points, all at the origin; for example, 3
        /// nodes give three (0, 0, 0) points.
        /// </summary>
        public Point3DCollection setstaticpipecoordinates()
        {
            // Create the pipe of zero's
            //x local, y hinge out, z globalx

            Point3DCollection pp = new Point3DCollection();

            for (int i = 0; i < PipeModel.NumberOfNodes; i++)
            {
                pp.Add(new Point3D(0, 0, 0));
            }

            return pp;
        }

        /// <summary>
        /// Returns a new collection with one 0 per node, matching the point count from
        /// setstaticpipecoordinates, so the count check in checkpipeproperties passes whenever
        /// NumberOfNodes is above 0.
        /// </summary>
        public DoubleCollection setstaticpipetexture()
        {
            DoubleCollection dc = new DoubleCollection();
            for (int i = 0; i < PipeModel.NumberOfNodes; i++)
            {
                dc.Add(0);
            }
            return dc;
        }

        #region Notifications

        // Create the OnPropertyChanged method to raise the event
        private void OnPropertyChanged(string property)
        {
            // Raises PropertyChanged only when a handler is attached, passing the property name
            // given by the caller.
            if (PropertyChanged != null)
            { PropertyChanged(this, new PropertyChangedEventArgs(property)); }
        }


        #endregion


    }

}
