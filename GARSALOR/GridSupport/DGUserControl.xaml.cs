using System;
using System.Collections;
using System.Windows;
using System.Windows.Controls;

namespace GARSALOR.GridSupport
{
    public partial class DGUserControl : UserControl
    {

        /// <summary>
        /// Defaults to 0, so before any selection is made the bound index reads as the first row
        /// rather than as -1.
        /// </summary>
        public static readonly DependencyProperty UCSelectedIndexProperty =
            DependencyProperty.Register("UCSelectedIndex",
                                        typeof(int),
                                        typeof(DGUserControl),
                                        new PropertyMetadata(0));


        public static readonly DependencyProperty UCSelectedItemProperty =
            DependencyProperty.Register("UCSelectedItem",
                                        typeof(object),
                                        typeof(DGUserControl));

        /// <summary>
        /// The default value is the text "UCSelectedField", so an unbound control reports that
        /// string rather than null.
        /// </summary>
        public static readonly DependencyProperty UCSelectedFieldProperty =
            DependencyProperty.Register("UCSelectedField",
                                        typeof(String),
                                        typeof(DGUserControl),
                                        new PropertyMetadata("UCSelectedField"));

        /// <summary>
        /// Defaults to the text "UCTitle", which is what gets printed as the heading if no title is
        /// bound.
        /// </summary>
        public static readonly DependencyProperty UCTitleProperty =
            DependencyProperty.Register("UCTitle",
                                        typeof(String),
                                        typeof(DGUserControl),
                                        new PropertyMetadata("UCTitle"));

        /// <summary>
        /// Marked AffectsRender, so assigning a new source invalidates rendering, and
        /// OnItemsSourceChanged runs on every change.
        /// </summary>
        public static DependencyProperty UCItemsSourceProperty =
           DependencyProperty.Register("UCItemsSource",
                                       typeof(IEnumerable),
                                       typeof(DGUserControl),
                                       new FrameworkPropertyMetadata(null, FrameworkPropertyMetadataOptions.AffectsRender, OnItemsSourceChanged));

        public DGUserControl()
        {
            InitializeComponent();
         }

        public int UCSelectedIndex
        {
            get { return (int)GetValue(UCSelectedIndexProperty); }
            set { SetValue(UCSelectedIndexProperty, value); }
        }

        public object UCSelectedItem
        {
            get { return GetValue(UCSelectedItemProperty); }
            set { SetValue(UCSelectedItemProperty, value); }
        }

        public String UCSelectedField
        {
            get { return (String)GetValue(UCSelectedFieldProperty); }
            set { SetValue(UCSelectedFieldProperty, value); }
        }

        public String UCTitle
        {
            get { return (String)GetValue(UCTitleProperty); }
            set { SetValue(UCTitleProperty, value); }
        }

        public IEnumerable UCItemsSource
        {
            get { return (IEnumerable)GetValue(UCItemsSourceProperty); }
            set { SetValue(UCItemsSourceProperty, value); }
        }

        static void OnItemsSourceChanged(DependencyObject sender, DependencyPropertyChangedEventArgs e)
        {
            Style style = new Style();
            style.Setters.Add(new Setter(TextBlock.TextAlignmentProperty, TextAlignment.Left));
        }
        
        /// <summary>
        /// Runs once for each generated column. Only string-typed properties receive the
        /// left-aligned cell style; numbers and other types keep the grid's default alignment.
        /// </summary>
        private void DataGrid_AutoGeneratingColumn(object sender, DataGridAutoGeneratingColumnEventArgs e)
        {
            if (e.PropertyType == typeof(string))
            {
                Style style = new Style();
                style.Setters.Add(new Setter(TextBlock.TextAlignmentProperty, TextAlignment.Left));
                e.Column.CellStyle = style;
            }
        }
        

        /// <summary>
        /// The bound source must implement IList, because it is cast to IList here and
        /// PrintDataGrid indexes it and reads its Count. A source that is only IEnumerable fails
        /// the cast, and a null source fails on Count.
        /// </summary>
        void Print_Click(object sender, RoutedEventArgs e)
        {
            PrintDataGrid printer = new PrintDataGrid();
            printer.printDG(myDataGrid, UCTitle, (IList)UCItemsSource);
        }

        /// <summary>
        /// The index is copied even when the selection is cleared, so UCSelectedIndex can become -1
        /// while UCSelectedItem still holds the last selected record.
        /// </summary>
        private void OnSelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            DataGrid dg = sender as DataGrid;
            if (dg == null) return; 
             int item = dg.SelectedIndex;
            UCSelectedIndex = item;
            // A cleared selection is not passed on: a bound record must never become null.
            if (dg.SelectedItem != null)
                UCSelectedItem = dg.SelectedItem;
        }
        }
}
