// Stand-in for the host tool itself: loads a project file, loads components and runs their lifecycle.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using torneTec.SystemDesk.ComponentFoundation;
using torneTec.SystemDesk.Components.RteGenerationController.ExportedTypes;
using torneTec.SystemDesk.Core;
using torneTec.SystemDesk.Entities;

namespace torneTec.SystemDesk.Host
{
    public class HostApplication : IPropertyInspector
    {
        private readonly List<ComponentBase> components = new List<ComponentBase>();
        private readonly Dictionary<string, object[]> hostServices;

        public HostApplication(string projectFile)
        {
            EnvironmentManager.ProjectRoot = Path.GetDirectoryName(Path.GetFullPath(projectFile));
            Project = ProjectFile.Load(projectFile);
            MainWindow = new MainWindow(this);
            BarKeeper = new BarKeeper(MainWindow);
            hostServices = new Dictionary<string, object[]>
            {
                { "IGuiServices", new object[] { BarKeeper } },
                { "IProjectServices", new object[] { this } },
                { typeof(IRteGenerationController).Name, new object[] { new RteGenerationControllerService() } },
                { typeof(IBswPluginManager).Name, new object[] { new BswPluginManagerService() } },
            };
            MainWindow.ShowProject(Project);
        }

        public Project Project { get; private set; }
        public MainWindow MainWindow { get; private set; }
        public BarKeeper BarKeeper { get; private set; }

        /// <summary>Runs a component's lifecycle: parts and ports, the host's services into its ports, connect, prepare to start.</summary>
        public void Load(ComponentBase component)
        {
            component.Create();
            foreach (MultiPort port in component.Ports)
            {
                object[] services;
                if (hostServices.TryGetValue(port.InterfaceName, out services))
                {
                    foreach (object service in services)
                    {
                        foreach (Type type in service.GetType().GetInterfaces())
                        {
                            port.AddService(type, service);
                        }
                    }
                }
            }
            component.Connect();
            component.PrepareToStart();
            components.Add(component);
        }

        /// <summary>A service that a loaded component provides through one of its ports.</summary>
        public T GetService<T>() where T : class
        {
            return components.SelectMany(c => c.Ports).Select(p => p.GetService(typeof(T)) as T).FirstOrDefault(s => s != null);
        }

        public void CloseProject()
        {
            foreach (ComponentBase component in components)
            {
                component.ProjectClosing();
            }
        }

        public void SetSelectedObject(object selectedObject)
        {
            Console.WriteLine("[property inspector] " + (selectedObject ?? "(nothing)"));
        }
    }
}
