/*
 * Tests that drive the test point mapping editor as a user would: they click, right-click, press
 * keys, drag rows between grids and use in-place editors, then check both the grids and the RTE
 * module configuration behind them. Each test opens a fresh EditorHost in a using block, so the
 * host's message responder and console output are put back after every test. OpenWithPoints adds
 * six candidate points through the editor's wrapper, and AddService adds and maps services.
 * Because changes made through the wrapper only reach the grids after Refresh, both helpers end
 * with it. Private grid views, columns and fields are reached by name through EditorHost's
 * reflection helpers, so renaming one of them breaks these tests at run time.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;
using DevExpress.XtraEditors;
using DevExpress.XtraEditors.Controls;
using DevExpress.XtraEditors.Repository;
using DevExpress.XtraGrid;
using DevExpress.XtraGrid.Columns;
using DevExpress.XtraGrid.Views.Grid;
using torneTec.CmnEcuConfigBaseServices;
using torneTec.SystemDesk.Components.RteGenerationController.ExportedTypes;
using torneTec.SystemDesk.Components.TestPointMappingEditor.Messages;
using torneTec.SystemDesk.Components.TestPointMappingEditor.Presentation;
using torneTec.SystemDesk.Components.TestPointMappingEditor.Properties;
using torneTec.SystemDesk.Components.TestPointMappingEditor.Wrapper;
using torneTec.SystemDesk.Core;
using torneTec.SystemDesk.DialogFoundation.ComplexControls;
using torneTec.SystemDesk.Entities.EcuConfigurations;
using torneTec.SystemDesk.Entities.EntityFoundation.Core;
using torneTec.SystemDesk.Entities.SoftwareSystems.Interface;
using torneTec.SystemDesk.Libraries.EcuConfigurationServices.WrapperEntityImportExport;
using Xunit;

namespace torneTec.SystemDesk.Components.TestPointMappingEditor.Tests
{
    /// <summary>
    /// The editor's grids, driven as a user drives them (clicks, keys, drags, in-place editors) and
    /// its commands run as their menu items run them.
    /// </summary>
    public class GridJobTests
    {
        #region Helpers

        /// <summary>
        /// Opens the editor on "Cfg" with the candidate points of Sensor's inter-runnable variables Raw
        /// (WriteRaw, ReadRaw) and Filtered (UpdateFilteredR, UpdateFilteredW) and of Display's event
        /// message In/Changed (OnChanged, OnChanged_Status), added as the selection dialog's OK adds them.
        /// </summary>
        private static TestPointMappingEditorControl OpenWithPoints(EditorHost host)
        {
            // Opens the editor through the context menu of the default configuration "Cfg".
            TestPointMappingEditorControl editor = host.Open();
            TestPointMappingEntitiesWrapper wrapper = editor.EntitiesWrapper;
            var sensor = wrapper.EcuConfiguration.GetAllAtomicSoftwareComponents().Single(c => c.Name == "Sensor");
            var display = wrapper.EcuConfiguration.GetAllAtomicSoftwareComponents().Single(c => c.Name == "Display");
            // The list is typed as IBaseElement so that Display's event message, which is a
            // different element kind, can be appended next to Sensor's inter-runnable variables
            // from all of its internal behaviours.
            var elements = new List<IBaseElement>(sensor.InternalBehaviours.SelectMany(ib => ib.InterRunnableVariables));
            // Single throws unless Display has exactly one port named In and that port's
            // sender-receiver interface has exactly one event message; the cast fails for any
            // other interface kind.
            elements.Add(((SenderReceiverInterfaceValue)display.PortValues.Single(p => p.Name == "In").InterfaceValue).EventMessageValues.Single());
            foreach (IBaseElement element in elements)
            {
                // Each element yields its candidate infos, and only their PreTestPoint parts are
                // added, so the Raw variable contributes both WriteRaw and ReadRaw.
                wrapper.AddTestPoints(wrapper.GetTestPointInfo(element).Select(c => c.PreTestPoint));
            }
            // The grids read the wrapper only on reload, so without this the grids stay empty and
            // every Rows assertion fails.
            Refresh(editor);
            return editor;
        }

        /// <summary>Reloads the editor from the RTE module configuration, as its Refresh does.</summary>
        private static void Refresh(TestPointMappingEditorControl editor)
        {
            // The argument is wrapped in an array on purpose: a bare null would be taken as the
            // params array itself, so Invoke would get no arguments instead of one null argument.
            EditorHost.Call(editor, "RefreshDataSource", new object[] { null });
            // Lets the queued window messages run, so the reloaded grids have laid out their rows
            // before a test reads them.
            Application.DoEvents();
        }

        /// <summary>Adds a service holding the named points through the editor's wrapper and reloads.</summary>
        private static void AddService(TestPointMappingEditorControl editor, string name, params string[] points)
        {
            TestPointMappingEntitiesWrapper wrapper = editor.EntitiesWrapper;
            List<ITestPointWrapper> incompatible;
            ITestServiceWrapper service = wrapper.AddTestService(name);
            // The || short-circuits, so a service without points is created without calling
            // MapTestPointsToTestService at all; with points, the mapping must report success. The
            // incompatible list is ignored.
            Assert.True(points.Length == 0 || wrapper.MapTestPointsToTestService(points.Select(p => PointNamed(editor, p)), service, out incompatible));
            Refresh(editor);
        }

        private static ITestPointWrapper PointNamed(TestPointMappingEditorControl editor, string name)
        {
            // Single throws if the name is missing or belongs to more than one point, so point
            // names must be unique across all elements.
            return editor.EntitiesWrapper.TestPointWrappers.Single(p => p.Name == name);
        }

        private static ITestServiceWrapper Service(TestPointMappingEditorControl editor, string name)
        {
            return editor.EntitiesWrapper.TestServiceWrappers.Single(s => s.Name == name);
        }

        private static GridView View(TestPointMappingEditorControl editor, string name)
        {
            // Reads the editor's non-public GridView field of that name; the cast throws if the
            // field holds some other type.
            return EditorHost.Field<GridView>(editor, name);
        }

        private static string NameOf(object row)
        {
            // Group rows hold neither a point nor a service wrapper and come out as "-". This lets
            // Rows show the grouping tree as plain strings.
            return row is ITestPointWrapper ? ((ITestPointWrapper)row).Name : row is ITestServiceWrapper ? ((ITestServiceWrapper)row).Name : "-";
        }

        /// <summary>The rows in display order: names of points and services, "-" for group rows.</summary>
        private static List<string> Rows(GridView view)
        {
            // Walks the visible indices 0 to RowCount-1, turns each into a row handle and then
            // into its row object, so the list follows display order, not data order.
            return Enumerable.Range(0, view.RowCount).Select(i => NameOf(view.GetRow(view.GetRowHandle(i)))).ToList();
        }

        private static int Handle(GridView view, string name)
        {
            // Takes the first visible row with that name, so a name that is shown twice resolves
            // to the upper row.
            return Enumerable.Range(0, view.RowCount).Select(view.GetRowHandle).First(h => NameOf(view.GetRow(h)) == name);
        }

        /// <summary>The client point in a row's first cell.</summary>
        private static Point At(GridView view, string name)
        {
            Rectangle bounds = view.GetRowBounds(Handle(view, name));
            // Bounds are empty when the row is not shown on screen, for example when it is inside
            // a collapsed group or scrolled out of view; the assertion names the row so such a
            // failure is clear.
            Assert.False(bounds.IsEmpty, name + " is not shown");
            // An offset of 3 pixels puts the point inside the row's first cell rather than on its
            // top-left border.
            return new Point(bounds.X + 3, bounds.Y + 3);
        }

        private static void Click(GridView view, string name, MouseButtons button = MouseButtons.Left)
        {
            Point point = At(view, name);
            // Down and up at the same point make a click with no drag, so the grid focuses and
            // selects the row; a right button also builds the editor's selection, as the delete
            // test checks.
            view.GridControl.PerformMouseDown(button, point);
            view.GridControl.PerformMouseUp(button, point);
            Application.DoEvents();
        }

        /// <summary>Drags the view's selection (or the row, when nothing is selected) from a row to a point of a grid.</summary>
        private static void Drag(GridView view, string name, GridControl target, Point to)
        {
            Point from = At(view, name);
            view.GridControl.PerformMouseDown(MouseButtons.Left, from);
            // Set before the move, so that the drag started by the move ends on the target grid at
            // the point to.
            GridControl.DropNextDragAt(target, to);
            // A 20-pixel horizontal move with the button held starts the drag from the row.
            view.GridControl.PerformMouseMove(MouseButtons.Left, new Point(from.X + 20, from.Y));
            view.GridControl.PerformMouseUp(MouseButtons.Left, new Point(from.X + 20, from.Y));
            // Cleared right after the drop, so a later drag in the same test is not sent to this
            // target again.
            GridControl.DropNextDragAt(null, Point.Empty);
            Application.DoEvents();
        }

        private static void Select(GridView view, params string[] names)
        {
            // Clearing first leaves exactly the named rows selected; the order of the names does
            // not change the selection's display order.
            view.ClearSelection();
            foreach (string name in names)
            {
                view.SelectRow(Handle(view, name));
            }
        }

        /// <summary>The context menu the editor builds for a context, as the host builds it for a right click.</summary>
        private static List<string> Menu(EditorHost host, TestPointMappingEditorControl editor, object context)
        {
            // The context object decides which items the editor offers, for example the list of
            // selected points or a list of RTE services.
            var menu = (Host.ContextMenu)host.Host.BarKeeper.CreateContextMenu(editor, Point.Empty, context);
            // Each item is written as its key, plus " (disabled)" when its command cannot run and
            // " |" when it starts a group, for example "TestServicePropsMenuItem |".
            return menu.Items.Select(i => i.Key + (i.Command.Enabled ? "" : " (disabled)") + (i.BeginGroup ? " |" : "")).ToList();
        }

        private static List<ITestPointWrapper> SelectedPoints(TestPointMappingEditorControl editor)
        {
            // The editor's private list of selected points, which clicks on the point grids fill
            // and which the point commands act on.
            return EditorHost.Field<List<ITestPointWrapper>>(editor, "selectedTestPointWrappers");
        }

        private static IRteIntervention Rte(TestPointMappingEditorControl editor)
        {
            // The RTE configuration's intervention part, where the tests check that grid edits
            // were stored, not only shown.
            return editor.EntitiesWrapper.RteConfiguration.RteIntervention;
        }

        #endregion

        [Fact]
        public void GridsShowServicesWithTheirPointsAllPointsGroupedTheUnmappedAndTheFocusedServicesPointsWithTooltips()
        {
            using (var host = new EditorHost())
            {
                var editor = OpenWithPoints(host);
                AddService(editor, "S1", "ReadRaw", "OnChanged");
                AddService(editor, "S2", "WriteRaw");

                // All points, grouped by SWC ("-": Display, Sensor), then element ("-": Port In, Filtered, Raw).
                GridView all = View(editor, "gridViewAllTestPoints");
                Assert.Equal(new[] { "-", "-", "OnChanged", "OnChanged_Status", "-", "-", "UpdateFilteredR", "UpdateFilteredW", "-", "ReadRaw", "WriteRaw" }, Rows(all));
                // The TestServiceName column shows the name of the service that a point is mapped
                // to.
                Assert.Equal("S1", all.GetRowCellValue(Handle(all, "ReadRaw"), all.Columns.Single(c => c.FieldName == "TestServiceName")));

                // Three of the six points are still unmapped after S1 takes ReadRaw and OnChanged
                // and S2 takes WriteRaw. The names are sorted first because this grid's row order
                // is not under test.
                Assert.Equal(new[] { "OnChanged_Status", "UpdateFilteredR", "UpdateFilteredW" }, Rows(View(editor, "gridViewUnmappedTestPoints")).OrderBy(n => n));

                // Services with their mapped points as detail rows.
                GridView services = View(editor, "gridViewTestServices");
                Assert.Equal(new[] { "S1", "S2" }, Rows(services));
                services.ExpandMasterRow(Handle(services, "S1"));
                // The detail view exists only once the master row is expanded. It keeps the order
                // in which AddService mapped the points, not the order of the "All" grid.
                var detail = (GridView)services.GetDetailView(Handle(services, "S1"), 0);
                Assert.Equal(new[] { "ReadRaw", "OnChanged" }, Rows(detail));

                // The "Mapped to" tab shows the points of the service the user clicked.
                GridView mapped = View(editor, "gridViewMappedTestPoints");
                // The "Mapped to" grid follows the focused service, so each click replaces its
                // rows.
                Click(services, "S2");
                Assert.Equal(new[] { "WriteRaw" }, Rows(mapped));
                Click(services, "S1");
                Assert.Equal(new[] { "ReadRaw", "OnChanged" }, Rows(mapped));

                // Tool tips on point names: the element the point watches.
                string tooltip = PointNamed(editor, "ReadRaw").Tooltip;
                Assert.EndsWith("/ReadRaw", tooltip);
                all.GridControl.PerformMouseMove(MouseButtons.None, At(all, "ReadRaw"));
                // Moving the mouse over a point's first cell shows the point's own Tooltip text as
                // the active tool tip.
                Assert.Equal(tooltip, all.GridControl.ToolTipController.ActiveObjectInfo.Text);
                // Detail rows are drawn by the services grid control, so the hover goes to that
                // control at the detail row's bounds.
                services.GridControl.PerformMouseMove(MouseButtons.None, At(detail, "ReadRaw"));
                Assert.Equal(tooltip, services.GridControl.ToolTipController.ActiveObjectInfo.Text);
                services.GridControl.PerformMouseMove(MouseButtons.None, At(services, "S2"));
                // Service rows have no tool tip, so hovering S2 leaves no active tool tip at all.
                Assert.Null(services.GridControl.ToolTipController.ActiveObjectInfo);
            }
        }

        [Fact]
        public void TestPointsAreDeletedByTheirContextMenuCommandAndByShiftDelete()
        {
            using (var host = new EditorHost())
            {
                var editor = OpenWithPoints(host);
                GridView all = View(editor, "gridViewAllTestPoints");

                Click(all, "WriteRaw", MouseButtons.Right);
                // A right click selects the clicked row and puts it into the editor's selection
                // list.
                Assert.Equal(new[] { "WriteRaw" }, SelectedPoints(editor).Select(p => p.Name));
                // Unmap is offered but disabled here, because WriteRaw is not mapped to any
                // service.
                Assert.Equal(new[] { "DeleteTestPointMenuItem", "UnmapFromTestServiceMenuItem (disabled)", "AddNewTestPointMenuItem" },
                    Menu(host, editor, SelectedPoints(editor)));
                host.Run("DeleteTestPointGuiCommand");
                Assert.DoesNotContain("WriteRaw", Rows(all));

                Click(all, "ReadRaw");
                // Shift+Delete deletes the point, while plain Delete only unmaps it, as the unmap
                // test shows.
                all.GridControl.PerformKeyDown(Keys.Shift | Keys.Delete);
                Assert.DoesNotContain("ReadRaw", Rows(all));

                Refresh(editor);
                // After a reload, the RTE configuration holds the four remaining points, so both
                // deletions were stored.
                Assert.Equal(new[] { "OnChanged", "OnChanged_Status", "UpdateFilteredR", "UpdateFilteredW" }, Rte(editor).RteInterventionPoint.Select(p => p.GetName()).OrderBy(n => n));
            }
        }

        [Fact]
        public void NewServicesGetTheDefaultNameAndDeletingAMappedServiceAsksFirst()
        {
            using (var host = new EditorHost())
            {
                var editor = OpenWithPoints(host);
                GridView services = View(editor, "gridViewTestServices");
                host.Run("AddNewTestServiceGuiCommand");
                // A new service takes the default name from the resources, so the test does not
                // depend on its text.
                string name = Resources.TestServiceDefaultName;
                Assert.Equal(new[] { name }, Rows(services));
                AddService(editor, "Mapped", "WriteRaw");

                Click(services, "Mapped", MouseButtons.Right);
                Assert.Equal(new[] { "DeleteTestServiceMenuItem", "AddNewTestServiceMenuItem", "TestServicePropsMenuItem |" },
                    Menu(host, editor, new List<IRteInterventionService> { Service(editor, "Mapped").RteTestService }));
                // Answering No to the delete question keeps the service and its mapping; the
                // question is the only message shown.
                host.Answer = m => m is QuestionDeleteTestServiceAndMapping ? DialogResultCode.No : DialogResultCode.Ok;
                host.Run("DeleteTestServiceGuiCommand");
                Assert.IsType<QuestionDeleteTestServiceAndMapping>(host.Displayed.Single());
                Assert.Equal(new[] { name, "Mapped" }, Rows(services));

                // Yes removes the service and unmaps its point. The second question raises the
                // count of messages to two.
                host.Answer = m => DialogResultCode.Yes;
                host.Run("DeleteTestServiceGuiCommand");
                Assert.Equal(2, host.Displayed.Count);
                Assert.Equal(new[] { name }, Rows(services));
                Assert.False(PointNamed(editor, "WriteRaw").IsMapped);

                // An empty service goes without a question (Shift+Delete on the service grid).
                Click(services, name);
                services.GridControl.PerformKeyDown(Keys.Shift | Keys.Delete);
                Assert.Empty(Rows(services));
                // The count stays at two, so no question was asked for a service without points.
                Assert.Equal(2, host.Displayed.Count);
                // The RTE configuration has no services left after both deletions.
                Assert.Empty(Rte(editor).RteInterventionService);
            }
        }

        [Fact]
        public void DroppingPointsOnAServiceRowAppendsThemAndOnADetailRowInsertsThemThere()
        {
            using (var host = new EditorHost())
            {
                var editor = OpenWithPoints(host);
                AddService(editor, "S1");
                GridView all = View(editor, "gridViewAllTestPoints");
                GridView services = View(editor, "gridViewTestServices");

                // Nothing is selected in "All" here, so only the dragged row is dropped, and it is
                // appended to S1.
                Drag(all, "UpdateFilteredR", services.GridControl, At(services, "S1"));
                Select(all, "OnChanged", "OnChanged_Status");
                // Both selected rows are appended after UpdateFilteredR, in their display order.
                Drag(all, "OnChanged", services.GridControl, At(services, "S1"));
                var detail = (GridView)services.GetDetailView(Handle(services, "S1"), 0);
                Assert.Equal(new[] { "UpdateFilteredR", "OnChanged", "OnChanged_Status" }, Rows(detail));

                // A drop on the detail row OnChanged puts ReadRaw before that row, at index 1.
                Drag(all, "ReadRaw", services.GridControl, At(detail, "OnChanged"));
                Assert.Equal(new[] { "UpdateFilteredR", "ReadRaw", "OnChanged", "OnChanged_Status" }, Service(editor, "S1").TestPointWrappers.Select(p => p.Name));
                Assert.Equal(4, Service(editor, "S1").RteTestService.RteInterventionPointRef.Count);
                // The stored point references follow the same order, so the reference at index 1
                // is ReadRaw's.
                Assert.EndsWith("/ReadRaw", Service(editor, "S1").RteTestService.RteInterventionPointRef[1]);
                // No message is shown, since every dropped point fits S1.
                Assert.Empty(host.Displayed);
            }
        }

        [Fact]
        public void DroppingOnEmptySpaceOffersTheMapToNewCommandsForTheDirectionOfTheSelection()
        {
            using (var host = new EditorHost())
            {
                var editor = OpenWithPoints(host);
                GridView all = View(editor, "gridViewAllTestPoints");
                GridControl servicesGrid = View(editor, "gridViewTestServices").GridControl;

                Func<string[], List<string>> dropOnEmptySpace = names =>
                {
                    Select(all, names);
                    // Ten pixels above the bottom edge of the services grid is taken as empty
                    // space below its rows. The menu is then built for the points of the
                    // selection.
                    Drag(all, names[0], servicesGrid, new Point(40, servicesGrid.ClientSize.Height - 10));
                    return Menu(host, editor, SelectedPoints(editor).ConvertAll(p => p.TestPoint));
                };
                Func<string, ITestServiceWrapper> mapToNew = command =>
                {
                    host.Run(command);
                    return editor.EntitiesWrapper.TestServiceWrappers.Last();
                };
                string[] write = { "MapToNewDataAccessPointWriteGuiCommand", "MapToNewRteServicePortWriteGuiCommand", "MapToNewUnspecifiedInterventionGuiCommand" };
                string[] read = { "MapToNewDataAccessPointReadGuiCommand", "MapToNewRteServicePortReadGuiCommand", "MapToNewUnspecifiedInterventionGuiCommand" };

                // A mix of inputs and outputs is offered only the unspecified service.
                Assert.Equal(new[] { "MapToNewUnspecifiedInterventionGuiCommand" }, dropOnEmptySpace(new[] { "ReadRaw", "WriteRaw" }));
                // The mixed drop creates no service by itself; a service is only made when one of
                // the menu's commands runs.
                Assert.Empty(editor.EntitiesWrapper.TestServiceWrappers);
                // The flag is expected to be still set after the drop; the test's own right-click
                // case later shows that building a context menu changes how the editor reacts to
                // outside exports.
                Assert.True(EditorHost.Field<bool>(editor, "autoRefreshForPropertyChanges"), "the drop built no context menu");

                // Write accesses are outputs: the write variants with the output types.
                Assert.Equal(write, dropOnEmptySpace(new[] { "WriteRaw" }));
                // Takes the last service wrapper as the one the command just created.
                ITestServiceWrapper created = mapToNew(write[0]);
                Assert.Equal(Resources.TestServiceDefaultName, created.Name);
                // The data access point write variant sets the output type to UseExternalGetter
                // and maps the dropped point.
                Assert.Equal("UseExternalGetter", created.ServiceOutputType);
                Assert.Equal(new[] { "WriteRaw" }, created.TestPointWrappers.Select(p => p.Name));
                Assert.Equal(new[] { created.Name }, Rows(View(editor, "gridViewTestServices")));
                Assert.Equal(write, dropOnEmptySpace(new[] { "UpdateFilteredW" }));
                // The RTE service port write variant sets the output type to PassThrough instead.
                Assert.Equal("PassThrough", mapToNew(write[1]).ServiceOutputType);

                // Read accesses are inputs: the read variants with the input types.
                Assert.Equal(read, dropOnEmptySpace(new[] { "ReadRaw" }));
                // Read variants set the input type: UseExternalSetter for the data access point
                // variant, and PassThrough for the service port variant below.
                Assert.Equal("UseExternalSetter", mapToNew(read[0]).ServiceInputType);
                Assert.Equal(read, dropOnEmptySpace(new[] { "UpdateFilteredR" }));
                created = mapToNew(read[1]);
                Assert.Equal("PassThrough", created.ServiceInputType);
                Assert.Equal(new[] { "UpdateFilteredR" }, created.TestPointWrappers.Select(p => p.Name));
            }
        }

        [Fact]
        public void DroppingInputsWithOutputsMapsTheCompatibleOnesAndListsTheOthers()
        {
            using (var host = new EditorHost())
            {
                var editor = OpenWithPoints(host);
                AddService(editor, "S1");
                GridView all = View(editor, "gridViewAllTestPoints");
                GridView services = View(editor, "gridViewTestServices");

                // The first directed point in display order (UpdateFilteredW) sets the direction.
                Select(all, "ReadRaw", "WriteRaw", "UpdateFilteredW");
                Drag(all, "ReadRaw", services.GridControl, At(services, "S1"));

                // Exactly one error is shown. Its parameter is "1", and it has one child info for
                // the one refused point.
                var error = Assert.IsType<ErrTestPointsNotCompatible>(host.Displayed.Single());
                Assert.Equal(new[] { "1" }, error.Parameters);
                var info = Assert.IsType<InfoIncompatibleAccessPoints>(error.Children.Single());
                // The info names the refused point ReadRaw and the target service S1.
                Assert.Equal(new[] { "ReadRaw", "S1" }, info.Parameters);
                // The compatible points are mapped in display order, so UpdateFilteredW from the
                // Filtered group comes before WriteRaw from Raw.
                Assert.Equal(new[] { "UpdateFilteredW", "WriteRaw" }, Service(editor, "S1").TestPointWrappers.Select(p => p.Name));
                Assert.False(PointNamed(editor, "ReadRaw").IsMapped);
            }
        }

        [Fact]
        public void PointsAreUnmappedByTheCommandTheDeleteKeyAndADropOnAPointGrid()
        {
            using (var host = new EditorHost())
            {
                var editor = OpenWithPoints(host);
                AddService(editor, "S1", "UpdateFilteredR", "ReadRaw", "OnChanged");
                GridView all = View(editor, "gridViewAllTestPoints");
                GridView services = View(editor, "gridViewTestServices");

                Click(all, "UpdateFilteredR", MouseButtons.Right);
                // UpdateFilteredR is mapped, so the unmap item is on the menu for the
                // right-clicked selection.
                Assert.Contains("UnmapFromTestServiceMenuItem", Menu(host, editor, SelectedPoints(editor)));
                host.Run("UnmapFromTestServiceGuiCommand");
                Assert.False(PointNamed(editor, "UpdateFilteredR").IsMapped);

                // The Delete key on the "All" grid; then a drag from the service's detail rows to the "Unmapped" grid.
                Click(all, "ReadRaw");
                // Plain Delete on the "All" grid unmaps the point; the row stays, and its service
                // cell becomes an empty string.
                all.GridControl.PerformKeyDown(Keys.Delete);
                Assert.False(PointNamed(editor, "ReadRaw").IsMapped);
                Assert.Equal("", all.GetRowCellValue(Handle(all, "ReadRaw"), all.Columns.Single(c => c.FieldName == "TestServiceName")));

                services.ExpandMasterRow(Handle(services, "S1"));
                var detail = (GridView)services.GetDetailView(Handle(services, "S1"), 0);
                GridControl unmappedGrid = View(editor, "gridViewUnmappedTestPoints").GridControl;
                // Dropping a detail row on the "Unmapped" grid, at any point inside it, unmaps
                // that point.
                Drag(detail, "OnChanged", unmappedGrid, new Point(40, 40));
                Assert.False(PointNamed(editor, "OnChanged").IsMapped);
                Assert.Empty(Service(editor, "S1").TestPointWrappers);
                // Both the wrapper and the stored references of S1 end up empty, so the unmap
                // reached the RTE configuration.
                Assert.Empty(Service(editor, "S1").RteTestService.RteInterventionPointRef);
            }
        }

        [Fact]
        public void InputTypeComboAndEnableSignalClearButtonEditTheServiceInTheGrid()
        {
            using (var host = new EditorHost())
            {
                var editor = OpenWithPoints(host);
                TestPointMappingEntitiesWrapper wrapper = editor.EntitiesWrapper;
                ITestServiceWrapper service = wrapper.AddTestService("S1");
                // A service with an enable signal gives the enable column a value that the clear
                // button can remove.
                service.EnableSignalWrapper = wrapper.AddEnableSignal();
                Refresh(editor);
                GridView services = View(editor, "gridViewTestServices");
                var inputType = EditorHost.Field<GridColumn>(editor, "colInputType");
                var enableSignal = EditorHost.Field<GridColumn>(editor, "colEnableSignal");
                Assert.NotEqual("", services.GetRowCellValue(0, enableSignal));

                Click(services, "S1");
                services.FocusedColumn = inputType;
                // Focusing the column and then opening the in-place editor gives the combo box as
                // the grid's active editor.
                services.ShowEditor();
                var combo = (ComboBoxEdit)services.ActiveEditor;
                Assert.Contains("UseExternalSetter", ((RepositoryItemComboBox)combo.Properties).Items.Cast<string>());
                // Setting the value writes through to the service's input choice at once, with no
                // reload in between.
                combo.EditValue = "UseExternalSetter";
                Assert.Equal(EnumRteInterventionServiceInput.UseExternalSetter,
                    Service(editor, "S1").RteTestService.RteInterventionServiceInput.NullableChoiceRteInterventionServiceInput);

                services.FocusedColumn = enableSignal;
                services.ShowEditor();
                var buttons = (ButtonEdit)services.ActiveEditor;
                // The Delete-kind button of the button editor clears the service's enable signal
                // reference.
                buttons.PerformClick(((RepositoryItemButtonEdit)buttons.Properties).Buttons.Single(b => b.Kind == ButtonPredefines.Delete));
                Assert.Null(Service(editor, "S1").RteTestService.RteInterventionServiceEnableRef);

                Refresh(editor);
                // After a reload, the grid shows the stored input type and an empty enable signal.
                Assert.Equal("UseExternalSetter", services.GetRowCellValue(0, inputType));
                Assert.Equal("", services.GetRowCellValue(0, enableSignal));
            }
        }

        [Fact]
        public void EnabledCheckBoxWritesExportsAndRegenerates()
        {
            using (var host = new EditorHost())
            {
                var editor = host.Open();
                var box = EditorHost.Field<CheckBox>(editor, "activateTestServicesCheckBox");
                // The controller records each call as text. Clearing the record first leaves only
                // the calls that the check box causes.
                var controller = (RteGenerationControllerService)host.Component.RpRteGenerationController.GetService(typeof(IRteGenerationController));
                Assert.False(box.Checked);
                controller.Calls.Clear();

                box.Checked = true;
                // Checking the box stores the flag in the RTE configuration and starts a
                // generation with it enabled.
                Assert.True(Rte(editor).RteInterventionEnabled);
                Assert.Contains(controller.Calls, c => c.StartsWith("GenerateRteComponent:") && c.Contains("enabled True"));
                Refresh(editor);
                // After a reload, both the box and the wrapper still read the stored flag.
                Assert.True(box.Checked);
                Assert.True(editor.EntitiesWrapper.RteInterventionEnabled);

                box.Checked = false;
                Refresh(editor);
                Assert.False(box.Checked);
                // Unchecking also starts a generation, this time with the flag disabled.
                Assert.Contains(controller.Calls, c => c.StartsWith("GenerateRteComponent:") && c.Contains("enabled False"));
            }
        }

        [Fact]
        public void AnExportFromOutsideLocksTheEditorUntilRefreshUnlessAContextMenuCommandCausedIt()
        {
            using (var host = new EditorHost())
            {
                var editor = OpenWithPoints(host);
                var status = EditorHost.Field<EditorStatusInfoControl>(editor, "editorStatusInfoControl");
                GridView services = View(editor, "gridViewTestServices");
                ModuleConfiguration module = editor.EntitiesWrapper.RteModuleConfiguration;

                // Another tool adds a service through its own module object and exports it, so the
                // editor does not cause this change.
                EditorHost.ExportFromOutside(module, rte => rte.RteIntervention.RteInterventionService.AddNew("Outside"));
                Assert.Equal("Refresh", status.StatusText);
                // Until the user refreshes, the grids and the check box are disabled and the
                // status asks for a refresh.
                Assert.False(services.GridControl.Enabled);
                Assert.False(View(editor, "gridViewAllTestPoints").GridControl.Enabled);
                Assert.False(EditorHost.Field<CheckBox>(editor, "activateTestServicesCheckBox").Enabled);
                host.Run("AddNewTestServiceGuiCommand");
                // While the editor is locked, its add command adds nothing.
                Assert.Empty(Rows(services));

                ((Button)status.Controls["buttonRefresh"]).PerformClick();
                // The status control's refresh button clears the lock and reloads, so the outside
                // service appears.
                Assert.Equal("", status.StatusText);
                Assert.True(services.GridControl.Enabled);
                Assert.Equal(new[] { "Outside" }, Rows(services));

                // Right after a context menu was built, the change is a command's own: reloaded at once.
                Click(services, "Outside", MouseButtons.Right);
                // This export comes right after a context menu was built, so the editor reloads it
                // at once and shows no lock.
                EditorHost.ExportFromOutside(module, rte => rte.RteIntervention.RteInterventionService.AddNew("Second"));
                Assert.Equal("", status.StatusText);
                Assert.Equal(new[] { "Outside", "Second" }, Rows(services));
            }
        }
    }
}
