/*
 * A WPF control that draws a line chart on three canvases: chartCanvas holds the gridlines and
 * lines, textCanvas holds chartCanvas plus labels, and legendCanvas holds the legend. Style,
 * series and legend arrive through dependency properties. Each change callback copies the new
 * value into cs, dc or lg and sets a 0/1 flag. Once all three flags are set and series exist, the
 * chart is redrawn and the flags are reset. Resizing the grid or changing UCChecked redraws at
 * once, and the Save button renders textCanvas to a PNG file.
 */
using System.IO;
using System.Windows.Controls;
using System.Windows;
using System.Windows.Media;
using System.Windows.Media.Imaging;
using System;
using Microsoft.Win32;
using System.Collections.Generic;

namespace GARSALOR.Charts
{
    /// <summary>
    /// Interaction logic for UserControlLineChart.xaml
    /// </summary>
    public partial class UserControlLineChart : UserControl
    {
        /// <summary>
        /// The style that AddChart binds to the canvases; it is replaced by UCChartStyle whenever
        /// that property is set to a non-null value.
        /// </summary>
        public ChartStyleGridlines cs { get; set; }
        public Legend lg { get; set; }
        /// <summary>
        /// Its DataList is emptied and refilled from UCSeriesData; lines and legend are both drawn
        /// from it.
        /// </summary>
        public DataCollection dc { get; set; }
        public DataSeries ds { get; set; }
        /// <summary>
        /// Rises by one on each non-null set of style, series or legend and is never lowered here.
        /// After each of the three has been set once it is 3, so the next non-null style makes it 4
        /// and redraws straight away.
        /// </summary>
        public int parmcount { get; set; }
        /// <summary>
        /// Mirrors UCChecked and is passed to both the line drawing and the legend drawing.
        /// </summary>
        public bool schecked { get; set; }

        /// <summary>
        /// Shared by all instances and only ever incremented, once per constructed control.
        /// </summary>
        public static int objectcount=0;
        public UserControlLineChart()
        {
            InitializeComponent();
           
            objectcount++; 
            cs = new ChartStyleGridlines();
            lg = new Legend();
            dc = new DataCollection();
            ds = new DataSeries();
            // The flags start at 0, so a redraw driven by property changes waits until style,
            // series and legend have all arrived.
            ucchartstyle = 0;
            ucseriesdata = 0;
            uclegend = 0;
            schecked = true;
        }
        /// <summary>
        /// The canvases must be bound to cs before AddChartStyle, because the lines and legend are
        /// drawn on cs.ChartCanvas. If AddChartStyle returns false, the canvases are left cleared.
        /// </summary>
        private void AddChart(bool schecked)
        {
            ClearChart();
            cs.TextCanvas = textCanvas;
            cs.ChartCanvas = chartCanvas;
            if(!cs.AddChartStyle()) { return; }
            dc.AddLines(cs, schecked);
            lg.LegendCanvas = legendCanvas;
            lg.AddLegend(cs.ChartCanvas,dc,schecked);
        }
        /// <summary>
        /// Index 0 of each canvas is kept. In textCanvas that child is chartCanvas from the XAML,
        /// so removing it would detach the chart area. In chartCanvas it is the gridline path from
        /// the XAML, which the chart style reuses, so neither canvas is ever empty here.
        /// </summary>
        public void ClearChart()
        {
            legendCanvas.Children.Clear();
            chartCanvas.Children.RemoveRange(1, chartCanvas.Children.Count - 1);
            textCanvas.Children.RemoveRange(1, textCanvas.Children.Count - 1);
        }
        private void chartGridChanged(object sender, SizeChangedEventArgs e)
        {
            // textCanvas is sized to the grid so the style lays out against the current size;
            // every resize does a full redraw.
            textCanvas.Width = chartGrid.ActualWidth;// resize text canvas
            textCanvas.Height = chartGrid.ActualHeight;
            AddChart(schecked);
        }

