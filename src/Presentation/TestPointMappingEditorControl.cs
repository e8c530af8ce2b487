using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;
using System.Windows.Forms;
using torneTec.SystemDesk.Components.BarKeeper.ExportedTypes;
using torneTec.SystemDesk.Components.RteGenerationController.ExportedTypes;
using torneTec.SystemDesk.Components.TestPointMappingEditor.Internal;
using torneTec.SystemDesk.Components.TestPointMappingEditor.Wrapper;
using torneTec.SystemDesk.Core;
using torneTec.SystemDesk.DialogFoundation.ComplexControls;
using torneTec.SystemDesk.DialogFoundation.DialogUtilities;
using torneTec.SystemDesk.Entities.EcuConfigurations;
using DevExpress.Utils;
using DevExpress.XtraEditors.Controls;
using DevExpress.XtraGrid;
using DevExpress.XtraGrid.Columns;
using DevExpress.XtraGrid.Views.Base;
using DevExpress.XtraGrid.Views.Grid;
using DevExpress.XtraGrid.Views.Grid.ViewInfo;
using Graphics = System.Drawing.Graphics;
using Point = System.Drawing.Point;
using Rectangle = System.Drawing.Rectangle;
using Size = System.Drawing.Size;
using SystemInformation = System.Windows.Forms.SystemInformation;
using Messages = torneTec.SystemDesk.Components.TestPointMappingEditor.Messages;


namespace torneTec.SystemDesk.Components.TestPointMappingEditor.Presentation {
  public partial class TestPointMappingEditorControl : BaseComplexUserControl, ISupportContextMenu {

    #region Data Members

    /// <summary>
    /// This is static, so it is shared by every open instance of this editor. While it is true,
    /// OnEcuConfigurationPropertyChanged ignores model change notifications. Each edit sets it
    /// before changing the model and clears it afterwards.
    /// </summary>
    static public bool AvoidRefresh { get; set; }

    internal TestPointMappingEntitiesWrapper EntitiesWrapper { get; set; }
    public CommonBindingSource CommonBindingSourceTestServices { get { return commonBindingSourceTestServices; } }

    /// <summary>
    /// This is static and holds a pending collapse/expand of a master row. GridControl_MouseMove
    /// performs it on the next mouse move after a drop on a detail view, because the detail view
    /// cannot be collapsed while its own drop is still being handled. The value -1 means nothing is
    /// pending.
    /// </summary>
    private static int rowToCollapse = -1;
    private static DevExpress.XtraGrid.Views.Grid.GridView viewToCollapse = null;

    /// <summary>
    ///   The parent for the editor part control.
    /// </summary>
    private TestPointMappingEditorPart parentEditorPart;

    /// <summary>
    ///   List of selected test point element wrappers.
    /// </summary>
    private List<ITestPointWrapper> selectedTestPointWrappers;

    /// <summary>
    ///   Collection of selected test service wrappers
    /// </summary>
    private readonly List<ITestServiceWrapper> selectedTestServiceWrappers =
      new List<ITestServiceWrapper>();

    /// <summary>
    ///   Is the unmap gui command available.
    /// </summary>
    private bool isUnmapCommandAvailable;
    
    /// <summary>
    ///   Start ec for drag & drop
    /// </summary>
    private GridHitInfo mouseDownHitInfo;

    /// <summary>
    ///   start gridview for drag & drop
    /// </summary>
    private GridView senderGridView;

    /// <summary>
    ///   Unique format string for a local drag & drop operation.
    /// </summary>
    private readonly string editorFormat = "CF_" + typeof (ITestPointWrapper) + "_" + Guid.NewGuid().ToString();

    /// <summary>
    ///   True if we perform an automatic refresh e. g. for property changes.
    /// </summary>
    private bool autoRefreshForPropertyChanges;

    #region GuiCommands

    /// <summary>
    ///   Gui command to unmap one or multiple test point elements from all test service elements
    /// </summary>
    private IGuiCommand unmapFromTestServiceGuiCommand;

    /// <summary>
    ///   Gui command to add a new test service.
    /// </summary>
    private IGuiCommand addNewTestServiceGuiCommand;

    /// <summary>
    ///   Gui command to delete a test service and all mapped test points
    /// </summary>
    private IGuiCommand deleteTestServiceGuiCommand;
    
    /// <summary>
    ///   Gui command to open service Properties dialog
    /// </summary>
    private IGuiCommand testServicePropsGuiCommand;

    /// <summary>
    ///   Gui command to add a new test point element to the RteModuleConfiguration instance (i. e. open element selection dialog).
    /// </summary>
    private IGuiCommand addNewTestPointGuiCommand;

    /// <summary>
    ///   Gui command to delete a test point element.
    /// </summary>
    private IGuiCommand deleteTestPointGuiCommand;

    /// <summary>
    ///   Gui command to map test point to a new intervention service.
    /// </summary>
    private IGuiCommand mapToNewRteServicePortReadGuiCommand;
    private IGuiCommand mapToNewDataAccessPointReadGuiCommand;
    private IGuiCommand mapToNewRteServicePortWriteGuiCommand;
    private IGuiCommand mapToNewDataAccessPointWriteGuiCommand;

    /// <summary>
    ///   Gui command to map a test point element to an unspecified intervention service element.
    /// </summary>
    private IGuiCommand mapToNewUnspecifiedInterventionGuiCommand;

    #endregion

    private bool blockInput;

    #endregion

    #region Constructor

    /// <summary>
    ///   Standard constructor.
    /// </summary>
    public TestPointMappingEditorControl(EcuConfiguration ecuConfiguration,
                                         TestPointMappingEditorPart parentEditorPart) {
      InitializeComponent();
      this.parentEditorPart = parentEditorPart;

      // create column filter info for unmapped tab sheet
      colIsMapped.FilterInfo = new ColumnFilterInfo("IsMapped = false");

      selectedTestPointWrappers = new List<ITestPointWrapper>();
      RefreshDataSource(ecuConfiguration);

      // Remove the editor from the parent editor part
      parentEditorPart.RemoveEditor(this);

      // The ECU configuration is watched in every case, the RTE module configuration only if it
      // exists. CheckEcuConfiguration also reports a missing RTE configuration to the user.
      EntitiesWrapper.EcuConfiguration.PropertyChanged += OnEcuConfigurationPropertyChanged;
      if (CheckEcuConfiguration(EntitiesWrapper)) {
        EntitiesWrapper.RteModuleConfiguration.PropertyChanged +=
          OnEcuConfigurationPropertyChanged;
      }


      // attatch idle handler to adjust the splitter position
      Application.Idle += AdjustSplitterPosition;

      InitializeComboBoxes();
    }

    #endregion

    #region Event Handlers

    /// <summary>
    ///   Handles the "GetDefaultGuiCommand" event raised by an
    ///   <see
    ///     cref="torneTec.SystemDesk.UserInterface.JointSupport.ContextMenuHelper"/>
    ///   instance.
    /// </summary>
    /// <param name="sender">
    ///   The sender of this event.
    /// </param>
    /// <param name="context">
    ///   The context object pass on from the
    ///   <see
    ///     cref="torneTec.SystemDesk.UserInterface.JointSupport.ContextMenuHelper"/>
    ///   instance.
    /// </param>
    /// <param name="defaultGuiCommands"></param>
    /// <param name="point"></param>
    public void OnGetDefaultGuiCommand(object sender, IDefaultGuiCommands defaultGuiCommands,
                                       object context, Point point) {
      // there is no default gui command for the test point editor
    }

    /// <summary>
    ///   Handles the "ModifyContextMenu" event raised by an
    ///   <see
    ///     cref="torneTec.SystemDesk.UserInterface.JointSupport.ContextMenuHelper"/>
    ///   instance.
    /// </summary>
    /// <param name="sender">
    ///   The sender of this event.
    /// </param>
    /// <param name="context">
    ///   The context object pass on from the
    ///   <see
    ///     cref="torneTec.SystemDesk.UserInterface.JointSupport.ContextMenuHelper"/>
    ///   instance.
    /// </param>
    /// <param name="point"></param>
    /// <param name="contextMenuItems"></param>
    public void OnModifyContextMenu(object sender, IContextMenuItems contextMenuItems,
                                    object context, Point point) {
      if (contextMenuItems != null) {

        // context menu for services
        if (context is List<IRteInterventionService>) {
          // The menu keys and the order values (100000, 200000, ...) fix the position of each
          // entry. Reusing the same key, as the test point branches do, returns the existing item
          // instead of creating a second one.
          contextMenuItems.CreateOrGetStandardMenuItem(
            "DeleteTestServiceMenuItem", 100000, deleteTestServiceGuiCommand);
          contextMenuItems.CreateOrGetStandardMenuItem(
              "AddNewTestServiceMenuItem", 200000, addNewTestServiceGuiCommand);
          var serviceProps = contextMenuItems.CreateOrGetStandardMenuItem("TestServicePropsMenuItem", 300000, testServicePropsGuiCommand);
          // BeginGroup puts a separator above the properties entry, which sets it apart from add
          // and delete.
          serviceProps.BeginGroup = true;
        } else if (context == gridViewTestServices) {
          contextMenuItems.CreateOrGetStandardMenuItem("AddNewTestServiceMenuItem", 100000, addNewTestServiceGuiCommand);
        }

        // context menus for test points
        else if (context == selectedTestPointWrappers) {
          contextMenuItems.CreateOrGetStandardMenuItem("DeleteTestPointMenuItem", 100000,
                                                       deleteTestPointGuiCommand);


          contextMenuItems.CreateOrGetStandardMenuItem("UnmapFromTestServiceMenuItem", 300000,
                                                       unmapFromTestServiceGuiCommand);
          contextMenuItems.CreateOrGetStandardMenuItem("AddNewTestPointMenuItem", 400000,
                                                       addNewTestPointGuiCommand);

          // The unmap entry is enabled only if some selected point has a service.
          // CollectSelectedTestPoints computes that value just before this menu is built.
          unmapFromTestServiceGuiCommand.Enabled = isUnmapCommandAvailable;
        } else if (context == gridViewTestPointSubview) {
          contextMenuItems.CreateOrGetStandardMenuItem("DeleteTestPointMenuItem", 100000,
                                                       deleteTestPointGuiCommand);
          contextMenuItems.CreateOrGetStandardMenuItem("UnmapFromTestServiceMenuItem", 200000,
                                                       unmapFromTestServiceGuiCommand);
          // This applies the same enable rule as the list context above, but the entry is shown
          // for the service detail subview.
          unmapFromTestServiceGuiCommand.Enabled = isUnmapCommandAvailable;
        }
        else if (context == gridViewAllTestPoints) {
          contextMenuItems.CreateOrGetStandardMenuItem("AddNewTestPointMenuItem", 100000,
              addNewTestPointGuiCommand);
        }
        else if (context is List<IRteInterventionPoint>) {
          var testPointList = context as List<IRteInterventionPoint>;

          // first, check if selected test points are compatible, i.e. all input, or all output
          var hasInputPoints = false;
          var hasOutputPoints = false;
          var hasBidirectionalPoints = false;
          foreach (var testPoint in testPointList) {
            if (testPoint.RteInterventionPointKind == EnumRteInterventionPointKind.Input) {
              hasInputPoints = true;
            } else if (testPoint.RteInterventionPointKind ==
                       EnumRteInterventionPointKind.Output) {
              hasOutputPoints = true;
            } else {
              hasBidirectionalPoints = true;
            }
          }


          // Inputs and bidirectional points may share the read services, but only while no output
          // point is selected. The check is done this way so that mixing an input with an output
          // never offers a direction-specific service.
          if ((hasInputPoints || hasBidirectionalPoints) && !hasOutputPoints) {

            contextMenuItems.CreateOrGetStandardMenuItem("MapToNewDataAccessPointReadGuiCommand", 100000,
                                                         mapToNewDataAccessPointReadGuiCommand);
            contextMenuItems.CreateOrGetStandardMenuItem("MapToNewRteServicePortReadGuiCommand", 200000,
                                                         mapToNewRteServicePortReadGuiCommand);
            contextMenuItems.CreateOrGetStandardMenuItem("MapToNewUnspecifiedInterventionGuiCommand", 300000,
                                                         mapToNewUnspecifiedInterventionGuiCommand);
          } 
          else if (!hasInputPoints && !hasBidirectionalPoints && hasOutputPoints) {
            contextMenuItems.CreateOrGetStandardMenuItem("MapToNewDataAccessPointWriteGuiCommand", 100000,
                                                         mapToNewDataAccessPointWriteGuiCommand);
            contextMenuItems.CreateOrGetStandardMenuItem("MapToNewRteServicePortWriteGuiCommand", 200000,
                                                         mapToNewRteServicePortWriteGuiCommand);
            contextMenuItems.CreateOrGetStandardMenuItem("MapToNewUnspecifiedInterventionGuiCommand", 300000,
                                                         mapToNewUnspecifiedInterventionGuiCommand);
          } else { // has input and output or bidirectional TPs selected
            contextMenuItems.CreateOrGetStandardMenuItem("MapToNewUnspecifiedInterventionGuiCommand", 300000,
                                                         mapToNewUnspecifiedInterventionGuiCommand);
          }
        }
      }
      // This is set after every context menu build, whichever branch was taken. Any model change
      // raised by a command from this menu then triggers a full reload instead of the stale-data
      // lock.
      autoRefreshForPropertyChanges = true;
    }

