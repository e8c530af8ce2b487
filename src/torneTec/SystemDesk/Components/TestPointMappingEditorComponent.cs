/*
 * Hosts the test point mapping editor as a component and opens it from the context menu of an
 * EcuConfiguration. CreateMultiPorts and CreateParts build the ports and the editor part.
 * ConnectRequiredInternal hands the required services to that part, and ConnectProvidedInternal
 * publishes the part as the ITestPointMappingEditor service. PrepareToStartImpl reads the bar
 * keeper set in ConnectRequiredInternal, so that connection must happen first. The context menu
 * handlers store the clicked EcuConfiguration in contextEcuConfiguration and update the command's
 * enabled state, and the command handler then opens the editor for that configuration.
 */
using System;
using System.Diagnostics;
using System.Drawing;
using System.Windows.Forms;
using torneTec.SystemDesk.Components.RteGenerationController.ExportedTypes;
using torneTec.SystemDesk.Components.TestPointMappingEditor.Internal;
using torneTec.SystemDesk.Components.TestPointMappingEditor.Messages;
using torneTec.SystemDesk.Components.TestPointMappingEditor.Properties;
using torneTec.SystemDesk.ComponentFoundation;
using torneTec.SystemDesk.Components.TestPointMappingEditor.Wrapper;
using torneTec.SystemDesk.Core;
using torneTec.SystemDesk.Entities.EntityFoundation.Core;
using torneTec.SystemDesk.Entities.EntityFoundation.TypedElements;
using torneTec.SystemDesk.Entities.EcuConfigurations;


namespace torneTec.SystemDesk.Components
{
    public class TestPointMappingEditorComponent : ComponentBase
    {
        /// <summary>
        /// Together with SubModuleNumber, this identifies the module for the help contexts below
        /// and for the editor's dialog messages.
        /// </summary>
        public const int MainModuleNumber = 97;

        public const int SubModuleNumber = 600;
        /// <summary>
        /// Created once in PrepareToStartImpl and shared by every EcuConfiguration context menu.
        /// </summary>
        IGuiCommand mapGuiCommand;
        /// <summary>
        /// The configuration from the most recent menu request; it is cleared after the editor
        /// opens and when the project closes.
        /// </summary>
        EcuConfiguration contextEcuConfiguration;
        private MultiPort ppTestPointMappingEditor;
        private MultiPort rpBasicServices;
        private MultiPort rpGuiServices;
        private MultiPort rpRteGenerationController;
        private MultiPort rpProjectServices;
        private MultiPort rpBswPluginManager;
        private TestPointMappingEditorPart mappingEditorPart;

        /// <summary>
        /// Builds a help context for a specific topic inside this module, unlike the overload
        /// below.
        /// </summary>
        public static IHelpContext CreateHelpContext(int contextId)
        {
            return HelpManager.CreateHelpContext(MainModuleNumber, SubModuleNumber, contextId);
        }

        /// <summary>
        /// Returns help context of plugin.
        /// </summary>
        /// <returns> The help context. </returns>
        public static IHelpContext CreateHelpContext()
        {
            return HelpManager.CreateHelpContext(MainModuleNumber, SubModuleNumber);
        }

        protected override void PrepareToStartImpl()
        {
            // The bar keeper must already have been assigned by ConnectRequiredInternal, or this
            // dereference fails.
            IBarKeeper barKeeper = mappingEditorPart.RpBarKeeper;
            IContextMenuHelper theMenuHelper = barKeeper.ContextMenuHelper;
            if (theMenuHelper != null)
            {
                // The null check creates the command and subscribes its click handler only once,
                // even if this method runs again.
                if (mapGuiCommand == null)
                {
                    mapGuiCommand = barKeeper.GuiCommands.CreateOrGetContextCommand(
                                                "MapTestPointsGuiCommand",
                                                Resources.MappingContextMenuEntry,
                                                Resources.MapTestPointsToolTip,
                                                Resources.MapTestPointsDescription,
                                                23,
                                                Resources._036015_16,
                                                Keys.None);
                    mapGuiCommand.Enabled = true;
                    mapGuiCommand.PrimaryEventHandler += GuiCommandPrimaryEventHandler;
                }
                // Both handlers are registered only after mapGuiCommand exists, so the methods
                // they call can use it safely.
                theMenuHelper.AddEventHandler(typeof(EcuConfiguration), ModifyContextMenuForEcuConfiguration);
                theMenuHelper.AddDefaultGuiCommandEventHandler(typeof(EcuConfiguration), GetDefaultGuiCommandForEcuConfiguration);
            }
        }

        private void GetDefaultGuiCommandForEcuConfiguration(object sender, IDefaultGuiCommands defaultGuiCommands, object contextObject, Point point)
        {
            EcuConfiguration theEcuConfiguration = contextObject as EcuConfiguration;
            if (theEcuConfiguration != null)
            {
                contextEcuConfiguration = theEcuConfiguration;
                // Requests for the default command also refresh the shared context and the enabled
                // state, not only context menu requests.
                UpdateGuiCommandEnableState();
            }
        }

