/*
 * Builds a Helix WPF 3D model of a gridded surface. UpdateModel checks Points and SurfaceTexture
 * against Rows and Columns and finds their value ranges. It then scales the grid into a box whose
 * x extent is 10 units, with y and z stretched by YXratio and ZXratio, and colors the mesh by
 * mapping texture Z onto a gradient brush. It adds tick labels, optional grid tubes traced over
 * the surface, a bounding box, axis titles and lights, and replaces Content with the result. The
 * brush methods choose a gradient from ColorScheme and LegendType and set LegendTitle as they go.
 * titlebillboard reads the scaled extents that UpdateModel stores, so it must be called after it.
 */
using System;
using System.Globalization;
using System.Windows;
using System.Windows.Media;
using System.Windows.Media.Media3D;
using HelixToolkit.Wpf;
using System.Collections.Generic;

//setting up material for surface, labels, tubes, and lights. 
namespace GARSALOR.Surface
{
    /// <summary>
    /// Derives from ModelVisual3D so a viewport shows whatever UpdateModel assigns to Content; each
    /// call replaces the previous model instead of adding to it.
    /// </summary>
    public class SurfacePlotVisual3D : ModelVisual3D
    {

        /// <summary>
        /// Tick and grid spacing in raw data units; UpdateModel multiplies each one by its axis
        /// scale before stepping the label loops.
        /// </summary>
        public double IntervalX { get; set; }
        public double IntervalY { get; set; }
        public double IntervalZ { get; set; }
        /// <summary>
        /// UpdateModel overwrites these two before drawing, so values set from outside do not
        /// change the built model.
        /// </summary>
        public double FontSize { get; set; }
        public double LineThickness { get; set; }

        /// <summary>
        /// Indexed [row, column]. SurfaceTexture must have the same shape, and only its Z is read,
        /// to choose each vertex's color.
        /// </summary>
        public Point3D[,] Points { get; set; }
        public Point3D[,] SurfaceTexture { get; set; }
        public double[,] ColorValues { get; set; }

        /// <summary>
        /// Outputs written by UpdateModel: raw extents of Points, plus the range of texture Z used
        /// to normalize colors.
        /// </summary>
        public double MinX { get; set; }
        public double MaxX { get; set; }
        public double MinY { get; set; }
        public double MaxY { get; set; }
        public double MinZ { get; set; }
        public double MaxZ { get; set; }
        public double TextureMinZ { get; set; }
        public double TextureMaxZ { get; set; }
        /// <summary>
        /// Scaled extents written by UpdateModel, so titlebillboard can place the title relative to
        /// the drawn box.
        /// </summary>
        public double sMaxY { get; set; }
        public double sMinX { get; set; }
        public double sMaxX { get; set; }
        public double sMaxZ { get; set; }
        /// <summary>
        /// Must equal the dimensions of Points, or UpdateModel shows a message and builds nothing.
        /// </summary>
        public int Rows { get; set; }
        public int Columns { get; set; }
        /// <summary>
        /// Set the scaled y and z extents relative to the 10-unit x extent. YXratio 0.5 gives a y
        /// extent of 5; zero for either makes UpdateModel stop.
        /// </summary>
        public double YXratio { get; set; }
        public double ZXratio { get; set; }

        public string Xlabel { get; set; }
        public string Ylabel { get; set; }
        public string Zlabel { get; set; }
        public string SurfaceTitle { get; set; }
        /// <summary>
        /// Offset added to the title anchor computed in titlebillboard, in scaled units.
        /// </summary>
        public Point3D TitlePosition { get; set; }
        /// <summary>
        /// Overwritten by GetSurfaceMaterial and GetLegendBrush for legend types 1 to 3.
        /// </summary>
        public string LegendTitle { get; set; }

        public Model3DGroup Lights
        {
            // Builds a new group on each read, so each model gets its own instances: gray ambient
            // light plus red, blue and green point lights placed far out on -y, +z and the +x+y
            // diagonal.
            get { return new Model3DGroup { Children = { new AmbientLight(Colors.Gray), new PointLight(Colors.Red, new Point3D(0, -1000, 0)), new PointLight(Colors.Blue, new Point3D(0, 0, 1000)), new PointLight(Colors.Green, new Point3D(1000, 1000, 0)) } }; }
        }