    internal void AdjustSplitterPosition(object sender, EventArgs e) {
      // remove idle handler
      Application.Idle -= AdjustSplitterPosition;
      // This centres the splitter: it takes half of the client width that is left after the
      // splitter bar. For example, a width of 867 and a bar of 5 give (867 - 5) >> 1 = 431. The
      // handler removes itself first, so this runs only on the first idle after construction, once
      // the layout has real sizes.
      splitContainerControl1.SplitterPosition = (splitContainerControl1.ClientSize.Width - splitContainerControl1.SplitterBounds.Width) >>
                                                1;
    }

    #endregion

    #region Methods

    #region Connect and disconnect

    /// <summary>
    ///   Disconnect
    /// </summary>
    internal void Disconnect() {
    }

    /// <summary>
    ///   Connect Gui commands to event handlers.
    /// </summary>
    internal void ConnectGuiCommands() {
      // Without a bar keeper the commands stay null. The context menu and mouse handlers check for
      // the same condition and return early.
      if (parentEditorPart == null || parentEditorPart.RpBarKeeper == null) {
        return;
      }

      // CreateOrGetContextCommand returns any command already registered under this key. A handler
      // is added on every call, so each call must be paired with DisconnectGuiCommands.
      if (unmapFromTestServiceGuiCommand == null) {
        unmapFromTestServiceGuiCommand = parentEditorPart.RpBarKeeper.GuiCommands.
            CreateOrGetContextCommand("UnmapFromTestServiceGuiCommand",
                Properties.Resources.UnmapFromTestServiceString,
                Properties.Resources.UnmapFromTestServiceToolTip,
                Properties.Resources.UnmapFromTestServiceDescription, 23, null,
                System.Windows.Forms.Keys.None);
      }
      if (unmapFromTestServiceGuiCommand != null) {
        unmapFromTestServiceGuiCommand.Enabled = true;
        unmapFromTestServiceGuiCommand.PrimaryEventHandler +=
            UnmapFromTestServiceGuiCommandPrimaryEventHandler;
      }
      if (addNewTestPointGuiCommand == null) {
        addNewTestPointGuiCommand = parentEditorPart.RpBarKeeper
          .GuiCommands
          .CreateOrGetContextCommand("AddNewTestPointGuiCommand", Properties.Resources.AddNewTestPointString,
                                  Properties.Resources.AddNewTestPointToolTip,
                                  Properties.Resources.AddNewTestPointDescription, 23, null,
                                  System.Windows.Forms.Keys.None);
      }
      if (addNewTestPointGuiCommand != null) {
        addNewTestPointGuiCommand.Enabled = true;
        addNewTestPointGuiCommand.PrimaryEventHandler +=
          AddNewTestPointGuiCommandPrimaryEventHandler;
      }

      if (deleteTestPointGuiCommand == null) {
        deleteTestPointGuiCommand = parentEditorPart.RpBarKeeper
          .GuiCommands
          .CreateOrGetContextCommand("DeleteTestPointGuiCommand", Properties.Resources.DeleteTestPointString,
                                  Properties.Resources.DeleteTestPointToolTip,
                                  Properties.Resources.DeleteTestPointDescription, 23, null,
                                  System.Windows.Forms.Keys.None);
      }
      if (deleteTestPointGuiCommand != null) {
        deleteTestPointGuiCommand.Enabled = true;
        deleteTestPointGuiCommand.PrimaryEventHandler +=
          DeleteTestPointGuiCommandPrimaryEventHandler;
      }

      if (addNewTestServiceGuiCommand == null) {
        addNewTestServiceGuiCommand = parentEditorPart.RpBarKeeper
          .GuiCommands
          .CreateOrGetContextCommand("AddNewTestServiceGuiCommand",
            Properties.Resources.AddNewTestServiceString,
                                  Properties.Resources.AddNewTestServiceToolTip,
            Properties.Resources.AddNewTestServiceDescription, 23, null,
                                  System.Windows.Forms.Keys.None);
      }
      if (addNewTestServiceGuiCommand != null) {
        addNewTestServiceGuiCommand.Enabled = true;
        addNewTestServiceGuiCommand.PrimaryEventHandler +=
          AddNewTestServiceGuiCommandPrimaryEventHandler;
      }

      if (testServicePropsGuiCommand == null) {
        testServicePropsGuiCommand = parentEditorPart.RpBarKeeper
          .GuiCommands
          .CreateOrGetContextCommand("TestServicePropsGuiCommand",
            Properties.Resources.OpenTestServicePropsString,
            Properties.Resources.OpenTestServicePropsToolTip,
            Properties.Resources.OpenTestServicePropsDescription, 23, null,
            System.Windows.Forms.Keys.None);
      }
      if (testServicePropsGuiCommand != null) {
        testServicePropsGuiCommand.Enabled = true;
        testServicePropsGuiCommand.PrimaryEventHandler +=
          TestServicePropsGuiCommandOnPrimaryEventHandler;
      }

      if (mapToNewRteServicePortReadGuiCommand == null) {
        mapToNewRteServicePortReadGuiCommand = parentEditorPart.RpBarKeeper
          .GuiCommands
          .CreateOrGetContextCommand("MapToNewRteServicePortReadGuiCommand",
            Properties.Resources.MapToNewRteServicePortReadString,
            Properties.Resources.MapToNewInterventionServiceToolTip,
            Properties.Resources.MapToNewInterventionServiceDescription, 23, null,
            System.Windows.Forms.Keys.None);
      }
      if (mapToNewRteServicePortReadGuiCommand != null) {
        mapToNewRteServicePortReadGuiCommand.Enabled = true;
        // The read and write variants share one handler. The direction comes from the first
        // selected point, not from the command.
        mapToNewRteServicePortReadGuiCommand.PrimaryEventHandler += MapToNewRteServicePortGuiCommandPrimaryEventHandler;
      }

      if (mapToNewRteServicePortWriteGuiCommand == null) {
        mapToNewRteServicePortWriteGuiCommand = parentEditorPart.RpBarKeeper
          .GuiCommands
          .CreateOrGetContextCommand("MapToNewRteServicePortWriteGuiCommand",
            Properties.Resources.MapToNewRteServicePortWriteString,
            Properties.Resources.MapToNewInterventionServiceToolTip,
            Properties.Resources.MapToNewInterventionServiceDescription, 23, null,
            System.Windows.Forms.Keys.None);
      }
      if (mapToNewRteServicePortWriteGuiCommand != null) {
        mapToNewRteServicePortWriteGuiCommand.Enabled = true;
        mapToNewRteServicePortWriteGuiCommand.PrimaryEventHandler += MapToNewRteServicePortGuiCommandPrimaryEventHandler;
      }

      if (mapToNewDataAccessPointWriteGuiCommand == null) {
        mapToNewDataAccessPointWriteGuiCommand = parentEditorPart.RpBarKeeper
          .GuiCommands
          .CreateOrGetContextCommand("MapToNewDataAccessPointWriteGuiCommand",
            Properties.Resources.MapToNewDataAccessPointWriteString,
            Properties.Resources.MapToNewInterventionServiceToolTip,
            Properties.Resources.MapToNewInterventionServiceDescription, 23, null,
            System.Windows.Forms.Keys.None);
      }
      if (mapToNewDataAccessPointWriteGuiCommand != null) {
        mapToNewDataAccessPointWriteGuiCommand.Enabled = true;
        // Both data access point commands share this handler, and the direction again comes from
        // the first selected point.
        mapToNewDataAccessPointWriteGuiCommand.PrimaryEventHandler += MapToNewExternalPortGuiCommandOnPrimaryEventHandler;
      }

      if (mapToNewDataAccessPointReadGuiCommand == null) {
        mapToNewDataAccessPointReadGuiCommand = parentEditorPart.RpBarKeeper
          .GuiCommands
          .CreateOrGetContextCommand("MapToNewDataAccessPointReadGuiCommand",
            Properties.Resources.MapToNewDataAccessPointReadString,
            Properties.Resources.MapToNewInterventionServiceToolTip,
            Properties.Resources.MapToNewInterventionServiceDescription, 23, null,
            System.Windows.Forms.Keys.None);
      }
      if (mapToNewDataAccessPointReadGuiCommand != null) {
        mapToNewDataAccessPointReadGuiCommand.Enabled = true;
        mapToNewDataAccessPointReadGuiCommand.PrimaryEventHandler += MapToNewExternalPortGuiCommandOnPrimaryEventHandler;
      }

      if (mapToNewUnspecifiedInterventionGuiCommand == null) {
        mapToNewUnspecifiedInterventionGuiCommand = parentEditorPart.RpBarKeeper
          .GuiCommands
          .CreateOrGetContextCommand("MapToNewUnspecifiedInterventionGuiCommand",
            Properties.Resources.MapToNewUnspecifiedInterventionString,
            Properties.Resources.MapToNewInterventionServiceToolTip,
            Properties.Resources.MapToNewInterventionServiceDescription, 23, null,
            System.Windows.Forms.Keys.None);
      }
      if (mapToNewUnspecifiedInterventionGuiCommand != null) {
        mapToNewUnspecifiedInterventionGuiCommand.Enabled = true;
        mapToNewUnspecifiedInterventionGuiCommand.PrimaryEventHandler += MapToUnspecifiedGuiCommandOnPrimaryEventHandler;
      }

      if (deleteTestServiceGuiCommand == null) {
        deleteTestServiceGuiCommand = parentEditorPart.RpBarKeeper
          .GuiCommands
          .CreateOrGetContextCommand("DeleteTestServiceGuiCommand",
            Properties.Resources.DeleteTestServiceString,
            Properties.Resources.DeleteTestServiceToolTip,
            Properties.Resources.DeleteTestServiceDescription, 23, null,
            System.Windows.Forms.Keys.None);
      }
      if (deleteTestServiceGuiCommand != null) {
        deleteTestServiceGuiCommand.Enabled = true;
        deleteTestServiceGuiCommand.PrimaryEventHandler +=
          DeleteTestServiceGuiCommandPrimaryEventHandler;
      }
    }

