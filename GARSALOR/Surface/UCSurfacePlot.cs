/*
 * Shows a Helix 3D surface plot and its legend in a user control. Seven dependency properties feed
 * it, and all of them route to one static change callback. That callback copies each value onto
 * the shared SurfacePlotVisual3D and records arrivals in per-property flags and a running count. A
 * redraw happens once points, texture, rows and columns have all changed, or once more than four
 * changes have been counted; updatevisuals then rebuilds model, legend and title. Colour-scheme
 * buttons redraw the plot, and the save buttons write the viewport or the legend to PNG.
 */
using HelixToolkit.Wpf;
using Microsoft.Win32;
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.IO;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Media;
using System.Windows.Media.Media3D;
using System.Windows.Media.Imaging;
using System.IO.IsolatedStorage;

namespace GARSALOR.Surface
{
  public partial class UCSurfacePlot : UserControl
  {
    /// <summary>
    /// Each of these four is 0 or 1. It is set when its property arrives with a usable value, and
    /// all four are cleared together after the redraw that fires when their sum reaches 4.
    /// </summary>
    short ucpoints = 0;
    short uctexture = 0;
    short ucrows = 0;
    short uccolumns = 0;
    /// <summary>
    /// Counts accepted property changes and is never reset. Once it passes 4, the texture,
    /// axis-check and colour-scheme paths redraw at once.
    /// </summary>
    int parmcount;

    /// <summary>
    /// One visual is reused for every redraw; updatevisuals removes and re-adds this same instance.
    /// </summary>
    public SurfacePlotVisual3D SurfaceVisual { get; set; }
    /// <summary>
    /// Copies of UCxChecked and UCyChecked, passed to UpdateModel on each redraw.
    /// </summary>
    public bool xMchecked { get; set; }
    public bool yMchecked {get;set;}
    public SurfaceLegendView legendview { get; set; }

    #region Dependency Properties

      /// <summary>
      /// Every property shares the OnPropertyChanged callback, which tells them apart by name. WPF
      /// calls it only when the value actually changes, so setting a value equal to its default
      /// does nothing.
      /// </summary>
      public static readonly DependencyProperty UCPointsProperty =
      DependencyProperty.Register("UCPoints", typeof(Point3D[,]), typeof(UCSurfacePlot),
      new FrameworkPropertyMetadata(null, FrameworkPropertyMetadataOptions.AffectsRender, OnPropertyChanged)
      );

      public static readonly DependencyProperty UCTextureProperty =
      DependencyProperty.Register("UCTexture", typeof(Point3D[,]), typeof(UCSurfacePlot),
      new FrameworkPropertyMetadata(null,FrameworkPropertyMetadataOptions.AffectsRender, OnPropertyChanged)
      );

      /// <summary>
      /// Default 100: a row or column count of 100 raises no callback, so its flag stays 0 and the
      /// four flags cannot reach 4.
      /// </summary>
      public static readonly DependencyProperty UCRowsProperty =
      DependencyProperty.Register("UCRows", typeof(int), typeof(UCSurfacePlot),
      new FrameworkPropertyMetadata(100, FrameworkPropertyMetadataOptions.AffectsRender, OnPropertyChanged)
      );

      public static readonly DependencyProperty UCColumnsProperty =
      DependencyProperty.Register("UCColumns", typeof(int), typeof(UCSurfacePlot),
      new FrameworkPropertyMetadata(100, FrameworkPropertyMetadataOptions.AffectsRender, OnPropertyChanged)
      );

      public static readonly DependencyProperty UCStyleProperty =
      DependencyProperty.Register("UCStyle", typeof(SurfaceStyle), typeof(UCSurfacePlot),
      new FrameworkPropertyMetadata(null, FrameworkPropertyMetadataOptions.AffectsRender, OnPropertyChanged)
      );

      public static readonly DependencyProperty UCxCheckedProperty =
      DependencyProperty.Register("UCxChecked", typeof(bool), typeof(UCSurfacePlot),
      new FrameworkPropertyMetadata(true,FrameworkPropertyMetadataOptions.AffectsRender, OnPropertyChanged)
      );