        //legend brushes:
        //rainbow brushes
        public Brush MyRainbowSurfaceBrush(int type = 1)
        {
            // Type picks the gradient axis: 1 runs left to right, 2 right to left, 3 bottom to
            // top, 4 top to bottom. Offset 0 (red) sits at StartPoint.
            LinearGradientBrush brush = new LinearGradientBrush();
            switch(type)
            {
                case 1:
                    brush.StartPoint = new Point(0, 0);
                    brush.EndPoint = new Point(1, 0);
                    break;
                case 2:
                    // With u in 0..1 from UpdateModel, u=0 lands on offset 1 (Indigo) and u=1 on
                    // offset 0 (Red), so the highest texture value shows red.
                    brush.StartPoint = new Point(1, 0);
                    brush.EndPoint = new Point(0, 0);
                    break;
                case 3:
                    brush.StartPoint = new Point(0, 1);
                    brush.EndPoint = new Point(0, 0);
                    break;
                case 4:
                    brush.StartPoint = new Point(0, 0);
                    brush.EndPoint = new Point(0, 1);
                    break;
                default:
                    // Any type outside 1..4 skips the stops below and returns the Helix rainbow
                    // brush instead.
                    return BrushHelper.CreateRainbowBrush();
            }
            brush.GradientStops.Add(new GradientStop(Colors.Red, 0));
            brush.GradientStops.Add(new GradientStop(Colors.Orange, 0.20));
            brush.GradientStops.Add(new GradientStop(Colors.Yellow, 0.35));
            brush.GradientStops.Add(new GradientStop(Colors.GreenYellow, 0.45));
            brush.GradientStops.Add(new GradientStop(Colors.LightBlue, 0.55));
            brush.GradientStops.Add(new GradientStop(Colors.Violet, 0.7));
            brush.GradientStops.Add(new GradientStop(Colors.Indigo, 1));
            return brush;
        }
        //light brushes
        public Brush MyLightSurfaceBrush(int type = 1)
        {
            // Same axis choice as MyRainbowSurfaceBrush, with a red-to-cyan palette; an unknown
            // type still falls back to the Helix rainbow brush.
            LinearGradientBrush brush = new LinearGradientBrush();
            switch (type)
            {
                case 1:
                    brush.StartPoint = new Point(0, 0);
                    brush.EndPoint = new Point(1, 0);
                    break;
                case 2:
                    brush.StartPoint = new Point(1, 0);
                    brush.EndPoint = new Point(0, 0);
                    break;
                case 3:
                    brush.StartPoint = new Point(0, 1);
                    brush.EndPoint = new Point(0, 0);
                    break;
                case 4:
                    brush.StartPoint = new Point(0, 0);
                    brush.EndPoint = new Point(0, 1);
                    break;
                default:
                    return BrushHelper.CreateRainbowBrush();
            }
            brush.GradientStops.Add(new GradientStop(Colors.Red, 0));
            brush.GradientStops.Add(new GradientStop(Colors.Salmon, 0.25));
            brush.GradientStops.Add(new GradientStop(Colors.LightPink, 0.4));
            brush.GradientStops.Add(new GradientStop(Colors.Violet, 0.55));
            brush.GradientStops.Add(new GradientStop(Colors.LightCyan, 0.7));
            brush.GradientStops.Add(new GradientStop(Colors.PowderBlue, 0.85));
            brush.GradientStops.Add(new GradientStop(Colors.Cyan, 1));
            return brush;
        }
        //axial brushes:
        public Brush MyRainbowAxialSurfaceBrush()
        {
            // All three quantities share the same brushes: surface brushes use type 2 and legend
            // brushes use type 4, so red is at the top of the vertical legend, matching the red
            // high end on the surface.
            return MyRainbowSurfaceBrush(2);
        }
        public Brush MyLightAxialSurfaceBrush()
        {
            return MyLightSurfaceBrush(2);
        }
        public Brush MyRainbowAxialLegendBrush()
        {
            return MyRainbowSurfaceBrush(4);
        }
        public Brush MyLightAxialLegendBrush()
        {
            return MyLightSurfaceBrush(4);
        }
        //moment brushes
        public Brush MyRainbowMomentSurfaceBrush()
        {
            return MyRainbowSurfaceBrush(2);
        }
        public Brush MyLightMomentSurfaceBrush()
        {
            return MyLightSurfaceBrush(2);
        }
        public Brush MyRainbowMomentLegendBrush()
        {
            return MyRainbowSurfaceBrush(4);
        }
        public Brush MyLightMomentLegendBrush()
        {
            return MyLightSurfaceBrush(4);
        }
        //displacement brushes
        public Brush MyRainbowDisplacementSurfaceBrush()
        {
            return MyRainbowSurfaceBrush(2);
        }
        public Brush MyLightDisplacementSurfaceBrush()
        {
            return MyLightSurfaceBrush(2);
        }
        public Brush MyRainbowDisplacementLegendBrush()
        {
            return MyRainbowSurfaceBrush(4);
        }
        public Brush MyLightDisplacementLegendBrush()
        {
            return MyLightSurfaceBrush(4);
        }

