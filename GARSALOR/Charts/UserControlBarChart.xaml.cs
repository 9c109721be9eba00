/*
 * Draws a bar chart on two canvases once both a chart style and a non-empty list of data series
 * have arrived through dependency properties. The shared property-changed callback copies each
 * value into uccs or ucdcs and sets a flag for that input. When both flags are set, it builds the
 * chart and clears the flags. Resizing the grid redraws with whatever style and data are current,
 * and the save button renders the text canvas to a PNG file the user picks.
 */
using System;
using System.Collections.Generic;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Documents;
using System.Windows.Media;
using System.Windows.Media.Imaging;
using System.Windows.Controls.Primitives;
using GARSALOR;
using Microsoft.Win32;
using System.IO;

namespace GARSALOR.Charts
{
    /// <summary>
    /// Interaction logic for UserControlBarChart.xaml
    /// </summary>
    /// 
    public partial class UserControlBarChart : UserControl
    {
        /// <summary>
        /// Counts instances constructed in the process; the constructor increments it and nothing
        /// here decrements it.
        /// </summary>
        public static int objectcount = 0;

        public UserControlBarChart()
        {
            InitializeComponent();
            objectcount++;
            // Default style and data objects let a resize draw before any binding supplies them;
            // they are replaced when the dependency properties are set.
            uccs = new ChartStyleGridlines();
            ucdcs = new DataCollectionStem();

            ucbarchartstyle = 0;
            ucbarseriesdata = 0;
            parmcount = 0;
        }

        public ChartStyleGridlines uccs
        {
            get;
            set;
        }

        public DataCollectionStem ucdcs
        {
            get;
            set;
        }

        /// <summary>
        /// Incremented for each non-null style and each non-null data list assigned, and never
        /// reset in this class.
        /// </summary>
        public int parmcount
        {
            get;
            set;
        }

        /// <summary>
        /// Becomes 1 when a non-null style arrives and returns to 0 after a draw; it is assigned,
        /// not incremented, so repeated styles still give 1.
        /// </summary>
        public Int16 ucbarchartstyle
        {
            get;
            set;
        }

        /// <summary>
        /// Becomes 1 only for a data list with at least one series, so an empty list never triggers
        /// a draw.
        /// </summary>
        public Int16 ucbarseriesdata
        {
            get;
            set;
        }

        /// <summary>
        /// Drawing order matters: both canvases are emptied first, then the style draws axes and
        /// gridlines, and only if that succeeds are the bars added against the same style object.
        /// </summary>
        private void AddBarChart()
        {
            ClearBarChart();

            // The canvases are reassigned on every draw because uccs may have been replaced by a
            // newly bound style.
            uccs.ChartCanvas = barchartCanvas;
            uccs.TextCanvas = bartextCanvas;

            // On failure the canvases stay cleared and no bars are drawn.
            if (uccs.AddBarChartStyle() == false)
            {
                return;
            }

            ucdcs.AddBars(uccs);
        }

        public void ClearBarChart()
        {
            barchartCanvas.Children.Clear();

            // Removes every child of the text canvas except the first one, at index 0.
            bartextCanvas.Children.RemoveRange(1, bartextCanvas.Children.Count - 1);
        }

        private void barchartGridChanged(object sender, SizeChangedEventArgs e)
        {
            // The text canvas is sized to the grid before redrawing, so the chart is drawn against
            // the new dimensions.
            bartextCanvas.Width = barchartGrid.ActualWidth;
            bartextCanvas.Height = barchartGrid.ActualHeight;

            AddBarChart();
        }

        /// <summary>
        /// Both dependency properties route to the same static callback, which tells them apart by
        /// name.
        /// </summary>
        public static DependencyProperty UCBarChartStyleProperty = DependencyProperty.Register("UCBarChartStyle", typeof(ChartStyleGridlines), typeof(UserControlBarChart),
                new FrameworkPropertyMetadata(null, FrameworkPropertyMetadataOptions.AffectsRender, new PropertyChangedCallback(OnPropertyChanged)));

        public ChartStyleGridlines UCBarChartStyle
        {
            get { return (ChartStyleGridlines)GetValue(UCBarChartStyleProperty); }
            set { SetValue(UCBarChartStyleProperty, value); }
        }

        public static DependencyProperty UCBarSeriesDataProperty = DependencyProperty.Register("UCBarSeriesData", typeof(List<DataSeries>), typeof(UserControlBarChart),
                new FrameworkPropertyMetadata(null, FrameworkPropertyMetadataOptions.AffectsRender, new PropertyChangedCallback(OnPropertyChanged)));

        public List<DataSeries> UCBarSeriesData
        {
            get { return (List<DataSeries>)GetValue(UCBarSeriesDataProperty); }
            set { SetValue(UCBarSeriesDataProperty, value); }
        }