        /// <summary>
        /// Defaults to null, and it shares its change callback with the series and legend
        /// properties.
        /// </summary>
        public static DependencyProperty UCChartStyleProperty =
            DependencyProperty.Register("UCChartStyle", typeof(ChartStyleGridlines), typeof(UserControlLineChart),
            new FrameworkPropertyMetadata(null, FrameworkPropertyMetadataOptions.AffectsRender, new PropertyChangedCallback(OnPropertyChanged)));

        public ChartStyleGridlines UCChartStyle
        {
            get { return (ChartStyleGridlines)GetValue(UCChartStyleProperty); }
            set { SetValue(UCChartStyleProperty, value); }
        }
        public static DependencyProperty UCSeriesDataProperty =
            DependencyProperty.Register("UCSeriesData", typeof(List<DataSeries>), typeof(UserControlLineChart),
            new FrameworkPropertyMetadata(null, FrameworkPropertyMetadataOptions.AffectsRender, new PropertyChangedCallback(OnPropertyChanged)));

        public List<DataSeries> UCSeriesData
        {
            get { return (List<DataSeries>)GetValue(UCSeriesDataProperty); }
            set { SetValue(UCSeriesDataProperty, value); }
        }
        public static DependencyProperty UCLegendProperty =
            DependencyProperty.Register("UCLegend", typeof(Legend), typeof(UserControlLineChart),
            new FrameworkPropertyMetadata(null, FrameworkPropertyMetadataOptions.AffectsRender, new PropertyChangedCallback(OnPropertyChanged)));

        public Legend UCLegend
        {
            get { return (Legend)GetValue(UCLegendProperty); }
            set { SetValue(UCLegendProperty, value); }
        }
        /// <summary>
        /// Defaults to true, matching the initial value of schecked. Its own callback redraws
        /// without checking the flags.
        /// </summary>
        public static DependencyProperty UCCheckedProperty =
            DependencyProperty.Register("UCChecked", typeof(bool), typeof(UserControlLineChart),
            new FrameworkPropertyMetadata(true, FrameworkPropertyMetadataOptions.AffectsRender, new PropertyChangedCallback(OnSymbolCheckedChanged)));

        public bool UCChecked
        {
            get { return (bool)GetValue(UCCheckedProperty); }
            set { SetValue(UCCheckedProperty, value); }
        }
        /// <summary>
        /// Each flag is 1 once its property has arrived since the last flag-driven redraw; the sum
        /// of the three is compared with 2.
        /// </summary>
        public short ucchartstyle { get; set; }
        public short ucseriesdata { get; set; }
        public short uclegend { get; set; }
       
        /// <summary>
        /// The changed property is identified by comparing its string form with the registered
        /// names.
        /// </summary>
        private static void OnPropertyChanged(DependencyObject sender, DependencyPropertyChangedEventArgs e)
        {
            UserControlLineChart userControl = sender as UserControlLineChart;
           
            if (e.Property.ToString() == "UCChartStyle")
            {
                if (userControl.UCChartStyle != null)
                {
                    userControl.cs = userControl.UCChartStyle;
                    userControl.ucchartstyle = 1;
                    userControl.parmcount++; // counts the number of parameters that are not null.
                    if (userControl.parmcount > 3) { userControl.AddChart(userControl.schecked); }
                }
                else { MessageBox.Show(" OnPropertyChanged: UCChartStyle null"); }
            }
            
            if (e.Property.ToString() == "UCSeriesData")
            {
                if (userControl.UCSeriesData != null)
                {
                    // The list is rebuilt, not appended to, so each new UCSeriesData replaces all
                    // earlier series. It holds the same objects the caller passed, so the
                    // SeriesNormalized reset is visible to the caller.
                    userControl.dc.DataList.Clear();
                    foreach (DataSeries ds in userControl.UCSeriesData)
                    {
                        ds.SeriesNormalized = false ;
                        userControl.dc.DataList.Add(ds);  
                    }
                    userControl.ucseriesdata = 1;
                    userControl.parmcount++; // counts the number of parameters that are not null.
                }
                else { MessageBox.Show(" OnPropertyChanged: UCSeriesData null"); }
            }
            if (e.Property.ToString() == "UCLegend")
            {
                if (userControl.UCLegend != null)
                {
                    userControl.lg = userControl.UCLegend;
                    userControl.uclegend = 1;
                    userControl.parmcount++; // counts the number of parameters that are not null.
                }
                else { MessageBox.Show(" OnPropertyChanged: UCLegend; null"); }
            }   
           
            // The redraw needs all three flags and a non-empty DataList. For example, setting
            // series, then legend, then style brings the sum to 3 and triggers it. With an empty
            // list the flags stay set, so any later change redraws once data exists. When
            // parmcount is already above 3, a style change can trigger both this redraw and the
            // earlier one.
            if((userControl.uclegend + userControl.ucseriesdata + userControl.ucchartstyle) > 2 
                && e.Property.ToString() != "UCChecked" && userControl.dc.DataList.Count > 0)
            {
                userControl.AddChart(userControl.schecked);
                // The flags are reset so that the next redraw along this path again needs all
                // three properties to arrive.
                userControl.ucchartstyle = 0;
                userControl.ucseriesdata = 0;
                userControl.uclegend = 0;
            }

        }
        private static void OnSymbolCheckedChanged(DependencyObject sender, DependencyPropertyChangedEventArgs e)
        {
            UserControlLineChart userControl = sender as UserControlLineChart;
            userControl.schecked = userControl.UCChecked;
            // The whole chart is redrawn so that both the lines and the legend pick up the new
            // symbol setting.
            userControl.AddChart(userControl.schecked);
        }