        public SurfacePlotVisual3D()
        {
            // Defaults give a rainbow axial-force plot, and the material and legend brush are
            // built at once, so the visual has them before the first UpdateModel.
            FontSize = 0.21;
            LineThickness = 0.0375;
            ColorScheme = 1;
            LegendType = 1;
            SurfaceMaterial = MaterialHelper.CreateMaterial(GetSurfaceMaterial(ColorScheme, LegendType));
            LegendBrush = GetLegendBrush(ColorScheme, LegendType);
        }

        // legend_type - 1 = Axial;  2 = Moment; 3 = Displacement
        // color_sheme - 0 = Default; 1 = Rainbow; 2 = Light
        public Brush GetSurfaceMaterial(int colorscheme, int legendtype)
        {
            // A zero in either argument resets both to 1. For example, (2, 0) becomes rainbow
            // axial, not light axial.
            if(colorscheme == 0 || legendtype == 0)
            {
                legendtype = 1;
                colorscheme = 1;
            }
            switch (legendtype)
            {
                case 1:
                    LegendTitle = "Axial Force";
                    // Any colorscheme other than 1 picks the light palette.
                    if (colorscheme == 1)
                        return MyRainbowAxialSurfaceBrush();
                    else
                        return MyLightAxialSurfaceBrush();
                case 2:
                    LegendTitle = "Moment";
                    if(colorscheme == 1)
                      return MyRainbowMomentSurfaceBrush();
                    else
                        return MyLightMomentSurfaceBrush();
                case 3:
                    LegendTitle = "Displacement";
                    if(colorscheme == 1)
                        return MyRainbowDisplacementSurfaceBrush();
                    else
                        return MyLightDisplacementSurfaceBrush();
                // A legendtype outside 1..3 leaves LegendTitle unchanged and returns the Helix
                // rainbow brush after the message.
                default:
                    MessageBox.Show("GetSurfaceMaterial: invalid colorscheme = " + colorscheme.ToString());
                    return BrushHelper.CreateRainbowBrush();
            }
        }
        public Brush GetLegendBrush(int colorscheme, int legendtype)
        {
            // Mirrors GetSurfaceMaterial's choices, but returns the vertical legend variants of
            // the same palettes.
            if (colorscheme == 0 || legendtype == 0)
            {
                legendtype = 1;
                colorscheme = 1;
            }
            switch (legendtype)
            {
                case 1:
                    LegendTitle = "Axial Force";
                    if (colorscheme == 1)
                        return MyRainbowAxialLegendBrush();
                    else
                        return MyLightAxialLegendBrush();
                case 2:
                    LegendTitle = "Moment";
                    if (colorscheme == 1)
                        return MyRainbowMomentLegendBrush();
                    else
                        return MyLightMomentLegendBrush();
                case 3:
                    LegendTitle = "Displacement";
                    if (colorscheme == 1)
                        return MyRainbowDisplacementLegendBrush();
                    else
                        return MyLightDisplacementLegendBrush();
                default:
                    MessageBox.Show("GetSurfaceMaterial: invalid colorscheme = " + colorscheme.ToString());
                    return BrushHelper.CreateRainbowBrush();
            }
        }
        public Material SurfaceMaterial { get; set; }