        private static void OnPropertyChanged(DependencyObject sender, DependencyPropertyChangedEventArgs e)
        {
            UserControlBarChart lcc = sender as UserControlBarChart;

            // ToString on a DependencyProperty returns its registered name, so this matches the
            // name given to Register.
            if (e.Property.ToString() == "UCBarChartStyle")
            {
                if (lcc.UCBarChartStyle != null)
                {
                    lcc.uccs = lcc.UCBarChartStyle;
                    lcc.ucbarchartstyle = 1;
                    lcc.parmcount++;
                }
                else
                {
                    MessageBox.Show(" OnPropertyChanged: UCBarChartStyle null");
                }
            }
            if (e.Property.ToString() == "UCBarSeriesData")
            {
                if (lcc.UCBarSeriesData != null)
                {
                    // The assigned list replaces the series of earlier assignments.
                    lcc.ucdcs.DataList.Clear();
                    if (lcc.UCBarSeriesData.Count > 0)
                    {
                        foreach (DataSeries ds in lcc.UCBarSeriesData)
                        {
                            // A blocking message box appears for each series before it is added.
                            MessageBox.Show(" OnPropertyChanged: barchartseries lcc.UCBarSeriesData name = " + ds.SeriesName);

                            lcc.ucdcs.DataList.Add(ds);
                        }
                        lcc.ucbarseriesdata = 1;
                    }
                    lcc.parmcount++;
                }
                else
                {
                    MessageBox.Show(" OnPropertyChanged: UCBarSeriesData null");
                }
            }

            // Example: setting the style gives 1 + 0, so nothing is drawn; setting non-empty data
            // afterwards gives 1 + 1 = 2, which draws the chart and resets both flags to 0.
            if ((lcc.ucbarchartstyle + lcc.ucbarseriesdata) > 1)
            {
                lcc.AddBarChart();
                lcc.ucbarchartstyle = 0;
                lcc.ucbarseriesdata = 0;
            }
        }

        private void Save_Button_Click(object sender, RoutedEventArgs e)
        {
            SaveFileDialog dlg = new SaveFileDialog();

            dlg.FileName = "BarChart"; // Default file name

            dlg.DefaultExt = ".png"; // Default file extension

            dlg.InitialDirectory = System.Environment.GetFolderPath(System.Environment.SpecialFolder.MyComputer);
            dlg.Filter = " (.png)|*.png"; // Filter files by extension

            bool? result = dlg.ShowDialog();

            if (result == true)
            {
                // Exports the text canvas, which the resize handler keeps the same size as the
                // grid.
                ExportToPNG(dlg.FileName, uccs.TextCanvas);
            }
        }

        public void ExportToPNG(string imgpath, Canvas surface)
        {
            Uri path = new Uri(imgpath);
            if (path == null) return;
            // Save current canvas transform
            Transform transform = surface.LayoutTransform;
            // reset current transform (in case it is scaled or rotated)
            surface.LayoutTransform = null;
            try
            {

                // Unconstrained size for measuring
                Size size = new Size(double.PositiveInfinity, double.PositiveInfinity);
                // Measure and arrange the surface
                // VERY IMPORTANT
                surface.Measure(size);
                // Arranging at the current actual size keeps the laid-out dimensions, so a 600.7
                // by 400 canvas becomes a 600 by 400 pixel bitmap at 96 DPI after the integer
                // casts.
                Size sz = new Size(surface.ActualWidth, surface.ActualHeight);
                surface.Arrange(new Rect(sz));
                //
                // Create a render bitmap and push the surface to it
                RenderTargetBitmap renderBitmap =
                  new RenderTargetBitmap((Int32)surface.ActualWidth,
                    (Int32)surface.ActualHeight,
                    96d,
                    96d,
                    PixelFormats.Pbgra32);
                // Because the layout transform was cleared above, the bitmap is rendered without
                // any scaling or rotation.
                renderBitmap.Render(surface);

                // Create a file stream for saving image
                using (FileStream outStream = new FileStream(path.LocalPath, FileMode.Create))
                {

                    // Use png encoder for our data
                    PngBitmapEncoder encoder = new PngBitmapEncoder();
                    // push the rendered bitmap to it
                    encoder.Frames.Add(BitmapFrame.Create(renderBitmap));
                    // save the data to the stream
                    encoder.Save(outStream);
                }
            }
            catch (Exception ex)
            {
                // A locked or read-only file, or an element of zero size, is reported and the
                // transform still restored.
                MessageBox.Show(" ExportToPNG: " + ex.Message);
            }
            finally
            {
                // Restore previously saved layout
                surface.LayoutTransform = transform;
            }
        }
    }
}
