using System.Linq;
using System.Windows.Media.Media3D;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Media;
using System.Windows.Media.Imaging;

using GARSALOR.GridSupport;
using HelixToolkit.Wpf;
using System.Windows.Media.Media3D.Converters;

namespace GARSALOR.Pipelay
{
    /// <summary>
    /// Stern shell of four boxes plus a wireframe cube, built in barge-local coordinates and placed
    /// by one transform.
    /// </summary>
    public class BargeView : ModelVisual3D

    {
   
        public BargeModel BargeModel { get; set; }

        public BargeView()
        {
        }

        /// <summary>
        /// BoxVisual3D takes Length along X, Width along Y and Height along Z, so barge height maps
        /// to Width and barge width to Height below: Y is vertical.
        /// </summary>
        public ModelVisual3D updatebargevisual(BargeModel mybm)
        {

            //list to hold visuals
            ModelVisual3D mv = new ModelVisual3D();

            // 3d barge of local dimensions
            //bottom plate - over the top stern
            double dimtr = 1.25d * mybm.Height;
            // Length 100, Height 25: dimtr 31.25, sternoverlength 43.75; the top box spans x
            // 18.75..50 and the bottom box -50..-6.25, leaving a gap exactly Height wide.
            double sternoverlength = mybm.Length - dimtr - mybm.Height;

            // Centre of that gap: 50 - 31.25 - 12.5 = 6.25, so the side boxes span x -6.25..18.75
            // and close it.
            double tsloc = 0.5d * mybm.Length - dimtr - 0.5d * mybm.Height;
            double tsx = mybm.pierceptb.X + mybm.localcg.X;

            // Width 50, Height 25 gives 12.5: side boxes run inwards from each edge, leaving a
            // Height-wide opening around z = 0.
            double sternbacklength = 0.5d * (mybm.Width - mybm.Height);

            double hff = 0.5d * mybm.Height;

            BoxVisual3D ptopstern = new BoxVisual3D
            {
                Width = mybm.Height,
                Height = mybm.Width,
                Length = dimtr,

                Material = MaterialHelper.CreateMaterial(Colors.LightSteelBlue, 0.35),
                BackMaterial = MaterialHelper.CreateMaterial(Colors.LightSteelBlue, 0.45),
                TopFace = true,
                BottomFace = true,

                Center = new Point3D(0.5d * (mybm.Length - dimtr), 0, 0)
            };

            BoxVisual3D pbottomstern = new BoxVisual3D
            {
                Width = mybm.Height,
                Height = mybm.Width,
                Length = sternoverlength,

                Material = MaterialHelper.CreateMaterial(Colors.LightSteelBlue, 0.35),
                BackMaterial = MaterialHelper.CreateMaterial(Colors.LightSteelBlue, 0.45),
                TopFace = true,
                BottomFace = true,

                Center = new Point3D(-0.5d * (mybm.Length - sternoverlength), 0, 0)
            };

            BoxVisual3D psternbackp = new BoxVisual3D
            {
                Width = mybm.Height,
                Height = sternbacklength,
                Length = mybm.Height,

                Material = MaterialHelper.CreateMaterial(Colors.LightSteelBlue, 0.35),
                BackMaterial = MaterialHelper.CreateMaterial(Colors.LightSteelBlue, 0.45),
                TopFace = true,
                BottomFace = true,

                Center = new Point3D(tsloc, 0, 0.5d * (mybm.Width - sternbacklength))
            };

            BoxVisual3D psternbackn = new BoxVisual3D
            {
                Width = mybm.Height,
                Height = sternbacklength,
                Length = mybm.Height,

                Material = MaterialHelper.CreateMaterial(Colors.LightSteelBlue, 0.35),
                BackMaterial = MaterialHelper.CreateMaterial(Colors.LightSteelBlue, 0.45),
                TopFace = true,
                BottomFace = true,

                Center = new Point3D(tsloc, 0, -0.5d * (mybm.Width - sternbacklength))
            };


            // Visuals in Modelvisual3d return to get overall transform

            LinesVisual3D barge_p = new LinesVisual3D { Color = Colors.Blue, Thickness = 2 };

            // Each consecutive pair of points is one segment, so shared corners repeat and the
            // count must stay even.
            Point3DCollection pl = new Point3DCollection();

            pl.Add(new Point3D(tsx + hff, hff, hff));
            pl.Add(new Point3D(tsx + hff, hff, -hff));
            pl.Add(new Point3D(tsx + hff, hff, -hff));
            pl.Add(new Point3D(tsx - hff, hff, -hff));
            pl.Add(new Point3D(tsx - hff, hff, -hff));
            pl.Add(new Point3D(tsx - hff, hff, hff));
            pl.Add(new Point3D(tsx - hff, hff, hff));
            pl.Add(new Point3D(tsx + hff, hff, hff));

            // bottom
            pl.Add(new Point3D(tsx + hff, -hff, hff));
            pl.Add(new Point3D(tsx + hff, -hff, -hff));
            pl.Add(new Point3D(tsx + hff, -hff, -hff));

            pl.Add(new Point3D(tsx - hff, -hff, -hff));
            pl.Add(new Point3D(tsx - hff, -hff, -hff));
            pl.Add(new Point3D(tsx - hff, -hff, hff));
            pl.Add(new Point3D(tsx - hff, -hff, hff));


            pl.Add(new Point3D(tsx + hff, -hff, hff));

            // middle lines
            pl.Add(new Point3D(tsx + hff, hff, hff));
            pl.Add(new Point3D(tsx + hff, -hff, hff));

            pl.Add(new Point3D(tsx + hff, hff, -hff));
            pl.Add(new Point3D(tsx + hff, -hff, -hff));

            pl.Add(new Point3D(tsx - hff, hff, -hff));
            pl.Add(new Point3D(tsx - hff, -hff, -hff));

            pl.Add(new Point3D(tsx - hff, hff, hff));
            pl.Add(new Point3D(tsx - hff, -hff, hff));


            barge_p.Points = pl;


            // Children apply in order: first move the local CG onto GlobalCG, e.g. (0,-5,0) -
            // (-10,2,0) = (10,-7,0), then pitch in degrees about Z through (0, GlobalCG.Y, 0).
            Transform3DGroup t = new Transform3DGroup();

            // from free floating
            TranslateTransform3D tt = new TranslateTransform3D(mybm.GlobalCG - mybm.localcg);
            t.Children.Add(tt);

            RotateTransform3D rt = new RotateTransform3D();
            AxisAngleRotation3D rt_angle = new AxisAngleRotation3D();
            rt_angle.Axis = new Vector3D(0, 0, 1);
            rt_angle.Angle = mybm.BargePitch;
            rt.Rotation = rt_angle;
            rt.CenterX = 0;
            rt.CenterY = mybm.GlobalCG.Y;
            rt.CenterZ = 0;
            t.Children.Add(rt);

            mv.Children.Add(barge_p);
            mv.Children.Add(ptopstern);
            mv.Children.Add(pbottomstern);
            mv.Children.Add(psternbackp);
            mv.Children.Add(psternbackn);
            mv.Transform = t;

            return mv;
        }
    }
}
