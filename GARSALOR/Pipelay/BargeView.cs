/*
 * Builds a 3D scene node for a pipelay barge from a BargeModel: cylinder rollers, a gray hull box,
 * and a tensioner box with a blue capstan cylinder. Rollers are placed in the barge's local frame
 * by adding localcg. One shared transform group then translates everything by GlobalCG minus
 * localcg and rotates it about the Z axis by BargePitch. The tensioner parts first get their own
 * rotation and translation, so their net rotation about Z is BargeSlope.
 */
using HelixToolkit.Wpf;
using System;
using System.Windows;
using System.Windows.Media;
using System.Windows.Media.Media3D;

namespace GARSALOR.Pipelay
{
    public class BargeView : ModelVisual3D
    {
        public BargeModel BargeModel { get; set; }
        public BargeView()
        {

        }

        /// <summary>
        /// Checks mybm first: a zero RollerCount, or one that differs from RollerCoordinates.Count,
        /// shows a message box and returns null, so callers must handle a null result.
        /// </summary>
        public ModelVisual3D updatebargevisual(BargeModel mybm)
        {
            ModelVisual3D mybv = new ModelVisual3D();

            // This diffuse-plus-specular group (specular power 20) is shared by every roller.
            SpecularMaterial myspec = new SpecularMaterial(new SolidColorBrush(Colors.WhiteSmoke), 20);
            DiffuseMaterial mydiffuse = new DiffuseMaterial(new SolidColorBrush(Colors.Orchid));
            MaterialGroup mygroup = new MaterialGroup();
            mygroup.Children.Add(mydiffuse);
            mygroup.Children.Add(myspec);

            if (mybm.RollerCount == 0)
            {
                MessageBox.Show("updatebargevisual: roller count zero");
                return null;
            }
            if (mybm.RollerCount != mybm.RollerCoordinates.Count)
            {
                MessageBox.Show("updatebargevisual: roller count mismatch");
                Console.WriteLine("updatebargevisual: DataMaster = " + mybm.RollerCount);
                Console.WriteLine("updatebargevisual:      count = " + mybm.RollerCoordinates.Count);
                return null;
            }

            Transform3DGroup mytransform3Dgroup = new Transform3DGroup();

            // Roller points are shifted by +localcg below, so localcg cancels here. For example,
            // with a roller at (5,0,0), localcg (2,1,0) and GlobalCG (10,3,0), the roller becomes
            // (7,1,0) and then (15,3,0), which is the coordinate plus GlobalCG.
            mytransform3Dgroup.Children.Add(new TranslateTransform3D(mybm.GlobalCG - mybm.localcg));

            // This is added after the translation, so Transform3DGroup applies it second, pitching
            // the already-placed barge about a Z axis through (0, GlobalCG.Y, 0).
            RotateTransform3D myrotatetransform3D = new RotateTransform3D();
            AxisAngleRotation3D myrotation = new AxisAngleRotation3D
            {
                Axis = new Vector3D(0, 0, 1),
                Angle = mybm.BargePitch
            };
            myrotatetransform3D.Rotation = myrotation;
            myrotatetransform3D.CenterX = 0;
            myrotatetransform3D.CenterY = mybm.GlobalCG.Y;
            myrotatetransform3D.CenterZ = 0;
            mytransform3Dgroup.Children.Add(myrotatetransform3D);

            // Create rollers
            for (int i = 0; i < mybm.RollerCount; i++)
            {
                PipeVisual3D roller = new PipeVisual3D
                {
                    Diameter = mybm.rollerdiameterscale * 0.6,
                    InnerDiameter = 0,
                    ThetaDiv = mybm.thetadiv
                };
                // The roller starts half a diameter along its axis vector and runs diameter times
                // rollerlengthfactor along it. With rollerdiameterscale 1, factor 3, axis (1,0,0)
                // and coordinate at the origin, the roller has diameter 0.6 and runs from
                // (0.3,0,0) to (2.1,0,0).
                roller.Point1 = mybm.RollerCoordinates[i] + (0.5 * (roller.Diameter * mybm.RollerAxisVectors[i]));
                roller.Point2 = roller.Point1 + (roller.Diameter * mybm.rollerlengthfactor * mybm.RollerAxisVectors[i]);

                // Only an axis exactly equal to (0,0,1) uses a centered span of plus or minus 0.75
                // times rollerlengthfactor about the coordinate, independent of the diameter.
                if (mybm.RollerAxisVectors[i] == new Vector3D(0, 0, 1))
                {
                    roller.Point1 = mybm.RollerCoordinates[i] - (0.75 * mybm.rollerlengthfactor * mybm.RollerAxisVectors[i]);
                    roller.Point2 = mybm.RollerCoordinates[i] + (0.75 * mybm.rollerlengthfactor * mybm.RollerAxisVectors[i]);
                }
                roller.Point1 = roller.Point1 + (Vector3D)mybm.localcg;
                roller.Point2 = roller.Point2 + (Vector3D)mybm.localcg;
                roller.Material = mygroup;
                mybv.Children.Add(roller);
            }

            // BoxVisual3D lays Length along X, Width along Y and Height along Z. Assigning them
            // this way puts the barge Height along Y and its Width along Z, with the box centered
            // at the local origin.
            BoxVisual3D boxVisual = new BoxVisual3D()
            {
                Width = mybm.Height,
                Height = mybm.Width,
                Length = mybm.Length
            };
            boxVisual.Material = MaterialHelper.CreateMaterial(Colors.LightGray, 0.5);
            boxVisual.TopFace = true;
            boxVisual.BottomFace = true;
            mybv.Children.Add(boxVisual);

            // Apply the rotation to the whole group of vessel elements
            if (mytransform3Dgroup != null)
            {
                mybv.Transform = mytransform3Dgroup;
            }

            // create the tensioner
            int Rdia = 10;
            // With Rdia 10, the tensioner box is 10 by 16.1 by 20.
            var Rheight = 1.61 * Rdia;
            var Rlength = 2 * Rdia;
            var tensionerVisual = new BoxVisual3D()
            {
                Width = Rdia,
                Height = Rheight,
                Length = Rlength
            };
            tensionerVisual.Material = MaterialHelper.CreateMaterial(Colors.LightSlateGray, 0.5);
            tensionerVisual.TopFace = true;
            tensionerVisual.BottomFace = true;

            // create a Transform3DGroup for the tensioner
            Transform3DGroup tensionerTransformGroup = new Transform3DGroup();
            if (myrotatetransform3D != null)
            {
                RotateTransform3D myrotatetransform3DTensioner = new RotateTransform3D();
                // The outer pitch rotation is added on top of this one, so the net angle is
                // BargeSlope. For example, slope 12 and pitch 2 give 10 here and 12 in total.
                AxisAngleRotation3D myanglerotationTensioner = new AxisAngleRotation3D
                {
                    Axis = myrotation.Axis,
                    Angle = mybm.BargeSlope - mybm.BargePitch
                };
                myrotatetransform3DTensioner.Rotation = myanglerotationTensioner;
                tensionerTransformGroup.Children.Add(myrotatetransform3DTensioner);
            }
            // This translation comes after the tensioner rotation, so the box turns about its own
            // origin before moving to TensionerLocation plus localcg, set back half its length
            // (10) in X.
            Vector3D delta3D = new Vector3D
            {
                X = mybm.TensionerLocation.X + mybm.localcg.X - Rlength / 2.0,
                Y = mybm.TensionerLocation.Y + mybm.localcg.Y,
                Z = mybm.TensionerLocation.Z + mybm.localcg.Z
            };
            tensionerTransformGroup.Children.Add(new TranslateTransform3D(delta3D));

            // Create the tensioner capstan
            PipeVisual3D tensionerCapstan = new PipeVisual3D
            {
                Diameter = Rdia / 2.0,
                InnerDiameter = 0,
                ThetaDiv = mybm.thetadiv,
                Point1 = new Point3D(-Rlength / 2.0, 0, 0),
                Point2 = new Point3D(Rlength / 2.0, 0, 0),
            };
            // The capstan spans X from -10 to 10 with diameter 5, matching the box length.
            tensionerCapstan.Material = MaterialHelper.CreateMaterial(Colors.Blue, 0.8);

            // Apply the tensioner Transform3DGroup to the tensionerVisual and tensionerCapstan
            tensionerVisual.Transform = tensionerTransformGroup;
            // Sharing one transform group keeps the capstan and box moving together. As children
            // of mybv, they also inherit the barge translation and pitch.
            tensionerCapstan.Transform = tensionerTransformGroup;
            mybv.Children.Add(tensionerCapstan);
            mybv.Children.Add(tensionerVisual);

            // Apply the overall transform to the ModelVisual3D that contains everything
            mybv.Transform = mytransform3Dgroup;

            return mybv;
        }
    }
}
