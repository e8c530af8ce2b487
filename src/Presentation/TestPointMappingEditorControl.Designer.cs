namespace torneTec.SystemDesk.Components.TestPointMappingEditor.Presentation {
  partial class TestPointMappingEditorControl {
    /// <summary>
    ///   Required designer variable.
    /// </summary>
    private System.ComponentModel.IContainer components;

    /// <summary>
    ///   Clean up any resources being used.
    /// </summary>
    /// <param name="disposing">true if managed resources should be disposed; otherwise, false.</param>
    protected override void Dispose(bool disposing) {
      if (disposing && (components != null)) {
        components.Dispose();
      }
      base.Dispose(disposing);
    }

    #region Component Designer generated code

    /// <summary>
    ///   Required method for Designer support.
    /// </summary>
    private void InitializeComponent() {
      this.components = new System.ComponentModel.Container();
      DevExpress.XtraGrid.GridLevelNode gridLevelNode1 = new DevExpress.XtraGrid.GridLevelNode();
      this.gridViewTestPointSubview = new DevExpress.XtraGrid.Views.Grid.GridView();
      this.colName1 = new DevExpress.XtraGrid.Columns.GridColumn();
      this.gridControlTestServices = new DevExpress.XtraGrid.GridControl();
      this.commonBindingSourceTestServices = new torneTec.SystemDesk.DialogFoundation.DialogUtilities.CommonBindingSource(this.components);
      this.gridViewTestServices = new DevExpress.XtraGrid.Views.Grid.GridView();
      this.colName = new DevExpress.XtraGrid.Columns.GridColumn();
      this.colDescription = new DevExpress.XtraGrid.Columns.GridColumn();
      this.colInputType = new DevExpress.XtraGrid.Columns.GridColumn();
      this.repositoryItemComboBoxInputType = new DevExpress.XtraEditors.Repository.RepositoryItemComboBox();
      this.colOutputType = new DevExpress.XtraGrid.Columns.GridColumn();
      this.repositoryItemComboBoxOutputType = new DevExpress.XtraEditors.Repository.RepositoryItemComboBox();
      this.colEnableSignal = new DevExpress.XtraGrid.Columns.GridColumn();
      this.repositoryItemButtonEditEnableSignal = new DevExpress.XtraEditors.Repository.RepositoryItemButtonEdit();
      this.toolTipController4 = new DevExpress.Utils.ToolTipController(this.components);
      this.repositoryItemComboBoxTestPointKind = new DevExpress.XtraEditors.Repository.RepositoryItemComboBox();
      this.toolTipController1 = new DevExpress.Utils.ToolTipController(this.components);
      this.tableLayoutPanel1 = new System.Windows.Forms.TableLayoutPanel();
      this.splitContainerControl1 = new DevExpress.XtraEditors.SplitContainerControl();
      this.tableLayoutPanel3 = new System.Windows.Forms.TableLayoutPanel();
      this.labelBaseControl1 = new torneTec.SystemDesk.DialogFoundation.Controls.LabelBaseControl();
      this.tabControl1 = new System.Windows.Forms.TabControl();
      this.tabPageAll = new System.Windows.Forms.TabPage();
      this.gridControlAllTestPoints = new DevExpress.XtraGrid.GridControl();
      this.commonBindingSourceTestPoints = new torneTec.SystemDesk.DialogFoundation.DialogUtilities.CommonBindingSource(this.components);
      this.gridViewAllTestPoints = new DevExpress.XtraGrid.Views.Grid.GridView();
      this.colName2 = new DevExpress.XtraGrid.Columns.GridColumn();
      this.colTestPointKind = new DevExpress.XtraGrid.Columns.GridColumn();
      this.colServiceName = new DevExpress.XtraGrid.Columns.GridColumn();
      this.colElementName = new DevExpress.XtraGrid.Columns.GridColumn();
      this.colSwcName = new DevExpress.XtraGrid.Columns.GridColumn();
      this.tabPageUnmapped = new System.Windows.Forms.TabPage();
      this.gridControlUnmappedTestPoints = new DevExpress.XtraGrid.GridControl();
      this.gridViewUnmappedTestPoints = new DevExpress.XtraGrid.Views.Grid.GridView();
      this.colName3 = new DevExpress.XtraGrid.Columns.GridColumn();
      this.colIsMapped = new DevExpress.XtraGrid.Columns.GridColumn();
      this.toolTipController2 = new DevExpress.Utils.ToolTipController(this.components);
      this.tabPageMappedTo = new System.Windows.Forms.TabPage();
      this.gridControlMappedTestPoints = new DevExpress.XtraGrid.GridControl();
      this.commonBindingSourceMappedTestPoints = new torneTec.SystemDesk.DialogFoundation.DialogUtilities.CommonBindingSource(this.components);
      this.gridViewMappedTestPoints = new DevExpress.XtraGrid.Views.Grid.GridView();
      this.colName4 = new DevExpress.XtraGrid.Columns.GridColumn();
      this.toolTipController3 = new DevExpress.Utils.ToolTipController(this.components);
      this.tableLayoutPanel2 = new System.Windows.Forms.TableLayoutPanel();
      this.labelBaseControl2 = new torneTec.SystemDesk.DialogFoundation.Controls.LabelBaseControl();
      this.editorStatusInfoControl = new torneTec.SystemDesk.DialogFoundation.ComplexControls.EditorStatusInfoControl();
      this.activateTestServicesCheckBox = new System.Windows.Forms.CheckBox();
      ((System.ComponentModel.ISupportInitialize)(this.gridViewTestPointSubview)).BeginInit();
      ((System.ComponentModel.ISupportInitialize)(this.gridControlTestServices)).BeginInit();
      ((System.ComponentModel.ISupportInitialize)(this.commonBindingSourceTestServices)).BeginInit();
      ((System.ComponentModel.ISupportInitialize)(this.gridViewTestServices)).BeginInit();
      ((System.ComponentModel.ISupportInitialize)(this.repositoryItemComboBoxInputType)).BeginInit();
      ((System.ComponentModel.ISupportInitialize)(this.repositoryItemComboBoxOutputType)).BeginInit();
      ((System.ComponentModel.ISupportInitialize)(this.repositoryItemButtonEditEnableSignal)).BeginInit();
      ((System.ComponentModel.ISupportInitialize)(this.repositoryItemComboBoxTestPointKind)).BeginInit();
      this.tableLayoutPanel1.SuspendLayout();
      ((System.ComponentModel.ISupportInitialize)(this.splitContainerControl1)).BeginInit();
      this.splitContainerControl1.SuspendLayout();
      this.tableLayoutPanel3.SuspendLayout();
      this.tabControl1.SuspendLayout();
      this.tabPageAll.SuspendLayout();
      ((System.ComponentModel.ISupportInitialize)(this.gridControlAllTestPoints)).BeginInit();
      ((System.ComponentModel.ISupportInitialize)(this.commonBindingSourceTestPoints)).BeginInit();
      ((System.ComponentModel.ISupportInitialize)(this.gridViewAllTestPoints)).BeginInit();
      this.tabPageUnmapped.SuspendLayout();
      ((System.ComponentModel.ISupportInitialize)(this.gridControlUnmappedTestPoints)).BeginInit();
      ((System.ComponentModel.ISupportInitialize)(this.gridViewUnmappedTestPoints)).BeginInit();
      this.tabPageMappedTo.SuspendLayout();
      ((System.ComponentModel.ISupportInitialize)(this.gridControlMappedTestPoints)).BeginInit();
      ((System.ComponentModel.ISupportInitialize)(this.commonBindingSourceMappedTestPoints)).BeginInit();
      ((System.ComponentModel.ISupportInitialize)(this.gridViewMappedTestPoints)).BeginInit();
      this.tableLayoutPanel2.SuspendLayout();
      this.SuspendLayout();
      // 
      // gridViewTestPointSubview
      // 
      this.gridViewTestPointSubview.Columns.AddRange(new DevExpress.XtraGrid.Columns.GridColumn[] {
            this.colName1});
      this.gridViewTestPointSubview.GridControl = this.gridControlTestServices;
      this.gridViewTestPointSubview.Name = "gridViewTestPointSubview";
      this.gridViewTestPointSubview.OptionsBehavior.AutoPopulateColumns = false;
      this.gridViewTestPointSubview.OptionsBehavior.Editable = false;
      this.gridViewTestPointSubview.OptionsCustomization.AllowColumnMoving = false;
      this.gridViewTestPointSubview.OptionsCustomization.AllowColumnResizing = false;
      this.gridViewTestPointSubview.OptionsCustomization.AllowFilter = false;
      this.gridViewTestPointSubview.OptionsCustomization.AllowGroup = false;
      this.gridViewTestPointSubview.OptionsCustomization.AllowSort = false;
      this.gridViewTestPointSubview.OptionsFilter.AllowColumnMRUFilterList = false;
      this.gridViewTestPointSubview.OptionsFilter.AllowFilterEditor = false;
      this.gridViewTestPointSubview.OptionsFilter.AllowMRUFilterList = false;
      this.gridViewTestPointSubview.OptionsMenu.EnableColumnMenu = false;
      this.gridViewTestPointSubview.OptionsMenu.EnableFooterMenu = false;
      this.gridViewTestPointSubview.OptionsMenu.EnableGroupPanelMenu = false;
      this.gridViewTestPointSubview.OptionsSelection.EnableAppearanceFocusedCell = false;
      this.gridViewTestPointSubview.OptionsSelection.MultiSelect = true;
      this.gridViewTestPointSubview.OptionsView.ShowColumnHeaders = false;
      this.gridViewTestPointSubview.OptionsView.ShowDetailButtons = false;
      this.gridViewTestPointSubview.OptionsView.ShowFilterPanelMode = DevExpress.XtraGrid.Views.Base.ShowFilterPanelMode.Never;
      this.gridViewTestPointSubview.OptionsView.ShowGroupPanel = false;
      this.gridViewTestPointSubview.OptionsView.ShowHorzLines = false;
      this.gridViewTestPointSubview.OptionsView.ShowIndicator = false;
      this.gridViewTestPointSubview.FocusedRowChanged += new DevExpress.XtraGrid.Views.Base.FocusedRowChangedEventHandler(this.TestServicesGridViews_FocusedRowChanged);
      this.gridViewTestPointSubview.KeyDown += new System.Windows.Forms.KeyEventHandler(this.GridViews_OnKeyDown);
      this.gridViewTestPointSubview.MouseDown += new System.Windows.Forms.MouseEventHandler(this.gridViewTestPointSubview_MouseDown);
      this.gridViewTestPointSubview.MouseMove += new System.Windows.Forms.MouseEventHandler(this.gridViewTestPointSubview_MouseMove);
      // 
      // colName1
      // 
      this.colName1.Caption = "Name";
      this.colName1.FieldName = "Name";
      this.colName1.Name = "colName1";
      this.colName1.OptionsColumn.ReadOnly = true;
      this.colName1.Visible = true;
      this.colName1.VisibleIndex = 0;
      // 
      // gridControlTestServices
      // 
      this.gridControlTestServices.AllowDrop = true;
      this.tableLayoutPanel2.SetColumnSpan(this.gridControlTestServices, 3);
      this.gridControlTestServices.DataSource = this.commonBindingSourceTestServices;
      this.gridControlTestServices.Dock = System.Windows.Forms.DockStyle.Fill;
      gridLevelNode1.LevelTemplate = this.gridViewTestPointSubview;
      gridLevelNode1.RelationName = "TestPointWrappers";
      this.gridControlTestServices.LevelTree.Nodes.AddRange(new DevExpress.XtraGrid.GridLevelNode[] {
            gridLevelNode1});
      this.gridControlTestServices.Location = new System.Drawing.Point(3, 65);
      this.gridControlTestServices.LookAndFeel.UseDefaultLookAndFeel = false;
      this.gridControlTestServices.LookAndFeel.UseWindowsXPTheme = true;
      this.gridControlTestServices.MainView = this.gridViewTestServices;
      this.gridControlTestServices.Name = "gridControlTestServices";
      this.gridControlTestServices.RepositoryItems.AddRange(new DevExpress.XtraEditors.Repository.RepositoryItem[] {
            this.repositoryItemComboBoxInputType,
            this.repositoryItemComboBoxOutputType});
      this.gridControlTestServices.ShowOnlyPredefinedDetails = true;
      this.gridControlTestServices.Size = new System.Drawing.Size(435, 299);
      this.gridControlTestServices.TabIndex = 4;
      this.gridControlTestServices.ToolTipController = this.toolTipController4;
      this.gridControlTestServices.ViewCollection.AddRange(new DevExpress.XtraGrid.Views.Base.BaseView[] {
            this.gridViewTestServices,
            this.gridViewTestPointSubview});
      this.gridControlTestServices.Load += new System.EventHandler(this.gridControlTestServices_Load);
      this.gridControlTestServices.FocusedViewChanged += new DevExpress.XtraGrid.ViewFocusEventHandler(this.gridControlTestServices_FocusedViewChanged);
      this.gridControlTestServices.DragDrop += new System.Windows.Forms.DragEventHandler(this.gridControlTestServices_DragDrop);
      this.gridControlTestServices.DragOver += new System.Windows.Forms.DragEventHandler(this.gridControlTestServices_DragOver);
      this.gridControlTestServices.MouseMove += new System.Windows.Forms.MouseEventHandler(this.GridControl_MouseMove);
      // 
      // commonBindingSourceTestServices
      // 
      this.commonBindingSourceTestServices.DataMember = "TestServiceWrappers";
      // 
      // gridViewTestServices
      // 
      this.gridViewTestServices.Columns.AddRange(new DevExpress.XtraGrid.Columns.GridColumn[] {
            this.colName,
            this.colDescription,
            this.colInputType,
            this.colOutputType,
            this.colEnableSignal});
      this.gridViewTestServices.CustomizationFormBounds = new System.Drawing.Rectangle(692, 286, 216, 227);
      this.gridViewTestServices.GridControl = this.gridControlTestServices;
      this.gridViewTestServices.Name = "gridViewTestServices";
      this.gridViewTestServices.OptionsBehavior.AutoExpandAllGroups = true;
      this.gridViewTestServices.OptionsBehavior.AutoPopulateColumns = false;
      this.gridViewTestServices.OptionsDetail.AllowExpandEmptyDetails = true;
      this.gridViewTestServices.OptionsDetail.ShowDetailTabs = false;
      this.gridViewTestServices.OptionsFilter.AllowFilterEditor = false;
      this.gridViewTestServices.OptionsSelection.EnableAppearanceFocusedCell = false;
      this.gridViewTestServices.OptionsView.ShowAutoFilterRow = true;
      this.gridViewTestServices.OptionsView.ShowFilterPanelMode = DevExpress.XtraGrid.Views.Base.ShowFilterPanelMode.Never;
      this.gridViewTestServices.OptionsView.ShowGroupPanel = false;
      this.gridViewTestServices.FocusedRowChanged += new DevExpress.XtraGrid.Views.Base.FocusedRowChangedEventHandler(this.TestServicesGridViews_FocusedRowChanged);
      this.gridViewTestServices.KeyDown += new System.Windows.Forms.KeyEventHandler(this.GridViews_OnKeyDown);
      this.gridViewTestServices.MouseDown += new System.Windows.Forms.MouseEventHandler(this.gridViewTestServices_MouseDown);
      this.gridViewTestServices.MouseMove += new System.Windows.Forms.MouseEventHandler(this.gridViewTestServices_MouseMove);
      this.gridViewTestServices.DoubleClick += new System.EventHandler(this.gridViewTestServices_DoubleClick);
      // 
      // colName
      // 
      this.colName.Caption = "Name";
      this.colName.FieldName = "Name";
      this.colName.FilterMode = DevExpress.XtraGrid.ColumnFilterMode.DisplayText;
      this.colName.Name = "colName";
      this.colName.OptionsColumn.AllowEdit = false;
      this.colName.OptionsColumn.AllowIncrementalSearch = false;
      this.colName.OptionsColumn.ReadOnly = true;
      this.colName.Visible = true;
      this.colName.VisibleIndex = 0;
      this.colName.Width = 100;
      // 
      // colDescription
      // 
      this.colDescription.Caption = "Description";
      this.colDescription.FieldName = "Description";
      this.colDescription.FilterMode = DevExpress.XtraGrid.ColumnFilterMode.DisplayText;
      this.colDescription.Name = "colDescription";
      this.colDescription.OptionsColumn.AllowEdit = false;
      this.colDescription.OptionsColumn.AllowIncrementalSearch = false;
      this.colDescription.OptionsColumn.ReadOnly = true;
      this.colDescription.Visible = true;
      this.colDescription.VisibleIndex = 1;
      this.colDescription.Width = 100;
      // 
      // colInputType
      // 
      this.colInputType.Caption = "Input Type";
      this.colInputType.ColumnEdit = this.repositoryItemComboBoxInputType;
      this.colInputType.FieldName = "ServiceInputType";
      this.colInputType.Name = "colInputType";
      this.colInputType.Width = 100;
      // 
      // repositoryItemComboBoxInputType
      // 
      this.repositoryItemComboBoxInputType.AutoHeight = false;
      this.repositoryItemComboBoxInputType.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
            new DevExpress.XtraEditors.Controls.EditorButton(DevExpress.XtraEditors.Controls.ButtonPredefines.Combo)});
      this.repositoryItemComboBoxInputType.Name = "repositoryItemComboBoxInputType";
      this.repositoryItemComboBoxInputType.TextEditStyle = DevExpress.XtraEditors.Controls.TextEditStyles.HideTextEditor;
      this.repositoryItemComboBoxInputType.EditValueChanged += new System.EventHandler(this.OnEditHandlerDoPostEditorTestServices);
      // 
      // colOutputType
      // 
      this.colOutputType.Caption = "Output Type";
      this.colOutputType.ColumnEdit = this.repositoryItemComboBoxOutputType;
      this.colOutputType.FieldName = "ServiceOutputType";
      this.colOutputType.Name = "colOutputType";
      this.colOutputType.Width = 100;
      // 
      // repositoryItemComboBoxOutputType
      // 
      this.repositoryItemComboBoxOutputType.AutoHeight = false;
      this.repositoryItemComboBoxOutputType.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
            new DevExpress.XtraEditors.Controls.EditorButton(DevExpress.XtraEditors.Controls.ButtonPredefines.Combo)});
      this.repositoryItemComboBoxOutputType.Name = "repositoryItemComboBoxOutputType";
      this.repositoryItemComboBoxOutputType.TextEditStyle = DevExpress.XtraEditors.Controls.TextEditStyles.HideTextEditor;
      this.repositoryItemComboBoxOutputType.EditValueChanged += new System.EventHandler(this.OnEditHandlerDoPostEditorTestServices);
      // 
      // colEnableSignal
      // 
      this.colEnableSignal.Caption = "Enable Signal";
      this.colEnableSignal.ColumnEdit = this.repositoryItemButtonEditEnableSignal;
      this.colEnableSignal.FieldName = "EnableSignalName";
      this.colEnableSignal.Name = "colEnableSignal";
      this.colEnableSignal.Width = 100;
      // 
      // repositoryItemButtonEditEnableSignal
      // 
      this.repositoryItemButtonEditEnableSignal.AutoHeight = false;
      this.repositoryItemButtonEditEnableSignal.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
            new DevExpress.XtraEditors.Controls.EditorButton(),
            new DevExpress.XtraEditors.Controls.EditorButton(DevExpress.XtraEditors.Controls.ButtonPredefines.Delete)});
      this.repositoryItemButtonEditEnableSignal.Name = "repositoryItemButtonEditEnableSignal";
      this.repositoryItemButtonEditEnableSignal.TextEditStyle = DevExpress.XtraEditors.Controls.TextEditStyles.HideTextEditor;
      this.repositoryItemButtonEditEnableSignal.ButtonClick += new DevExpress.XtraEditors.Controls.ButtonPressedEventHandler(this.RepositoryItemEnableSignalOnButtonClick);
      // 
      // toolTipController4
      // 
      this.toolTipController4.GetActiveObjectInfo += new DevExpress.Utils.ToolTipControllerGetActiveObjectInfoEventHandler(this.toolTipController4_GetActiveObjectInfo);
      // 
      // repositoryItemComboBoxTestPointKind
      // 
      this.repositoryItemComboBoxTestPointKind.AutoHeight = false;
      this.repositoryItemComboBoxTestPointKind.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
            new DevExpress.XtraEditors.Controls.EditorButton(DevExpress.XtraEditors.Controls.ButtonPredefines.Combo)});
      this.repositoryItemComboBoxTestPointKind.Name = "repositoryItemComboBoxTestPointKind";
      this.repositoryItemComboBoxTestPointKind.TextEditStyle = DevExpress.XtraEditors.Controls.TextEditStyles.HideTextEditor;
      this.repositoryItemComboBoxTestPointKind.EditValueChanged += new System.EventHandler(this.OnEditHandlerDoPostEditorTestPoints);
      // 
      // toolTipController1
      // 
      this.toolTipController1.GetActiveObjectInfo += new DevExpress.Utils.ToolTipControllerGetActiveObjectInfoEventHandler(this.toolTipController1_GetActiveObjectInfo);
      // 
      // tableLayoutPanel1
      // 
      this.tableLayoutPanel1.ColumnCount = 1;
      this.tableLayoutPanel1.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 100F));
      this.tableLayoutPanel1.Controls.Add(this.splitContainerControl1, 0, 0);
      this.tableLayoutPanel1.Dock = System.Windows.Forms.DockStyle.Fill;
      this.tableLayoutPanel1.Location = new System.Drawing.Point(0, 0);
      this.tableLayoutPanel1.Name = "tableLayoutPanel1";
      this.tableLayoutPanel1.RowCount = 1;
      this.tableLayoutPanel1.RowStyles.Add(new System.Windows.Forms.RowStyle());
      this.tableLayoutPanel1.Size = new System.Drawing.Size(873, 381);
      this.tableLayoutPanel1.TabIndex = 0;
      // 
      // splitContainerControl1
      // 
      this.splitContainerControl1.Dock = System.Windows.Forms.DockStyle.Fill;
      this.splitContainerControl1.FixedPanel = DevExpress.XtraEditors.SplitFixedPanel.None;
      this.splitContainerControl1.Location = new System.Drawing.Point(3, 3);
      this.splitContainerControl1.LookAndFeel.UseDefaultLookAndFeel = false;
      this.splitContainerControl1.LookAndFeel.UseWindowsXPTheme = true;
      this.splitContainerControl1.Name = "splitContainerControl1";
      this.splitContainerControl1.Panel1.Controls.Add(this.tableLayoutPanel3);
      this.splitContainerControl1.Panel1.Text = "Panel1";
      this.splitContainerControl1.Panel2.Controls.Add(this.tableLayoutPanel2);
      this.splitContainerControl1.Panel2.Text = "Panel2";
      this.splitContainerControl1.Size = new System.Drawing.Size(867, 375);
      this.splitContainerControl1.SplitterPosition = 414;
      this.splitContainerControl1.TabIndex = 1;
      this.splitContainerControl1.Text = "splitContainerControl1";
      // 
      // tableLayoutPanel3
      // 
      this.tableLayoutPanel3.ColumnCount = 2;
      this.tableLayoutPanel3.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 100F));
      this.tableLayoutPanel3.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Absolute, 36F));
      this.tableLayoutPanel3.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Absolute, 20F));
      this.tableLayoutPanel3.Controls.Add(this.labelBaseControl1, 0, 0);
      this.tableLayoutPanel3.Controls.Add(this.tabControl1, 0, 1);
      this.tableLayoutPanel3.Dock = System.Windows.Forms.DockStyle.Fill;
      this.tableLayoutPanel3.Location = new System.Drawing.Point(0, 0);
      this.tableLayoutPanel3.Name = "tableLayoutPanel3";
      this.tableLayoutPanel3.RowCount = 2;
      this.tableLayoutPanel3.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 30F));
      this.tableLayoutPanel3.RowStyles.Add(new System.Windows.Forms.RowStyle());
      this.tableLayoutPanel3.Size = new System.Drawing.Size(410, 367);
      this.tableLayoutPanel3.TabIndex = 0;
      // 
      // labelBaseControl1
      // 
      this.labelBaseControl1.AccessibleName = "dsLabel";
      this.labelBaseControl1.Font = new System.Drawing.Font("Microsoft Sans Serif", 11.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
      this.labelBaseControl1.Location = new System.Drawing.Point(3, 6);
      this.labelBaseControl1.Margin = new System.Windows.Forms.Padding(3, 6, 3, 3);
      this.labelBaseControl1.Name = "labelBaseControl1";
      this.labelBaseControl1.Size = new System.Drawing.Size(191, 18);
      this.labelBaseControl1.TabIndex = 0;
      this.labelBaseControl1.Text = "RTE Intervention Points:";
      // 
      // tabControl1
      // 
      this.tableLayoutPanel3.SetColumnSpan(this.tabControl1, 2);
      this.tabControl1.Controls.Add(this.tabPageAll);
      this.tabControl1.Controls.Add(this.tabPageUnmapped);
      this.tabControl1.Controls.Add(this.tabPageMappedTo);
      this.tabControl1.Dock = System.Windows.Forms.DockStyle.Fill;
      this.tabControl1.Location = new System.Drawing.Point(3, 40);
      this.tabControl1.Margin = new System.Windows.Forms.Padding(3, 10, 3, 3);
      this.tabControl1.Name = "tabControl1";
      this.tabControl1.SelectedIndex = 0;
      this.tabControl1.Size = new System.Drawing.Size(404, 324);
      this.tabControl1.TabIndex = 1;
      this.tabControl1.Selected += new System.Windows.Forms.TabControlEventHandler(this.tabControl1_Selected);
      // 
      // tabPageAll
      // 
      this.tabPageAll.Controls.Add(this.gridControlAllTestPoints);
      this.tabPageAll.Location = new System.Drawing.Point(4, 22);
      this.tabPageAll.Name = "tabPageAll";
      this.tabPageAll.Padding = new System.Windows.Forms.Padding(3);
      this.tabPageAll.Size = new System.Drawing.Size(396, 298);
      this.tabPageAll.TabIndex = 0;
      this.tabPageAll.Text = "All";
      this.tabPageAll.UseVisualStyleBackColor = true;
      // 
      // gridControlAllTestPoints
      // 
      this.gridControlAllTestPoints.AllowDrop = true;
      this.gridControlAllTestPoints.DataSource = this.commonBindingSourceTestPoints;
      this.gridControlAllTestPoints.Dock = System.Windows.Forms.DockStyle.Fill;
      this.gridControlAllTestPoints.Location = new System.Drawing.Point(3, 3);
      this.gridControlAllTestPoints.LookAndFeel.UseDefaultLookAndFeel = false;
      this.gridControlAllTestPoints.LookAndFeel.UseWindowsXPTheme = true;
      this.gridControlAllTestPoints.MainView = this.gridViewAllTestPoints;
      this.gridControlAllTestPoints.MinimumSize = new System.Drawing.Size(1, 1);
      this.gridControlAllTestPoints.Name = "gridControlAllTestPoints";
      this.gridControlAllTestPoints.ShowOnlyPredefinedDetails = true;
      this.gridControlAllTestPoints.Size = new System.Drawing.Size(390, 292);
      this.gridControlAllTestPoints.TabIndex = 0;
      this.gridControlAllTestPoints.ToolTipController = this.toolTipController1;
      this.gridControlAllTestPoints.ViewCollection.AddRange(new DevExpress.XtraGrid.Views.Base.BaseView[] {
            this.gridViewAllTestPoints});
      this.gridControlAllTestPoints.DragDrop += new System.Windows.Forms.DragEventHandler(this.gridControlTestPoints_DragDrop);
      this.gridControlAllTestPoints.DragOver += new System.Windows.Forms.DragEventHandler(this.gridControlTestPoints_DragOver);
      // 
      // commonBindingSourceTestPoints
      // 
      this.commonBindingSourceTestPoints.DataMember = "TestPointWrappers";
      // 
      // gridViewAllTestPoints
      // 
      this.gridViewAllTestPoints.Columns.AddRange(new DevExpress.XtraGrid.Columns.GridColumn[] {
            this.colName2,
            this.colTestPointKind,
            this.colServiceName,
            this.colElementName,
            this.colSwcName});
      this.gridViewAllTestPoints.DetailHeight = 50;
      this.gridViewAllTestPoints.GridControl = this.gridControlAllTestPoints;
      this.gridViewAllTestPoints.GroupCount = 2;
      this.gridViewAllTestPoints.GroupRowHeight = 16;
      this.gridViewAllTestPoints.Name = "gridViewAllTestPoints";
      this.gridViewAllTestPoints.OptionsBehavior.AutoExpandAllGroups = true;
      this.gridViewAllTestPoints.OptionsBehavior.AutoPopulateColumns = false;
      this.gridViewAllTestPoints.OptionsDetail.ShowDetailTabs = false;
      this.gridViewAllTestPoints.OptionsSelection.EnableAppearanceFocusedCell = false;
      this.gridViewAllTestPoints.OptionsSelection.MultiSelect = true;
      this.gridViewAllTestPoints.OptionsView.ShowAutoFilterRow = true;
      this.gridViewAllTestPoints.OptionsView.ShowFilterPanelMode = DevExpress.XtraGrid.Views.Base.ShowFilterPanelMode.Never;
      this.gridViewAllTestPoints.RowHeight = 16;
      this.gridViewAllTestPoints.SortInfo.AddRange(new DevExpress.XtraGrid.Columns.GridColumnSortInfo[] {
            new DevExpress.XtraGrid.Columns.GridColumnSortInfo(this.colSwcName, DevExpress.Data.ColumnSortOrder.Ascending),
            new DevExpress.XtraGrid.Columns.GridColumnSortInfo(this.colElementName, DevExpress.Data.ColumnSortOrder.Ascending)});
      this.gridViewAllTestPoints.SelectionChanged += new DevExpress.Data.SelectionChangedEventHandler(this.GridViewsTestPointsSelectionChanged);
      this.gridViewAllTestPoints.KeyDown += new System.Windows.Forms.KeyEventHandler(this.GridViews_OnKeyDown);
      this.gridViewAllTestPoints.MouseDown += new System.Windows.Forms.MouseEventHandler(this.gridViewTestPoints_MouseDown);
      this.gridViewAllTestPoints.MouseMove += new System.Windows.Forms.MouseEventHandler(this.gridViewTestPoints_MouseMove);
      // 
      // colName2
      // 
      this.colName2.Caption = "Name";
      this.colName2.FieldName = "Name";
      this.colName2.Name = "colName2";
      this.colName2.OptionsColumn.AllowEdit = false;
      this.colName2.OptionsColumn.ReadOnly = true;
      this.colName2.Visible = true;
      this.colName2.VisibleIndex = 0;
      // 
      // colTestPointKind
      // 
      this.colTestPointKind.Caption = "Kind";
      this.colTestPointKind.ColumnEdit = this.repositoryItemComboBoxTestPointKind;
      this.colTestPointKind.FieldName = "TestPointKind";
      this.colTestPointKind.Name = "colTestPointKind";
      this.colTestPointKind.OptionsColumn.AllowEdit = false;
      this.colTestPointKind.OptionsColumn.AllowGroup = DevExpress.Utils.DefaultBoolean.True;
      this.colTestPointKind.OptionsColumn.ReadOnly = true;
      this.colTestPointKind.Visible = true;
      this.colTestPointKind.VisibleIndex = 1;
      // 
      // colServiceName
      // 
      this.colServiceName.Caption = "Intervention Service";
      this.colServiceName.FieldName = "TestServiceName";
      this.colServiceName.Name = "colServiceName";
      this.colServiceName.OptionsColumn.AllowEdit = false;
      this.colServiceName.OptionsColumn.AllowGroup = DevExpress.Utils.DefaultBoolean.True;
      this.colServiceName.OptionsColumn.ReadOnly = true;
      this.colServiceName.Visible = true;
      this.colServiceName.VisibleIndex = 2;
      // 
      // colElementName
      // 
      this.colElementName.Caption = "Element";
      this.colElementName.FieldName = "ElementName";
      this.colElementName.Name = "colElementName";
      this.colElementName.OptionsColumn.AllowEdit = false;
      this.colElementName.OptionsColumn.AllowGroup = DevExpress.Utils.DefaultBoolean.True;
      this.colElementName.OptionsColumn.ReadOnly = true;
      this.colElementName.Visible = true;
      this.colElementName.VisibleIndex = 3;
      // 
      // colSwcName
      // 
      this.colSwcName.Caption = "SWC";
      this.colSwcName.FieldName = "SwcName";
      this.colSwcName.Name = "colSwcName";
      this.colSwcName.OptionsColumn.AllowEdit = false;
      this.colSwcName.OptionsColumn.AllowGroup = DevExpress.Utils.DefaultBoolean.True;
      this.colSwcName.OptionsColumn.ReadOnly = true;
      this.colSwcName.Visible = true;
      this.colSwcName.VisibleIndex = 3;
      // 
      // tabPageUnmapped
      // 
      this.tabPageUnmapped.Controls.Add(this.gridControlUnmappedTestPoints);
      this.tabPageUnmapped.Location = new System.Drawing.Point(4, 22);
      this.tabPageUnmapped.Name = "tabPageUnmapped";
      this.tabPageUnmapped.Padding = new System.Windows.Forms.Padding(3);
      this.tabPageUnmapped.Size = new System.Drawing.Size(396, 298);
      this.tabPageUnmapped.TabIndex = 1;
      this.tabPageUnmapped.Text = "Unmapped";
      this.tabPageUnmapped.UseVisualStyleBackColor = true;
      // 
      // gridControlUnmappedTestPoints
      // 
      this.gridControlUnmappedTestPoints.AllowDrop = true;
      this.gridControlUnmappedTestPoints.DataSource = this.commonBindingSourceTestPoints;
      this.gridControlUnmappedTestPoints.Dock = System.Windows.Forms.DockStyle.Fill;
      this.gridControlUnmappedTestPoints.Location = new System.Drawing.Point(3, 3);
      this.gridControlUnmappedTestPoints.LookAndFeel.UseDefaultLookAndFeel = false;
      this.gridControlUnmappedTestPoints.LookAndFeel.UseWindowsXPTheme = true;
      this.gridControlUnmappedTestPoints.MainView = this.gridViewUnmappedTestPoints;
      this.gridControlUnmappedTestPoints.Name = "gridControlUnmappedTestPoints";
      this.gridControlUnmappedTestPoints.ShowOnlyPredefinedDetails = true;
      this.gridControlUnmappedTestPoints.Size = new System.Drawing.Size(390, 292);
      this.gridControlUnmappedTestPoints.TabIndex = 0;
      this.gridControlUnmappedTestPoints.ToolTipController = this.toolTipController2;
      this.gridControlUnmappedTestPoints.ViewCollection.AddRange(new DevExpress.XtraGrid.Views.Base.BaseView[] {
            this.gridViewUnmappedTestPoints});
      this.gridControlUnmappedTestPoints.DragDrop += new System.Windows.Forms.DragEventHandler(this.gridControlTestPoints_DragDrop);
      this.gridControlUnmappedTestPoints.DragOver += new System.Windows.Forms.DragEventHandler(this.gridControlTestPoints_DragOver);
      // 
      // gridViewUnmappedTestPoints
      // 
      this.gridViewUnmappedTestPoints.Columns.AddRange(new DevExpress.XtraGrid.Columns.GridColumn[] {
            this.colName3,
            this.colIsMapped});
      this.gridViewUnmappedTestPoints.GridControl = this.gridControlUnmappedTestPoints;
      this.gridViewUnmappedTestPoints.Name = "gridViewUnmappedTestPoints";
      this.gridViewUnmappedTestPoints.OptionsBehavior.AutoPopulateColumns = false;
      this.gridViewUnmappedTestPoints.OptionsBehavior.Editable = false;
      this.gridViewUnmappedTestPoints.OptionsCustomization.AllowGroup = false;
      this.gridViewUnmappedTestPoints.OptionsDetail.EnableMasterViewMode = false;
      this.gridViewUnmappedTestPoints.OptionsFilter.AllowFilterEditor = false;
      this.gridViewUnmappedTestPoints.OptionsSelection.EnableAppearanceFocusedCell = false;
      this.gridViewUnmappedTestPoints.OptionsSelection.MultiSelect = true;
      this.gridViewUnmappedTestPoints.OptionsView.ShowDetailButtons = false;
      this.gridViewUnmappedTestPoints.OptionsView.ShowFilterPanelMode = DevExpress.XtraGrid.Views.Base.ShowFilterPanelMode.Never;
      this.gridViewUnmappedTestPoints.OptionsView.ShowGroupPanel = false;
      this.gridViewUnmappedTestPoints.SelectionChanged += new DevExpress.Data.SelectionChangedEventHandler(this.GridViewsTestPointsSelectionChanged);
      this.gridViewUnmappedTestPoints.KeyDown += new System.Windows.Forms.KeyEventHandler(this.GridViews_OnKeyDown);
      this.gridViewUnmappedTestPoints.MouseDown += new System.Windows.Forms.MouseEventHandler(this.gridViewTestPoints_MouseDown);
      this.gridViewUnmappedTestPoints.MouseMove += new System.Windows.Forms.MouseEventHandler(this.gridViewTestPoints_MouseMove);
      // 
      // colName3
      // 
      this.colName3.Caption = "Name";
      this.colName3.FieldName = "Name";
      this.colName3.Name = "colName3";
      this.colName3.OptionsColumn.ReadOnly = true;
      this.colName3.Visible = true;
      this.colName3.VisibleIndex = 0;
      // 
      // colIsMapped
      // 
      this.colIsMapped.Caption = "IsMapped";
      this.colIsMapped.FieldName = "IsMapped";
      this.colIsMapped.Name = "colIsMapped";
      // 
      // toolTipController2
      // 
      this.toolTipController2.GetActiveObjectInfo += new DevExpress.Utils.ToolTipControllerGetActiveObjectInfoEventHandler(this.toolTipController2_GetActiveObjectInfo);
      // 
      // tabPageMappedTo
      // 
      this.tabPageMappedTo.Controls.Add(this.gridControlMappedTestPoints);
      this.tabPageMappedTo.Location = new System.Drawing.Point(4, 22);
      this.tabPageMappedTo.Name = "tabPageMappedTo";
      this.tabPageMappedTo.Padding = new System.Windows.Forms.Padding(3);
      this.tabPageMappedTo.Size = new System.Drawing.Size(396, 298);
      this.tabPageMappedTo.TabIndex = 2;
      this.tabPageMappedTo.Text = "Mapped to";
      this.tabPageMappedTo.UseVisualStyleBackColor = true;
      // 
      // gridControlMappedTestPoints
      // 
      this.gridControlMappedTestPoints.DataSource = this.commonBindingSourceMappedTestPoints;
      this.gridControlMappedTestPoints.Dock = System.Windows.Forms.DockStyle.Fill;
      this.gridControlMappedTestPoints.Location = new System.Drawing.Point(3, 3);
      this.gridControlMappedTestPoints.LookAndFeel.UseDefaultLookAndFeel = false;
      this.gridControlMappedTestPoints.LookAndFeel.UseWindowsXPTheme = true;
      this.gridControlMappedTestPoints.MainView = this.gridViewMappedTestPoints;
      this.gridControlMappedTestPoints.Name = "gridControlMappedTestPoints";
      this.gridControlMappedTestPoints.ShowOnlyPredefinedDetails = true;
      this.gridControlMappedTestPoints.Size = new System.Drawing.Size(390, 292);
      this.gridControlMappedTestPoints.TabIndex = 0;
      this.gridControlMappedTestPoints.ToolTipController = this.toolTipController3;
      this.gridControlMappedTestPoints.ViewCollection.AddRange(new DevExpress.XtraGrid.Views.Base.BaseView[] {
            this.gridViewMappedTestPoints});
      // 
      // commonBindingSourceMappedTestPoints
      // 
      this.commonBindingSourceMappedTestPoints.DataMember = "TestPointWrappers";
      // 
      // gridViewMappedTestPoints
      // 
      this.gridViewMappedTestPoints.Columns.AddRange(new DevExpress.XtraGrid.Columns.GridColumn[] {
            this.colName4});
      this.gridViewMappedTestPoints.CustomizationFormBounds = new System.Drawing.Rectangle(1072, 736, 208, 184);
      this.gridViewMappedTestPoints.GridControl = this.gridControlMappedTestPoints;
      this.gridViewMappedTestPoints.Name = "gridViewMappedTestPoints";
      this.gridViewMappedTestPoints.OptionsBehavior.AutoPopulateColumns = false;
      this.gridViewMappedTestPoints.OptionsBehavior.Editable = false;
      this.gridViewMappedTestPoints.OptionsCustomization.AllowGroup = false;
      this.gridViewMappedTestPoints.OptionsDetail.EnableMasterViewMode = false;
      this.gridViewMappedTestPoints.OptionsFilter.AllowFilterEditor = false;
      this.gridViewMappedTestPoints.OptionsSelection.EnableAppearanceFocusedCell = false;
      this.gridViewMappedTestPoints.OptionsSelection.MultiSelect = true;
      this.gridViewMappedTestPoints.OptionsView.ShowDetailButtons = false;
      this.gridViewMappedTestPoints.OptionsView.ShowFilterPanelMode = DevExpress.XtraGrid.Views.Base.ShowFilterPanelMode.Never;
      this.gridViewMappedTestPoints.OptionsView.ShowGroupPanel = false;
      this.gridViewMappedTestPoints.SelectionChanged += new DevExpress.Data.SelectionChangedEventHandler(this.GridViewsTestPointsSelectionChanged);
      this.gridViewMappedTestPoints.KeyDown += new System.Windows.Forms.KeyEventHandler(this.GridViews_OnKeyDown);
      this.gridViewMappedTestPoints.MouseDown += new System.Windows.Forms.MouseEventHandler(this.gridViewTestPoints_MouseDown);
      this.gridViewMappedTestPoints.MouseMove += new System.Windows.Forms.MouseEventHandler(this.gridViewTestPoints_MouseMove);
      // 
      // colName4
      // 
      this.colName4.Caption = "Name";
      this.colName4.FieldName = "Name";
      this.colName4.Name = "colName4";
      this.colName4.OptionsColumn.ReadOnly = true;
      this.colName4.Visible = true;
      this.colName4.VisibleIndex = 0;
      this.colName4.Width = 409;
      // 
      // toolTipController3
      // 
      this.toolTipController3.GetActiveObjectInfo += new DevExpress.Utils.ToolTipControllerGetActiveObjectInfoEventHandler(this.toolTipController3_GetActiveObjectInfo);
      // 
      // tableLayoutPanel2
      // 
      this.tableLayoutPanel2.ColumnCount = 3;
      this.tableLayoutPanel2.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 100F));
      this.tableLayoutPanel2.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Absolute, 72F));
      this.tableLayoutPanel2.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Absolute, 33F));
      this.tableLayoutPanel2.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Absolute, 20F));
      this.tableLayoutPanel2.Controls.Add(this.labelBaseControl2, 0, 0);
      this.tableLayoutPanel2.Controls.Add(this.gridControlTestServices, 0, 2);
      this.tableLayoutPanel2.Controls.Add(this.editorStatusInfoControl, 2, 0);
      this.tableLayoutPanel2.Controls.Add(this.activateTestServicesCheckBox, 1, 0);
      this.tableLayoutPanel2.Dock = System.Windows.Forms.DockStyle.Fill;
      this.tableLayoutPanel2.Location = new System.Drawing.Point(0, 0);
      this.tableLayoutPanel2.Name = "tableLayoutPanel2";
      this.tableLayoutPanel2.RowCount = 3;
      this.tableLayoutPanel2.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 30F));
      this.tableLayoutPanel2.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 32F));
      this.tableLayoutPanel2.RowStyles.Add(new System.Windows.Forms.RowStyle());
      this.tableLayoutPanel2.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 20F));
      this.tableLayoutPanel2.Size = new System.Drawing.Size(441, 367);
      this.tableLayoutPanel2.TabIndex = 0;
      // 
      // labelBaseControl2
      // 
      this.labelBaseControl2.AccessibleName = "dsLabel";
      this.labelBaseControl2.Font = new System.Drawing.Font("Microsoft Sans Serif", 11.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
      this.labelBaseControl2.Location = new System.Drawing.Point(3, 6);
      this.labelBaseControl2.Margin = new System.Windows.Forms.Padding(3, 6, 3, 3);
      this.labelBaseControl2.Name = "labelBaseControl2";
      this.labelBaseControl2.Size = new System.Drawing.Size(208, 18);
      this.labelBaseControl2.TabIndex = 0;
      this.labelBaseControl2.Text = "RTE Intervention Services:";
      // 
      // editorStatusInfoControl
      // 
      this.editorStatusInfoControl.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
      this.editorStatusInfoControl.Location = new System.Drawing.Point(409, 0);
      this.editorStatusInfoControl.Margin = new System.Windows.Forms.Padding(0);
      this.editorStatusInfoControl.Name = "editorStatusInfoControl";
      this.editorStatusInfoControl.Size = new System.Drawing.Size(32, 29);
      this.editorStatusInfoControl.TabIndex = 2;
      this.editorStatusInfoControl.RefreshClicked += new System.EventHandler(this.editorStatusInfoControl_RefreshClicked);
      // 
      // activateTestServicesCheckBox
      // 
      this.activateTestServicesCheckBox.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
      this.activateTestServicesCheckBox.AutoSize = true;
      this.activateTestServicesCheckBox.Checked = true;
      this.activateTestServicesCheckBox.CheckState = System.Windows.Forms.CheckState.Checked;
      this.activateTestServicesCheckBox.Location = new System.Drawing.Point(340, 7);
      this.activateTestServicesCheckBox.Margin = new System.Windows.Forms.Padding(3, 7, 3, 3);
      this.activateTestServicesCheckBox.Name = "activateTestServicesCheckBox";
      this.activateTestServicesCheckBox.Size = new System.Drawing.Size(65, 17);
      this.activateTestServicesCheckBox.TabIndex = 5;
      this.activateTestServicesCheckBox.Text = "Enabled";
      this.activateTestServicesCheckBox.UseVisualStyleBackColor = true;
      this.activateTestServicesCheckBox.CheckedChanged += new System.EventHandler(this.activateTestServicesCheckBox_CheckedChanged);
      // 
      // TestPointMappingEditorControl
      // 
      this.Controls.Add(this.tableLayoutPanel1);
      this.DoubleBuffered = true;
      this.Name = "TestPointMappingEditorControl";
      this.Size = new System.Drawing.Size(873, 381);
      ((System.ComponentModel.ISupportInitialize)(this.gridViewTestPointSubview)).EndInit();
      ((System.ComponentModel.ISupportInitialize)(this.gridControlTestServices)).EndInit();
      ((System.ComponentModel.ISupportInitialize)(this.commonBindingSourceTestServices)).EndInit();
      ((System.ComponentModel.ISupportInitialize)(this.gridViewTestServices)).EndInit();
      ((System.ComponentModel.ISupportInitialize)(this.repositoryItemComboBoxInputType)).EndInit();
      ((System.ComponentModel.ISupportInitialize)(this.repositoryItemComboBoxOutputType)).EndInit();
      ((System.ComponentModel.ISupportInitialize)(this.repositoryItemButtonEditEnableSignal)).EndInit();
      ((System.ComponentModel.ISupportInitialize)(this.repositoryItemComboBoxTestPointKind)).EndInit();
      this.tableLayoutPanel1.ResumeLayout(false);
      ((System.ComponentModel.ISupportInitialize)(this.splitContainerControl1)).EndInit();
      this.splitContainerControl1.ResumeLayout(false);
      this.tableLayoutPanel3.ResumeLayout(false);
      this.tableLayoutPanel3.PerformLayout();
      this.tabControl1.ResumeLayout(false);
      this.tabPageAll.ResumeLayout(false);
      ((System.ComponentModel.ISupportInitialize)(this.gridControlAllTestPoints)).EndInit();
      ((System.ComponentModel.ISupportInitialize)(this.commonBindingSourceTestPoints)).EndInit();
      ((System.ComponentModel.ISupportInitialize)(this.gridViewAllTestPoints)).EndInit();
      this.tabPageUnmapped.ResumeLayout(false);
      ((System.ComponentModel.ISupportInitialize)(this.gridControlUnmappedTestPoints)).EndInit();
      ((System.ComponentModel.ISupportInitialize)(this.gridViewUnmappedTestPoints)).EndInit();
      this.tabPageMappedTo.ResumeLayout(false);
      ((System.ComponentModel.ISupportInitialize)(this.gridControlMappedTestPoints)).EndInit();
      ((System.ComponentModel.ISupportInitialize)(this.commonBindingSourceMappedTestPoints)).EndInit();
      ((System.ComponentModel.ISupportInitialize)(this.gridViewMappedTestPoints)).EndInit();
      this.tableLayoutPanel2.ResumeLayout(false);
      this.tableLayoutPanel2.PerformLayout();
      this.ResumeLayout(false);

    }

    #endregion

    private System.Windows.Forms.TableLayoutPanel tableLayoutPanel1;
    private System.Windows.Forms.TableLayoutPanel tableLayoutPanel2;
    private System.Windows.Forms.TableLayoutPanel tableLayoutPanel3;
    private torneTec.SystemDesk.DialogFoundation.Controls.LabelBaseControl labelBaseControl1;
    private torneTec.SystemDesk.DialogFoundation.Controls.LabelBaseControl labelBaseControl2;
    private System.Windows.Forms.TabControl tabControl1;
    private System.Windows.Forms.TabPage tabPageAll;
    private System.Windows.Forms.TabPage tabPageUnmapped;
    private System.Windows.Forms.TabPage tabPageMappedTo;
    private DevExpress.XtraGrid.GridControl gridControlTestServices;
    private DevExpress.XtraGrid.Views.Grid.GridView gridViewTestServices;
    private DevExpress.XtraGrid.GridControl gridControlAllTestPoints;
    private DevExpress.XtraGrid.Views.Grid.GridView gridViewAllTestPoints;
    private DevExpress.XtraGrid.GridControl gridControlUnmappedTestPoints;
    private DevExpress.XtraGrid.Views.Grid.GridView gridViewUnmappedTestPoints;
    private DevExpress.XtraGrid.GridControl gridControlMappedTestPoints;
    private DevExpress.XtraGrid.Views.Grid.GridView gridViewMappedTestPoints;
    private DevExpress.XtraGrid.Columns.GridColumn colName;
    private DevExpress.XtraGrid.Columns.GridColumn colInputType;
    private DevExpress.XtraGrid.Columns.GridColumn colOutputType;
    private DevExpress.XtraGrid.Columns.GridColumn colEnableSignal;
    private DevExpress.XtraGrid.Views.Grid.GridView gridViewTestPointSubview;
    private DevExpress.XtraGrid.Columns.GridColumn colName1;
    private torneTec.SystemDesk.DialogFoundation.DialogUtilities.CommonBindingSource commonBindingSourceTestPoints;
    private DevExpress.XtraGrid.Columns.GridColumn colTestPointKind;
    private DevExpress.XtraGrid.Columns.GridColumn colServiceName;
    private DevExpress.XtraGrid.Columns.GridColumn colElementName;
    private DevExpress.XtraGrid.Columns.GridColumn colSwcName;
    private torneTec.SystemDesk.DialogFoundation.DialogUtilities.CommonBindingSource commonBindingSourceMappedTestPoints;
    private DevExpress.XtraGrid.Columns.GridColumn colIsMapped;
    private DevExpress.XtraEditors.SplitContainerControl splitContainerControl1;
    private DevExpress.Utils.ToolTipController toolTipController1;
    private torneTec.SystemDesk.DialogFoundation.ComplexControls.EditorStatusInfoControl editorStatusInfoControl;
    private DevExpress.Utils.ToolTipController toolTipController2;
    private DevExpress.Utils.ToolTipController toolTipController3;
    private torneTec.SystemDesk.DialogFoundation.DialogUtilities.CommonBindingSource commonBindingSourceTestServices;
    private DevExpress.XtraEditors.Repository.RepositoryItemComboBox repositoryItemComboBoxInputType;
    private DevExpress.XtraEditors.Repository.RepositoryItemComboBox repositoryItemComboBoxOutputType;
    private DevExpress.XtraEditors.Repository.RepositoryItemComboBox repositoryItemComboBoxTestPointKind;
    private DevExpress.Utils.ToolTipController toolTipController4;
    private DevExpress.XtraGrid.Columns.GridColumn colName2;
    private DevExpress.XtraGrid.Columns.GridColumn colName3;
    private DevExpress.XtraGrid.Columns.GridColumn colName4;
    private DevExpress.XtraEditors.Repository.RepositoryItemButtonEdit repositoryItemButtonEditEnableSignal;
    private DevExpress.XtraGrid.Columns.GridColumn colDescription;
    private System.Windows.Forms.CheckBox activateTestServicesCheckBox;
  }
}
