using System.Windows;

namespace MovieSaver4
{
    /// <summary>
    /// The program's start: opens MainWindow (StartupUri).
    /// </summary>
    public partial class App : Application
    {
    }
}