    /// <summary>
    ///   Disconnect Gui commands from event handlers.
    /// </summary>
    internal void DisconnectGuiCommands() {
      if (unmapFromTestServiceGuiCommand != null) {
        unmapFromTestServiceGuiCommand.PrimaryEventHandler -=
            UnmapFromTestServiceGuiCommandPrimaryEventHandler;
      }
      if (mapToNewRteServicePortReadGuiCommand != null) {
        mapToNewRteServicePortReadGuiCommand.PrimaryEventHandler -= MapToNewRteServicePortGuiCommandPrimaryEventHandler;
      }
      if (mapToNewRteServicePortWriteGuiCommand != null) {
        mapToNewRteServicePortWriteGuiCommand.PrimaryEventHandler -= MapToNewRteServicePortGuiCommandPrimaryEventHandler;
      }
      
      if (addNewTestPointGuiCommand != null) {
        addNewTestPointGuiCommand.PrimaryEventHandler -=
          AddNewTestPointGuiCommandPrimaryEventHandler;
      }
      if (mapToNewDataAccessPointReadGuiCommand != null) {
        mapToNewDataAccessPointReadGuiCommand.PrimaryEventHandler -= MapToNewExternalPortGuiCommandOnPrimaryEventHandler;
      }
      if (mapToNewDataAccessPointWriteGuiCommand != null) {
        mapToNewDataAccessPointWriteGuiCommand.PrimaryEventHandler -= MapToNewExternalPortGuiCommandOnPrimaryEventHandler;
      }
      
      if (mapToNewUnspecifiedInterventionGuiCommand != null) {
        mapToNewUnspecifiedInterventionGuiCommand.PrimaryEventHandler -=
          MapToUnspecifiedGuiCommandOnPrimaryEventHandler;
      }
      if (deleteTestPointGuiCommand != null) {
        deleteTestPointGuiCommand.PrimaryEventHandler -=
          DeleteTestPointGuiCommandPrimaryEventHandler;
      }

      if (addNewTestServiceGuiCommand != null) {
        addNewTestServiceGuiCommand.PrimaryEventHandler -=
          AddNewTestServiceGuiCommandPrimaryEventHandler;
      }
      if (deleteTestServiceGuiCommand != null) {
        deleteTestServiceGuiCommand.PrimaryEventHandler -=
          DeleteTestServiceGuiCommandPrimaryEventHandler;
      }
      if (testServicePropsGuiCommand != null)
      {
        testServicePropsGuiCommand.PrimaryEventHandler -=
          TestServicePropsGuiCommandOnPrimaryEventHandler;
      }
    }

    #endregion

    /// <summary>
    ///   Checks, whether we can edit the TestpointMapping file.
    /// </summary>
    /// <param name="wrapper">The test point mapping wrapper.</param>
    /// <returns>True, if we can edit, otherwise false.</returns>
    private bool CheckEcuConfiguration(TestPointMappingEntitiesWrapper wrapper) {
      // Is there a valid and loaded ecu configuration?
      if (wrapper.RteConfiguration == null) {
        string linkInfo =
          MessageForwarder.EncodeParameterLinkInfo(@"entity", wrapper.EcuConfiguration);
        new Messages.WarningMissingRteModuleConfig(wrapper.EcuConfiguration, linkInfo).Submit().Display();
        return false;
      }

      return true;
    }

    /// <summary>
    ///   Checks, if at least one of the two actions, can be performed.
    /// </summary>
    /// <param name="wrapper">The test point mapping wrapper.</param>
    /// <param name="testPointWrapper">A wrapper for test point elements.</param>
    /// <returns>True, if test point mapping editor can be worked with.</returns>
    private bool CanMapTestPoint(TestPointMappingEntitiesWrapper wrapper,
                                 ITestPointWrapper testPointWrapper) {
      // Only the presence of an RTE configuration is checked. The test point argument does not
      // affect the result.
      return (wrapper.RteConfiguration != null);
    }

    /// <summary>
    ///   Returns true, if we and drag test point and drop it somewhere ;). 
    /// </summary>
    /// <param name="testPointWrappers"></param>
    /// <returns></returns>
    private bool CanDragDropTestPoint(List<ITestPointWrapper> testPointWrappers)
    {
      // Dragging is possible only with an RTE configuration. The dragged list itself may be empty.
      return testPointWrappers != null && EntitiesWrapper.RteConfiguration != null;
    }

    private void RefreshDataSource(EcuConfiguration ecuConfiguration = null)
    {
      // The names of the expanded service rows are saved before the wrapper is rebuilt. The new
      // wrapper creates new row objects, so ExpandMasterDetailViews later restores the expansion
      // by name.
      if (gridViewTestServices.RowCount > 0) {
        parentEditorPart.RecentExpandedTestServices = new List<string>();
        for (int rowHandle = 0; rowHandle < gridViewTestServices.RowCount; rowHandle++) {
          int handle = gridViewTestServices.GetRowHandle(rowHandle);
          if (gridViewTestServices.GetMasterRowExpanded(handle)) {
            var row = gridViewTestServices.GetRow(handle) as TestServiceWrapper;

            if (row != null) {
              parentEditorPart.RecentExpandedTestServices.Add(row.Name);
            }
          }
        }
      }

      AvoidRefresh = false;
      autoRefreshForPropertyChanges = false;
      // Passing null reuses the current ECU configuration. Only the constructor supplies a new
      // one.
      ecuConfiguration = (ecuConfiguration == null && EntitiesWrapper != null)
                           ? EntitiesWrapper.EcuConfiguration
                           : ecuConfiguration;
      // Every refresh builds a fresh wrapper. Previously selected wrapper objects then refer to
      // the old model until the selection is collected again.
      EntitiesWrapper = new TestPointMappingEntitiesWrapper(parentEditorPart, ecuConfiguration);

      EntitiesWrapper.UpdateFromMappingEntities();

      editorStatusInfoControl.StatusText = string.Empty;
      activateTestServicesCheckBox.Enabled = EntitiesWrapper.RteConfiguration != null;
      activateTestServicesCheckBox.Checked = EntitiesWrapper.RteInterventionEnabled;

      // enable edit access
      gridControlTestServices.Enabled = true;
      gridControlAllTestPoints.Enabled = true;
      gridControlUnmappedTestPoints.Enabled = true;
      gridControlMappedTestPoints.Enabled = true;
      // This clears the lock that OnEcuConfigurationPropertyChanged may have set, together with
      // the disabled grids and the refresh hint.
      blockInput = false;
      gridViewTestServices.OptionsBehavior.Editable = true;

      commonBindingSourceTestPoints.DataSource = commonBindingSourceTestServices.DataSource = EntitiesWrapper;
      
      // The event is raised by hand so that the "Mapped to" tab and its binding follow the newly
      // bound service list.
      TestServicesGridViews_FocusedRowChanged(this, new FocusedRowChangedEventArgs(0, gridViewTestServices.FocusedRowHandle));

      RefreshViews();
    }

    private void ExpandMasterDetailViews() {
      if (parentEditorPart.RecentExpandedTestServices == null ||
          parentEditorPart.RecentExpandedTestServices.Count == 0) {
        return;
      }
      for (int rowHandle = 0; rowHandle < gridViewTestServices.RowCount; rowHandle++) {
        int handle = gridViewTestServices.GetRowHandle(rowHandle);
        var row = gridViewTestServices.GetRow(handle) as TestServiceWrapper;

        // Only services that still have points, are not yet expanded and were expanded before the
        // refresh are expanded again.
        if (row != null && row.TestPointWrappers.Count > 0 &&
                !gridViewTestServices.GetMasterRowExpanded(handle) &&
                parentEditorPart.RecentExpandedTestServices.Contains(row.Name)) {
          gridViewTestServices.SetMasterRowExpanded(handle, true);
        }
      }
    }

    /// <summary>
    /// Shows the help.
    /// </summary>
    private void ShowHelp() {
      var helpContext = TestPointMappingEditorComponent.CreateHelpContext();
      if(helpContext != null) { // can be null, if help depencencies are not installed
        helpContext.Show();
      }
    }

    #region combo boxes
    /// <summary>
    /// Initialize the input / output type combo boxes for service list 
    /// </summary>
    private void InitializeComboBoxes() {
      // optionally allow no direction:
      repositoryItemComboBoxInputType.Items.Add(Properties.Resources
        .ComboBoxNoneType);
      // "None" comes first, followed by the enum names. The service type properties are set and
      // compared as these strings.
      repositoryItemComboBoxInputType.Items.AddRange(
        Enum.GetNames(typeof (EnumRteInterventionServiceInput)));

      repositoryItemComboBoxOutputType.Items.Add(Properties.Resources
        .ComboBoxNoneType);
      repositoryItemComboBoxOutputType.Items.AddRange(
        Enum.GetNames(typeof (EnumRteInterventionServiceOutput)));

      // The kind combo box has no "None" entry, because every test point has a kind.
      repositoryItemComboBoxTestPointKind.Items.AddRange(
        Enum.GetNames(typeof(EnumRteInterventionPointKind)));
    }
    #endregion

    #region Collecting test point and test service wrappers

    /// <summary>
    /// Collect test point wrappers from the currently focused grid view.
    /// </summary>
    private void CollectSelectedTestPoints(GridView view) {
      // The flag is reset on every collection and becomes true if any selected point has a
      // service.
      isUnmapCommandAvailable = false;
      int[] rowHandles = view.GetSelectedRows();
      var selected = new List<ITestPointWrapper>();

      // add all wrappers that are still selected
      foreach (int rowHandle in rowHandles) {
        // Group rows from the grouped "All" view carry no test point and are skipped.
        if (view.IsGroupRow(rowHandle)) {
          continue;
        }

        var wrapper = view.GetRow(rowHandle) as ITestPointWrapper;
        if (wrapper != null) {
          selected.Add(wrapper);
        }
      }


      // remove all wrapper that are not selected any longer
      List<ITestPointWrapper> deselected =
        selectedTestPointWrappers.Where(
          testPointWrapper => !selected.Contains(testPointWrapper)).ToList();
      // Points that stay selected keep their position in the list and new ones are appended. The
      // list object itself is kept because OnModifyContextMenu compares the context against this
      // exact instance.
      selectedTestPointWrappers.RemoveAll(deselected.Contains);

      // add all selected
      foreach (ITestPointWrapper one in selected) {
        if (!selectedTestPointWrappers.Contains(one)) {
          selectedTestPointWrappers.Add(one);
        }        
        if (one.TestServiceWrapper != null) {
          isUnmapCommandAvailable = true;
        }
      }
    }