        public Brush LegendBrush { get; set; }
        /// <summary>
        /// Read at the start of each UpdateModel, so changing them takes effect on the next
        /// rebuild.
        /// </summary>
        public int ColorScheme { get; set; }
        public int LegendType { get; set; }

        /// <summary>
        /// xCheck and yCheck only turn the grid tubes along each axis on or off; tick labels, axis
        /// titles and the bounding box are always added.
        /// </summary>
        public void  UpdateModel(bool xCheck, bool yCheck) //Graph tubes
        {
            // Rebuilt first so the surface and legend follow the current ColorScheme and
            // LegendType.
            SurfaceMaterial = MaterialHelper.CreateMaterial(GetSurfaceMaterial(ColorScheme, LegendType));
            LegendBrush = GetLegendBrush(ColorScheme, LegendType);

            Model3DGroup group = new Model3DGroup();

            // ito yung label initializations and checkers
            int nrows = Points.GetUpperBound(0) + 1;
            int ncols = Points.GetUpperBound(1) + 1;

            int nrows1 = SurfaceTexture.GetUpperBound(0) + 1;
            int ncols1 = SurfaceTexture.GetUpperBound(1) + 1;

            // Each vertex needs a texture value at the same index, so both grids must have
            // identical dimensions.
            if (nrows != nrows1 || ncols != ncols1)
            {
                MessageBox.Show(" UpdateModel: points and texture mismatch");
                return;
            }
            if (Rows != nrows || Columns != ncols)
            {
                MessageBox.Show(" UpdateModel: Rows or Columns do not match");
                MessageBox.Show(" UpdateModel: Rows = " + Rows.ToString() + " , " + nrows.ToString());
                MessageBox.Show(" UpdateModel: Columns = " + Columns.ToString() + " , " + ncols.ToString());
                return;
            }

            // Seeded with opposite extremes so the first point processed sets each minimum and
            // maximum.
            double minx = double.MaxValue;
            double maxx = double.MinValue;
            double miny = double.MaxValue;
            double maxy = double.MinValue;
            double minz = double.MaxValue;
            double maxz = double.MinValue;
            double texmin = double.MaxValue;
            double texmax = double.MinValue;

            Point3D[,] scaledPoints = new Point3D[nrows, ncols];

            for (int irow = 0; irow < nrows; irow++)
            {
                for (int icol = 0; icol < ncols; icol++)
                {
                    double x = Points[irow, icol].X;
                    double y = Points[irow, icol].Y;
                    double z = Points[irow, icol].Z;
                    maxx = Math.Max(maxx, x);
                    maxy = Math.Max(maxy, y);
                    maxz = Math.Max(maxz, z);
                    minx = Math.Min(minx, x);
                    miny = Math.Min(miny, y);
                    minz = Math.Min(minz, z);
                    double texz = SurfaceTexture[irow, icol].Z;
                    texmax = Math.Max(texmax, texz);
                    texmin = Math.Min(texmin, texz);
                }
            }
            // Published before scaling, so these are raw data ranges.
            MinX = minx; MaxX = maxx;
            MinY = miny; MaxY = maxy;
            MinZ = minz; MaxZ = maxz;
            TextureMinZ = texmin; TextureMaxZ = texmax;

            // Adjust scale: 
            double deltax = maxx - minx;
            // Example: x from 0 to 5 gives xscale 2. With y spanning 10 and YXratio 1, yscale is
            // 2*(5/10) = 1. With z spanning 2 and ZXratio 0.5, zscale is 2*(5/2*0.5) = 2.5, so the
            // box is 10 by 10 by 5.
            double deltay = maxy - miny;
            double deltaz = maxz - minz;
            double xscale = 10.0 / Math.Abs(deltax);
            double yscale = xscale * Math.Abs(deltax / deltay * YXratio);
            double zscale = xscale * Math.Abs(deltax / deltaz * ZXratio);
            
            // Abs keeps the scales non-negative, so this stop is reached when YXratio or ZXratio
            // is zero, or when a range is zero (a flat result), which makes a scale infinite or NaN.
            if(xscale <= 0 || yscale <=0 || zscale <= 0 || double.IsInfinity(xscale + yscale + zscale) || double.IsNaN(xscale + yscale + zscale))
            {
                MessageBox.Show(" UpdateModel: x,y,z scales = " + xscale.ToString() + " , " + yscale.ToString() + " , " + zscale.ToString());
                return;
            }

            double sminx;
            double smaxx;
            double sminy;
            double smaxy;
            double sminz;
            double smaxz;
            double sintervalx;
            double sintervaly;
            double sintervalz;

            // Scaled values are plain products, not offsets, so the box starts at xscale*minx
            // rather than at 0.
            sminx = xscale * minx;
            smaxx = xscale * maxx;
            sminy = yscale * miny;
            smaxy = yscale * maxy;
            sMaxY = yscale * maxy;
            sminz = zscale * minz;
            smaxz = zscale * maxz;
            // Scaled x range and top of the z range, also kept for titlebillboard.
            sMinX = sminx; sMaxX = smaxx; sMaxZ = smaxz;
            sintervalx = xscale * IntervalX;
            sintervaly = yscale * IntervalY;
            sintervalz = zscale * IntervalZ;

            // Texture coordinates for AddRectangularMesh, one per vertex, in the same [row,
            // column] layout.
            System.Windows.Point[,] txt = new System.Windows.Point[nrows, ncols];

            for (int irow = 0; irow < nrows; irow++)
            {
                for (int icol = 0; icol < ncols; icol++)
                {

                    // Maps texture Z to 0..1. Example: min 2, max 6, Z 5 gives 0.75. The same
                    // value goes into u and v, so only the gradient axis matters. A uniform
                    // texture maps to 0.
                    double t = TextureMaxZ == TextureMinZ ? 0.0 : (SurfaceTexture[irow, icol].Z - TextureMinZ) / (TextureMaxZ - TextureMinZ);
                    txt[irow, icol] = new System.Windows.Point(t, t);
                    // Point3D is a struct, so this copies the point; scaling the copy leaves
                    // Points untouched.
                    scaledPoints[irow, icol] = Points[irow, icol];
                    scaledPoints[irow, icol].X *= xscale;
                    scaledPoints[irow, icol].Y *= yscale;
                    scaledPoints[irow, icol].Z *= zscale;
                    
                }
            }

            MeshBuilder builder = new MeshBuilder();
            // Neither direction is closed, so the first and last rows and columns are not joined.
            builder.AddRectangularMesh(scaledPoints, txt, false, false);


            //for where the surface is placed
            GeometryModel3D surface = new GeometryModel3D(builder.ToMesh(false), this.SurfaceMaterial);
            // Using the same material on the back keeps the surface colored when viewed from
            // below.
            surface.BackMaterial = surface.Material;
            group.Children.Add(surface);
            //until here...
            // The labels around the plot box
            MeshBuilder labelPlaneMesh = new MeshBuilder();
            FontSize = 0.21;
            LineThickness = 0.0375;

            // model is reused for every label. The x loop below starts at sminx, steps by
            // sintervalx and allows 1% past smaxx for accumulated rounding.
            GeometryModel3D model;
                // The labels along the x-axis
   		    for (double x = sminx; x <= smaxx * 1.01; x+= sintervalx)
            {
                // Converts x to a fractional column index, treating columns as evenly spaced.
                // Example: sminx 0, smaxx 10, 6 columns, x 4 gives dx 2.
                var dx = (x - sminx) / (smaxx - sminx) * (ncols - 1);
                var ptlist = new List<Point3D>();
                // Samples every row at that column, pinning X to the tick value so the curve lies
                // in one x plane across the surface.
                for (int i = 0; i < nrows; i++)
                {
                    var p = BilinearInterpolation(scaledPoints, i, dx);
                    p.X = x;
                    ptlist.Add(p);
                }
                // Drops to the floor (sminz) at the far y edge and runs back to the near edge; the
                // closed tube then joins back to the first surface point.
                ptlist.Add(new Point3D(x, smaxy, sminz));
                ptlist.Add(new Point3D(x, sminy, sminz));
                
                  if (xCheck)
                      labelPlaneMesh.AddTube(ptlist, LineThickness, 9, true, false, false);

                // Dividing by xscale turns the scaled position back into the raw value, printed
                // with no decimals on the floor 2.5 font sizes before sminy.
                model = TextCreator.CreateTextLabelModel3D((x / xscale).ToString("F0", CultureInfo.InvariantCulture), Brushes.Black, true, FontSize, new Point3D(x, sminy - FontSize * 2.5, sminz), new Vector3D(1.0, 0.0, 0.0), new Vector3D(0.0, 1.0, 0.0));
                group.Children.Add(model);


            }
            //The Xlabel Model

            FontSize = FontSize + 0.035;
                // Axis titles use a font 0.035 larger than the ticks and sit six font sizes beyond
                // the edge of the box.
                model = TextCreator.CreateTextLabelModel3D(Xlabel.ToString(), Brushes.Black, true, FontSize, new Point3D((sminx + smaxx) / 2.0, sminy - FontSize * 6, sminz), new Vector3D(1.0, 0.0, 0.0), new Vector3D(0.0, 1.0, 0.0));
                group.Children.Add(model);
            // Restored so the y ticks use the standard sizes again.
            FontSize = 0.21;
            LineThickness = 0.0375;

            //The labels along the y-axis. n is how many labels in a single axis
            for (double y = sminy; y <= smaxy * 1.01; y+= sintervaly)
            {
                double t;
                if (yscale == 0)
                    t = 1.0;
                else
                    t = y / yscale;

                // Converts y to a fractional row index, treating rows as evenly spaced from sminy
                // to smaxy.
                var dy = (y - sminy) / (smaxy - sminy) * (nrows - 1);
                var ptlist = new List<Point3D>();

                // Samples columns 0 through ncols-2 along that row position, then ends the open
                // tube at (smaxx, y, smaxz).
                for (int j = 0; j < ncols - 1; j++)
                    ptlist.Add(BilinearInterpolation(scaledPoints, dy, j));
                ptlist.Add(new Point3D(smaxx, y, smaxz));
                
                if(yCheck)
                labelPlaneMesh.AddTube(ptlist, LineThickness, 9, false, false, false);
                // "F" prints two decimals under the invariant culture, unlike the whole numbers
                // used on the x and z ticks.
                model = TextCreator.CreateTextLabelModel3D(t.ToString("F", CultureInfo.InvariantCulture), Brushes.Black, true, FontSize, new Point3D(sminx - FontSize * 3, y, sminz), new Vector3D(1.0, 0.0, 0.0), new Vector3D(0.0, 1.0, 0.0));
                group.Children.Add(model);

            }
	
            //The Ylabel Model
            FontSize = FontSize + 0.035;
                // Direction (0,1,0) with up (-1,0,0) makes the title read along the y axis, lying
                // flat on the floor.
                model = TextCreator.CreateTextLabelModel3D(Ylabel.ToString(), Brushes.Black, true, FontSize, new Point3D(sminx - FontSize * 6, (sminy + smaxy) / 2.0, sminz), new Vector3D(0.0, 1.0, 0.0), new Vector3D(-1.0, 0.0, 0.0));
                group.Children.Add(model);

            FontSize = 0.21;
            LineThickness = 0.0375;

            // The labels along the z-axis
            for (double z = ((int)(sminz / sintervalz)) * sintervalz; z <= smaxz + double.Epsilon; z+= sintervalz)
            {
                // The first z tick is sminz rounded toward zero to a multiple of the interval. For
                // example, sminz 1.3 with interval 0.5 starts at 1.0. Ticks stand upright in the
                // plane at y = smaxy, and no grid tubes are drawn for z.
                model = TextCreator.CreateTextLabelModel3D((z / zscale).ToString("F0", CultureInfo.InvariantCulture), Brushes.Black, true, FontSize, new Point3D(sminx - FontSize * 3, smaxy, z), new Vector3D(1.0, 0.0, 0.0), new Vector3D(0.0, 0.0, 1.0));
                group.Children.Add(model);


            }
            //the Zlabel Model
            FontSize = FontSize + 0.035;
            model = TextCreator.CreateTextLabelModel3D(Zlabel.ToString(), Brushes.Black, true, FontSize, new Point3D(sminx - FontSize * 6, smaxy, (sminz + smaxz) / 2.0), new Vector3D(0.0, 0.0, 1.0), new Vector3D(1, 0.0, 0.0));
            group.Children.Add(model);

           // Box edges go into the same mesh as the grid tubes, so all lines are drawn as one
           // black model.
           Rect3D rectangle = new Rect3D(sminx, sminy, sminz, smaxx - sminx, smaxy - sminy, smaxz - sminz);
            labelPlaneMesh.AddBoundingBox(rectangle, LineThickness);
            GeometryModel3D labelPlane = new GeometryModel3D(labelPlaneMesh.ToMesh(false), Materials.Black);

            // Leaves these values on the properties after the build; the next UpdateModel resets
            // them before using them.
            FontSize = 0.245;
            LineThickness = 0.0375 + 0.006250;

            group.Children.Add(labelPlane);

            // Lights is read once here, creating a new light group for this model.
            group.Children.Add(Lights);

            // Assigning Content swaps the whole plot at once.
            Content = group;
        }

