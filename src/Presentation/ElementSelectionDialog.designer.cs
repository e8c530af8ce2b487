namespace torneTec.SystemDesk.Components.TestPointMappingEditor.Presentation
{
  partial class ElementSelectionDialog
  {
    /// <summary>
    /// Required designer variable.
    /// </summary>
    private System.ComponentModel.IContainer components = null;

    /// <summary>
    /// Clean up any resources being used.
    /// </summary>
    /// <param name="disposing">true if managed resources should be disposed; otherwise, false.</param>
    protected override void Dispose(bool disposing)
    {
      if (disposing && (components != null))
      {
        components.Dispose();
      }
      base.Dispose(disposing);
    }

    #region Windows Form Designer generated code

    /// <summary>
    /// Required method for Designer support - do not modify
    /// the contents of this method with the code editor.
    /// </summary>
    private void InitializeComponent()
    {
      this.components = new System.ComponentModel.Container();
      System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(ElementSelectionDialog));
      this.dialogTableLayoutPanel = new System.Windows.Forms.TableLayoutPanel();
      this.helpOkCancelControl = new torneTec.SystemDesk.DialogFoundation.ComplexControls.HelpOkCancelControl();
      this.panelTreeView = new System.Windows.Forms.Panel();
      this.labelSelectInteracesText = new System.Windows.Forms.Label();
      this.filteredTree_Interfaces = new torneTec.SystemDesk.DialogFoundation.ComplexControls.FilteredTreeControl();
      this.errorProvider = new System.Windows.Forms.ErrorProvider(this.components);
      this.imageListModuleConfig = new System.Windows.Forms.ImageList(this.components);
      this.dialogTableLayoutPanel.SuspendLayout();
      this.panelTreeView.SuspendLayout();
      ((System.ComponentModel.ISupportInitialize)(this.errorProvider)).BeginInit();
      this.SuspendLayout();
      // 
      // dialogTableLayoutPanel
      // 
      this.dialogTableLayoutPanel.ColumnCount = 1;
      this.dialogTableLayoutPanel.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 100F));
      this.dialogTableLayoutPanel.Controls.Add(this.helpOkCancelControl, 0, 2);
      this.dialogTableLayoutPanel.Controls.Add(this.panelTreeView, 0, 0);
      this.dialogTableLayoutPanel.Dock = System.Windows.Forms.DockStyle.Fill;
      this.dialogTableLayoutPanel.Location = new System.Drawing.Point(0, 0);
      this.dialogTableLayoutPanel.Name = "dialogTableLayoutPanel";
      this.dialogTableLayoutPanel.RowCount = 3;
      this.dialogTableLayoutPanel.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Percent, 100F));
      this.dialogTableLayoutPanel.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 0F));
      this.dialogTableLayoutPanel.RowStyles.Add(new System.Windows.Forms.RowStyle());
      this.dialogTableLayoutPanel.Size = new System.Drawing.Size(508, 457);
      this.dialogTableLayoutPanel.TabIndex = 2;
      // 
      // helpOkCancelControl
      // 
      this.helpOkCancelControl.Dock = System.Windows.Forms.DockStyle.Fill;
      this.helpOkCancelControl.Location = new System.Drawing.Point(3, 419);
      this.helpOkCancelControl.Name = "helpOkCancelControl";
      this.helpOkCancelControl.Size = new System.Drawing.Size(502, 35);
      this.helpOkCancelControl.TabIndex = 6;
      // 
      // panelTreeView
      // 
      this.panelTreeView.Controls.Add(this.labelSelectInteracesText);
      this.panelTreeView.Controls.Add(this.filteredTree_Interfaces);
      this.panelTreeView.Dock = System.Windows.Forms.DockStyle.Fill;
      this.panelTreeView.Location = new System.Drawing.Point(3, 3);
      this.panelTreeView.Name = "panelTreeView";
      this.panelTreeView.Size = new System.Drawing.Size(502, 410);
      this.panelTreeView.TabIndex = 3;
      // 
      // labelSelectInteracesText
      // 
      this.labelSelectInteracesText.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right));
      this.labelSelectInteracesText.Location = new System.Drawing.Point(4, 4);
      this.labelSelectInteracesText.Name = "labelSelectInteracesText";
      this.labelSelectInteracesText.Size = new System.Drawing.Size(494, 35);
      this.labelSelectInteracesText.TabIndex = 9;
      this.labelSelectInteracesText.Text = "Resources.SelectionDialogMessage";
      // 
      // filteredTree_Interfaces
      // 
      this.filteredTree_Interfaces.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
            | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
      this.filteredTree_Interfaces.CheckBoxes = true;
      this.filteredTree_Interfaces.CheckedElements = ((System.Collections.ArrayList)(resources.GetObject("filteredTree_Interfaces.CheckedElements")));
      this.filteredTree_Interfaces.CheckedNodes = ((System.Collections.ArrayList)(resources.GetObject("filteredTree_Interfaces.CheckedNodes")));
      this.filteredTree_Interfaces.DefaultImageDelegate = null;
      this.errorProvider.SetIconAlignment(this.filteredTree_Interfaces, System.Windows.Forms.ErrorIconAlignment.TopRight);
      this.errorProvider.SetIconPadding(this.filteredTree_Interfaces, -18);
      this.filteredTree_Interfaces.Location = new System.Drawing.Point(4, 42);
      this.filteredTree_Interfaces.MinimumSize = new System.Drawing.Size(50, 50);
      this.filteredTree_Interfaces.MultipleSelect = false;
      this.filteredTree_Interfaces.Name = "filteredTree_Interfaces";
      this.filteredTree_Interfaces.SelectedElement = null;
      this.filteredTree_Interfaces.SelectedElements = ((System.Collections.ArrayList)(resources.GetObject("filteredTree_Interfaces.SelectedElements")));
      this.filteredTree_Interfaces.SelectedNode = null;
      this.filteredTree_Interfaces.SelectedNodes = ((System.Collections.ArrayList)(resources.GetObject("filteredTree_Interfaces.SelectedNodes")));
      this.filteredTree_Interfaces.ShowTreeViewContextMenuStrip = false;
      this.filteredTree_Interfaces.Size = new System.Drawing.Size(494, 363);
      this.filteredTree_Interfaces.TabIndex = 8;
      this.filteredTree_Interfaces.AfterCheck += new System.Windows.Forms.TreeViewEventHandler(this.FilteredTreeControl_AfterCheck);
      // 
      // errorProvider
      // 
      this.errorProvider.BlinkStyle = System.Windows.Forms.ErrorBlinkStyle.NeverBlink;
      this.errorProvider.ContainerControl = this;
      // 
      // imageListModuleConfig
      // 
      this.imageListModuleConfig.ImageStream = ((System.Windows.Forms.ImageListStreamer)(resources.GetObject("imageListModuleConfig.ImageStream")));
      this.imageListModuleConfig.TransparentColor = System.Drawing.Color.Transparent;
      this.imageListModuleConfig.Images.SetKeyName(0, "Read");
      this.imageListModuleConfig.Images.SetKeyName(1, "Status");
      this.imageListModuleConfig.Images.SetKeyName(2, "Write");
      // 
      // ElementSelectionDialog
      // 
      this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
      this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
      this.ClientSize = new System.Drawing.Size(508, 457);
      this.Controls.Add(this.dialogTableLayoutPanel);
      this.MinimumSize = new System.Drawing.Size(390, 350);
      this.Name = "ElementSelectionDialog";
      this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
      this.Text = "Resources.SelectionDialogCaption";
      this.KeyDown += new System.Windows.Forms.KeyEventHandler(this.Dialog_KeyDown);
      this.dialogTableLayoutPanel.ResumeLayout(false);
      this.panelTreeView.ResumeLayout(false);
      ((System.ComponentModel.ISupportInitialize)(this.errorProvider)).EndInit();
      this.ResumeLayout(false);

    }

    #endregion

    private System.Windows.Forms.TableLayoutPanel dialogTableLayoutPanel;
    private System.Windows.Forms.Panel panelTreeView;
    private System.Windows.Forms.Label labelSelectInteracesText;
    private DialogFoundation.ComplexControls.FilteredTreeControl filteredTree_Interfaces;
    private System.Windows.Forms.ErrorProvider errorProvider;
    private DialogFoundation.ComplexControls.HelpOkCancelControl helpOkCancelControl;
    private System.Windows.Forms.ImageList imageListModuleConfig;
  }
}