    /// <summary>
    /// Collect the test service wrappers from the currently focused grid view.
    /// </summary>
    private void CollectSelectedTestServices() {
      selectedTestServiceWrappers.Clear();
      GridView view = gridViewTestServices;
      int[] rowHandles = view.GetSelectedRows();

      // add all wrappers that are still selected
      foreach (int rowHandle in rowHandles) {
        var wrapper = view.GetRow(rowHandle) as ITestServiceWrapper;
        if (wrapper != null) {
          selectedTestServiceWrappers.Add(wrapper);
        }
      }
    }

    /// <summary>
    /// Select an individual row so that context menue works
    /// </summary>
    /// <param name="view">The grid view</param>
    /// <param name="rowHandle">the row handle.</param>
    private static void SelectSingleRowInGridView(GridView view, int rowHandle) {
      // if the row is not selected, we must select it and clear
      // all old selections
      if (view.IsRowSelected(rowHandle)) return;
      view.ClearSelection();
      view.SelectRow(rowHandle);
      view.FocusedRowHandle = rowHandle;
      view.GetSelectedRows();
    }
    #endregion

    #region Drag & Drop
    /// <summary>
    ///   Create a data object for drag and drop.
    /// </summary>
    /// <returns>The data object.</returns>
    private IDataObject GetDataObject(GridView view) {
      if (view == null || view.SelectedRowsCount < 1) {
        return null;
      }

      // pack the selected data into a list
      var selectedObjects = new List<ITestPointWrapper>(view.SelectedRowsCount);
      foreach (int rowHandle in view.GetSelectedRows()) {
        var row = view.GetRow(rowHandle);
        var testPointWrapper = row as TestPointWrapper;
        if (testPointWrapper != null) {
          selectedObjects.Add(testPointWrapper);
        }
      }

      // Null cancels the drag when the selection holds only group rows or other non-test-point
      // rows.
      if (selectedObjects.Count <= 0) {
        return null;
      }

      // create an encapsulating data object and fill it with the selected
      // objects and the targets
      var dataObject = new DataObject(editorFormat, selectedObjects);
      return dataObject;
    }
    #endregion

    /// <summary>
    /// Open properties dialog for test service.
    /// </summary>
    /// <param name="testServiceWrapper">test service to be edited</param>
    private void OpenPropertiesDialog(ITestServiceWrapper testServiceWrapper)
    {
      var propertyDialog = new TestServicePropertyDialog(EntitiesWrapper, testServiceWrapper.RteTestService);

      // Only OK triggers export, RTE regeneration and a full reload. Cancel leaves the model and
      // the views untouched.
      if (propertyDialog.ShowDialog() == DialogResult.OK)
      {
        EntitiesWrapper.ExportModule();
        EntitiesWrapper.GenerateRteComponent();

        // The complete data source is refreshed immediately.
        RefreshDataSource(null);
        ExpandMasterDetailViews();
      }
      propertyDialog.Dispose();
    }

    /// <summary>
    /// Handles focus change in test service views.
    /// </summary>
    private void HandleServicesViewsFocusChange()
    {
      var view = gridControlTestServices.FocusedView as GridView;
      if (view == null) {
        return;
      }

      var wrapper = view.GetRow(view.FocusedRowHandle) as TestServiceWrapper;
      // In the subview the focused row is a test point. The service is the parent row that owns
      // the detail view.
      if (view.IsDetailView) {
        wrapper = view.ParentView.GetRow(view.SourceRowHandle) as TestServiceWrapper;
      }
      commonBindingSourceMappedTestPoints.DataSource = wrapper;

      // only switch once on opening of included test points view
      if (wrapper != null && string.IsNullOrEmpty(commonBindingSourceMappedTestPoints.DataMember)) {
        commonBindingSourceMappedTestPoints.DataMember = @"TestPointWrappers";
      }

      string serviceName = string.Empty;
      if (wrapper != null) {
        serviceName = wrapper.Name;
      }
      // An empty name is used when no service is focused, so the caption still formats.
      tabPageMappedTo.Text = string.Format(Properties.Resources.MappedTestPointTabpageCaption, serviceName);
    }

    #region Event handler methods

    private void activateTestServicesCheckBox_CheckedChanged(object sender, EventArgs e)
    {
      // Without an RTE configuration the box is forced back off. That raises this handler once
      // more, and the second call returns at the same check.
      if (EntitiesWrapper.RteConfiguration == null)
      {
        activateTestServicesCheckBox.Checked = false;
        return;
      }
      EntitiesWrapper.RteInterventionEnabled = activateTestServicesCheckBox.Checked;
      EntitiesWrapper.ExportModule();
      EntitiesWrapper.GenerateRteComponent();
    }

    private void editorStatusInfoControl_RefreshClicked(object sender, EventArgs e)
    {
      RefreshDataSource(null);
      ExpandMasterDetailViews();
    }

    private void gridControlTestServices_Load(object sender, EventArgs e)
    {
     ExpandMasterDetailViews();
    }

    /// <summary>
    /// Handles button pressed event of test services list's set enable signal button.
    /// </summary>
    private void RepositoryItemEnableSignalOnButtonClick(object sender, ButtonPressedEventArgs buttonPressedEventArgs)
    {
      // Only the first selected service is edited by the enable signal buttons.
      if (selectedTestServiceWrappers.Count == 0) return;
      bool needRefresh = false;
      if (buttonPressedEventArgs.Button.Kind == ButtonPredefines.Ellipsis)
      {
        var currentSignalWrapper = selectedTestServiceWrappers[0].EnableSignalWrapper;

        var selectionDialog = new EnableSignalDialog(EntitiesWrapper.RteConfiguration,
          currentSignalWrapper != null ? currentSignalWrapper.EnableSignal : null);

        if (selectionDialog.ShowDialog() == DialogResult.OK)
        {
          // The enable signal wrappers are rebuilt first, because the dialog may have created a
          // signal that has no wrapper yet.
          EntitiesWrapper.UpdateEnableSignalWrappers();

          // The service is changed only if it had no signal or the chosen one differs. If the
          // chosen signal has no wrapper, FirstOrDefault yields null and the signal is cleared.
          if (selectedTestServiceWrappers[0].EnableSignalWrapper == null ||
              selectedTestServiceWrappers[0].EnableSignalWrapper.EnableSignal !=
              selectionDialog.Selected)
          {
            selectedTestServiceWrappers[0].EnableSignalWrapper = EntitiesWrapper.EnableSignalWrappers.FirstOrDefault(en => en.EnableSignal == selectionDialog.Selected);
            needRefresh = true;
          }
        }
      }

      else if (buttonPressedEventArgs.Button.Kind == ButtonPredefines.Delete)
      {
        selectedTestServiceWrappers[0].EnableSignalWrapper = null;
        needRefresh = true;
      }

      if (needRefresh)
      {
        gridViewTestServices.PostEditor();
        RefreshView(gridViewTestServices);
      }
    }

    private void OnEditHandlerDoPostEditorTestPoints(object sender, EventArgs e) {
      // AvoidRefresh is held while the edit is posted, so the model change from the combo box does
      // not lock the editor.
      AvoidRefresh = true;
      gridViewAllTestPoints.PostEditor();
      RefreshView(gridViewTestServices);
      AvoidRefresh = false;
    }

    private void OnEditHandlerDoPostEditorTestServices(object sender, EventArgs e) {
      AvoidRefresh = true;
      gridViewTestServices.PostEditor();
      RefreshView(gridViewAllTestPoints);
      AvoidRefresh = false;
    }

    private void GridViewsTestPointsSelectionChanged(object sender,
                                                     DevExpress.Data.SelectionChangedEventArgs e) {
      CollectSelectedTestPoints(sender as GridView);
    }

    void GridControl_MouseMove(object sender, MouseEventArgs e) {
      // This performs the collapse/expand that DragDrop deferred. Collapsing and expanding again
      // rebuilds the detail rows of that service, so they show the new mapping.
      if (rowToCollapse != -1) {
        var view = viewToCollapse;
        view.CollapseMasterRow(rowToCollapse);
        view.ExpandMasterRow(rowToCollapse);
        rowToCollapse = -1;
        viewToCollapse = null;
      }
    }

    private void gridViewTestServices_MouseDown(object sender, MouseEventArgs e)
    {
      if (!(sender is DevExpress.XtraGrid.Views.Grid.GridView) || blockInput || parentEditorPart == null || parentEditorPart.RpBarKeeper == null) {
        return;
      }

      Focus();
      var view = (GridView)sender;
      var hitInfo = view.CalcHitInfo(e.Location);
      if (!hitInfo.IsValid) {
        return;
      }

      if (hitInfo.InRow) {
        SelectSingleRowInGridView(view, hitInfo.RowHandle);
        CollectSelectedTestServices();
        // A service context menu is built only when a service row is actually selected. The
        // context is the list of RTE test services, which picks the service branch in
        // OnModifyContextMenu.
        if ((MouseButtons.Right == e.Button) && selectedTestServiceWrappers.Count > 0) {
          var contextMenu = parentEditorPart.RpBarKeeper.ContextMenuHelper.CreateContextMenu(this,
             hitInfo.HitPoint, selectedTestServiceWrappers.ConvertAll(item => item.RteTestService));

          if (contextMenu != null) {
            contextMenu.Show(hitInfo.View.GridControl, hitInfo.HitPoint);            
          }
        }
      }
      else if (hitInfo.HitTest == GridHitTest.EmptyRow && MouseButtons.Right == e.Button)
      {
        // A right click below the last service passes the view itself as context, which yields
        // only the "add service" entry.
        var contextMenu = parentEditorPart.RpBarKeeper.ContextMenuHelper.CreateContextMenu(this,
             hitInfo.HitPoint, gridViewTestServices);
        if (contextMenu != null)
        {
          contextMenu.Show(hitInfo.View.GridControl, hitInfo.HitPoint);
        }
      }

    }

    private void gridViewTestPointSubview_MouseDown(object sender, MouseEventArgs e) {
      if (!(sender is DevExpress.XtraGrid.Views.Grid.GridView) || parentEditorPart == null
          || parentEditorPart.RpBarKeeper == null || blockInput) {
        return;
      }

      Focus();
      var view = (GridView)sender;
      // The subview must have focus itself. Otherwise the selection and the focused row belong to
      // the parent view, and the clicked test point would not be found.
      view.Focus();       // this is requred to managed point from the subview

      var hitInfo = view.CalcHitInfo(e.Location);
      if (!hitInfo.IsValid || !hitInfo.InRow) {
        return;
      }

      if (MouseButtons.Right == e.Button) {
        // context menu for selection of more then one row
        SelectSingleRowInGridView(view, hitInfo.RowHandle);
        CollectSelectedTestPoints(view);
        if (selectedTestPointWrappers.Count > 0) {
          var contextMenu = parentEditorPart.RpBarKeeper.ContextMenuHelper.CreateContextMenu(this,
             hitInfo.HitPoint, gridViewTestPointSubview);

          if (contextMenu != null) {
            contextMenu.Show(hitInfo.View.GridControl, hitInfo.HitPoint);
          }
        }
      } else if (view.SelectedRowsCount == 0 && !view.IsRowSelected(hitInfo.RowHandle)) {
        view.SelectRow(hitInfo.RowHandle);
      }

      mouseDownHitInfo = hitInfo;
    }

