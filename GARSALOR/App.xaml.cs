using System.Windows;

namespace GARSALOR
{
    public partial class App : Application
    {
    }
}
