namespace torneTec.SystemDesk.Components.TestPointMappingEditor.Presentation
{
    partial class EnableSignalDialog
    {
        private System.ComponentModel.IContainer components = null;

        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(EnableSignalDialog));
            this.dialogTableLayoutPanel = new System.Windows.Forms.TableLayoutPanel();
            this.labelSelectInteracesText = new System.Windows.Forms.Label();
            this.helpOkCancelControl = new torneTec.SystemDesk.DialogFoundation.ComplexControls.HelpOkCancelControl();
            this.splitContainer1 = new System.Windows.Forms.SplitContainer();
            this.filteredTreeEnableSignals = new torneTec.SystemDesk.DialogFoundation.ComplexControls.FilteredTreeControl();
            this.groupBoxEnableSignal = new System.Windows.Forms.GroupBox();
            this.label1 = new System.Windows.Forms.Label();
            this.comboBoxEnableSignalAccess = new System.Windows.Forms.ComboBox();
            this.textBoxEnableSignalName = new System.Windows.Forms.TextBox();
            this.labelName = new System.Windows.Forms.Label();
            this.errorProvider = new System.Windows.Forms.ErrorProvider(this.components);
            this.imageListModuleConfig = new System.Windows.Forms.ImageList(this.components);
            this.dialogTableLayoutPanel.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.splitContainer1)).BeginInit();
            this.splitContainer1.Panel1.SuspendLayout();
            this.splitContainer1.Panel2.SuspendLayout();
            this.splitContainer1.SuspendLayout();
            this.groupBoxEnableSignal.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.errorProvider)).BeginInit();
            this.SuspendLayout();
            // 
            // dialogTableLayoutPanel
            // 
            this.dialogTableLayoutPanel.ColumnCount = 1;
            this.dialogTableLayoutPanel.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 100F));
            this.dialogTableLayoutPanel.Controls.Add(this.labelSelectInteracesText, 0, 0);
            this.dialogTableLayoutPanel.Controls.Add(this.helpOkCancelControl, 0, 3);
            this.dialogTableLayoutPanel.Controls.Add(this.splitContainer1, 0, 1);
            this.dialogTableLayoutPanel.Dock = System.Windows.Forms.DockStyle.Fill;
            this.dialogTableLayoutPanel.Location = new System.Drawing.Point(0, 0);
            this.dialogTableLayoutPanel.Name = "dialogTableLayoutPanel";
            this.dialogTableLayoutPanel.RowCount = 4;
            this.dialogTableLayoutPanel.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 30F));
            this.dialogTableLayoutPanel.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Percent, 100F));
            this.dialogTableLayoutPanel.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 0F));
            this.dialogTableLayoutPanel.RowStyles.Add(new System.Windows.Forms.RowStyle());
            this.dialogTableLayoutPanel.Size = new System.Drawing.Size(615, 398);
            this.dialogTableLayoutPanel.TabIndex = 2;
            // 
            // labelSelectInteracesText
            // 
            this.labelSelectInteracesText.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.labelSelectInteracesText.Location = new System.Drawing.Point(3, 3);
            this.labelSelectInteracesText.Margin = new System.Windows.Forms.Padding(3);
            this.labelSelectInteracesText.Name = "labelSelectInteracesText";
            this.labelSelectInteracesText.Size = new System.Drawing.Size(609, 24);
            this.labelSelectInteracesText.TabIndex = 9;
            this.labelSelectInteracesText.Text = "Select the enable signal to use with the test service.";
            // 
            // helpOkCancelControl
            // 
            this.helpOkCancelControl.Dock = System.Windows.Forms.DockStyle.Fill;
            this.helpOkCancelControl.Location = new System.Drawing.Point(3, 360);
            this.helpOkCancelControl.Name = "helpOkCancelControl";
            this.helpOkCancelControl.Size = new System.Drawing.Size(609, 35);
            this.helpOkCancelControl.TabIndex = 6;
            // 
            // splitContainer1
            // 
            this.splitContainer1.Dock = System.Windows.Forms.DockStyle.Fill;
            this.splitContainer1.Location = new System.Drawing.Point(3, 33);
            this.splitContainer1.Name = "splitContainer1";
            // 
            // splitContainer1.Panel1
            // 
            this.splitContainer1.Panel1.Controls.Add(this.filteredTreeEnableSignals);
            this.splitContainer1.Panel1MinSize = 150;
            // 
            // splitContainer1.Panel2
            // 
            this.splitContainer1.Panel2.Controls.Add(this.groupBoxEnableSignal);
            this.splitContainer1.Panel2MinSize = 150;
            this.splitContainer1.Size = new System.Drawing.Size(609, 321);
            this.splitContainer1.SplitterDistance = 296;
            this.splitContainer1.TabIndex = 7;
            // 
            // filteredTreeEnableSignals
            // 
            this.filteredTreeEnableSignals.CheckBoxes = false;
            this.filteredTreeEnableSignals.CheckedElements = ((System.Collections.ArrayList)(resources.GetObject("filteredTreeEnableSignals.CheckedElements")));
            this.filteredTreeEnableSignals.CheckedNodes = ((System.Collections.ArrayList)(resources.GetObject("filteredTreeEnableSignals.CheckedNodes")));
            this.filteredTreeEnableSignals.DefaultImageDelegate = null;
            this.filteredTreeEnableSignals.Dock = System.Windows.Forms.DockStyle.Fill;
            this.errorProvider.SetIconAlignment(this.filteredTreeEnableSignals, System.Windows.Forms.ErrorIconAlignment.TopRight);
            this.errorProvider.SetIconPadding(this.filteredTreeEnableSignals, -18);
            this.filteredTreeEnableSignals.Location = new System.Drawing.Point(0, 0);
            this.filteredTreeEnableSignals.MinimumSize = new System.Drawing.Size(50, 50);
            this.filteredTreeEnableSignals.MultipleSelect = false;
            this.filteredTreeEnableSignals.Name = "filteredTreeEnableSignals";
            this.filteredTreeEnableSignals.SelectedElement = null;
            this.filteredTreeEnableSignals.SelectedElements = ((System.Collections.ArrayList)(resources.GetObject("filteredTreeEnableSignals.SelectedElements")));
            this.filteredTreeEnableSignals.SelectedNode = null;
            this.filteredTreeEnableSignals.SelectedNodes = ((System.Collections.ArrayList)(resources.GetObject("filteredTreeEnableSignals.SelectedNodes")));
            this.filteredTreeEnableSignals.Size = new System.Drawing.Size(296, 321);
            this.filteredTreeEnableSignals.TabIndex = 9;
            this.filteredTreeEnableSignals.NewClicked += new System.EventHandler(this.FilteredTreeOnNewClicked);
            this.filteredTreeEnableSignals.DeleteClicked += new System.EventHandler(this.FilteredTreeOnDeleteClicked);
            this.filteredTreeEnableSignals.AfterSelect += new System.Windows.Forms.TreeViewEventHandler(this.FilteredTreeOnAfterSelect);
            // 
            // groupBoxEnableSignal
            // 
            this.groupBoxEnableSignal.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.groupBoxEnableSignal.Controls.Add(this.label1);
            this.groupBoxEnableSignal.Controls.Add(this.comboBoxEnableSignalAccess);
            this.groupBoxEnableSignal.Controls.Add(this.textBoxEnableSignalName);
            this.groupBoxEnableSignal.Controls.Add(this.labelName);
            this.groupBoxEnableSignal.Location = new System.Drawing.Point(3, 19);
            this.groupBoxEnableSignal.Name = "groupBoxEnableSignal";
            this.groupBoxEnableSignal.Size = new System.Drawing.Size(303, 80);
            this.groupBoxEnableSignal.TabIndex = 0;
            this.groupBoxEnableSignal.TabStop = false;
            this.groupBoxEnableSignal.Text = "Enable signal";
            // 
            // label1
            // 
            this.label1.AutoSize = true;
            this.label1.Location = new System.Drawing.Point(6, 48);
            this.label1.Name = "label1";
            this.label1.Size = new System.Drawing.Size(81, 13);
            this.label1.TabIndex = 3;
            this.label1.Text = "Enable Access:";
            // 
            // comboBoxEnableSignalAccess
            // 
            this.comboBoxEnableSignalAccess.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.comboBoxEnableSignalAccess.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.comboBoxEnableSignalAccess.FormattingEnabled = true;
            this.comboBoxEnableSignalAccess.Location = new System.Drawing.Point(98, 45);
            this.comboBoxEnableSignalAccess.Name = "comboBoxEnableSignalAccess";
            this.comboBoxEnableSignalAccess.Size = new System.Drawing.Size(199, 21);
            this.comboBoxEnableSignalAccess.TabIndex = 2;
            // 
            // textBoxEnableSignalName
            // 
            this.textBoxEnableSignalName.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.errorProvider.SetIconPadding(this.textBoxEnableSignalName, -18);
            this.textBoxEnableSignalName.Location = new System.Drawing.Point(98, 19);
            this.textBoxEnableSignalName.Name = "textBoxEnableSignalName";
            this.textBoxEnableSignalName.Size = new System.Drawing.Size(199, 20);
            this.textBoxEnableSignalName.TabIndex = 1;
            this.textBoxEnableSignalName.TextChanged += new System.EventHandler(this.textBoxEnableSignalName_TextChanged);
            this.textBoxEnableSignalName.Validating += new System.ComponentModel.CancelEventHandler(this.textBoxEnableSignalName_Validating);
            // 
            // labelName
            // 
            this.labelName.AutoSize = true;
            this.labelName.Location = new System.Drawing.Point(6, 22);
            this.labelName.Name = "labelName";
            this.labelName.Size = new System.Drawing.Size(38, 13);
            this.labelName.TabIndex = 0;
            this.labelName.Text = "Name:";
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
            this.imageListModuleConfig.Images.SetKeyName(0, "ModuleConfiguration");
            this.imageListModuleConfig.Images.SetKeyName(1, "ChoicesContainer");
            this.imageListModuleConfig.Images.SetKeyName(2, "ChoiceContainer");
            this.imageListModuleConfig.Images.SetKeyName(3, "Containers");
            this.imageListModuleConfig.Images.SetKeyName(4, "Container");
            this.imageListModuleConfig.Images.SetKeyName(5, "Folder");
            // 
            // EnableSignalDialog
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(615, 398);
            this.Controls.Add(this.dialogTableLayoutPanel);
            this.MinimumSize = new System.Drawing.Size(390, 350);
            this.Name = "EnableSignalDialog";
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
            this.Text = "Select Enable Signal";
            this.Load += new System.EventHandler(this.EnableSignalDialog_Load);
            this.KeyDown += new System.Windows.Forms.KeyEventHandler(this.Dialog_KeyDown);
            this.dialogTableLayoutPanel.ResumeLayout(false);
            this.splitContainer1.Panel1.ResumeLayout(false);
            this.splitContainer1.Panel2.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.splitContainer1)).EndInit();
            this.splitContainer1.ResumeLayout(false);
            this.groupBoxEnableSignal.ResumeLayout(false);
            this.groupBoxEnableSignal.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.errorProvider)).EndInit();
            this.ResumeLayout(false);
        }

        private System.Windows.Forms.TableLayoutPanel dialogTableLayoutPanel;
        private System.Windows.Forms.ErrorProvider errorProvider;
        private torneTec.SystemDesk.DialogFoundation.ComplexControls.HelpOkCancelControl helpOkCancelControl;
        private System.Windows.Forms.SplitContainer splitContainer1;
        private System.Windows.Forms.Label labelSelectInteracesText;
        private torneTec.SystemDesk.DialogFoundation.ComplexControls.FilteredTreeControl filteredTreeEnableSignals;
        private System.Windows.Forms.GroupBox groupBoxEnableSignal;
        private System.Windows.Forms.Label label1;
        private System.Windows.Forms.ComboBox comboBoxEnableSignalAccess;
        private System.Windows.Forms.TextBox textBoxEnableSignalName;
        private System.Windows.Forms.Label labelName;
        private System.Windows.Forms.ImageList imageListModuleConfig;
    }
}