    private void gridViewTestPoints_MouseDown(object sender, MouseEventArgs e) {      
      if (!(sender is GridView) || parentEditorPart == null ||
          parentEditorPart.RpBarKeeper == null || blockInput) {
        return;
      }

      Focus();
      GridView view = (GridView)sender;
      GridHitInfo hitInfo = view.CalcHitInfo(e.Location);
      if (!hitInfo.IsValid){
        return;
      }
      if (MouseButtons.Right == e.Button) {
        if (hitInfo.InRowCell) {
          // context menu for selection of more then one row
          SelectSingleRowInGridView(view, hitInfo.RowHandle);
          CollectSelectedTestPoints(view);
          if (selectedTestPointWrappers.Count > 0) {
            // The context passed here is the selection list instance itself, so
            // OnModifyContextMenu can find it by reference.
            IContextMenu contextMenu = parentEditorPart.RpBarKeeper.ContextMenuHelper.CreateContextMenu(this,
               hitInfo.HitPoint, selectedTestPointWrappers);
            if (contextMenu != null) {  
              contextMenu.Show(hitInfo.View.GridControl, hitInfo.HitPoint);
            }
          }
        } else if (hitInfo.HitTest == GridHitTest.EmptyRow) {
          // A right click on empty grid space offers only "add test point".
          var contextMenu = parentEditorPart.RpBarKeeper.ContextMenuHelper.CreateContextMenu(this,
             hitInfo.HitPoint, gridViewAllTestPoints);
          if (contextMenu != null) {
            contextMenu.Show(hitInfo.View.GridControl, hitInfo.HitPoint);
          }
        }
      } else {
        if (hitInfo.InRowCell) {
          // make sure the currently selected node is selected before drag & drop starts
          if (view.SelectedRowsCount == 0 && !view.IsRowSelected(hitInfo.RowHandle)) {
            // A plain left click with nothing selected selects the row under the cursor first.
            // Without this, a drag that starts right away would find no selected rows and
            // GetDataObject would return null.
            view.BeginSelection();
            view.SelectRow(hitInfo.RowHandle);
            view.EndSelection();
          }
          mouseDownHitInfo = hitInfo;
        } else if (hitInfo.InRow) {
          // keep information about mouse down make expand/collapse possible
          if (view.IsGroupRow(hitInfo.RowHandle)) {
            mouseDownHitInfo = hitInfo;
          }
        }
      }
    }

    private void gridViewTestPointSubview_MouseMove(object sender, MouseEventArgs e) {            
      try {
        // Every pointer move clears the auto-refresh flag. Model changes that do not follow a
        // context menu command then lock the editor until the user refreshes.
        this.autoRefreshForPropertyChanges = false;

        if (!(sender is DevExpress.XtraGrid.Views.Grid.GridView) || e.Button != MouseButtons.Left || mouseDownHitInfo == null || blockInput) {
          return;
        }        
        var view = (GridView)sender;

        // if the mouse is not down, but we're still dragging a node
        // whose position change the mouse-down row, we should finalize
        // the drag since we don't want to drag more than we have selected.
        // Only drag one node at the time.               
        var size = SystemInformation.DragSize;
        // This is the standard drag threshold: a rectangle of DragSize centred on the mouse-down
        // point. For example, DragSize 4x4 at (100,50) gives the rectangle (98,48)-(102,52). The
        // drag starts only once the pointer leaves it, so small jitters during a click do not
        // start a drag.
        var dragArea = new Rectangle(new Point(mouseDownHitInfo.HitPoint.X - (size.Width >> 1), 
          mouseDownHitInfo.HitPoint.Y - (size.Height >> 1)), size);
        if (!dragArea.Contains(e.Location)) {
          // The hit info is cleared before DoDragDrop, so mouse moves that arrive during or after
          // the drag cannot start a second drag.
          mouseDownHitInfo = null;           
          var dataObject = GetDataObject(view);
          if (dataObject != null) {
            // senderGridView is non-null only while DoDragDrop runs, which is a blocking call. The
            // DragOver/DragDrop handlers treat null as a drag that started outside this editor and
            // reject it.
            senderGridView = view;
            view.GridControl.DoDragDrop(dataObject, DragDropEffects.All);
            senderGridView = null;
          }
        }
      }
      catch (Exception) {
        throw;
      }
    }

    private void gridViewTestPoints_MouseMove(object sender, MouseEventArgs e) {
      try {
        this.autoRefreshForPropertyChanges = false;
        if (!(sender is DevExpress.XtraGrid.Views.Grid.GridView) || e.Button != MouseButtons.Left || mouseDownHitInfo == null || blockInput) {
          return;
        }
        var view = (GridView)sender;

        // if the mouse is not down, but we're still dragging a node
        // whose position change the mouse-down row, we should finalize
        // the drag since we don't want to drag more than we have selected.
        // Only drag one node at the time.
               
        var size = SystemInformation.DragSize;
        // This applies the same drag threshold as in the subview: a DragSize rectangle centred on
        // the mouse-down point.
        var dragArea = new Rectangle(new Point(mouseDownHitInfo.HitPoint.X - (size.Width >> 1), 
          mouseDownHitInfo.HitPoint.Y - (size.Height >> 1)), size);
        if (!dragArea.Contains(e.Location)) {
          // drag rows that belong to an expanded group without the group (keep selection state of group rows)
          if (mouseDownHitInfo.InRow && view.IsGroupRow(mouseDownHitInfo.RowHandle)) {
            // BeginSelection/EndSelection batch the selection changes, so SelectionChanged fires
            // once rather than once per row.
            view.BeginSelection();
            var selHandles = new List<int>();

            for (int ind = 0; ind < view.RowCount; ind++) {
              selHandles.Clear();
              int currHandle = view.GetRowHandle(ind);
              int rowHandle = currHandle;
              int parentHandle;
              do {
                parentHandle = view.GetParentRowHandle(currHandle);
                if (parentHandle == mouseDownHitInfo.RowHandle) {
                  selHandles.Add(rowHandle);
                  selHandles.ForEach(view.SelectRow);
                  break;
                }
                // InvalidRowHandle ends the walk at the top level. It is not added, so only real
                // group rows are selected.
                if (parentHandle != GridControl.InvalidRowHandle) selHandles.Add(parentHandle);
                currHandle = parentHandle;
              } while (parentHandle != GridControl.InvalidRowHandle);
            }
            view.EndSelection();
          }

          mouseDownHitInfo = null;           
          var dataObject = GetDataObject(view);
          if (dataObject != null) {
            senderGridView = view;
            view.GridControl.DoDragDrop(dataObject, DragDropEffects.All);
            senderGridView = null;
          }
        }
      }
      catch (Exception) {
        throw;
      }
    }

    private void gridViewTestServices_MouseMove(object sender, MouseEventArgs e)
    {
      try
      {
        // On the service grid a pointer move only clears the auto-refresh flag. No drag starts
        // from this view.
        this.autoRefreshForPropertyChanges = false;
      }
      catch (Exception)
      {
        throw;
      }
    }

    #region Event handler methods

    private void gridViewTestServices_DoubleClick(object sender, EventArgs e) {
      try {
        if (!(sender is DevExpress.XtraGrid.Views.Grid.GridView) || blockInput ||
            parentEditorPart == null || parentEditorPart.RpBarKeeper == null) {
          return;
        }
        Focus();
        
        // context menu for selection of more then one row
        CollectSelectedTestServices();
        // A double click opens the properties dialog only when exactly one service is selected.
        if (selectedTestServiceWrappers.Count == 1) {
          OpenPropertiesDialog(selectedTestServiceWrappers[0]);
        }
      }
      catch {
        // ignore
      }
    }

    private void GridViews_OnKeyDown(object sender, KeyEventArgs e) {

      if (e.KeyCode == Keys.F1) {
        ShowHelp();
        e.Handled = true;
        return;
      }

      // Shift+Delete deletes test services or test points outright. A plain Delete below only
      // unmaps points.
      if (e.KeyData == (Keys.Shift | Keys.Delete)) {
        if (sender == gridViewTestServices) {
          CollectSelectedTestServices();
          DeleteTestServiceGuiCommandPrimaryEventHandler(sender, e);
          e.Handled = true;
        }
        if (sender == gridViewAllTestPoints || sender == gridViewMappedTestPoints || sender == gridViewUnmappedTestPoints) {
          CollectSelectedTestPoints((GridView) sender);
          DeleteTestPointGuiCommandPrimaryEventHandler(sender, e);
          e.Handled = true;
          return;
        }
      }

      if (e.KeyData == Keys.Delete)
      {
        // Delete unmaps points in the "All", "Mapped to" and service detail views. In the
        // "Unmapped" view it does nothing.
        if (sender == gridViewAllTestPoints || sender == gridViewMappedTestPoints ||
            (sender as GridView != null && ((GridView)sender).IsDetailView))
        {
          CollectSelectedTestPoints((GridView)sender);
          UnmapFromTestServiceGuiCommandPrimaryEventHandler(sender, e);
          e.Handled = true;
          return;
        }
      }

      // Enter opens the properties dialog only for a single selected service.
      if (e.KeyData == Keys.Enter) {
        if (sender == gridViewTestServices) {
          // context menu for selection of more then one row
          CollectSelectedTestServices();
          if (selectedTestServiceWrappers.Count == 1) {
            OpenPropertiesDialog(selectedTestServiceWrappers[0]);
            e.Handled = true;
          }
        }
      }
    }
    
    private void TestServicesGridViews_FocusedRowChanged(object sender, FocusedRowChangedEventArgs e)
    {
      HandleServicesViewsFocusChange();
    }

    private void tabControl1_Selected(object sender, TabControlEventArgs e) {
      // activate tooltips only for current tab sheet
      toolTipController1.Active = e.TabPageIndex == 0;
      // The tab indices match the designer order: 0 All, 1 Unmapped, 2 Mapped to. Only the tooltip
      // controller of the visible grid stays active.
      toolTipController2.Active = e.TabPageIndex == 1;
      toolTipController3.Active = e.TabPageIndex == 2;

      switch (e.TabPageIndex) {
        case 0:
          gridControlAllTestPoints.Focus();
          break;
        case 1:
          gridControlUnmappedTestPoints.Focus();
          break;
        case 2:
          gridControlMappedTestPoints.Focus();
          break;
      }

    }

    private void gridControlTestServices_FocusedViewChanged(object sender, ViewFocusEventArgs e) {
      gridControlTestServices.Update();
      HandleServicesViewsFocusChange();
      // When focus moves between master and detail view, the subview selection is cleared. A stale
      // point selection then cannot drive the next unmap or delete.
      gridViewTestPointSubview.ClearSelection();
    }

    #endregion