        /// <summary>
        /// Samples the grid at fractional row i and column j. The grid needs at least two rows and
        /// two columns, because the base indices are pulled back to nrows-2 and ncols-2.
        /// </summary>
        private static Point3D BilinearInterpolation(Point3D[,] p, double i, double j)
        {
            // These hold the row and column counts.
            int nrows = p.GetUpperBound(0) + 1;
            int ncols = p.GetUpperBound(1) + 1;
            int irow = (int)i;
            int jcol = (int)j;
            // At the last row, i = nrows-1, irow becomes nrows-2 and the weight becomes 1, which
            // gives exactly the last row instead of reading past the end.
            if (irow + 1 >= nrows)
                irow = nrows - 2;
            if (jcol + 1 >= ncols)
                jcol = ncols - 2;
            if (i < 0)
                i = 0;
            if (j < 0)
                j = 0;
            // wx weights rows and wy weights columns. Example: i=1.25, j=2.5 blends rows 1 and 2
            // at 0.75 and 0.25, then columns 2 and 3 equally.
            double wx = i - irow;
            double wy = j - jcol;
            var p00 = p[irow, jcol].ToVector3D();
            var p01 = p[irow, jcol + 1].ToVector3D();
            var p10 = p[irow + 1, jcol].ToVector3D();
            var p11 = p[irow + 1, jcol + 1].ToVector3D();
            var p0 = (p00 * (1 - wx)) + p10 * wx;
            var p1 = (p01 * (1 - wx)) + p11 * wx;
            var result = (p0 * (1 - wy)) + p1 * wy;

            return result.ToPoint3D();
        }

        public BillboardTextVisual3D titlebillboard()
        {
            // Billboard text keeps facing the camera. Its font size of 14 is fixed and separate
            // from the FontSize used for the axis labels.
            BillboardTextVisual3D billboardTextVisual3D = new BillboardTextVisual3D
                {   // ito nilalagay yung title
                    Text = SurfaceTitle,
                    FontSize = 14,
                    Background = Brushes.Yellow,
                    Foreground = Brushes.Black,
                    FontWeight = FontWeights.Bold,
                    BorderBrush = Brushes.Blue,
                    BorderThickness = new Thickness(3),
                    Padding = new Thickness(5)
                };

            // Reads sMinX, sMaxX, sMaxY and sMaxZ as set by UpdateModel, so call that first.
            // TitlePosition is an offset from this anchor, above the middle of the x range.
            billboardTextVisual3D.Position = new Point3D((sMinX + sMaxX) * 0.5 + TitlePosition.X, sMaxY + TitlePosition.Y, sMaxZ + TitlePosition.Z);

            return billboardTextVisual3D;
        }
    }
}
