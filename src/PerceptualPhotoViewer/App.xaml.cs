using PerceptualPhotoViewer.Properties;
using System.Windows;

namespace PerceptualPhotoViewer
{
    /// <summary>
    /// Interaction logic for App.xaml
    /// </summary>
    public partial class App : System.Windows.Application
    {
    }
}
