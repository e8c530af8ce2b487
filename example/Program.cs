using System;
using System.Windows.Forms;
using torneTec.SystemDesk.Components;
using torneTec.SystemDesk.Host;

namespace Example
{
    /// <summary>
    /// Opens the project file named on the command line in the host stand-in, loads the test point
    /// mapping editor component and runs the host's main window.
    /// </summary>
    internal static class Program
    {
        [STAThread]
        private static void Main(string[] args)
        {
            Application.EnableVisualStyles();
            var host = new HostApplication(args.Length > 0 ? args[0] : "demo.project.xml");
            host.Load(new TestPointMappingEditorComponent());
            Application.Run(host.MainWindow);
        }
    }
}
