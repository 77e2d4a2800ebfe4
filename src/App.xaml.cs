using System.Windows;

namespace ACPLogAnalyzer {
    /// <summary>
    /// Interaction logic for App.xaml: starts the program with the main window.
    /// </summary>
    public partial class App : Application {
    }
}
