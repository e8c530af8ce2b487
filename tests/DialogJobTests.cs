/*
 * Drives the test point mapping editor's modal dialogs through xUnit facts, the way a user would.
 * Each fact opens the editor in an EditorHost, then triggers a dialog with a host command, a grid
 * click or key, or a button. It answers the dialog in a callback that Answer registers before the
 * triggering action runs. Helpers find controls by name anywhere in a dialog, walk
 * FilteredTreeControl nodes by slash paths, and send mouse and key input to computed points in the
 * services grid. Once a dialog closes, the facts check the editor's wrapper lists, the model
 * objects, the messages the host displayed or the host's log.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Linq;
using System.Runtime.ExceptionServices;
using System.Windows.Forms;
using DevExpress.XtraEditors;
using DevExpress.XtraEditors.Controls;
using DevExpress.XtraGrid;
using DevExpress.XtraGrid.Columns;
using DevExpress.XtraGrid.Views.Grid;
using torneTec.CmnEcuConfigBaseServices;
using torneTec.SystemDesk.Components.RteGenerationController.ExportedTypes;
using torneTec.SystemDesk.Components.TestPointMappingEditor.Messages;
using torneTec.SystemDesk.Components.TestPointMappingEditor.Presentation;
using torneTec.SystemDesk.Components.TestPointMappingEditor.Properties;
using torneTec.SystemDesk.Core;
using torneTec.SystemDesk.DialogFoundation.ComplexControls;
using torneTec.SystemDesk.DialogFoundation.Controls;
using torneTec.SystemDesk.DialogFoundation.DialogBase.Messages;
using Xunit;

namespace torneTec.SystemDesk.Components.TestPointMappingEditor.Tests
{
    /// <summary>
    /// The editor's dialogs and their help opened through its commands, grid and buttons, and
    /// answered through their controls as a person answers them.
    /// </summary>
    public class DialogJobTests
    {
        /// <summary>
        /// Holds the first exception raised in any answer callback, nested Answer calls included;
        /// xUnit builds a new instance of the class for each fact, so this starts null every time.
        /// </summary>
        private Exception failure;

        /// <summary>
        /// Runs <paramref name="open"/>, which shows a modal dialog, and answers it with
        /// <paramref name="answer"/>; a failed answer closes the dialog and fails the test afterwards.
        /// </summary>
        private void Answer<T>(Action open, Action<T> answer) where T : Form
        {
            // Becomes true only when the callback ran; it is checked after the rethrow, so an
            // exception from the callback is reported instead of "was not shown".
            bool shown = false;
            EditorHost.WhenShown<T>(dialog =>
            {
                shown = true;
                try
                {
                    answer(dialog);
                    // The answer must have closed or hidden the dialog; one that leaves it visible
                    // counts as a failure.
                    Assert.False(dialog.Visible, typeof(T).Name + " is still open");
                }
                catch (Exception e)
                {
                    // Keeps the earliest exception: an inner Answer rethrows into the outer
                    // callback, which arrives here with the field already set and so keeps the
                    // inner error.
                    failure = failure ?? e;
                    // Not Close(): a refused validation (e.g. of the enable signal name) would keep it open.
                    dialog.DialogResult = DialogResult.Abort;
                }
            });
            open();
            if (failure != null)
            {
                // ExceptionDispatchInfo rethrows the callback's exception with its original stack
                // trace, so the test reports where the answer failed.
                ExceptionDispatchInfo.Capture(failure).Throw();
            }
            Assert.True(shown, typeof(T).Name + " was not shown");
        }

        private static T Find<T>(Control parent, string name) where T : Control
        {
            // Controls.Find with true searches all nested containers, and Single throws when the
            // name is missing or occurs twice, so a renamed or duplicated control fails the test
            // here.
            return (T)parent.Controls.Find(name, true).Single();
        }

        private static void Click(Control parent, string buttonName)
        {
            Find<Button>(parent, buttonName).PerformClick();
        }

        private static HelpOkCancelControl Buttons(Form dialog)
        {
            // The accept, cancel and help buttons of these dialogs sit in a nested control of this
            // name rather than on the form itself.
            return Find<HelpOkCancelControl>(dialog, "helpOkCancelControl");
        }

        private static TreeNode Node(FilteredTreeControl tree, string path)
        {
            // Walks from the roots one segment at a time, matching node text exactly;
            // "Sensor/Out/SpeedIf/Speed" takes root Sensor, then its child Out, and so on, and
            // Single throws on a missing or repeated segment.
            TreeNode node = null;
            foreach (string name in path.Split('/'))
            {
                node = (node == null ? tree.Nodes : node.Nodes).Cast<TreeNode>().Single(n => n.Text == name);
            }
            return node;
        }

        private static IEnumerable<TreeNode> All(TreeNodeCollection nodes)
        {
            // Flattens the tree in pre-order: each node, then all of its descendants.
            return nodes.Cast<TreeNode>().SelectMany(n => new[] { n }.Concat(All(n.Nodes)));
        }

        private static string[] CheckedLeaves(FilteredTreeControl tree)
        {
            // Only checked nodes without children count, so a checked parent such as Sensor is not
            // listed; the tree's own PathSeparator is replaced by "/" so the paths read as those
            // given to Node.
            return All(tree.Nodes).Where(n => n.Nodes.Count == 0 && n.Checked)
                .Select(n => n.FullPath.Replace(n.TreeView.PathSeparator, "/")).OrderBy(p => p, StringComparer.Ordinal).ToArray();
        }

        private static void ClickMenu(FilteredTreeControl tree, string text)
        {
            // Items are matched by their full text, including the & mnemonic marker, as in "&New
            // Enable Signal".
            tree.TreeViewContextMenuStrip.Items.Cast<ToolStripItem>().Single(i => i.Text == text).PerformClick();
        }

        private static GridView ServicesView(TestPointMappingEditorControl editor)
        {
            // The grid's view, control and columns are reached by member name, so these tests
            // depend on the editor's designer names.
            return EditorHost.Field<GridView>(editor, "gridViewTestServices");
        }

        /// <summary>A point in the service row of the services grid (its first cell).</summary>
        private static Point ServiceRow(TestPointMappingEditorControl editor, int index)
        {
            GridView view = ServicesView(editor);
            // GetRowHandle turns the data-source index into the view's row handle, which need not
            // equal the index.
            Rectangle bounds = view.GetRowBounds(view.GetRowHandle(index));
            // Five pixels in from the left at half height: bounds at X 0, Y 40 with height 20 give
            // (5, 50), inside the row's first cell.
            return new Point(bounds.X + 5, bounds.Y + bounds.Height / 2);
        }

        private static GridControl ServicesGrid(TestPointMappingEditorControl editor)
        {
            return EditorHost.Field<GridControl>(editor, "gridControlTestServices");
        }

        /// <summary>A left click on a service row, as a user selects it.</summary>
        private static void SelectService(TestPointMappingEditorControl editor, int index)
        {
            Point point = ServiceRow(editor, index);
            // A mouse down and up at the same point make a full click, which focuses that row.
            ServicesGrid(editor).PerformMouseDown(MouseButtons.Left, point);
            ServicesGrid(editor).PerformMouseUp(MouseButtons.Left, point);
        }

        /// <summary>A click on a button of the enable signal cell of the selected service.</summary>
        private static void ClickEnableSignalCell(TestPointMappingEditorControl editor, EditorButton button)
        {
            GridView view = ServicesView(editor);
            // The in-place editor opens on the focused row's cell, so a service must be selected
            // first; the cast requires that cell's editor to be a ButtonEdit.
            view.FocusedColumn = EditorHost.Field<GridColumn>(editor, "colEnableSignal");
            view.ShowEditor();
            ((ButtonEdit)view.ActiveEditor).PerformClick(button);
        }

        private static void Refresh(TestPointMappingEditorControl editor)
        {
            // Calls the editor's RefreshDataSource by name with one null argument; the facts call
            // it before reading values back from EntitiesWrapper.
            EditorHost.Call(editor, "RefreshDataSource", new object[] { null });
        }

        [Fact]
        public void ElementSelectionListsCandidatesRefusesAnEmptySelectionAddsCheckedAndPrechecksExisting()
        {
            using (var host = new EditorHost())
            {
                var editor = host.Open();
                Answer<ElementSelectionDialog>(() => host.Run("AddNewTestPointGuiCommand"), dialog =>
                {
                    var tree = Find<FilteredTreeControl>(dialog, "filteredTree_Interfaces");
                    // The roots are the two components, Sensor before Display; Take(4) checks just
                    // the first four candidates under Speed.
                    Assert.Equal(new[] { "Sensor", "Display" }, tree.Nodes.Cast<TreeNode>().Select(n => n.Text));
                    Assert.Equal(new[] { "WriteSpeed", "WriteSpeed_Status", "SendSpeed", "SendSpeed_Status" },
                        Node(tree, "Sensor/Out/SpeedIf/Speed").Nodes.Cast<TreeNode>().Take(4).Select(n => n.Text));
                    Assert.Empty(CheckedLeaves(tree));

                    Buttons(dialog).ButtonAccept.PerformClick();
                    // The refusal keeps the dialog open and sets errorTextSelectElements on the
                    // tree through the dialog's error provider.
                    Assert.True(dialog.Visible);
                    Assert.Equal(Resources.errorTextSelectElements, EditorHost.Field<ErrorProvider>(dialog, "errorProvider").GetError(tree));

                    Node(tree, "Sensor/Out/SpeedIf/Speed/WriteSpeed").Checked = true;
                    Node(tree, "Sensor/SensorIb/Raw/ReadRaw").Checked = true;
                    Buttons(dialog).ButtonAccept.PerformClick();
                });
                // The points appear in the order of the checked leaves listed above: WriteSpeed,
                // then ReadRaw.
                Assert.Equal(new[] { "WriteSpeed", "ReadRaw" }, editor.EntitiesWrapper.TestPointWrappers.Select(p => p.Name));

                Answer<ElementSelectionDialog>(() => host.Run("AddNewTestPointGuiCommand"), dialog =>
                {
                    var tree = Find<FilteredTreeControl>(dialog, "filteredTree_Interfaces");
                    Assert.Equal(new[] { "Sensor/Out/SpeedIf/Speed/WriteSpeed", "Sensor/SensorIb/Raw/ReadRaw" }, CheckedLeaves(tree));
                    // Sensor counts as checked although only some of its leaves are, while
                    // Display, with none checked, does not.
                    Assert.True(Node(tree, "Sensor").Checked);
                    Assert.False(Node(tree, "Display").Checked);
                    Node(tree, "Sensor/SensorIb/Raw/WriteRaw").Checked = true;
                    Buttons(dialog).ButtonAccept.PerformClick();
                });
                // The two prechecked points are not added a second time; WriteRaw is appended as
                // the third.
                Assert.Equal(new[] { "WriteSpeed", "ReadRaw", "WriteRaw" }, editor.EntitiesWrapper.TestPointWrappers.Select(p => p.Name));
            }
        }

        [Fact]
        public void EnableSignalCellEllipsisPicksTheSignalChosenInTheDialog()
        {
            using (var host = new EditorHost())
            {
                var editor = host.Open();
                host.Run("AddNewTestServiceGuiCommand");
                editor.EntitiesWrapper.AddEnableSignal();
                IRteInterventionServiceEnable chosen = editor.EntitiesWrapper.AddEnableSignal().EnableSignal;
                // ClickEnableSignalCell opens the editor of the focused row, so row 0 is selected
                // first.
                SelectService(editor, 0);

                // The EditorButton passed is a new one, not one of the cell's buttons, and the
                // dialog is still expected to open.
                Answer<EnableSignalDialog>(() => ClickEnableSignalCell(editor, new EditorButton()), dialog =>
                {
                    var tree = Find<FilteredTreeControl>(dialog, "filteredTreeEnableSignals");
                    // The selection is set by entity through SelectedElement, not by picking a
                    // tree node.
                    tree.SelectedElement = chosen;
                    Buttons(dialog).ButtonAccept.PerformClick();
                });
                GridView view = ServicesView(editor);
                // The cell shows the chosen name straight after the dialog closes; after the
                // refresh the service wrapper reports it too, so the choice reached the model.
                Assert.Equal(chosen.GetName(), view.GetRowCellValue(view.FocusedRowHandle, EditorHost.Field<GridColumn>(editor, "colEnableSignal")));

                Refresh(editor);
                Assert.Equal(chosen.GetName(), editor.EntitiesWrapper.TestServiceWrappers.Single().EnableSignalName);
            }
        }

        [Fact]
        public void PropertyDialogOkKeepsTheEditsCancelRollsBackAndAnInvalidNameIsRefused()
        {
            using (var host = new EditorHost())
            {
                var editor = host.Open();
                host.Run("AddNewTestServiceGuiCommand");
                Answer<TestServicePropertyDialog>(() => ServicesGrid(editor).PerformDoubleClick(ServiceRow(editor, 0)), dialog =>
                {
                    // "9lives" begins with a digit; it is kept until the first Accept, which is
                    // refused, and only then replaced by a valid name.
                    Find<TextBox>(dialog, "textBoxName").Text = "9lives";
                    Find<TextBox>(dialog, "textBoxDescription").Text = "Speed check";
                    // SelectedItem selects only an item equal to the value, so the input type list
                    // holds strings; the behavior list below holds enum values.
                    Find<ComboBox>(dialog, "comboBoxInputType").SelectedItem = "PassThrough";
                    var behavior = Find<ComboBox>(dialog, "comboBoxBehavior");
                    Assert.Equal(EnumRteInterventionServiceBehavior.Default, behavior.SelectedItem);

                    var code = Find<TextBox>(dialog, "textBoxCustomCode");
                    code.Text = "x = 1;";
                    // host.Answer gives the reply to the next displayed message: No to the
                    // overwrite question keeps the typed code.
                    host.Answer = message => DialogResultCode.No;
                    Click(dialog, "buttonSetDefaultCustomCode");
                    Assert.IsType<QuestionOverwriteExistingCustomCode>(host.Displayed.Last());
                    Assert.Equal("x = 1;", code.Text);
                    host.Answer = message => DialogResultCode.Ok;
                    // With Ok the code is reset to RteInterventionService.DefaultCustomCode; it is
                    // then edited again, so the saved value must be the final text.
                    Click(dialog, "buttonSetDefaultCustomCode");
                    Assert.Equal(RteInterventionService.DefaultCustomCode, code.Text);
                    code.Text = "y = 2;";

                    // The second tab holds the author and the custom attributes.
                    Find<TabControl>(dialog, "tabControlInternal").SelectedIndex = 1;
                    Find<TextBox>(dialog, "textBoxAuthor").Text = "Tester";
                    Answer<CustomStringAttributeDialog>(() => Click(dialog, "buttonAddStringAttribute"), attribute =>
                    {
                        // "1x" is refused with an InvalidDataWarningMessage and the attribute
                        // dialog stays open until a valid name is typed.
                        Find<TextBox>(attribute, "textControlName").Text = "1x";
                        attribute.ButtonAccept.PerformClick();
                        Assert.True(attribute.Visible);
                        Assert.IsType<InvalidDataWarningMessage>(host.Displayed.Last());
                        Find<TextBox>(attribute, "textControlName").Text = "Owner";
                        Find<TextBox>(attribute, "textControlValue").Text = "QA";
                        attribute.ButtonAccept.PerformClick();
                    });
                    Answer<CustomFileAttributeDialog>(() => Click(dialog, "buttonAddFileAttribute"), attribute =>
                    {
                        Find<TextBox>(attribute, "textControlName").Text = "Spec";
                        // The path is typed into the TextButtonControl's text, without using its
                        // ellipsis button.
                        Find<TextButtonControl>(attribute, "textButtonControlPath").Text = "docs/spec.txt";
                        attribute.ButtonAccept.PerformClick();
                    });

                    // The count of displayed messages taken here lets Skip(...).Single() check
                    // that this Accept displays exactly one new message.
                    int displayed = host.Displayed.Count;
                    dialog.ButtonAccept.PerformClick();
                    Assert.True(dialog.Visible);
                    Assert.IsType<InvalidDataWarningMessage>(host.Displayed.Skip(displayed).Single());
                    Find<TextBox>(dialog, "textBoxName").Text = "SpeedService";
                    dialog.ButtonAccept.PerformClick();
                });

                Refresh(editor);
                IRteInterventionService service = editor.EntitiesWrapper.TestServiceWrappers.Single().RteTestService;
                // Name, Description, Author and the custom attribute lists are read through
                // ContainerBase, since the service interface does not have them.
                var container = (ContainerBase)service;
                Assert.Equal(new[] { "SpeedService", "Speed check", "Tester", "y = 2;" },
                    new[] { container.Name, container.Description, container.Author, service.RteInterventionServiceCustomCode });
                Assert.Equal(EnumRteInterventionServiceInput.PassThrough, service.RteInterventionServiceInput.NullableChoiceRteInterventionServiceInput);
                Assert.Equal("Owner=QA", string.Join(";", container.CustomStringAttributes.Select(a => a.AttributeName + "=" + a.AttributeValue)));
                Assert.Equal("Spec=docs/spec.txt", string.Join(";", container.CustomFileAttributes.Select(a => a.AttributeName + "=" + a.AttributeValue)));

                SelectService(editor, 0);
                // Enter on the grid opens the same dialog for the selected row as the double click
                // did.
                Answer<TestServicePropertyDialog>(() => ServicesGrid(editor).PerformKeyDown(Keys.Enter), dialog =>
                {
                    Find<TextBox>(dialog, "textBoxDescription").Text = "changed";
                    // This edit and the next two change the input type, the description and the
                    // string attributes; all are then dropped by Cancel.
                    Find<ComboBox>(dialog, "comboBoxInputType").SelectedItem = Resources.ComboBoxNoneType;
                    Find<TabControl>(dialog, "tabControlInternal").SelectedIndex = 1;
                    Find<ListView>(dialog, "listViewStringAttributes").Items[0].Selected = true;
                    Click(dialog, "buttonRemoveStringAttribute");
                    dialog.ButtonCancel.PerformClick();
                });
                // The same objects are read again, without a refresh, and every value is still the
                // one accepted before, including the removed string attribute.
                Assert.Equal("Speed check", container.Description);
                Assert.Equal(EnumRteInterventionServiceInput.PassThrough, service.RteInterventionServiceInput.NullableChoiceRteInterventionServiceInput);
                Assert.Equal("Owner", container.CustomStringAttributes.Single().AttributeName);
            }
        }

        [Fact]
        public void EnableSignalDialogNeedsASelectionCreatesRenamesAndDeletesSignals()
        {
            using (var host = new EditorHost())
            {
                var editor = host.Open();
                host.Run("AddNewTestServiceGuiCommand");
                SelectService(editor, 0);
                Answer<TestServicePropertyDialog>(() => host.Run("TestServicePropsGuiCommand"), properties =>
                {
                    var signal = Find<TextButtonControl>(properties, "textButtonEnableSignal");
                    Answer<EnableSignalDialog>(() => Click(signal, "buttonEllipsis"), dialog =>
                    {
                        var tree = Find<FilteredTreeControl>(dialog, "filteredTreeEnableSignals");
                        var errors = EditorHost.Field<ErrorProvider>(dialog, "errorProvider");
                        // Accept with no signal selected is refused and ValidationSelectSignal is
                        // set on the tree.
                        Buttons(dialog).ButtonAccept.PerformClick();
                        Assert.True(dialog.Visible);
                        Assert.Equal(Resources.ValidationSelectSignal, errors.GetError(tree));

                        ClickMenu(tree, "&New Enable Signal");
                        // Creating a second signal gives it the name suffix _1, so the two names
                        // stay distinct.
                        ClickMenu(tree, "&New Enable Signal");
                        TreeNode signals = Node(tree, "Rte/RteIntervention/RteInterventionServiceEnable [0...*]");
                        Assert.Equal(new[] { "RteInterventionServiceEnable", "RteInterventionServiceEnable_1" }, signals.Nodes.Cast<TreeNode>().Select(n => n.Text));
                        tree.SelectedNode = signals.Nodes[1];
                        // Deleting the selected second signal leaves only the first; the node is
                        // looked up again by path before checking.
                        ClickMenu(tree, "&Delete Enable Signal");
                        signals = Node(tree, "Rte/RteIntervention/RteInterventionServiceEnable [0...*]");
                        Assert.Equal(new[] { "RteInterventionServiceEnable" }, signals.Nodes.Cast<TreeNode>().Select(n => n.Text));

                        tree.SelectedNode = signals.Nodes[0];
                        var name = Find<TextBox>(dialog, "textBoxEnableSignalName");
                        // A signal starts with CUSTOM_IN access.
                        Assert.Equal(EnumRteInterventionServiceEnableInput.CUSTOM_IN, Find<ComboBox>(dialog, "comboBoxEnableSignalAccess").SelectedItem);
                        // An invalid name is flagged as soon as it is typed and does not rename
                        // the tree node; the later valid name clears the error and renames the
                        // node immediately.
                        name.Text = "2fast";
                        Assert.NotEqual(string.Empty, errors.GetError(name));
                        Assert.Equal("RteInterventionServiceEnable", tree.SelectedNode.Text);
                        Buttons(dialog).ButtonAccept.PerformClick();
                        Assert.True(dialog.Visible);

                        name.Text = "SpeedEnable";
                        Assert.Equal(string.Empty, errors.GetError(name));
                        Assert.Equal("SpeedEnable", tree.SelectedNode.Text);
                        Buttons(dialog).ButtonAccept.PerformClick();
                    });
                    // The chosen signal's name is written back into the property dialog's field;
                    // the model shows it only after that dialog is accepted.
                    Assert.Equal("SpeedEnable", signal.Text);
                    properties.ButtonAccept.PerformClick();
                });

                Assert.Equal("SpeedEnable", editor.EntitiesWrapper.TestServiceWrappers.Single().EnableSignalName);
                // Only the renamed signal remains in the model; the deleted one is gone.
                Assert.Equal(new[] { "SpeedEnable" }, editor.EntitiesWrapper.EnableSignalWrappers.Select(s => s.Name));
            }
        }

        [Fact]
        public void HelpButtonsOfTheDialogsShowTheirPages()
        {
            using (var host = new EditorHost())
            {
                var editor = host.Open();
                Answer<ElementSelectionDialog>(() => host.Run("AddNewTestPointGuiCommand"), dialog =>
                {
                    Buttons(dialog).ButtonHelp.PerformClick();
                    // Cancel after help closes each dialog, so Answer's visibility check passes.
                    Buttons(dialog).ButtonCancel.PerformClick();
                });

                host.Run("AddNewTestServiceGuiCommand");
                SelectService(editor, 0);
                Answer<TestServicePropertyDialog>(() => host.Run("TestServicePropsGuiCommand"), dialog =>
                {
                    dialog.ButtonHelp.PerformClick();
                    Answer<EnableSignalDialog>(() => Click(Find<TextButtonControl>(dialog, "textButtonEnableSignal"), "buttonEllipsis"), signals =>
                    {
                        Buttons(signals).ButtonHelp.PerformClick();
                        Buttons(signals).ButtonCancel.PerformClick();
                    });

                    Find<TabControl>(dialog, "tabControlInternal").SelectedIndex = 1;
                    // The same help button on the second tab gives a different page than on the
                    // first, so the page depends on the selected tab.
                    dialog.ButtonHelp.PerformClick();
                    Answer<CustomStringAttributeDialog>(() => Click(dialog, "buttonAddStringAttribute"), attribute =>
                    {
                        attribute.ButtonHelp.PerformClick();
                        attribute.ButtonCancel.PerformClick();
                    });
                    Answer<CustomFileAttributeDialog>(() => Click(dialog, "buttonAddFileAttribute"), attribute =>
                    {
                        attribute.ButtonHelp.PerformClick();
                        attribute.ButtonCancel.PerformClick();
                    });
                    dialog.ButtonCancel.PerformClick();
                });

                // Splits on Environment.NewLine, so the host log is expected to end its lines with
                // it.
                string[] pages = host.Log.ToString().Split(new[] { Environment.NewLine }, StringSplitOptions.None)
                    .Where(line => line.StartsWith("[help] page ")).Select(line => line.Substring(12)).ToArray();
                // In click order: the selection dialog, the property dialog's first tab, the
                // signal dialog, its second tab, then both attribute dialogs, which share a page.
                Assert.Equal(new[] { "97.600.10", "97.600.20", "97.600.22", "97.600.21", "97.600.23", "97.600.23" }, pages);
            }
        }
    }
}