    #region GuiCommands
    /// <summary>
    /// Handles the <see cref="Commands.PrimaryEventHandlerExecute"/>
    /// event for <see cref="IGuiCommand"/> instance:
    /// instance#UnmapFromTestServiceGuiCommand}
    /// <para/>
    /// </summary>
    /// <remarks>
    /// See <see cref="torneTec.SystemDesk.Components.TestPointMappingEditor.Properties.Resources.UnmapFromTestServiceDescription" /> for
    /// further details.
    /// </remarks>
    /// <param name="sender">
    /// The event sender.
    /// </param>
    /// <param name="e">
    /// EventArgs that contain the event data.
    /// </param>
    private void UnmapFromTestServiceGuiCommandPrimaryEventHandler(object sender, EventArgs e) {
      try {
        if (blockInput)
        {
          return;
        }

        AvoidRefresh = true;
        // List change events are suspended during the bulk unmap and switched on again before
        // RefreshViews repaints everything once.
        this.commonBindingSourceTestPoints.RaiseListChangedEvents = false;
        this.commonBindingSourceMappedTestPoints.RaiseListChangedEvents = false;
        // iterate over all selected elements
        foreach (ITestPointWrapper wrapper in selectedTestPointWrappers) {
          if (wrapper.TestServiceWrapper != null) {
            wrapper.TestServiceWrapper.UnmapTestPoint(wrapper);
          }
        }
        this.commonBindingSourceTestPoints.RaiseListChangedEvents = true;
        this.commonBindingSourceMappedTestPoints.RaiseListChangedEvents = true;
        RefreshViews();
        AvoidRefresh = false;
      }
      catch {
        // Bugfix 947380: just ignore, when user clicks a u too often in the the "Unmapped to" editor column;
        // list change events and refreshes are switched on again all the same
        this.commonBindingSourceTestPoints.RaiseListChangedEvents = true;
        this.commonBindingSourceMappedTestPoints.RaiseListChangedEvents = true;
        RefreshViews();
        AvoidRefresh = false;
      }
    }

    /// <summary>
    /// Handles the <see cref="Commands.PrimaryEventHandlerExecute"/>
    /// event for <see cref="IGuiCommand"/> instance:
    /// instance#DeleteTestPointGuiCommand}
    /// <para/>
    /// </summary>
    /// <remarks>
    /// See <see cref="torneTec.SystemDesk.Components.TestPointMappingEditor.Properties.Resources.DeleteTestPointDescription" /> for
    /// further details.
    /// </remarks>
    /// <param name="sender">
    /// The event sender.
    /// </param>
    /// <param name="eventArgs">
    /// EventArgs that contain the event data.
    /// </param>
    private void DeleteTestPointGuiCommandPrimaryEventHandler(object sender, EventArgs eventArgs) {
      try {
        if (blockInput || selectedTestPointWrappers.Count == 0) {
          return;
        }

        // remove them from the ecu config wrapper and the bindingsource
        int count = selectedTestPointWrappers.Count;
        // The loop runs from the last index down, which keeps the remaining indices valid if a
        // deletion also shrinks the selected list.
        for (int i = count - 1; i >= 0; --i) {
          EntitiesWrapper.DeleteTestPoint(selectedTestPointWrappers[i]);
        }
      }
      catch {
        // just abort if there is a write protected dll
      }

    }

    /// <summary>
    /// Handles the <see cref="Commands.PrimaryEventHandlerExecute"/>
    /// event for <see cref="IGuiCommand"/> instance:
    /// instance#AddNewTestPointGuiCommand}
    /// <para/>
    /// </summary>
    /// <remarks>
    /// See <see cref="torneTec.SystemDesk.Components.TestPointMappingEditor.Properties.Resources.AddNewTestPointDescription" /> for
    /// further details.
    /// </remarks>
    /// <param name="sender">
    /// The event sender.
    /// </param>
    /// <param name="eventArgs">
    /// EventArgs that contain the event data.
    /// </param>
    private void AddNewTestPointGuiCommandPrimaryEventHandler(object sender, EventArgs eventArgs) {
      try {
        if (blockInput || EntitiesWrapper == null || !CheckEcuConfiguration(EntitiesWrapper)) {
          return;
        }

        var selectionDialog = new ElementSelectionDialog(EntitiesWrapper);

        var result = selectionDialog.ShowDialog();
        if (result == DialogResult.OK) {
          // Adding points rebuilds the whole data source, so the new rows appear in every grid.
          EntitiesWrapper.AddTestPoints(selectionDialog.SelectedElements);
          RefreshDataSource(null);
        }
        selectionDialog.Dispose();
      }
      catch {
      }
    }

    /// <summary>
    /// Handles the <see cref="Commands.PrimaryEventHandlerExecute"/>
    /// event for <see cref="IGuiCommand"/> instance:
    /// instance#AddNewTestServiceGuiCommand}
    /// <para/>
    /// </summary>
    /// <remarks>
    /// See <see cref="torneTec.SystemDesk.Components.TestPointMappingEditor.Properties.Resources.AddNewTestServiceDescription" /> for
    /// further details.
    /// </remarks>
    /// <param name="sender">
    /// The event sender.
    /// </param>
    /// <param name="e">
    /// EventArgs that contain the event data.
    /// </param>
    private void AddNewTestServiceGuiCommandPrimaryEventHandler(object sender, EventArgs e) {
      try {
        if (blockInput || EntitiesWrapper == null || !CheckEcuConfiguration(EntitiesWrapper)) {
          return;
        }
        AvoidRefresh = true;

        var selectedWrapper = EntitiesWrapper.AddTestService();

        // A new empty service starts with the "None" combo entry for both directions, which is the
        // first item InitializeComboBoxes adds.
        selectedWrapper.ServiceInputType =
          Properties.Resources.ComboBoxNoneType;
        selectedWrapper.ServiceOutputType =
          Properties.Resources.ComboBoxNoneType;
        
        RefreshViews();
        AvoidRefresh = false;
      }
      catch {
      }
    }

    /// <summary>
    /// Handles the <see cref="Commands.PrimaryEventHandlerExecute"/>
    /// event for <see cref="IGuiCommand"/> instance:
    /// instance#MapToNewInterventionServiceGuiCommand}
    /// <para/>
    /// </summary>
    /// <remarks>
    /// See <see cref="torneTec.SystemDesk.Components.TestPointMappingEditor.Properties.Resources.MapToNewInterventionServiceDescription" /> for
    /// further details.
    /// </remarks>
    /// <param name="sender">
    /// The event sender.
    /// </param>
    /// <param name="e">
    /// EventArgs that contain the event data.
    /// </param>
    private void MapToNewRteServicePortGuiCommandPrimaryEventHandler(object sender, EventArgs e) {
      try {
        if (blockInput || EntitiesWrapper == null || !CheckEcuConfiguration(EntitiesWrapper)) {
          return;
        }

        AvoidRefresh = true;
        this.commonBindingSourceTestServices.RaiseListChangedEvents = false;
        this.commonBindingSourceTestPoints.RaiseListChangedEvents = false;
        this.commonBindingSourceMappedTestPoints.RaiseListChangedEvents = false;
        // create new test service object
        ITestServiceWrapper serviceWrapper = EntitiesWrapper.AddTestService(Properties.Resources.TestServiceDefaultName);

        // initialize according to 
        if (selectedTestPointWrappers.Count > 0) {

          // The kind of the first selected point decides the direction of the pass-through
          // service. Only an output gets the output type; input and bidirectional get the input
          // type.
          if (selectedTestPointWrappers[0].TestPoint.RteInterventionPointKind ==
                EnumRteInterventionPointKind.Output) {
                serviceWrapper.ServiceOutputType =
              EnumRteInterventionServiceOutput.PassThrough.ToString();
            } else {
                serviceWrapper.ServiceInputType =
              EnumRteInterventionServiceInput.PassThrough.ToString();
            }
          } 

        // map all selected test points to new service
        List<ITestPointWrapper> incompatibleTestPoints;
        var result = EntitiesWrapper.MapTestPointsToTestService(
            selectedTestPointWrappers, serviceWrapper, out incompatibleTestPoints);
        // On failure, the incompatible points are listed as children of one error message. The
        // service is still created and exported.
        if(!result) {
            var incompatibleDetection = new Messages.ErrTestPointsNotCompatible(incompatibleTestPoints.Count);
            foreach(var testPointWrapper in incompatibleTestPoints) {
                incompatibleDetection.AddChild(
                    new Messages.InfoIncompatibleAccessPoints(testPointWrapper.Name, serviceWrapper.Name));
            }
            incompatibleDetection.Submit().Display();
        }

        EntitiesWrapper.ExportModule();

        this.commonBindingSourceTestServices.RaiseListChangedEvents = true;
        this.commonBindingSourceTestPoints.RaiseListChangedEvents = true;
        this.commonBindingSourceMappedTestPoints.RaiseListChangedEvents = true;
        RefreshViews();
        AvoidRefresh = false;
      }
      catch (Exception ex) {
        // e.g. a write protected file: list change events and refreshes are switched on again and
        // the error is shown
        this.commonBindingSourceTestServices.RaiseListChangedEvents = true;
        this.commonBindingSourceTestPoints.RaiseListChangedEvents = true;
        this.commonBindingSourceMappedTestPoints.RaiseListChangedEvents = true;
        RefreshViews();
        AvoidRefresh = false;
        new Messages.ErrUnhandledException(ex.Message + "\n" + ex.StackTrace).Submit().Display();
      }
    }

    /// <summary>
    /// Handles the <see cref="Commands.PrimaryEventHandlerExecute"/>
    /// event for <see cref="IGuiCommand"/> instance:
    /// instance#MapToNewDataAccessPointGuiCommand}
    /// <para/>
    /// </summary>
    /// <remarks>
    /// See <see cref="torneTec.SystemDesk.Components.TestPointMappingEditor.Properties.Resources.MapToNewInterventionServiceDescription" /> for
    /// further details.
    /// </remarks>
    /// <param name="sender">
    /// The event sender.
    /// </param>
    /// <param name="eventArgs">
    /// EventArgs that contain the event data.
    /// </param>
    private void MapToNewExternalPortGuiCommandOnPrimaryEventHandler(object sender, EventArgs eventArgs) {
      try {
        if (blockInput || EntitiesWrapper == null || !CheckEcuConfiguration(EntitiesWrapper)) {
          return;
        }

        AvoidRefresh = true;
        this.commonBindingSourceTestServices.RaiseListChangedEvents = false;
        this.commonBindingSourceTestPoints.RaiseListChangedEvents = false;
        this.commonBindingSourceMappedTestPoints.RaiseListChangedEvents = false;
        // create new test service object
        ITestServiceWrapper serviceWrapper = EntitiesWrapper
          .AddTestService(Properties.Resources.TestServiceDefaultName);

        // initialize according to 
        if (selectedTestPointWrappers.Count > 0) {
        
          // The first selected point decides the direction: outputs use the external getter,
          // everything else the external setter.
          if (selectedTestPointWrappers[0].TestPoint.RteInterventionPointKind ==
                EnumRteInterventionPointKind.Output) {
                serviceWrapper.ServiceOutputType =
              EnumRteInterventionServiceOutput.UseExternalGetter.ToString();
            } else {
                serviceWrapper.ServiceInputType =
              EnumRteInterventionServiceInput.UseExternalSetter.ToString();
            }
          }

        // map all selected test points to new service
        List<ITestPointWrapper> incompatibleTestPoints;
        var result = EntitiesWrapper.MapTestPointsToTestService(
            selectedTestPointWrappers, serviceWrapper, out incompatibleTestPoints);
        if(!result) {
            var incompatibleDetection = new Messages.ErrTestPointsNotCompatible(incompatibleTestPoints.Count);
            foreach(var testPointWrapper in incompatibleTestPoints) {
                incompatibleDetection.AddChild(
                    new Messages.InfoIncompatibleAccessPoints(testPointWrapper.Name, serviceWrapper.Name));
            }
            incompatibleDetection.Submit().Display();
        }

        EntitiesWrapper.ExportModule();

        this.commonBindingSourceTestServices.RaiseListChangedEvents = true;
        this.commonBindingSourceTestPoints.RaiseListChangedEvents = true;
        this.commonBindingSourceMappedTestPoints.RaiseListChangedEvents = true;
        RefreshViews();
        AvoidRefresh = false;
      }
      catch (Exception ex) {
        // e.g. a write protected file: list change events and refreshes are switched on again and
        // the error is shown
        this.commonBindingSourceTestServices.RaiseListChangedEvents = true;
        this.commonBindingSourceTestPoints.RaiseListChangedEvents = true;
        this.commonBindingSourceMappedTestPoints.RaiseListChangedEvents = true;
        RefreshViews();
        AvoidRefresh = false;
        new Messages.ErrUnhandledException(ex.Message + "\n" + ex.StackTrace).Submit().Display();
      }
    }