      public static readonly DependencyProperty UCyCheckedProperty =
      DependencyProperty.Register("UCyChecked", typeof(bool), typeof(UCSurfacePlot),
      new FrameworkPropertyMetadata(true,FrameworkPropertyMetadataOptions.AffectsRender, OnPropertyChanged)
      );

      #endregion
    #region Start Up
    public UCSurfacePlot()
    {
      // Named elements such as helixviewport and the scheme buttons exist only after
      // InitializeComponent, so it must run first.
      InitializeComponent();
      SurfaceVisual = new SurfacePlotVisual3D();
      // Lights are added once here; updatevisuals swaps only the surface visual, so the lights
      // stay.
      helixviewport.Children.Add(new DefaultLights());
      xMchecked = true;
      yMchecked = true;
      rainbowbutton.IsChecked = true;
      lightschemebutton.IsChecked = false;
      // With the count at 0, the colour-scheme handlers only store the scheme until more than four
      // changes have arrived.
      parmcount = 0;
    }
    #endregion

    /// <summary>
    /// Rebuilds the surface from the visual's staged points, texture, ranges and axis flags. It
    /// then replaces the legend with one built from the same visual, copies the title from UCStyle
    /// and fits the camera. UCStyle must already be set.
    /// </summary>
    public void updatevisuals()
    {
      if (SurfaceVisual != null)
      {
        // Removing first keeps the viewport from holding the same visual twice once it is re-added
        // below.
        helixviewport.Children.Remove(SurfaceVisual);
      }
      
      SurfaceVisual.UpdateModel(xMchecked, yMchecked);
      helixviewport.Children.Add(SurfaceVisual);
      legendpanel.Children.Clear();
      legendpanel.Children.Add( new SurfaceLegendView(SurfaceVisual));
      helixviewport.Title = UCStyle.SurfaceTitle;
      helixviewport.ZoomExtents();
      
    }

    private void chartGridChanged(object sender, SizeChangedEventArgs e)
    {
    }
    #region PROPERTIES
    public Point3D[,] UCPoints
    { get { return (Point3D[,])GetValue(UCPointsProperty); } set { SetValue(UCPointsProperty, value); } }
    
    public Point3D[,] UCTexture
    { get { return (Point3D[,])GetValue(UCTextureProperty); } set { SetValue(UCTextureProperty, value); } }

    public int UCRows
    { get { return (int)GetValue(UCRowsProperty); } set { SetValue(UCRowsProperty, value); } }

    public int UCColumns
    { get { return (int)GetValue(UCColumnsProperty); } set { SetValue(UCColumnsProperty, value); } }

    public SurfaceStyle UCStyle
    { get { return (SurfaceStyle)GetValue(UCStyleProperty); } set { SetValue(UCStyleProperty, value); } }

    public bool UCxChecked
    { get { return (bool)GetValue(UCxCheckedProperty); } set { SetValue(UCxCheckedProperty, value); } }

    public bool UCyChecked
    { get { return (bool)GetValue(UCyCheckedProperty); } set { SetValue(UCyCheckedProperty, value); } }

    #endregion

    #region Dependency Property Method

