/*
 * Prints a list of objects as a table and saves a Canvas as a PNG file. For printing, it asks the
 * user for a printer, then builds a FlowDocument: a title paragraph, a bold header row holding the
 * first item's public property names, and one row per item holding each property value as text.
 * Names and values both come from reflection over the objects, but the number of cells in each
 * data row comes from the DataGrid's column count, so the grid's columns and the item's properties
 * must line up.
 */
using System;
using System.Windows;
using System.IO;
using System.Windows.Controls;
using System.Windows.Documents;
using System.Reflection;
using System.Collections.Generic;
using System.Collections;
using System.Windows.Media;
using System.Windows.Media.Imaging;

namespace GARSALOR.GridSupport
{
    public class PrintDataGrid
    {
        // Show the DataGrid in the printer. 
        public void printDG(DataGrid dataGrid, String title, IList mycollection)
        {
            PrintDialog printer = new PrintDialog();
            // If the dialog is cancelled, nothing is built or printed.
            if (printer.ShowDialog() == true)
            {
                FlowDocument fd = new FlowDocument();
                Paragraph p1 = new Paragraph(new Run(title));
                p1.FontStyle = FontStyles.Normal;
                p1.FontFamily = new System.Windows.Media.FontFamily("Times New Roman");
                p1.FontSize= 16;
                fd.Blocks.Add(p1); 
                Table table = new Table();
                TableRowGroup rgp1 = new TableRowGroup();
                TableRow tr1 = new TableRow();
                // The page size is taken from the chosen printer's printable area, so layout
                // adapts to that printer and paper.
                fd.PageWidth = printer.PrintableAreaWidth;
                fd.PageHeight = printer.PrintableAreaHeight;
                fd.BringIntoView();
                fd.TextAlignment = TextAlignment.Center;
                // Sets the preferred width of each flow column to 500 device-independent units; on
                // a page much wider than that, the content may be laid out in more than one
                // column.
                fd.ColumnWidth = 500;
                table.CellSpacing = 0;

                // write out headings joining element property names

                // An empty collection prints the title over an empty table.
                object firstitem = mycollection.Count > 0 ? mycollection[0] : null;
                PropertyInfo[] infos = firstitem == null ? new PropertyInfo[0] : firstitem.GetType().GetProperties();
                List<String> headerlist = new List<String>();

                foreach (PropertyInfo info in infos)
                {
                    String propertyname = info.Name.ToString();
                    headerlist.Add(propertyname);
                }

                // Headings come from the first item only, so every later item is assumed to have
                // the same type and property order.
                List<String> headings = GetPropertiesNameOfClass(firstitem);

                for (int i=0; i < headings.Count; i++)
                {
                    tr1.Cells.Add(new TableCell(new Paragraph(new Run(headings[i]))));
                    // Every header and data cell spans 4 table columns. Header cell i therefore
                    // lines up with data cell j = i.
                    tr1.Cells[i].ColumnSpan = 4;
                    tr1.Cells[i].Padding = new Thickness(4);
                    tr1.Cells[i].BorderBrush = Brushes.Black;
                    tr1.Cells[i].FontWeight = FontWeights.Bold;
                    tr1.Cells[i].Background = Brushes.DarkGray;
                    tr1.Cells[i].Foreground = Brushes.White;
                    tr1.Cells[i].BorderThickness = new Thickness(1, 1, 1, 1);

                }
              rgp1.Rows.Add(tr1);
                table.RowGroups.Add(rgp1);

                for (int i=0; i<mycollection.Count; i++)
                {
                    object dataitem = mycollection[i];
                    List<String> elementlist = GetPropertiesValueOfClass(dataitem);

                    table.BorderBrush = Brushes.Gray;
                    table.BorderThickness = new Thickness(1, 1, 0, 0);
                    table.FontStyle = FontStyles.Normal;
                    table.FontFamily = new System.Windows.Media.FontFamily("Times New Roman");
                    table.FontSize = 11;
                    // Each data row gets its own TableRowGroup instead of sharing the header's
                    // group.
                    rgp1 = new TableRowGroup();
                    tr1 = new TableRow();

                   // The loop is bounded by the grid's column count, not by the item's property
                   // count. With 5 grid columns and 13 properties, only the first 5 values print;
                   // with more grid columns than properties, elementlist[j] throws
                   // ArgumentOutOfRangeException.
                   for (int j = 0; j < dataGrid.Columns.Count; j++)
                    {
                        tr1.Cells.Add(new TableCell(new Paragraph(new Run(elementlist[j]))));
                        tr1.Cells[j].ColumnSpan = 4;
                        tr1.Cells[j].Padding = new Thickness(2);
                        tr1.Cells[j].BorderBrush = Brushes.DarkGray;
                        tr1.Cells[j].BorderThickness = new Thickness(0, 0, 1, 1);
                    }
                    rgp1.Rows.Add(tr1);
                    table.RowGroups.Add(rgp1);
                }

                fd.Blocks.Add(table);
                // Sends the whole document through its paginator as a single print job with an
                // empty job description.
                printer.PrintDocument((((IDocumentPaginatorSource)fd).DocumentPaginator), "");
            }
        }

        // get list of property names for a class

        public List<String> GetPropertiesNameOfClass(Object pObject)
        { 
            List<String> Names = new List<string>();

            if (pObject != null)
            {
                PropertyInfo[] propertyList = pObject.GetType().GetProperties();

                foreach (PropertyInfo propertyInfo in propertyList)
                {
                    Names.Add(propertyInfo.Name);
                }
            }
            return Names;
        }
        
        // get list of property values for a class

        public List<String> GetPropertiesValueOfClass(Object pObject)
        {
            List<String> Values = new List<string>();

            if (pObject != null)
            {
                PropertyInfo[] propertyList = pObject.GetType().GetProperties();

                foreach (PropertyInfo propertyInfo in propertyList)
                {
                    Values.Add(Convert.ToString(propertyInfo.GetValue(pObject)));
                }
            }
            return Values;
        }
        
        // use for creating cumulative png image from single images
        
        public void ExportToPNG(String imgpath, Canvas surface)
        {
            Uri uri = new Uri(imgpath);

            if (uri == null)
            {
                return;
            }

            // The layout transform is removed so the bitmap is rendered at the canvas's unscaled
            // size; it is put back once the file is written.
            var transform = surface.LayoutTransform;
            surface.LayoutTransform = null;
            // Uses Width and Height rather than actual size, so the canvas needs explicit
            // dimensions to render at the intended size.
            var size = new Size(surface.Width, surface.Height);
            surface.Measure(size);
            surface.Arrange(new Rect(size));
            // At 96 dpi one pixel equals one device-independent unit, so an 800 by 600 canvas
            // gives an 800 by 600 pixel PNG.
            var renderBitmap = new RenderTargetBitmap((int)size.Width, (int)size.Height, 96d, 96d, PixelFormats.Pbgra32);
            renderBitmap.Render(surface);


            using (FileStream fstream = new FileStream(uri.LocalPath, FileMode.Create))
            {
                PngBitmapEncoder pngEncoder = new PngBitmapEncoder();
                pngEncoder.Frames.Add(BitmapFrame.Create(renderBitmap));
                pngEncoder.Save(fstream);
            }
            surface.LayoutTransform = transform;
        }
    }
}