    /// <summary>
    /// Handles the <see cref="Commands.PrimaryEventHandlerExecute"/>
    /// event for <see cref="IGuiCommand"/> instance:
    /// instance#MapToUnspecifiedInterventionGuiCommand}
    /// <para/>
    /// </summary>
    /// <remarks>
    /// See <see cref="torneTec.SystemDesk.Components.TestPointMappingEditor.Properties.Resources.MapToNewUnspecifiedInterventionDescription" /> for
    /// further details.
    /// </remarks>
    /// <param name="sender">
    /// The event sender.
    /// </param>
    /// <param name="eventArgs">
    /// EventArgs that contain the event data.
    /// </param>
    private void MapToUnspecifiedGuiCommandOnPrimaryEventHandler(object sender, EventArgs eventArgs) {
      try {
        if (blockInput || EntitiesWrapper == null || !CheckEcuConfiguration(EntitiesWrapper)) {
          return;
        }

        AvoidRefresh = true;
        this.commonBindingSourceTestServices.RaiseListChangedEvents = false;
        this.commonBindingSourceTestPoints.RaiseListChangedEvents = false;
        this.commonBindingSourceMappedTestPoints.RaiseListChangedEvents = false;
        // create new test service object
        ITestServiceWrapper serviceWrapper = EntitiesWrapper
          .AddTestService(Properties.Resources.TestServiceDefaultName);

        // map all selected test points to new service
        List<ITestPointWrapper> incompatibleTestPoints;
        var result = EntitiesWrapper.MapTestPointsToTestService(
            selectedTestPointWrappers, serviceWrapper, out incompatibleTestPoints);
        if(!result) {
            var incompatibleDetection = new Messages.ErrTestPointsNotCompatible(incompatibleTestPoints.Count);
            foreach(var testPointWrapper in incompatibleTestPoints) {
                incompatibleDetection.AddChild(
                  new Messages.InfoIncompatibleAccessPoints(testPointWrapper.Name, serviceWrapper.Name));
            }
            incompatibleDetection.Submit().Display();
        }
        EntitiesWrapper.ExportModule();

        this.commonBindingSourceTestServices.RaiseListChangedEvents = true;
        this.commonBindingSourceTestPoints.RaiseListChangedEvents = true;
        this.commonBindingSourceMappedTestPoints.RaiseListChangedEvents = true;
        RefreshViews();
        AvoidRefresh = false;
      }
      catch (Exception ex) {
        // e.g. a write protected file: list change events and refreshes are switched on again and
        // the error is shown
        this.commonBindingSourceTestServices.RaiseListChangedEvents = true;
        this.commonBindingSourceTestPoints.RaiseListChangedEvents = true;
        this.commonBindingSourceMappedTestPoints.RaiseListChangedEvents = true;
        RefreshViews();
        AvoidRefresh = false;
        new Messages.ErrUnhandledException(ex.Message + "\n" + ex.StackTrace).Submit().Display();
      }
    }

    /// <summary>
    /// Handles the <see cref="Commands.PrimaryEventHandlerExecute"/>
    /// event for <see cref="IGuiCommand"/> instance:
    /// instance#DeleteTestServiceGuiCommand}
    /// <para/>
    /// </summary>
    /// <remarks>
    /// See <see cref="torneTec.SystemDesk.Components.TestPointMappingEditor.Properties.Resources.DeleteTestServiceDescription" /> for
    /// further details.
    /// </remarks>
    /// <param name="sender">
    /// The event sender.
    /// </param>
    /// <param name="e">
    /// EventArgs that contain the event data.
    /// </param>
    private void DeleteTestServiceGuiCommandPrimaryEventHandler(object sender, EventArgs e) {
      try {
      if (blockInput) { return;}
        if (selectedTestServiceWrappers.Count == 0) {
          return;
        }

        // Confirmation is asked only when at least one selected service still has mapped points.
        // Empty services are deleted without asking.
        var hasMappedTestPoints = selectedTestServiceWrappers.Any(
          ts => ts.TestPointWrappers.Count > 0);
        if (hasMappedTestPoints) {
          var dialog = new Messages.QuestionDeleteTestServiceAndMapping();
          if (dialog.Submit().Display().DialogResult == DialogResultCode.No) {
            return;
          }
        }

        // The services are deleted one by one while AvoidRefresh is held, and the views are
        // repainted once at the end.
        AvoidRefresh = true;
        foreach (var one in selectedTestServiceWrappers) {
          EntitiesWrapper.DeleteTestService(one);
        }
        RefreshViews();
        AvoidRefresh = false;
      }
      catch (Exception ex) {
        // refreshes are switched on again and the error is shown
        RefreshViews();
        AvoidRefresh = false;
        new Messages.ErrUnhandledException(ex.Message + "\n" + ex.StackTrace).Submit().Display();
      }
    }

    /// <summary>
    /// Handles the <see cref="Commands.PrimaryEventHandlerExecute"/>
    /// event for <see cref="IGuiCommand"/> instance:
    /// instance#TestServicePropsGuiCommand}
    /// <para/>
    /// </summary>
    /// <remarks>
    /// See <see cref="torneTec.SystemDesk.Components.TestPointMappingEditor.Properties.Resources.OpenTestServicePropsDescription" /> for
    /// further details.
    /// </remarks>
    /// <param name="sender">
    /// The event sender.
    /// </param>
    /// <param name="eventArgs">
    /// EventArgs that contain the event data.
    /// </param>
    private void TestServicePropsGuiCommandOnPrimaryEventHandler(object sender, EventArgs eventArgs)
    {
      try
      {
        // The count is checked before the list is collected again, so the command only runs after
        // a service row click has filled the list.
        if (blockInput || selectedTestServiceWrappers.Count == 0) { return; }

        CollectSelectedTestServices();
        if (selectedTestServiceWrappers.Count == 1) {
          OpenPropertiesDialog(selectedTestServiceWrappers[0]);
        }
      }
      catch { 
        // do nothing
      }
    }
    #endregion
    #region Drag & Drop cross editor

    /// <summary>
    /// Handles the "DragOver" event raised by the control.
    /// </summary>
    /// <param name="sender">
    /// The sender of this event.
    /// </param>
    /// <param name="e">
    /// Provides event data given at the "DragOver" event.
    /// </param>
    private void gridControlTestServices_DragOver(object sender, DragEventArgs e) {

      // if someone drops stuff into our control from outside, the sender will be null
      if (!((sender is DevExpress.XtraGrid.GridControl)) || senderGridView == null || !e.Data.GetDataPresent(editorFormat) || blockInput) {
        e.Effect = DragDropEffects.None;
        return;
      }

      var grid = (DevExpress.XtraGrid.GridControl) sender;

      Point p = grid.PointToClient(new Point(e.X, e.Y));

      var targetGridView = grid.GetViewAt(p) as GridView;

      var testPointWrappers = e.Data.GetData(editorFormat) as List<ITestPointWrapper>;
      if (!CanDragDropTestPoint(testPointWrappers)) {
        e.Effect = DragDropEffects.None;
        return;
      }

      // On the service master view, a drop on empty space is allowed. DragDrop then offers the
      // "map to new service" menu there.
      if (!targetGridView.IsDetailView) {
        var hitInfo = targetGridView.CalcHitInfo(p);
        if (hitInfo == null || !hitInfo.IsValid || !hitInfo.InRow) {
          e.Effect = DragDropEffects.Copy;
          return;
        }

        // Dropping points back onto the service they were dragged from, out of that service's
        // detail view, is refused.
        if (senderGridView.IsDetailView && hitInfo.RowHandle == senderGridView.SourceRowHandle) {
          e.Effect = DragDropEffects.None;
          return;
        }
      }
      e.Effect = DragDropEffects.Copy;
    }

    /// <summary>
    /// Handles the "DragDrop" event raised by the control.
    /// </summary>
    /// <param name="sender">
    /// The sender of this event.
    /// </param>
    /// <param name="e">
    /// Provides event data given at the "DragDrop" event.
    /// </param>
    private void gridControlTestServices_DragDrop(object sender, DragEventArgs e) {
      AvoidRefresh = true;
      this.commonBindingSourceTestServices.RaiseListChangedEvents = false;
      this.commonBindingSourceMappedTestPoints.RaiseListChangedEvents = false;
      // if someone drops stuff into our control from outside, the sender will be null
      if (!(sender is DevExpress.XtraGrid.GridControl) || senderGridView == null || !e.Data.GetDataPresent(editorFormat) 
        || blockInput) {
        return;
      }

      var grid = (DevExpress.XtraGrid.GridControl) sender;

      Point p = grid.PointToClient(new Point(e.X, e.Y));

      var targetGridView = grid.GetViewAt(p) as GridView;

      var hitInfo = targetGridView.CalcHitInfo(p);
      var testPointWrappers = e.Data.GetData(editorFormat) as List<ITestPointWrapper>;
      // Mapping happens only on a valid row hit with test point data. Drops elsewhere still reach
      // the context menu and refresh steps below.
      if (hitInfo.IsValid && hitInfo.InRow && testPointWrappers != null) {

        TestServiceWrapper targetService = null;
        // The value -1 means "append". When the drop hits a row in a detail view, the drop
        // position becomes the index of the point under the cursor. MapTestPointsToTestService
        // receives that index.
        int tsIndex = -1;

        if (targetGridView.IsDetailView) {
          targetService = targetGridView.SourceRow as TestServiceWrapper;
          var wrapperBelow = targetGridView.GetRow(hitInfo.RowHandle) as ITestPointWrapper;
          if (wrapperBelow != null && targetService != null) {
            tsIndex = targetService.TestPointWrappers.IndexOf(wrapperBelow);
          }
        } else {
          targetService = targetGridView.GetRow(hitInfo.RowHandle) as TestServiceWrapper;
        }
        List<ITestPointWrapper> incompatibleTestPoints;

        if (targetService != null) {
            var result = EntitiesWrapper.MapTestPointsToTestService(
                testPointWrappers, targetService, out incompatibleTestPoints, tsIndex);

            if (!result) {
                var incompatibleDetection = new Messages.ErrTestPointsNotCompatible(incompatibleTestPoints.Count);
                foreach (var testPointWrapper in incompatibleTestPoints) {
                    incompatibleDetection.AddChild(
                      new Messages.InfoIncompatibleAccessPoints(testPointWrapper.Name, targetService.Name));
                }
                incompatibleDetection.Submit().Display();
              }
        }
      }

      // For Drag&Drop context menu
      if (!targetGridView.IsDetailView && !hitInfo.InRow && !hitInfo.InColumn && !hitInfo.InGroupPanel && !hitInfo.InFilterPanel)
      {
        var contextMenu = parentEditorPart.RpBarKeeper.ContextMenuHelper.CreateContextMenu(this,
        hitInfo.HitPoint, selectedTestPointWrappers.ConvertAll(item => item.TestPoint));

        if (contextMenu != null)
        {
          contextMenu.Show(hitInfo.View.GridControl, hitInfo.HitPoint);
        }
      }

      RefreshViews();

      #region collapse instance
      // A detail view that is still handling its own drop cannot be rebuilt here, so the refresh
      // of its parent row is deferred to GridControl_MouseMove. A drop on a master row refreshes
      // that row straight away.
      if (targetGridView.IsDetailView) {
        var view = (DevExpress.XtraGrid.Views.Grid.GridView)targetGridView.ParentView;
        var handle = targetGridView.SourceRowHandle;
        if (view != null) {
          rowToCollapse = handle;
          viewToCollapse = view;
        }
      } else {
        targetGridView.CollapseMasterRow(hitInfo.RowHandle);
        targetGridView.ExpandMasterRow(hitInfo.RowHandle);
      }

      // List change events are switched back on only after all mapping changes and the refresh.
      // This way the grids do not react to each single change.
      this.commonBindingSourceTestServices.RaiseListChangedEvents = true;
      this.commonBindingSourceMappedTestPoints.RaiseListChangedEvents = true;
      targetGridView.RefreshData();
      AvoidRefresh = false;
      #endregion
    }