    /// <summary>
    /// Each branch compares e.Property.ToString(), which gives the registered name, so these
    /// strings must match the names passed to Register.
    /// </summary>
    private static void OnPropertyChanged(DependencyObject sender, DependencyPropertyChangedEventArgs e)
    {
      UCSurfacePlot lcc = sender as UCSurfacePlot;
      // A style copies ranges, intervals, axis ratios, labels, title and legend settings onto the
      // visual but never redraws by itself.
      if (e.Property.ToString() == "UCStyle") 
      {
        if (lcc.UCStyle != null)
        {
          lcc.SurfaceVisual.MinX = lcc.UCStyle.MinX;
          lcc.SurfaceVisual.MaxX = lcc.UCStyle.MaxX;
          lcc.SurfaceVisual.MinY = lcc.UCStyle.MinY;
          lcc.SurfaceVisual.MaxY = lcc.UCStyle.MaxY;
          lcc.SurfaceVisual.IntervalX = lcc.UCStyle.IntervalX;
          lcc.SurfaceVisual.IntervalY = lcc.UCStyle.IntervalY;
          lcc.SurfaceVisual.IntervalZ = lcc.UCStyle.IntervalZ;
          lcc.SurfaceVisual.YXratio = lcc.UCStyle.YXratio;
          lcc.SurfaceVisual.ZXratio = lcc.UCStyle.ZXratio;
          lcc.SurfaceVisual.Xlabel = lcc.UCStyle.Xlabel;
          lcc.SurfaceVisual.Ylabel = lcc.UCStyle.Ylabel;
          lcc.SurfaceVisual.Zlabel = lcc.UCStyle.Zlabel;
          lcc.SurfaceVisual.SurfaceTitle = lcc.UCStyle.SurfaceTitle;
          lcc.SurfaceVisual.TitlePosition = lcc.UCStyle.TitlePosition;
          lcc.SurfaceVisual.LegendType = lcc.UCStyle.LegendType;
          lcc.surfacelegendtitle.Text = lcc.UCStyle.LegendTitle;
          lcc.parmcount++;
        }
        else
        {
          MessageBox.Show(" OnPropertyChanged: lcc.UCStyle null");
        }

      }

      if (e.Property.ToString() == "UCPoints")
      {
        if (lcc.UCPoints != null)
        {
          // Points are only staged on the visual; drawing waits for the texture or the four-flag
          // check below.
          lcc.SurfaceVisual.Points = lcc.UCPoints;
          lcc.ucpoints = 1;
          lcc.parmcount++;
        }
        else
        {
          MessageBox.Show(" OnPropertyChanged: lcc.UCPoints null");
        }
      }

      if (e.Property.ToString() == "UCTexture")
      {
        if (lcc.UCTexture != null)
        {
          lcc.SurfaceVisual.SurfaceTexture = lcc.UCTexture;
          // Reads UCStyle.LegendType, so the style is expected to be bound before the texture
          // arrives.
          lcc.SurfaceVisual.LegendType = lcc.UCStyle.LegendType;
          lcc.uctexture = 1;
          lcc.parmcount++;
          // Example: style, points, rows, columns, then texture brings the count to 5 here, so the
          // plot redraws. The four flags then also total 4, so the check at the end redraws a
          // second time in the same call.
          if (lcc.parmcount > 4)
          {
            lcc.surfacelegendtitle.Text = lcc.UCStyle.LegendTitle;
            lcc.updatevisuals();
          }
        }
        else
        {
          MessageBox.Show(" OnPropertyChanged: lcc.UCTexture null");
        }
      }

      if (e.Property.ToString() == "UCRows")
      {
        // Zero is ignored: the visual keeps its previous row count and the flag stays unset.
        if (lcc.UCRows != 0)
        {
          lcc.SurfaceVisual.Rows = lcc.UCRows;
          lcc.ucrows = 1;
          lcc.parmcount++;
        }
      }

      if (e.Property.ToString() == "UCColumns")
      {
        if (lcc.UCColumns != 0)
        {
          lcc.SurfaceVisual.Columns = lcc.UCColumns;
          lcc.uccolumns = 1;
          lcc.parmcount++;
        }
      }

      if (e.Property.ToString() == "UCxChecked")
      {
          // Axis checks carry no flag and redraw only once the count is past 4.
          lcc.xMchecked = lcc.UCxChecked;
          lcc.parmcount++;
        if (lcc.parmcount > 4)
        {
          lcc.updatevisuals();
        }
      }

      if (e.Property.ToString() == "UCyChecked")
      {
          lcc.yMchecked = lcc.UCyChecked;
          lcc.parmcount++;
          if (lcc.parmcount > 4)
          {
            lcc.updatevisuals();
          }
      }
      

      // Reaching 4 needs all four data properties changed since the last reset. Clearing the flags
      // afterwards means only a fresh full set triggers this path again.
      if (lcc.ucpoints + lcc.uctexture + lcc.ucrows + lcc.uccolumns >= 4)
      {
        lcc.updatevisuals(); 
        lcc.ucpoints = 0; lcc.uctexture = 0; lcc.ucrows = 0; lcc.uccolumns = 0;
      }
    }

