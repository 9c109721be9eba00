/*
 * Holds surface grid data, texture, grid size and style for binding. Each setter raises
 * PropertyChanged with its property name. Writing into an element of MyPoints or MyTexture does
 * not run a setter, so the whole array has to be assigned again to notify listeners.
 * GetPointFromIndex turns a row and column index into an x,y position in the style's domain.
 * Callers can store two-argument functions in MyFunction and MyTexFunction.
 */
using System;
using System.ComponentModel;
using System.Windows;
using System.Windows.Media.Media3D;

namespace GARSALOR.Surface
{


    public class SurfaceView : INotifyPropertyChanged
    {
        public Func<double, double, double> MyFunction { get; set; }
        public Func<double, double, double> MyTexFunction { get; set; }

        private Point3D[,] _mypoints;
        public Point3D[,] MyPoints
        {
            get { return _mypoints; }
            set
            {
                _mypoints = value;
                OnPropertyChanged("MyPoints");
            }
        }
        private Point3D[,] _mytexture;
        public Point3D[,] MyTexture
        {
            get { return _mytexture; }
            set
            {
                _mytexture = value;
                OnPropertyChanged("MyTexture");
            }
        }
        private int _myrows;
        public int MyRows
        {
            get { return _myrows; }
            set
            {
                _myrows = value;
                OnPropertyChanged("MyRows");
            }
        }
        private int _mycolumns;
        public int MyColumns
        {
            get { return _mycolumns; }
            set
            {
                _mycolumns = value;
                OnPropertyChanged("MyColumns");
            }
        }

        private SurfaceStyle _mystyle;
        public SurfaceStyle MyStyle
        {
            get { return _mystyle; }
            set
            {
                _mystyle = value;
                OnPropertyChanged("MyStyle");
            }
        }

        public SurfaceView()
        {
            MyStyle = new SurfaceStyle();
        }

        /// <summary>
        /// j maps to x and i maps to y. Example: MinX 0, MaxX 6, MyColumns 7, j 3 gives x 3. With
        /// one column the division is by zero in floating point, so j 0 gives NaN.
        /// </summary>
        public Point GetPointFromIndex(int i, int j)
        {
            double mx = MyStyle.MinX + (double)j / (MyColumns - 1) * (MyStyle.MaxX - MyStyle.MinX);
            double my = MyStyle.MinY + (double)i / (MyRows - 1) * (MyStyle.MaxY - MyStyle.MinY);
            return new Point(mx, my);
        }

        public event PropertyChangedEventHandler PropertyChanged;

        private void OnPropertyChanged(string property)
        {
            // Skips raising the event when nothing is subscribed.
            if (PropertyChanged != null)
                PropertyChanged(this, new PropertyChangedEventArgs(property));
        }
    }

}