        void ModifyContextMenuForEcuConfiguration(object sender, IContextMenuItems contextMenuItems, object contextObject, Point point)
        {
            EcuConfiguration theEcuConfiguration = contextObject as EcuConfiguration;
            if (theEcuConfiguration != null)
            {
                contextEcuConfiguration = theEcuConfiguration;
                UpdateGuiCommandEnableState();
                // Adds the shared command to this menu; any non-EcuConfiguration context object
                // leaves the menu unchanged.
                contextMenuItems.CreateOrGetStandardMenuItem(
                    "MapTestPointsContextMenuItem",
                    130000,
                    mapGuiCommand);
            }
        }

        private void UpdateGuiCommandEnableState()
        {
            bool isEnabled = false;

            // The command is enabled only for a configuration that has both an Owner and an
            // OwnerSystemValue; a null context disables it.
            if ((contextEcuConfiguration != null) && (contextEcuConfiguration.Owner != null)
                && (contextEcuConfiguration.OwnerSystemValue != null))
            {
                isEnabled = true;
            }

            mapGuiCommand.Enabled = isEnabled;
        }

        private void GuiCommandPrimaryEventHandler(object sender, EventArgs e)
        {
            try
            {
                // Repeats the enable conditions because the stored context may have changed or
                // been cleared since the menu was built.
                if ((contextEcuConfiguration != null) && (contextEcuConfiguration.OwnerSystemValue != null
                    && (contextEcuConfiguration.Owner != null)))
                {
                    mappingEditorPart.ShowTestPointMappingEditor(contextEcuConfiguration);
                    // Clearing the context means a later invocation needs a fresh menu request
                    // before it can open the editor again.
                    contextEcuConfiguration = null;
                }
            }
            catch (Exception ex)
            {
                // Errors are reported as an unhandled-exception message with the stack trace and
                // are not rethrown.
                new ErrUnhandledException(ex.Message + ex.StackTrace).Submit();
            }
        }

        protected override void ProjectClosingInternal()
        {
            // Drops the closing project's configuration so the command cannot act on it later.
            contextEcuConfiguration = null;
            base.ProjectClosingInternal();
        }

        protected override void ConnectProvidedInternal()
        {
            ppTestPointMappingEditor.AddService(typeof(ITestPointMappingEditor), mappingEditorPart);
        }

        protected override void ConnectRequiredInternal()
        {
            // Each service is fetched with an as-cast, so a service that is missing or of the
            // wrong type leaves the part's property null.
            mappingEditorPart.RpPropertyInspector = rpProjectServices.GetService(typeof(IPropertyInspector)) as IPropertyInspector;
            mappingEditorPart.RpBarKeeper = rpGuiServices.GetService(typeof(IBarKeeper)) as IBarKeeper;
            mappingEditorPart.RpDialogManager = rpGuiServices.GetService(typeof(IDialogManager)) as IDialogManager;
            mappingEditorPart.RpRteGenerationController = rpRteGenerationController.GetService(typeof(IRteGenerationController)) as IRteGenerationController;
            mappingEditorPart.RpBswPluginManager = rpBswPluginManager.GetService(typeof(IBswPluginManager)) as IBswPluginManager;
           
        }

        protected override void CreateMultiPorts()
        {
            rpRteGenerationController = CreateMultiPort("rpRteGenerationController", GetType().Name, typeof(IRteGenerationController));
            // These ports are typed by an interface name string; the ports above and below use a
            // Type.
            rpProjectServices = CreateMultiPort("rpProjectServices", GetType().Name, "IProjectServices");
            rpBasicServices = CreateMultiPort("rpBasicServices", GetType().Name, "IBasicServices");
            rpGuiServices = CreateMultiPort("rpGuiServices", GetType().Name, "IGuiServices");
            rpBswPluginManager = CreateMultiPort("rpBswPluginManager", GetType().Name, typeof(IBswPluginManager));

            // This is the only provided port; ConnectProvidedInternal attaches the editor part to
            // it.
            ppTestPointMappingEditor = CreateMultiPort("ppTestPointMappingEditor", GetType().Name, typeof(ITestPointMappingEditor));
        }

        protected override void CreateParts()
        {
            // The part is created here and used by both connect methods and PrepareToStartImpl, so
            // it must exist before any of them run.
            mappingEditorPart = CreateIncludedComponentPart<TestPointMappingEditorPart>();
        }

        public MultiPort PpTestPointMappingEditor
        {
            get { return ppTestPointMappingEditor; }
        }

        public MultiPort RpBasicServices
        {
            get { return rpBasicServices; }
        }

        public MultiPort RpGuiServices
        {
            get { return rpGuiServices; }
        }

        public MultiPort RpRteGenerationController
        {
            get { return rpRteGenerationController; }
        }

        public MultiPort RpProjectServices
        {
            get { return rpProjectServices; }
        }
    }
}