    #endregion

    #region colorscheme

    /// <summary>
    /// Setting both buttons keeps schemes 1 and 2 mutually exclusive. Before the count passes 4,
    /// the scheme is only stored and used at the next redraw.
    /// </summary>
    private void Rainbow_Checked(object sender, RoutedEventArgs e)
    {
      SurfaceVisual.ColorScheme = 1;
      rainbowbutton.IsChecked = true;
      lightschemebutton.IsChecked = false;
      if (parmcount > 4)
      {
        updatevisuals();
      }
    }
    private void LightColors_Checked(object sender, RoutedEventArgs e)
    {
      SurfaceVisual.ColorScheme = 2;
      rainbowbutton.IsChecked = false;
      lightschemebutton.IsChecked = true;
      if (parmcount > 4)
      {
        updatevisuals();
      }
    }

    private void Save_Surface_Button_Click(object sender, RoutedEventArgs e)
    {
      SaveFileDialog dlg = new SaveFileDialog();
      dlg.FileName = "Surface"; 
      dlg.DefaultExt = ".png"; 
      dlg.InitialDirectory = Environment.GetFolderPath(Environment.SpecialFolder.MyComputer);
      dlg.Filter = " (.png)|*.png"; 
      
      // ShowDialog returns true only when a file name is confirmed, so cancelling writes nothing.
      Nullable<bool> result = dlg.ShowDialog();
      
      if (result == true)
      {
        ExportToPNG(dlg.FileName, helixviewport);  
      }
    }

    private void Save_Legend_Button_Click(object sender, RoutedEventArgs e)
    {
      SaveFileDialog dlg = new SaveFileDialog();
      dlg.FileName = "Legend"; // Default file name
      dlg.DefaultExt = ".png"; // Default file extension
      dlg.InitialDirectory = Environment.GetFolderPath(Environment.SpecialFolder.MyComputer);
      dlg.Filter = " (.png)|*.png"; // Filter files by extension

      // Show save file dialog box
      Nullable<bool> result = dlg.ShowDialog();

      // Process save file dialog box results
      if (result == true)
      {
        ExportToPNG(dlg.FileName, legendpanel);
      }
    }

    /// <summary>
    /// Renders the element at its current size into a 96 dpi bitmap, so one device-independent unit
    /// becomes one pixel: a 400 by 300 element gives a 400 by 300 PNG.
    /// </summary>
    public void ExportToPNG(string imgpath, FrameworkElement surface)
    {
      // imgpath must be absolute, because the Uri constructor throws on a relative path and this
      // runs before the try block.
      Uri uri = new Uri(imgpath);
      if (uri == null)
        return;

      // The layout transform is taken off during capture so scaling or rotation does not distort
      // the bitmap; finally puts it back.
      Transform PreviousLayoutTransform = surface.LayoutTransform;
      surface.LayoutTransform = null;
      try
      {
        // Measuring with unlimited space and arranging at the current actual size forces a layout
        // pass before rendering.
        var size = new Size(double.PositiveInfinity, double.PositiveInfinity);
        surface.Measure(size);
        var desiredSize = new Size(surface.ActualWidth, surface.ActualHeight);
        surface.Arrange(new Rect(desiredSize));

  
        // The int casts truncate fractional sizes, so 400.7 becomes 400 pixels. Pbgra32 keeps
        // alpha, so transparent areas stay transparent in the PNG.
        RenderTargetBitmap bmp = new RenderTargetBitmap((int)surface.ActualWidth, 
          (int)surface.ActualHeight, 96d, 96d, System.Windows.Media.PixelFormats.Pbgra32);

        bmp.Render(surface);

        // FileMode.Create overwrites an existing file, and the using block closes the stream even
        // if encoding throws.
        using (FileStream outStream = new FileStream(uri.LocalPath, FileMode.Create))
        {
          PngBitmapEncoder enc = new PngBitmapEncoder();
          enc.Frames.Add(BitmapFrame.Create(bmp));
          enc.Save(outStream);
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
        surface.LayoutTransform = PreviousLayoutTransform;
      }
    }
    #endregion
  }
}