    /// <summary>
    /// All five views refresh, because mapping changes affect the service list, its subview and all
    /// three point tabs.
    /// </summary>
    private void RefreshViews() {
      RefreshView(gridViewAllTestPoints);
      RefreshView(gridViewUnmappedTestPoints);
      RefreshView(gridViewMappedTestPoints);
      RefreshView(gridViewTestPointSubview);
      RefreshView(gridViewTestServices);
    }

    private void RefreshView(GridView gridView) {
      // BeginUpdate/EndUpdate batch the data, editor and row refresh into a single repaint.
      gridView.BeginUpdate();
      gridView.RefreshData();
      gridView.RefreshEditor(true);
      gridView.UpdateCurrentRow();
      gridView.EndUpdate();

    }

    /// <summary>
    ///   Handles the "DragOver" event raised by the control.
    /// </summary>
    /// <param name="sender">
    ///   The sender of this event.
    /// </param>
    /// <param name="e">
    ///   Provides event data given at the "DragOver" event.
    /// </param>
    private void gridControlTestPoints_DragOver(object sender, DragEventArgs e) {

      // if someone drops stuff into our control from outside, the sender will be null
      if (!((sender is DevExpress.XtraGrid.GridControl)) || senderGridView == null || !e.Data.GetDataPresent(editorFormat) || blockInput) {
        e.Effect = DragDropEffects.None;
        return;
      }

      var grid = (DevExpress.XtraGrid.GridControl) sender;

      var targetGridView = grid.MainView as GridView;

      // A test point grid refuses data that was dragged from itself. Data from another grid or
      // from the service subview is accepted, and DragDrop then unmaps it.
      if (targetGridView == null || targetGridView == senderGridView) {
        e.Effect = DragDropEffects.None;
        return;
      }
      e.Effect = DragDropEffects.Copy;
    }

    /// <summary>
    ///   Handles the "DragDrop" event raised by the control.
    /// </summary>
    /// <param name="sender">
    ///   The sender of this event.
    /// </param>
    /// <param name="e">
    ///   Provides event data given at the "DragDrop" event.
    /// </param>
    private void gridControlTestPoints_DragDrop(object sender, DragEventArgs e) {

      AvoidRefresh = true;
      // if someone drops stuff into our control from outside, the sender will be null
      if (!(sender is DevExpress.XtraGrid.GridControl) || senderGridView == null || !e.Data.GetDataPresent(editorFormat) || blockInput) {
        return;
      }

      var testPointWrappers = e.Data.GetData(editorFormat) as List<ITestPointWrapper>;
      foreach (var wrapper in testPointWrappers) {
        // Only mapped points are unmapped, so unmapped points in the dragged set are skipped.
        // Dropping onto a test point grid therefore acts as "unmap".
        if (wrapper.IsMapped) {
          wrapper.TestServiceWrapper.UnmapTestPoint(wrapper);
        }
      }

      RefreshViews();

      AvoidRefresh = false;
    }
    #endregion
    #endregion
    #endregion



    /// <summary>
    /// Reacts only to "LastModifiedUtcTime" changes of a ModuleConfiguration. The constructor
    /// subscribes this handler both to the ECU configuration and, if one exists, to the RTE module
    /// configuration. All other property names are ignored.
    /// </summary>
    private void OnEcuConfigurationPropertyChanged(object sender, PropertyChangedEventArgs e) {
      // only consider property "LastModifiedUtcTime" of RteModuleConfiguration instance
      if (sender is ModuleConfiguration && e != null && e.PropertyName != null &&
          e.PropertyName.Equals("LastModifiedUtcTime")) {
        // AvoidRefresh is true while this editor is changing the model itself. Those changes are
        // already shown, so no reload and no stale-state lock is needed for them.
        if (AvoidRefresh) {
          // false, because in no case we want to do a refresh, when TestPointMappingEditor
          // has changed the RTE instance
          return;
        }
        // autoRefreshForPropertyChanges is set to true once a context menu has been built, and
        // every mouse move over the grids sets it back to false. So a change that follows a
        // context menu command reloads the data at once. Any other external change locks the
        // editor and asks the user to refresh.
        if (!autoRefreshForPropertyChanges) {

          // tell the user, he has to refresh
          editorStatusInfoControl.StatusText = @"Refresh";
          // While blockInput is true, every mouse, key, drag and command handler returns early.
          // Only RefreshDataSource clears the lock again.
          activateTestServicesCheckBox.Enabled = false;
          gridControlTestServices.Enabled = false;
          gridControlAllTestPoints.Enabled = false;
          gridControlUnmappedTestPoints.Enabled = false;
          gridControlMappedTestPoints.Enabled = false;
          blockInput = true;
          gridViewTestServices.OptionsBehavior.Editable = false;
        } else {
          // update everything
          RefreshDataSource(null);
        }

      }
    }

    void toolTipController1_GetActiveObjectInfo(object sender, ToolTipControllerGetActiveObjectInfoEventArgs e) {
      Point controlMousePosition = e.ControlMousePosition;
      e.Info = GetObjectInfo(controlMousePosition);
    }

    public ToolTipControlInfo GetObjectInfo(Point p) {
      GridView view = gridViewAllTestPoints;
      GridHitInfo hitInfo = view.CalcHitInfo(p);
      if (hitInfo.Column != null && hitInfo.IsValid && hitInfo.InRow) {
        object row = view.GetRow(hitInfo.RowHandle);
        if (row != null && row is ITestPointWrapper) {
          var wrapper = (ITestPointWrapper)row;
          var info = new ToolTipControlInfo();
          // The object key joins the hit kind and the row handle, for example "RowCell3", so the
          // tooltip is renewed when the pointer moves to another row.
          info.Object = hitInfo.HitTest.ToString() + hitInfo.RowHandle.ToString();

          if (hitInfo.HitTest == GridHitTest.RowCell) {
            string columnName = hitInfo.Column.Name;
            // Only the name column shows the point tooltip. Other cells return info with no text.
            if (columnName.Equals("colName2")) {
              info.Text = wrapper.Tooltip;
            }
          }
          return info;
        }
      }
      return null;
    }

    void toolTipController3_GetActiveObjectInfo(object sender, ToolTipControllerGetActiveObjectInfoEventArgs e) {
      Point controlMousePosition = e.ControlMousePosition;
      e.Info = GetObjectInfoMappedTestPoints(controlMousePosition);
    }

    void toolTipController4_GetActiveObjectInfo(object sender, ToolTipControllerGetActiveObjectInfoEventArgs e) {
      var grid = e.SelectedControl as GridControl;
      if(grid == null) {
        return;
      }
      var view = grid.GetViewAt(e.ControlMousePosition) as GridView;
      if (view == null) return;

      GridHitInfo hitInfo = view.CalcHitInfo(e.ControlMousePosition);
      ToolTipControlInfo info = null;

      // The service grid shows point tooltips only over detail rows. Service rows are not test
      // point wrappers and get null.
      if (hitInfo.IsValid && hitInfo.InRow) {
        object row = view.GetRow(hitInfo.RowHandle);
        if (row != null && row is ITestPointWrapper) {
          var wrapper = (ITestPointWrapper)row;
          info = new ToolTipControlInfo();
          info.Object = hitInfo.HitTest.ToString() + hitInfo.RowHandle.ToString();
          info.Text = wrapper.Tooltip;

        }
      }

      e.Info = info;
    }

    public ToolTipControlInfo GetObjectInfoMappedTestPoints(Point p) {
      GridView view = gridViewMappedTestPoints;
      GridHitInfo hitInfo = view.CalcHitInfo(p);
      if (hitInfo.Column != null && hitInfo.IsValid && hitInfo.InRow) {
        object row = view.GetRow(hitInfo.RowHandle);
        if (row != null && row is ITestPointWrapper) {
          var wrapper = (ITestPointWrapper)row;
          var info = new ToolTipControlInfo();
          info.Object = hitInfo.HitTest.ToString() + hitInfo.RowHandle.ToString();

          if (hitInfo.HitTest == GridHitTest.RowCell) {
            string columnName = hitInfo.Column.Name;
            if (columnName.Equals("colName4")) {
              info.Text =  wrapper.Tooltip;
            }
          }
          return info;
        }
      }
      return null;
    }

    void toolTipController2_GetActiveObjectInfo(object sender, ToolTipControllerGetActiveObjectInfoEventArgs e)
    {
      Point controlMousePosition = e.ControlMousePosition;
      e.Info = GetObjectInfoUnmappedTestPoints(controlMousePosition);
    }

    public ToolTipControlInfo GetObjectInfoUnmappedTestPoints(Point p)
    {
      GridView view = gridViewUnmappedTestPoints;
      GridHitInfo hitInfo = view.CalcHitInfo(p);
      if (hitInfo.Column != null && hitInfo.IsValid && hitInfo.InRow)
      {
        object row = view.GetRow(hitInfo.RowHandle);
        if (row != null && row is ITestPointWrapper)
        {
          var wrapper = (ITestPointWrapper)row;
          var info = new ToolTipControlInfo();
          info.Object = hitInfo.HitTest.ToString() + hitInfo.RowHandle.ToString();

          if (hitInfo.HitTest == GridHitTest.RowCell)
          {
            string columnName = hitInfo.Column.Name;
            if (columnName.Equals("colName3"))
            {
              info.Text = wrapper.Tooltip;
            }
          }
          return info;
        }
      }
      return null;
    }

  }


}
