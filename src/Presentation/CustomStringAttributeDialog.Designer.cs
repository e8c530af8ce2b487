namespace torneTec.SystemDesk.Components.TestPointMappingEditor.Presentation
{
    partial class CustomStringAttributeDialog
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
            this.tableLayoutPanel1 = new System.Windows.Forms.TableLayoutPanel();
            this.lblName = new System.Windows.Forms.Label();
            this.lblValue = new System.Windows.Forms.Label();
            this.textControlName = new torneTec.SystemDesk.DialogFoundation.Controls.TextControl();
            this.textControlValue = new torneTec.SystemDesk.DialogFoundation.Controls.TextControl();
            this.commonBindingSource = new torneTec.SystemDesk.DialogFoundation.DialogUtilities.CommonBindingSource(this.components);
            this.nameErrorProvider = new torneTec.SystemDesk.DialogFoundation.DialogUtilities.CommonErrorProvider(this.components);
            this.panelMain.SuspendLayout();
            this.panelContents.SuspendLayout();
            this.tableLayoutPanel1.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.commonBindingSource)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.nameErrorProvider)).BeginInit();
            this.SuspendLayout();
            // 
            // panelMain
            // 
            this.panelMain.Size = new System.Drawing.Size(382, 99);
            // 
            // panelContents
            // 
            this.panelContents.Controls.Add(this.tableLayoutPanel1);
            this.panelContents.Size = new System.Drawing.Size(382, 77);
            // 
            // tableLayoutPanel1
            // 
            this.tableLayoutPanel1.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left)
                        | System.Windows.Forms.AnchorStyles.Right)));
            this.tableLayoutPanel1.ColumnCount = 2;
            this.tableLayoutPanel1.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Absolute, 58F));
            this.tableLayoutPanel1.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 100F));
            this.tableLayoutPanel1.Controls.Add(this.lblName, 0, 0);
            this.tableLayoutPanel1.Controls.Add(this.lblValue, 0, 1);
            this.tableLayoutPanel1.Controls.Add(this.textControlName, 1, 0);
            this.tableLayoutPanel1.Controls.Add(this.textControlValue, 1, 1);
            this.tableLayoutPanel1.Location = new System.Drawing.Point(3, 3);
            this.tableLayoutPanel1.Name = "tableLayoutPanel1";
            this.tableLayoutPanel1.Padding = new System.Windows.Forms.Padding(0, 0, 4, 0);
            this.tableLayoutPanel1.RowCount = 2;
            this.tableLayoutPanel1.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Percent, 50F));
            this.tableLayoutPanel1.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Percent, 50F));
            this.tableLayoutPanel1.Size = new System.Drawing.Size(340, 55);
            this.tableLayoutPanel1.TabIndex = 0;
            // 
            // lblName
            // 
            this.lblName.Anchor = System.Windows.Forms.AnchorStyles.Left;
            this.lblName.AutoSize = true;
            this.lblName.Location = new System.Drawing.Point(3, 7);
            this.lblName.Name = "lblName";
            this.lblName.Size = new System.Drawing.Size(35, 13);
            this.lblName.TabIndex = 0;
            this.lblName.Text = "Name";
            // 
            // lblValue
            // 
            this.lblValue.Anchor = System.Windows.Forms.AnchorStyles.Left;
            this.lblValue.AutoSize = true;
            this.lblValue.Location = new System.Drawing.Point(3, 34);
            this.lblValue.Name = "lblValue";
            this.lblValue.Size = new System.Drawing.Size(34, 13);
            this.lblValue.TabIndex = 1;
            this.lblValue.Text = "Value";
            // 
            // textControlName
            // 
            this.textControlName.AccessibleName = "dsText";
            this.textControlName.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left)
                        | System.Windows.Forms.AnchorStyles.Right)));
            this.textControlName.AutoSize = false;
            this.textControlName.Location = new System.Drawing.Point(61, 3);
            this.textControlName.MaximumSize = new System.Drawing.Size(10000, 20);
            this.textControlName.Name = "textControlName";
            this.textControlName.ReadOnlyBackColor = System.Drawing.SystemColors.Control;
            this.textControlName.Size = new System.Drawing.Size(271, 20);
            this.textControlName.TabIndex = 2;
            this.textControlName.ToolTip = "";
            this.textControlName.ToolTipTitle = "";
            // 
            // textControlValue
            // 
            this.textControlValue.AccessibleName = "dsText";
            this.textControlValue.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left)
                        | System.Windows.Forms.AnchorStyles.Right)));
            this.textControlValue.AutoSize = false;
            this.textControlValue.Location = new System.Drawing.Point(61, 30);
            this.textControlValue.MaximumSize = new System.Drawing.Size(10000, 20);
            this.textControlValue.Name = "textControlValue";
            this.textControlValue.ReadOnlyBackColor = System.Drawing.SystemColors.Control;
            this.textControlValue.Size = new System.Drawing.Size(271, 20);
            this.textControlValue.TabIndex = 3;
            this.textControlValue.ToolTip = "";
            this.textControlValue.ToolTipTitle = "";
            // 
            // nameErrorProvider
            // 
            this.nameErrorProvider.ContainerControl = this;
            // 
            // CustomStringAttributeDialog
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(343, 91);
            this.MaximumSize = new System.Drawing.Size(100000, 129);
            this.MinimumSize = new System.Drawing.Size(350, 129);
            this.Name = "CustomStringAttributeDialog";
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
            this.Text = "CustomStringAttribute Dialog";
            this.panelMain.ResumeLayout(false);
            this.panelContents.ResumeLayout(false);
            this.tableLayoutPanel1.ResumeLayout(false);
            this.tableLayoutPanel1.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.commonBindingSource)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.nameErrorProvider)).EndInit();
            this.ResumeLayout(false);

        }

        #endregion

        private System.Windows.Forms.TableLayoutPanel tableLayoutPanel1;
        private System.Windows.Forms.Label lblName;
        private System.Windows.Forms.Label lblValue;
        private torneTec.SystemDesk.DialogFoundation.Controls.TextControl textControlName;
        private torneTec.SystemDesk.DialogFoundation.Controls.TextControl textControlValue;
        private torneTec.SystemDesk.DialogFoundation.DialogUtilities.CommonBindingSource commonBindingSource;
        private torneTec.SystemDesk.DialogFoundation.DialogUtilities.CommonErrorProvider nameErrorProvider;
    }
}