        private void Save_Button_Click(object sender, RoutedEventArgs e)
        {
            SaveFileDialog saveFileDialog = new SaveFileDialog();
            saveFileDialog.FileName = "Graph";
            saveFileDialog.DefaultExt = ".png";
            saveFileDialog.InitialDirectory = Environment.GetFolderPath(Environment.SpecialFolder.MyComputer);
            saveFileDialog.Filter = " (.png)|*.png";
           
            bool? result = saveFileDialog.ShowDialog();
            if (result == true)
            {
                // cs.TextCanvas is exported; because chartCanvas is its child, the image holds the
                // gridlines, lines and labels.
                ExportToPNG(saveFileDialog.FileName, cs.TextCanvas);
            }
        }

        /// <summary>
        /// Export the surface to a path as PNG
        /// </summary>
        /// <param name="imgpath">A file path for generating image</param>
        /// <param name="surface">the canvas to be recorded</param>
        public void ExportToPNG(string imgpath, Canvas surface)
        {
            // The Uri turns the chosen path into the LocalPath used for the FileStream.
            Uri path = new Uri(imgpath);
            if (path == null) { return; }
            // Save current canvas transform
            Transform transform = surface.LayoutTransform;
            // reset current transform (in case it is scaled or rotated)
            surface.LayoutTransform = null;
            try
            {
                // Measuring with unlimited space lets the canvas take its desired size. Arranging
                // at the origin then keeps its offset within the parent out of the bitmap.
                Size size = new Size(double.PositiveInfinity, double.PositiveInfinity);
                surface.Measure(size);

                Size cs = new Size(surface.ActualWidth, surface.ActualHeight);
                surface.Arrange(new Rect(cs));
                // The pixel size is the logical size truncated, so a width of 640.7 gives 640
                // pixels, and at 96 DPI one logical unit maps to one pixel.
                RenderTargetBitmap renderBitmap = new RenderTargetBitmap(
                    (int)surface.ActualWidth,
                    (int)surface.ActualHeight,
                    96.0, // WPFs LogicalDpi
                    96.0, // WPFs LogicalDpi
                    PixelFormats.Pbgra32);
                renderBitmap.Render(surface);

                // FileMode.Create overwrites any existing file of the same name.
                using (FileStream outStream = new FileStream(path.LocalPath, FileMode.Create))
                {
                    PngBitmapEncoder encoder = new PngBitmapEncoder();
                    encoder.Frames.Add(BitmapFrame.Create(renderBitmap));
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
                // restore previously saved layout
                surface.LayoutTransform = transform;
            }
        }
    }
}
