/*
 * Tests that the editor component, once loaded into the test host, offers its context-menu command
 * only on ECU configurations and opens one editor window per configuration. The window caption
 * joins the system, ECU and configuration names and follows renames. Deleting the configuration,
 * its ECU or the topology closes the affected windows. A configuration without an RTE module opens
 * empty and shows a warning, and F1 reaches the help page. Each test builds its own EditorHost in
 * a using block, so windows and host are disposed before the next test.
 */
using System.Linq;
using System.Windows.Forms;
using torneTec.SystemDesk.Components.TestPointMappingEditor.Messages;
using torneTec.SystemDesk.Components.TestPointMappingEditor.Properties;
using torneTec.SystemDesk.Entities.EcuConfigurations;
using torneTec.SystemDesk.Entities.Topology;
using Xunit;

namespace torneTec.SystemDesk.Components.TestPointMappingEditor.Tests
{
    /// <summary>The host loads the component, its command opens the editor window.</summary>
    public class HostJobTests
    {
        [Fact]
        public void MapEntryIsOfferedForEcuConfigurationsAndEnabledOnlyWithEcuAndSystem()
        {
            using (var host = new EditorHost())
            {
                // Configuration("Cfg") sits under an ECU inside a system, so its single menu entry
                // is enabled.
                var item = host.MenuOf(host.Configuration("Cfg")).Items.Single();
                Assert.Equal(Resources.MappingContextMenuEntry, item.Command.Text);
                Assert.True(item.Command.Enabled);

                // A bare new EcuConfiguration has no ECU or system, so the entry is still offered
                // but disabled.
                Assert.False(host.MenuOf(new EcuConfiguration()).Items.Single().Command.Enabled);
                // The configuration's owner is the ECU value, not a configuration, so no entry is
                // offered at all.
                Assert.Empty(host.MenuOf(host.Configuration("Cfg").Owner).Items);
            }
        }

        [Fact]
        public void CommandOpensOneWindowPerConfigurationWhoseCaptionFollowsRenames()
        {
            using (var host = new EditorHost())
            {
                host.Open();
                var window = host.Windows.Single();
                // The caption is system, ECU and configuration joined by " : ".
                Assert.Equal("Sys : Ecu : Cfg", window.Caption);
                Assert.NotNull(window.WindowIcon);

                // Opening the same configuration again reuses the existing window instead of
                // adding a second one.
                host.Open();
                Assert.Single(host.Windows);

                // Renames of the owning ECU and of the configuration itself show up in the same
                // window object without reopening it.
                host.Configuration("Cfg").Owner.Name = "Ecu2";
                Assert.Equal("Sys : Ecu2 : Cfg", window.Caption);
                host.Configuration("Cfg").Name = "Cfg2";
                Assert.Equal("Sys : Ecu2 : Cfg2", window.Caption);

                // Closed by the user, the window is opened anew.
                window.Close();
                Assert.Empty(host.Windows);
                // The configuration was renamed to Cfg2 above, so it is looked up by its new name.
                host.Open("Cfg2");
                Assert.NotSame(window, host.Windows.Single());
            }
        }

        [Fact]
        public void ProvidedPortOpensTheEditor()
        {
            using (var host = new EditorHost())
            {
                // The service registered under ITestPointMappingEditor opens the same window as
                // the menu command.
                host.Host.GetService<ITestPointMappingEditor>().ShowTestPointMappingEditor(host.Configuration("Cfg"));
                Assert.Equal("Sys : Ecu : Cfg", host.Windows.Single().Caption);
            }
        }

        [Theory]
        [InlineData("configuration")]
        [InlineData("ecu")]
        [InlineData("topology")]
        public void DeletingTheConfigurationItsEcuOrTheTopologyClosesTheWindow(string deleted)
        {
            using (var host = new EditorHost())
            {
                host.Open();
                // A second window is opened on NoRte. Deleting Cfg leaves only that window (count
                // 1), while deleting the ECU or the topology closes both (count 0), so NoRte
                // belongs to the same ECU.
                host.Open("NoRte");
                EcuConfiguration configuration = host.Configuration("Cfg");
                var ecu = (EcuInstanceValue)configuration.Owner;
                (deleted == "configuration" ? configuration : deleted == "ecu" ? ecu : ecu.Owner).Delete();
                // DoEvents processes queued window messages, so closes that were posted take
                // effect before the count.
                Application.DoEvents();
                // A window counts as open only if it is neither disposed nor hidden.
                Assert.Equal(deleted == "configuration" ? 1 : 0, host.Windows.Count(w => !w.IsDisposed && w.Visible));
            }
        }

        [Fact]
        public void ConfigurationWithoutRteModuleOpensEmptyWarnsAndRefusesCommands()
        {
            using (var host = new EditorHost())
            {
                var editor = host.Open("NoRte");
                // Opening shows exactly one missing-RTE warning, leaves RteConfiguration null and
                // disables the activation checkbox.
                Assert.IsType<WarningMissingRteModuleConfig>(host.Displayed.Single());
                Assert.Null(editor.EntitiesWrapper.RteConfiguration);
                Assert.False(EditorHost.Field<CheckBox>(editor, "activateTestServicesCheckBox").Enabled);

                // The add-service command is refused: no service is added and the warning is
                // displayed again, making two.
                host.Run("AddNewTestServiceGuiCommand");
                Assert.Empty(editor.EntitiesWrapper.TestServiceWrappers);
                Assert.Equal(2, host.Displayed.OfType<WarningMissingRteModuleConfig>().Count());
            }
        }

        [Fact]
        public void F1InTheEditorShowsTheEditorsHelpPage()
        {
            using (var host = new EditorHost())
            {
                var editor = host.Open();
                var grid = EditorHost.Field<DevExpress.XtraGrid.GridControl>(editor, "gridControlTestServices");
                // F1 on the test-services grid writes a help line to the host log. The trailing
                // newline in the expected text means a longer page id would not match.
                grid.PerformKeyDown(Keys.F1);
                Assert.Contains("[help] page 97.600" + System.Environment.NewLine, host.Log.ToString());
            }
        }
    }
}
