using System.Windows;

namespace GARSALOR
{
    /// <summary>
    /// The main window: its tabs show what DataMaster loads through the engine.
    /// </summary>
    public partial class MainWindow : Window
    {
        public MainWindow()
        {
            InitializeComponent();
            DataContext = new DataMaster();
        }
    }
}
