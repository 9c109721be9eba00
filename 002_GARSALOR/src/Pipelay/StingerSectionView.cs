using System;
using System.Linq;
using HelixToolkit.Wpf;
using System.Windows;
using System.Windows.Media;
using System.Windows.Media.Imaging;
using System.Windows.Media.Media3D;
using System.Windows.Media.Animation;
using NativeModel;

namespace GARSALOR.Pipelay
{
    /// <summary>
    /// Builds the visual for one hinged stinger section, in section-local coordinates rotated by
    /// InitialSectionRotation and then moved to GlobalHingeLocation.
    /// </summary>
    public class StingerSectionView : ModelVisual3D
    {
        public int ThetaDiv { get; set; }   // = 32;
        public double DiameterScale { get; set; }  // = 1.5;
        public double RollerDiameterScale { get; set; }  // = 1.5;
        public double RollerLengthFactor { get; set; }   // = 3.0;
        public StingerSectionModel StingerSectionModel { get; set; }
        /// <summary>
        /// Returns null, after a message box, when there are no rollers or the roller lists
        /// disagree with RollerCount. Each call also adds two more points to CrossMemberLocations
        /// and resets CrossMemberCount, so every rebuild draws more cross members than the one
        /// before.
        /// </summary>
        public ModelVisual3D updatestingersectionvisual()
        { 
            ModelVisual3D mv = new ModelVisual3D();
            SpecularMaterial frontalcircularmaterial = new SpecularMaterial(new SolidColorBrush(Colors.WhiteSmoke), 20);
            DiffuseMaterial frontalcirculardiffusebrush = new DiffuseMaterial(new SolidColorBrush(Colors.Orchid));

            SpecularMaterial frontalpipematerial = new SpecularMaterial(new SolidColorBrush(Colors.SeaShell), 20);
            DiffuseMaterial frontalpipediffusebrush = new DiffuseMaterial(new SolidColorBrush(Colors.LightSteelBlue));


            MaterialGroup crossmembermaterialgroup = new MaterialGroup();
            MaterialGroup frontalmeshmaterialgroup = new MaterialGroup();
            frontalmeshmaterialgroup.Children.Add(frontalcirculardiffusebrush);
            frontalmeshmaterialgroup.Children.Add(frontalcircularmaterial);
            crossmembermaterialgroup.Children.Add(frontalpipediffusebrush);
            crossmembermaterialgroup.Children.Add(frontalpipematerial);

            // check 
            if (StingerSectionModel.RollerCount <= 0)
            {
                MessageBox.Show("updatestingersectionvisual: roller count zero");
                return null;
            }

            // Both roller lists are indexed by the same counter below, so any length mismatch
            // would throw on indexing instead of drawing.
            if (StingerSectionModel.RollerCount != StingerSectionModel.RollerAxisVectors.Count ||
                StingerSectionModel.RollerCount != StingerSectionModel.RollerCoordinates.Count )
            {
                MessageBox.Show("updatestingersectionvisual: roller count mismatch");
                Console.WriteLine("updatestingersectionvisual:              DataMaster = " + StingerSectionModel.RollerCount.ToString());
                Console.WriteLine("updatestingersectionvisual: RollerAxisVectors count = " + StingerSectionModel.RollerAxisVectors.Count.ToString());
                Console.WriteLine("updatestingersectionvisual: RollerCoordinates count = " + StingerSectionModel.RollerCoordinates.Count.ToString());
                return null;
            }
            PipeVisual3D mypipe;

            for (int rollercounter = 0; rollercounter < StingerSectionModel.RollerCount; rollercounter++)
            {
                mypipe = new PipeVisual3D();
                // With the default RollerDiameterScale of 1.5 the roller is 0.9 across.
                mypipe.Diameter = RollerDiameterScale * 0.6 ;
                mypipe.InnerDiameter = 0;
                mypipe.ThetaDiv = ThetaDiv; 
                mypipe.Fill = System.Windows.Media.Brushes.LightSteelBlue;
                // The roller starts half a diameter out along its axis and runs Diameter *
                // RollerLengthFactor further, for example 0.45 to 3.15 from the roller point with
                // the defaults.
                mypipe.Point1 = StingerSectionModel.RollerCoordinates[rollercounter] 
                               + 0.5 * mypipe.Diameter * StingerSectionModel.RollerAxisVectors[rollercounter];
                mypipe.Point2 = mypipe.Point1 + mypipe.Diameter * RollerLengthFactor * StingerSectionModel.RollerAxisVectors[rollercounter];
                // Exact comparison, so only an axis of exactly (0,0,1) gets the alternative
                // placement: a roller centred on its point, running 0.75 * RollerLengthFactor each
                // way (2.25 with the default).
                if (StingerSectionModel.RollerAxisVectors[rollercounter] == new Vector3D(0.0, 0.0, 1.0))
                {
                    mypipe.Point1 = StingerSectionModel.RollerCoordinates[rollercounter]
                                 - 0.75 * RollerLengthFactor * StingerSectionModel.RollerAxisVectors[rollercounter];
                    mypipe.Point2 = StingerSectionModel.RollerCoordinates[rollercounter]
                                 + 0.75 * RollerLengthFactor * StingerSectionModel.RollerAxisVectors[rollercounter];
                }
                mypipe.Material = frontalmeshmaterialgroup;
                mv.Children.Add(mypipe);
            }

            // and the cross members
            Vector3D crossm1 = StingerSectionModel.CrossMemberVector * StingerSectionModel.Width / 2.0 ;
            Vector3D crossm2 = -StingerSectionModel.CrossMemberVector * StingerSectionModel.Width / 2.0 ;


            // The two side rails run along local X from the hinge end to Length, offset sideways
            // by half the width along CrossMemberVector.
            Vector3D frontm1 = crossm1 + StingerSectionModel.Length * new Vector3D(1.0, 0.0, 0.0);
            Vector3D frontm2 = crossm2 + StingerSectionModel.Length * new Vector3D(1.0, 0.0, 0.0);
            // Each rail end is pulled in by 0.625 * DiameterScale, which is the rail radius
            // (diameter 1.25 * DiameterScale), so the end spheres sit inside the section length.
            crossm1 += DiameterScale * 0.625 * new Vector3D(1.0, 0.0, 0.0);
            crossm2 += DiameterScale * 0.625 * new Vector3D(1.0, 0.0, 0.0);
            frontm1 -= DiameterScale * 0.625 * new Vector3D(1.0, 0.0, 0.0);
            frontm2 -= DiameterScale * 0.625 * new Vector3D(1.0, 0.0, 0.0);


            PipeVisual3D m1cm1 = new PipeVisual3D
            {
                Point1 = (Point3D)crossm1,
                Point2 = (Point3D)frontm1,
                Diameter = DiameterScale * 1.25,
                InnerDiameter = 0.0,
                ThetaDiv = ThetaDiv,
                Material = crossmembermaterialgroup
            };
            SphereVisual3D m1cm1b1 = new SphereVisual3D
            {
                Center = (Point3D)crossm1,
                Radius = DiameterScale * 0.625,
                Fill = System.Windows.Media.Brushes.Gainsboro,
                Material = crossmembermaterialgroup
            };
            SphereVisual3D m1cm1e1 = new SphereVisual3D
            {
                Center = (Point3D)frontm1,
                Radius = DiameterScale * 0.625,
                Fill = System.Windows.Media.Brushes.Gainsboro,
                Material = crossmembermaterialgroup
            };

            mv.Children.Add(m1cm1b1);
            mv.Children.Add(m1cm1e1);
            mv.Children.Add(m1cm1);


            PipeVisual3D m2cm1 = new PipeVisual3D
            {
                Point1 = (Point3D)crossm2,
                Point2 = (Point3D)frontm2,
                Diameter = DiameterScale * 1.25,
                InnerDiameter = 0.0,
                ThetaDiv = ThetaDiv,
                Material = crossmembermaterialgroup
            };
            SphereVisual3D m2cm1b1 = new SphereVisual3D
            {
                Center = (Point3D)crossm2,
                Radius = DiameterScale * 0.625,
                Fill = System.Windows.Media.Brushes.Gainsboro,
                Material = crossmembermaterialgroup
            };
            SphereVisual3D m2cm1e1 = new SphereVisual3D
            {
                Center = (Point3D)frontm2,
                Radius = 0.625 * DiameterScale,
                Fill = System.Windows.Media.Brushes.Gainsboro,
                Material = crossmembermaterialgroup
            };
            mv.Children.Add(m2cm1b1);
            mv.Children.Add(m2cm1e1);
            mv.Children.Add(m2cm1);


            // Fixed cross member points at mid-length and at the far end of the section, at a
            // height of 1.0.
            Point3D sectioncm1 = new Point3D((StingerSectionModel.Length) / 2.0, 1.0, 0.0);
            Point3D sectioncm2 = new Point3D((StingerSectionModel.Length) /1.0 , 1.0, 0.0);

           StingerSectionModel.CrossMemberLocations.Add(sectioncm1);
           StingerSectionModel.CrossMemberLocations.Add(sectioncm2);
            // CrossMemberCount is taken from the list after the adds, so the loop below also draws
            // any locations already in the model.
            StingerSectionModel.CrossMemberCount = StingerSectionModel.CrossMemberLocations.Count;

            for (int crossmembercounter = 0; crossmembercounter < StingerSectionModel.CrossMemberCount; crossmembercounter++)
            {
                PipeVisual3D thiscm = new PipeVisual3D();
                thiscm.Point1 = StingerSectionModel.CrossMemberLocations[crossmembercounter] + StingerSectionModel.CrossMemberVector * StingerSectionModel.Width / 2.0;
                thiscm.Point2 = StingerSectionModel.CrossMemberLocations[crossmembercounter] - StingerSectionModel.CrossMemberVector * StingerSectionModel.Width / 2.0;
                thiscm.Diameter = DiameterScale * 1.0;
                thiscm.InnerDiameter = 0.0;
                thiscm.ThetaDiv = ThetaDiv;
                thiscm.Fill = System.Windows.Media.Brushes.Khaki;
                thiscm.Material = crossmembermaterialgroup;
                mv.Children.Add(thiscm);
            }
       
            Transform3DGroup mytransformgroup = new Transform3DGroup();
            RotateTransform3D myrotategroup = new RotateTransform3D();
            myrotategroup.Rotation = StingerSectionModel.InitialSectionRotation;

            mytransformgroup.Children.Add(myrotategroup );

            // The matrix is read while the group still holds only the rotation, so
            // forwardhingelocation is the rotated offset from this hinge to the next one, with no
            // translation in it.
            Matrix3D mymatrix = mytransformgroup.Value;
            Vector3D myforwardhingevector = StingerSectionModel.Length * new Vector3D(1.0, 0.0, 0.0);
            // Vector3D.Multiply ignores the translation part of the matrix. For example, with
            // Length 10 and no rotation, the result is (10,0,0).
            StingerSectionModel.forwardhingelocation = Vector3D.Multiply(myforwardhingevector, mymatrix);
                
            // The translation is added after the rotation, so the section rotates about its own
            // hinge and is then placed at the global hinge point.
            mytransformgroup.Children.Add(new TranslateTransform3D(StingerSectionModel.GlobalHingeLocation));

            mv.Transform = mytransformgroup;
            return mv;
        }
        

        /// <summary>
        /// These defaults match the values that StingerView sets again after construction.
        /// </summary>
        public StingerSectionView(StingerSectionModel sectionmodel)
        {
            StingerSectionModel = sectionmodel;
            ThetaDiv = 32;
            RollerDiameterScale = 1.5;
            DiameterScale = 1.5;
            RollerLengthFactor = 3.0;
            
        }


    }
    // end section view class
}
