/*
 * Builds a WPF 3D scene for one stinger section from its StingerSectionModel. It draws one
 * cylinder per roller, a tensioner cylinder inside a translucent box, a larger translucent box
 * around the rollers with line edges, and then rotates and moves the whole group into place. The
 * constructor sets the defaults, and any property can be changed before calling
 * updatestingersectionvisual. Each call builds and returns a new ModelVisual3D, or null after a
 * message box when the roller data is empty or inconsistent.
 */
using System.Windows;
using System.Windows.Media.Media3D;
using System.Windows.Media;
using HelixToolkit.Wpf;
using GARSALOR.Pipelay;

namespace GARSALOR.Pipelay
{
    /// <summary>
    /// The returned visual is a separate object and is not added to this instance's own Children,
    /// so the caller has to place it in a viewport.
    /// </summary>
    public class StingerSectionView : ModelVisual3D
    {
        public int ThetaDiv { get; set; }
        public double DiameterScale { get; set; }
        public double RollerDiameterScale { get; set; }
        public double RollerLengthFactor { get; set; }
        public StingerSectionModel StingerSectionModel { get; set; }

        /// <summary>
        /// Materials and children are created anew on every call, so nothing is cached between
        /// calls. A null result must be handled by the caller.
        /// </summary>
        public ModelVisual3D updatestingersectionvisual()
        {
            ModelVisual3D stingersectionvisual = new ModelVisual3D();
            SpecularMaterial silvermaterial = new SpecularMaterial(new SolidColorBrush(Colors.WhiteSmoke), 20);
            DiffuseMaterial aquamaterial = new DiffuseMaterial(new SolidColorBrush(Colors.Orchid));
            SpecularMaterial tencableplatematerial = new SpecularMaterial(new SolidColorBrush(Colors.RosyBrown) { Opacity = 0.35 }, 20);
            DiffuseMaterial rollermaterial = new DiffuseMaterial(new SolidColorBrush(Colors.LightSteelBlue) { Opacity = 0.5 });

            MaterialGroup silveraquamaterial = new MaterialGroup();
            MaterialGroup rollerplatematerial = new MaterialGroup();

            // The diffuse layer goes first and the specular highlight is drawn over it; the
            // rollers use this group.
            silveraquamaterial.Children.Add(aquamaterial);
            silveraquamaterial.Children.Add(silvermaterial);

            rollerplatematerial.Children.Add(rollermaterial);
            rollerplatematerial.Children.Add(tencableplatematerial);


            // A zero or negative count stops the build before any roller is drawn.
            if (StingerSectionModel.RollerCount <= 0)
            {
                MessageBox.Show("updatestingersectionvisual: roller count zero");
                return null;
            }

            // The loop indexes RollerAxisVectors and RollerCoordinates in parallel by ri, so both
            // lists must have exactly RollerCount entries. Otherwise the loop would fail with an
            // index error, so the three counts are printed and the method gives up.
            if ((StingerSectionModel.RollerCount != StingerSectionModel.RollerAxisVectors.Count) || (StingerSectionModel.RollerCount != StingerSectionModel.RollerCoordinates.Count))
            {
                MessageBox.Show("updatestingersectionvisual: roller count mismatch");
                System.Console.WriteLine("updatestingersectionvisual:              DataMaster = " + StingerSectionModel.RollerCount.ToString());
                System.Console.WriteLine("updatestingersectionvisual: RollerAxisVectors count = " + StingerSectionModel.RollerAxisVectors.Count.ToString());
                System.Console.WriteLine("updatestingersectionvisual: RollerCoordinates count = " + StingerSectionModel.RollerCoordinates.Count.ToString());
                return null;
            }


            for (int ri = 0; ri < StingerSectionModel.RollerCount; ri++)
            {
                // The roller diameter is RollerDiameterScale itself (6 by default). An
                // InnerDiameter of 0 makes a solid cylinder.
                PipeVisual3D roller = new PipeVisual3D { Diameter = RollerDiameterScale, InnerDiameter = 0, ThetaDiv = ThetaDiv };
                roller.Fill = Brushes.LightSteelBlue;
                // The comparison is exact equality, so only an axis of exactly (0,0,1) takes this
                // branch. Such a roller is centred on its coordinate and spans
                // ±0.75·RollerLengthFactor; with the default of 12 that is ±9, or 18 long.
                if (StingerSectionModel.RollerAxisVectors[ri] == new Vector3D(0, 0, 1))
                {
                    roller.Point1 = StingerSectionModel.RollerCoordinates[ri] - 0.75 * RollerLengthFactor * StingerSectionModel.RollerAxisVectors[ri];
                    roller.Point2 = StingerSectionModel.RollerCoordinates[ri] + 0.75 * RollerLengthFactor * StingerSectionModel.RollerAxisVectors[ri];
                }
                else
                {
                    // Other rollers start half a diameter from the coordinate along the axis,
                    // which is an offset of 3 by default. Point2 then lies
                    // Diameter·RollerLengthFactor (72 for a unit axis) away, along the axis only
                    // when X<0 and Z>0, and against it in every other case.
                    roller.Point1 = StingerSectionModel.RollerCoordinates[ri] + 0.5 * roller.Diameter * StingerSectionModel.RollerAxisVectors[ri];
                    if (StingerSectionModel.RollerAxisVectors[ri].X < 0)
                    {
                        if (StingerSectionModel.RollerAxisVectors[ri].Z > 0)
                        {
                            roller.Point2 = roller.Point1 + roller.Diameter * RollerLengthFactor * StingerSectionModel.RollerAxisVectors[ri];
                        }
                        else
                        {
                            roller.Point2 = roller.Point1 - roller.Diameter * RollerLengthFactor * StingerSectionModel.RollerAxisVectors[ri];

                        }
                    }
                    else
                    {
                        roller.Point2 = roller.Point1 - roller.Diameter * RollerLengthFactor * StingerSectionModel.RollerAxisVectors[ri];
                    }
                }
                // The Material is assigned after Fill, so the layered material is the one the
                // roller ends up with.
                roller.Material = silveraquamaterial;
                stingersectionvisual.Children.Add(roller);
            }

            LinesVisual3D cables = new LinesVisual3D { Color = Colors.MediumSlateBlue, Thickness = 3 };
            // LinesVisual3D draws one segment for each consecutive pair of points, so every edge
            // below is added as two points, and shared corners are repeated.
            Point3DCollection pc = new Point3DCollection();

            // For example, with Width 10, tensionerx 0 and lastrollerx 50: tensionerwidth 6,
            // platelength 24, rollerplatelength 86, roller box centre 7 (spanning -36 to 50),
            // tensioner box centre -12 (spanning -24 to 0). The roller box ends at lastrollerx,
            // and the tensioner box ends at tensionerx.
            double tensionerwidth = 0.6 * StingerSectionModel.Width;
            double lengthbetween = (StingerSectionModel.lastrollerx - StingerSectionModel.tensionerx);

            double platelength = 4 * tensionerwidth;
            double rollerplatelength = lengthbetween + 1.5 * platelength;
            double rollerplatecenterx = StingerSectionModel.lastrollerx - 0.5 * rollerplatelength;
            double tensionerplatecenterx = StingerSectionModel.tensionerx - 0.5 * platelength;

            // Length runs along X, and Width and Height are equal, so the cross-section is square.
            BoxVisual3D tensionerplate = new BoxVisual3D() { Width = tensionerwidth, Height = tensionerwidth, Length = platelength };
            tensionerplate.Material = MaterialHelper.CreateMaterial(Colors.Cyan, 0.45);
            tensionerplate.BackMaterial = MaterialHelper.CreateMaterial(Colors.Cyan, 0.45);
            tensionerplate.TopFace = true;
            tensionerplate.BottomFace = true;
            tensionerplate.Center = new Point3D(tensionerplatecenterx, 0, 0);

            // The tensioner runs the full plate length along the X axis, with a diameter of one
            // third of the plate width.
            PipeVisual3D tensioner = new PipeVisual3D
            {
                Diameter = tensionerplate.Width/3, InnerDiameter = 0, ThetaDiv = ThetaDiv,
                Point1 = new Point3D(tensionerplatecenterx +0.5*platelength , 0, 0),
                Point2 = new Point3D(tensionerplatecenterx - 0.5 * platelength, 0, 0),
            };
            tensioner.Material = MaterialHelper.CreateMaterial(Colors.Blue, 0.75);

            stingersectionvisual.Children.Add(tensioner);
            stingersectionvisual.Children.Add(tensionerplate);

            // The roller box uses the full section width. Its back faces are more transparent than
            // its front faces.
            BoxVisual3D rollerplate = new BoxVisual3D() { Width = StingerSectionModel.Width, Height = StingerSectionModel.Width, Length = rollerplatelength };
            rollerplate.Material = new DiffuseMaterial(new SolidColorBrush(Colors.RosyBrown) { Opacity = 0.15 });
            rollerplate.BackMaterial = new DiffuseMaterial(new SolidColorBrush(Colors.RosyBrown) { Opacity = 0.05 });
            rollerplate.TopFace = true;
            rollerplate.BottomFace = true;
            rollerplate.Center = new Point3D(rollerplatecenterx, 0, 0);

            stingersectionvisual.Children.Add(rollerplate);

            // The two X ends of the support box.
            double rollerplateminx = rollerplatecenterx - 0.5 * rollerplatelength;
            double rollerplatemaxx = rollerplatecenterx + 0.5 * rollerplatelength;

            // Because Width and Height are equal, this half-width is used for both the Y and the Z
            // extent.
            double half_w = 0.5 * rollerplate.Width;
            double negative_half_w = -0.5 * rollerplate.Width;

            //
            // Edge lines of the box (rollerplate)
            //
            pc.Add(new Point3D(rollerplateminx, half_w, half_w));
            // This and the three pairs that follow trace the four edges of the +Y face.
            pc.Add(new Point3D(rollerplatemaxx, half_w, half_w));
            pc.Add(new Point3D(rollerplatemaxx, half_w, half_w));
            pc.Add(new Point3D(rollerplatemaxx, half_w, negative_half_w));
            pc.Add(new Point3D(rollerplatemaxx, half_w, negative_half_w));
            pc.Add(new Point3D(rollerplateminx, half_w, negative_half_w));
            pc.Add(new Point3D(rollerplateminx, half_w, negative_half_w));
            pc.Add(new Point3D(rollerplateminx, half_w, half_w));

            // These four pairs trace the matching -Y face.
            pc.Add(new Point3D(rollerplateminx, negative_half_w, half_w));
            pc.Add(new Point3D(rollerplatemaxx, negative_half_w, half_w));
            pc.Add(new Point3D(rollerplatemaxx, negative_half_w, half_w));
            pc.Add(new Point3D(rollerplatemaxx, negative_half_w, negative_half_w));
            pc.Add(new Point3D(rollerplatemaxx, negative_half_w, negative_half_w));
            pc.Add(new Point3D(rollerplateminx, negative_half_w, negative_half_w));
            pc.Add(new Point3D(rollerplateminx, negative_half_w, negative_half_w));
            pc.Add(new Point3D(rollerplateminx, negative_half_w, half_w));

            // These four pairs join the two faces at each corner along Y, which completes the
            // twelve edges of the box.
            pc.Add(new Point3D(rollerplateminx, half_w, half_w));
            pc.Add(new Point3D(rollerplateminx, negative_half_w, half_w));
            pc.Add(new Point3D(rollerplatemaxx, half_w, half_w));
            pc.Add(new Point3D(rollerplatemaxx, negative_half_w, half_w));
            pc.Add(new Point3D(rollerplatemaxx, half_w, negative_half_w));
            pc.Add(new Point3D(rollerplatemaxx, negative_half_w, negative_half_w));
            pc.Add(new Point3D(rollerplateminx, half_w, negative_half_w));
            pc.Add(new Point3D(rollerplateminx, negative_half_w, negative_half_w));

            cables.Points = pc;
            stingersectionvisual.Children.Add(cables);

            // Transform3DGroup applies its children in order. The section is rotated about its own
            // origin and then moved to towerorigin; in the reverse order, the moved section would
            // swing around the world origin.
            Transform3DGroup transformgroup = new Transform3DGroup();
            RotateTransform3D t = new RotateTransform3D();
            t.Rotation = StingerSectionModel.InitialSectionRotation;
            t.CenterX = 0;
            t.CenterY = 0;
            t.CenterZ = 0;
            transformgroup.Children.Add(t);
            transformgroup.Children.Add(new TranslateTransform3D((Vector3D)StingerSectionModel.towerorigin));

            stingersectionvisual.Transform = transformgroup;
            return stingersectionvisual;
        }

        /// <summary>
        /// Defaults: 32 segments around each cylinder, roller diameter 6 and roller length factor
        /// 12. DiameterScale is set here but is not read by the build method.
        /// </summary>
        public StingerSectionView(StingerSectionModel sectionmodel)
        {
            StingerSectionModel = sectionmodel;
            ThetaDiv = 32;
            RollerDiameterScale = 6;
            DiameterScale = 1.5;
            RollerLengthFactor = 12;

        }
    }
}
