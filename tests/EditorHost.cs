using System;
using System.Collections.Generic;
using System.Drawing;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Windows.Forms;
using torneTec.CmnEcuConfigBaseServices;
using torneTec.SystemDesk.Components.RteGenerationController.ExportedTypes;
using torneTec.SystemDesk.Components.TestPointMappingEditor.Presentation;
using torneTec.SystemDesk.Core;
using torneTec.SystemDesk.Entities.EcuConfigurations;
using torneTec.SystemDesk.Host;
using torneTec.SystemDesk.Libraries.EcuConfigurationServices.WrapperEntityImportExport;

namespace torneTec.SystemDesk.Components.TestPointMappingEditor.Tests
{
    /// <summary>
    /// The host stand-in with the component loaded as the host loads it, on a project file of tests/.
    /// Displayed messages are recorded and answered by <see cref="Answer"/>; the host's log is captured.
    /// </summary>
    internal sealed class EditorHost : IDisposable
    {
        private readonly TextWriter consoleOut = Console.Out;
        private readonly Func<RawMessage, DialogResultCode> responder = MessageHelper.Responder;

        public EditorHost(string projectFile = "test.project.xml")
        {
            Console.SetOut(Log);
            MessageHelper.Responder = message =>
            {
                Displayed.Add(message);
                return Answer(message);
            };
            Host = new HostApplication(Path.Combine(AppDomain.CurrentDomain.BaseDirectory, projectFile));
            Component = new TestPointMappingEditorComponent();
            Host.Load(Component);
            Host.MainWindow.Show();
        }

        public HostApplication Host { get; private set; }
        public TestPointMappingEditorComponent Component { get; private set; }
        public StringWriter Log { get; } = new StringWriter();
        public List<RawMessage> Displayed { get; } = new List<RawMessage>();
        public Func<RawMessage, DialogResultCode> Answer { get; set; } = message => DialogResultCode.Ok;

        public IEnumerable<MdiWindow> Windows
        {
            get { return Host.MainWindow.MdiChildren.OfType<MdiWindow>(); }
        }

        public EcuConfiguration Configuration(string name)
        {
            return Host.Project.Systems.SelectMany(s => s.Topology.Ecus).SelectMany(e => e.EcuConfigurations).First(c => c.Name == name);
        }

        /// <summary>The project tree's context menu of a node, as a right click builds it.</summary>
        public Host.ContextMenu MenuOf(object node)
        {
            return Host.BarKeeper.CreateContextMenu(node, Point.Empty);
        }

        /// <summary>Opens the editor through the "map test points" entry of the configuration's context menu.</summary>
        public TestPointMappingEditorControl Open(string configurationName = "Cfg")
        {
            MenuOf(Configuration(configurationName)).Items.Single().Command.Execute();
            Application.DoEvents();
            return Windows.Select(EditorIn).Single(e => e.EntitiesWrapper.EcuConfiguration.Name == configurationName);
        }

        public static TestPointMappingEditorControl EditorIn(MdiWindow window)
        {
            return window.Content.Controls.OfType<TestPointMappingEditorControl>().Single();
        }

        /// <summary>Runs one of the editor's commands as a click on its menu item does.</summary>
        public void Run(string commandKey)
        {
            Host.BarKeeper.Commands[commandKey].Execute();
            Application.DoEvents();
        }

        /// <summary>Runs an action on the next shown form of the type, as a person answers a modal dialog.</summary>
        public static void WhenShown<T>(Action<T> action) where T : Form
        {
            var timer = new Timer { Interval = 50 };
            timer.Tick += (sender, e) =>
            {
                T form = Application.OpenForms.OfType<T>().FirstOrDefault(f => f.Visible);
                if (form != null)
                {
                    timer.Dispose();
                    action(form);
                }
            };
            timer.Start();
        }

        public static T Field<T>(object owner, string name)
        {
            return (T)owner.GetType().GetField(name, BindingFlags.Instance | BindingFlags.NonPublic).GetValue(owner);
        }

        public static object Call(object owner, string name, params object[] arguments)
        {
            return owner.GetType().GetMethod(name, BindingFlags.Instance | BindingFlags.NonPublic).Invoke(owner, arguments);
        }

        /// <summary>Another tool's edit: its own module object of the RTE module configuration, exported.</summary>
        public static void ExportFromOutside(ModuleConfiguration module, Action<IRte> edit)
        {
            List<torneTec.CmnEcuConfigBaseServices.Messages.IMessage> messages;
            var rte = (IRte)WrapperGenerator.CreateNewModuleClass(module.DefinitionFilename, module.DefinitionReference, typeof(IRte), new ModuleManager(), out messages);
            EntityImport.Import(module, rte, true);
            edit(rte);
            EntityExport.Export(module, rte);
            Application.DoEvents();
        }

        public void Dispose()
        {
            Host.MainWindow.Close();
            Host.MainWindow.Dispose();
            MessageHelper.Responder = responder;
            Console.SetOut(consoleOut);
        }
    }
}
