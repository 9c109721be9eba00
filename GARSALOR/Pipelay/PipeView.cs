/*
 * Builds a 3D tube for a pipe model by refining its coarse path. Between each pair of neighbouring
 * nodes it inserts three extra points at quarter spacing, placed on a cubic Hermite curve from the
 * node positions and slopes, plus three texture values found by straight-line interpolation.
 * updatepipevisual calls generatenewpath and generatenewtexture, checks that both results are
 * non-empty and equal in length, and hands them to a HelixToolkit TubeVisual3D. If the check
 * fails, it uses the model's unrefined Path and Texture instead.
 */
using HelixToolkit.Wpf;
using GARSALOR.GridSupport;
using System;
using System.Windows;
using System.Windows.Media;
using System.Windows.Media.Media3D;
using System.Windows.Media.Effects;
using System.Linq;
using Point3D = System.Windows.Media.Media3D.Point3D;

namespace GARSALOR.Pipelay
{
    public class PipeView : ModelVisual3D
    {
        /// <summary>
        /// Half the tube diameter: Diameter is set to twice this, so the default 9.0 gives 18.
        /// </summary>
        public double PipeDiameterScale { get; set; } = 9.0;
        public ModelVisual3D updatepipevisual(PipeModel pm)
        {
            ModelVisual3D mv1 = new ModelVisual3D();
            Point3DCollection pc1 = new Point3DCollection();
            DoubleCollection dc1 = new DoubleCollection();
            #region creating brush 
            LinearGradientBrush brush = BrushHelper.CreateRainbowBrush(true);
            brush.StartPoint = new Point(1.0D, 0.5d);
            brush.EndPoint = new Point(0.0D, 0.5d);
            #endregion

            #region updating pipe path and texture 
            pc1 = generatenewpath(pm);
            dc1 = generatenewtexture(pm);
            // The tube needs one texture value per path point, so an empty or mismatched
            // refinement falls back to the raw model lists and shows both counts in a message box.
            if (pc1.Count <= 0 || pc1.Count != dc1.Count)
            {
                pc1 = pm.Path;
                dc1 = pm.Texture;
                MessageBox.Show("PipeView: path and texture counts = " + pc1.Count.ToString() + " , " + dc1.Count.ToString());
            }
            #endregion 
            TubeVisual3D pipevisual = new TubeVisual3D()
            {
                Fill = brush,
                Path = pc1,
                TextureCoordinates = dc1,
                Diameter = 2 * PipeDiameterScale,
                ThetaDiv = 32
            };
            mv1.Children.Add(pipevisual);
            return mv1;
        }
        /// <summary>
        /// Fills poly with the four cubic Hermite basis values at s in [0, 1], for start point,
        /// start slope, end point and end slope. At s = 0 they are 1, 0, 0, 0 and at s = 1 they are
        /// 0, 0, 1, 0, so the curve passes through both nodes; at s = 0.5 they are 0.5, 0.125, 0.5,
        /// -0.125.
        /// </summary>
        private void interpolatingfunctions(double s, double[] poly)
        {
            poly[0] = 1.0 - 3.0 * Math.Pow(s, 2.0) + 2.0 * Math.Pow(s, 3.0);
            poly[1] = s - 2.0 * Math.Pow(s, 2.0) + Math.Pow(s, 3.0);
            poly[2] = 3.0 * Math.Pow(s, 2.0) - 2.0 * Math.Pow(s, 3.0);
            poly[3] = -Math.Pow(s, 2.0) + Math.Pow(s, 3.0);
        }
        /// <summary>
        /// Evaluates the Hermite curve at distance s along an element of length ss. s is normalised
        /// to s / ss, and because the basis uses that unit parameter, each node slope is multiplied
        /// by ss to match it.
        /// </summary>
        private Point3D getcoordinate(double s, double ss, Point3D n1c, Point3D n1s,
                                      Point3D n2c, Point3D n2s)
        {
            double sn = s / ss;
            Point3D pp;
            pp = new Point3D(0, 0, 0);
            double[] polyf = new double[4];
            double _n1cx = n1c.X;
            double _n1sx = ss * n1s.X;
            double _n2cx = n2c.X;
            double _n2sx = ss * n2s.X;
            double _n1cy = n1c.Y;
            double _n1sy = ss * n1s.Y;
            double _n2cy = n2c.Y;
            double _n2sy = ss * n2s.Y;
            double _n1cz = n1c.Z;
            double _n1sz = ss * n1s.Z;
            double _n2cz = n2c.Z;
            double _n2sz = ss * n2s.Z;
            interpolatingfunctions(sn, polyf);
            pp.X = polyf[0] * _n1cx + polyf[1] * _n1sx + polyf[2] * _n2cx + polyf[3] * _n2sx;
            pp.Y = polyf[0] * _n1cy + polyf[1] * _n1sy + polyf[2] * _n2cy + polyf[3] * _n2sy;
            pp.Z = polyf[0] * _n1cz + polyf[1] * _n1sz + polyf[2] * _n2cz + polyf[3] * _n2sz;
            return pp;
        }
        private double interpolate(double s, double len, double value1, double value2)
        {
            if (len == 0) return 0;
            return value1 + (s / len) * (value2 - value1);

        }
        /// <summary>
        /// A path of n nodes gives 4(n - 1) + 1 points: each node, then points at a quarter, half
        /// and three quarters of the element, and finally the last node. For 3 nodes that is 9
        /// points; an empty path gives none and one node gives just that node.
        /// </summary>
        private Point3DCollection generatenewpath(PipeModel pm)
        {
            Point3DCollection path = new Point3DCollection();
            int n = pm.Path.Count;
            double len = 0;
            double d = 0;
            if (n == 0)
            {
                MessageBox.Show("PipeView: path empty");
                return path;
            }
            for (int i = 0; i < n - 1; i++)
            {
                Point3D pp = pm.Path[i];
                path.Add(pp);
                for (int segmentid = 1; segmentid < 4; segmentid++)
                {
                    // ElementLengths is read as a cumulative distance per node, so the difference
                    // is this element's length; it needs at least as many entries as Path.
                    len = pm.ElementLengths[i + 1] - pm.ElementLengths[i];
                    d = segmentid * (len / 4.0);
                    pp = getcoordinate(d, len, pm.Path[i], pm.SlopePath[i],
                        pm.Path[i + 1], pm.SlopePath[i + 1]);
                    path.Add(pp);
                }
            }
            path.Add(pm.Path[n - 1]);
            return path;
        }
        private DoubleCollection generatenewtexture(PipeModel pm)
        {
            DoubleCollection texture = new DoubleCollection();
            int n = pm.Texture.Count;
            double len = 0;
            double d = 0;
            // Texture must hold one value per path node, otherwise an empty texture is returned,
            // which makes updatepipevisual fall back.
            if (pm.Path.Count != n)
            {
                MessageBox.Show("PipeView: path and texture counts mismatch = " + pm.Path.Count.ToString() + " , " + n.ToString());
                return texture;

            }
            // An empty model gives an empty texture, as generatenewpath gives an empty path.
            if (n == 0)
                return texture;

            for (int i = 0; i < n - 1; i++)
            {
                texture.Add(pm.Texture[i]);
                for (int segmentid = 1; segmentid < 4; segmentid++)
                {
                    len = pm.ElementLengths[i + 1] - pm.ElementLengths[i];
                    d = segmentid * (len / 4.0);
                    // With node values 0 and 1, the three inserted values are 0.25, 0.5 and 0.75.
                    double value = interpolate(d, len, pm.Texture[i], pm.Texture[i + 1]);
                    texture.Add(value);
                }
            }
            texture.Add(pm.Texture[n - 1]);
            return texture;
        }
    }
}
