using System;
using System.ComponentModel;
using System.Windows.Forms;
using torneTec.SystemDesk.Components.RteGenerationController.ExportedTypes;

#region Type aliases
using IModule = torneTec.CmnEcuConfigBaseServices.IModule;
using torneTec.SystemDesk.DialogFoundation.Controls;
using torneTec.SystemDesk.DialogFoundation.DialogBase;
using torneTec.SystemDesk.Components.TestPointMappingEditor.Wrapper;
#endregion


namespace torneTec.SystemDesk.Components.TestPointMappingEditor.Presentation
{
  /// <summary>
  /// Properties dialog for test services.
  /// </summary>
  partial class TestServicePropertyDialog
  {
    /// <summary> 
    /// Required designer variable.
    /// </summary>
    private IContainer components = null;

    #region Controls
    private TextButtonControl textButtonEnableSignal;
    private MultiLineTextControl textBoxCustomCode;
    private LabelBaseControl labelCustomCode;
    private LabelBaseControl labelEnableSignal;
    private LabelBaseControl labelOutputType;
    private LabelBaseControl labelInputType;
    private DropDownControl comboBoxOutputType;
    private DropDownControl comboBoxInputType;
    private System.Windows.Forms.Button buttonSetDefaultCustomCode; 
    private LabelBaseControl labelBehavior;
    private DropDownControl comboBoxBehavior;
    #endregion

    /// <summary> 
    /// Clean up any resources being used.
    /// </summary>
    /// <param name="disposing">true if managed resources should be disposed; otherwise, false.</param>
    protected override void Dispose(bool disposing)
    {
      if(disposing && (components != null))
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
      this.textButtonEnableSignal = new torneTec.SystemDesk.DialogFoundation.Controls.TextButtonControl();
      this.textBoxCustomCode = new torneTec.SystemDesk.DialogFoundation.Controls.MultiLineTextControl();
      this.labelCustomCode = new torneTec.SystemDesk.DialogFoundation.Controls.LabelBaseControl();
      this.labelEnableSignal = new torneTec.SystemDesk.DialogFoundation.Controls.LabelBaseControl();
      this.labelOutputType = new torneTec.SystemDesk.DialogFoundation.Controls.LabelBaseControl();
      this.comboBoxOutputType = new torneTec.SystemDesk.DialogFoundation.Controls.DropDownControl();
      this.labelInputType = new torneTec.SystemDesk.DialogFoundation.Controls.LabelBaseControl();
      this.comboBoxInputType = new torneTec.SystemDesk.DialogFoundation.Controls.DropDownControl();
      this.buttonSetDefaultCustomCode = new System.Windows.Forms.Button();
      this.comboBoxBehavior = new torneTec.SystemDesk.DialogFoundation.Controls.DropDownControl();
      this.labelBehavior = new torneTec.SystemDesk.DialogFoundation.Controls.LabelBaseControl();
      this.tabPageGeneral.SuspendLayout();
      this.tabControlInternal.SuspendLayout();
      this.panelMain.SuspendLayout();
      this.panelContents.SuspendLayout();
      this.SuspendLayout();
      // 
      // tabPageGeneral
      // 
      this.tabPageGeneral.Controls.Add(this.labelBehavior);
      this.tabPageGeneral.Controls.Add(this.comboBoxBehavior);
      this.tabPageGeneral.Controls.Add(this.buttonSetDefaultCustomCode);
      this.tabPageGeneral.Controls.Add(this.textButtonEnableSignal);
      this.tabPageGeneral.Controls.Add(this.textBoxCustomCode);
      this.tabPageGeneral.Controls.Add(this.labelCustomCode);
      this.tabPageGeneral.Controls.Add(this.labelEnableSignal);
      this.tabPageGeneral.Controls.Add(this.labelOutputType);
      this.tabPageGeneral.Controls.Add(this.comboBoxOutputType);
      this.tabPageGeneral.Controls.Add(this.labelInputType);
      this.tabPageGeneral.Controls.Add(this.comboBoxInputType);
      this.tabPageGeneral.Size = new System.Drawing.Size(534, 370);
      this.tabPageGeneral.Controls.SetChildIndex(this.nameDescriptionControl, 0);
      this.tabPageGeneral.Controls.SetChildIndex(this.comboBoxInputType, 0);
      this.tabPageGeneral.Controls.SetChildIndex(this.labelInputType, 0);
      this.tabPageGeneral.Controls.SetChildIndex(this.comboBoxOutputType, 0);
      this.tabPageGeneral.Controls.SetChildIndex(this.labelOutputType, 0);
      this.tabPageGeneral.Controls.SetChildIndex(this.labelEnableSignal, 0);
      this.tabPageGeneral.Controls.SetChildIndex(this.labelCustomCode, 0);
      this.tabPageGeneral.Controls.SetChildIndex(this.textBoxCustomCode, 0);
      this.tabPageGeneral.Controls.SetChildIndex(this.textButtonEnableSignal, 0);
      this.tabPageGeneral.Controls.SetChildIndex(this.buttonSetDefaultCustomCode, 0);
      this.tabPageGeneral.Controls.SetChildIndex(this.comboBoxBehavior, 0);
      this.tabPageGeneral.Controls.SetChildIndex(this.labelBehavior, 0);
      // 
      // nameDescriptionControl
      // 
      this.nameDescriptionControl.Location = new System.Drawing.Point(0, 0);
      this.nameDescriptionControl.Margin = new System.Windows.Forms.Padding(0, 0, 0, 3);
      this.nameDescriptionControl.Size = new System.Drawing.Size(534, 103);
      // 
      // tabControlInternal
      // 
      this.tabControlInternal.Size = new System.Drawing.Size(542, 396);
      // 
      // panelMain
      // 
      this.panelMain.Size = new System.Drawing.Size(542, 418);
      // 
      // panelContents
      // 
      this.panelContents.Size = new System.Drawing.Size(542, 396);
      // 
      // textButtonEnableSignal
      // 
      this.textButtonEnableSignal.AccessibleName = "dsTextButton";
      this.textButtonEnableSignal.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
      this.textButtonEnableSignal.AutoSize = false;
      this.textButtonEnableSignal.ButtonCaption = "";
      this.textButtonEnableSignal.ButtonKind = DevExpress.XtraEditors.Controls.ButtonPredefines.Ellipsis;
      this.textButtonEnableSignal.ButtonLocalElementCaption = "";
      this.textButtonEnableSignal.Location = new System.Drawing.Point(100, 183);
      this.textButtonEnableSignal.MaximumSize = new System.Drawing.Size(10000, 20);
      this.textButtonEnableSignal.Name = "textButtonEnableSignal";
      this.textButtonEnableSignal.ReadOnly = true;
      this.textButtonEnableSignal.ShowDeleteButton = true;
      this.textButtonEnableSignal.ShowLocalElementButton = false;
      this.textButtonEnableSignal.Size = new System.Drawing.Size(428, 20);
      this.textButtonEnableSignal.TabIndex = 3;
      this.textButtonEnableSignal.ToolTip = "";
      this.textButtonEnableSignal.ToolTipForButtonDelete = "";
      this.textButtonEnableSignal.ToolTipForButtonEllipsis = "";
      this.textButtonEnableSignal.ToolTipForButtonLocalElement = "";
      this.textButtonEnableSignal.ButtonEllipsisClick += new torneTec.SystemDesk.DialogFoundation.Controls.TextButtonControl.ButtonClickHandler(this.textButtonEnableSignal_ButtonEllipsisClick);
      this.textButtonEnableSignal.ButtonDeleteClick += new torneTec.SystemDesk.DialogFoundation.Controls.TextButtonControl.ButtonClickHandler(this.textButtonEnableSignal_ButtonDeleteClick);
      // 
      // textBoxCustomCode
      // 
      this.textBoxCustomCode.AccessibleName = "dsMultiLine";
      this.textBoxCustomCode.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom)
            | System.Windows.Forms.AnchorStyles.Left)
            | System.Windows.Forms.AnchorStyles.Right)));
      this.textBoxCustomCode.AutoSize = false;
      this.textBoxCustomCode.Location = new System.Drawing.Point(100, 209);
      this.textBoxCustomCode.Name = "textBoxCustomCode";
      this.textBoxCustomCode.Size = new System.Drawing.Size(428, 126);
      this.textBoxCustomCode.TabIndex = 4;
      // 
      // labelCustomCode
      // 
      this.labelCustomCode.AccessibleName = "dsLabel";
      this.labelCustomCode.Location = new System.Drawing.Point(6, 209);
      this.labelCustomCode.Name = "labelCustomCode";
      this.labelCustomCode.Padding = new System.Windows.Forms.Padding(0, 3, 0, 0);
      this.labelCustomCode.Size = new System.Drawing.Size(73, 16);
      this.labelCustomCode.TabIndex = 27;
      this.labelCustomCode.Text = "Custom Code:";
      // 
      // labelEnableSignal
      // 
      this.labelEnableSignal.AccessibleName = "dsLabel";
      this.labelEnableSignal.Location = new System.Drawing.Point(6, 183);
      this.labelEnableSignal.Name = "labelEnableSignal";
      this.labelEnableSignal.Padding = new System.Windows.Forms.Padding(0, 3, 0, 0);
      this.labelEnableSignal.Size = new System.Drawing.Size(75, 16);
      this.labelEnableSignal.TabIndex = 26;
      this.labelEnableSignal.Text = "Enable Signal:";
      // 
      // labelOutputType
      // 
      this.labelOutputType.AccessibleName = "dsLabel";
      this.labelOutputType.Location = new System.Drawing.Point(6, 130);
      this.labelOutputType.Name = "labelOutputType";
      this.labelOutputType.Padding = new System.Windows.Forms.Padding(0, 3, 0, 0);
      this.labelOutputType.Size = new System.Drawing.Size(69, 16);
      this.labelOutputType.TabIndex = 25;
      this.labelOutputType.Text = "Output Type:";
      // 
      // comboBoxOutputType
      // 
      this.comboBoxOutputType.AccessibleName = "dsDropDown";
      this.comboBoxOutputType.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
      this.comboBoxOutputType.AutoSize = false;
      this.comboBoxOutputType.DropDownStyle = DevExpress.XtraEditors.Controls.TextEditStyles.DisableTextEditor;
      this.comboBoxOutputType.Location = new System.Drawing.Point(100, 130);
      this.comboBoxOutputType.MaximumSize = new System.Drawing.Size(10000, 20);
      this.comboBoxOutputType.MinimumSize = new System.Drawing.Size(30, 20);
      this.comboBoxOutputType.Name = "comboBoxOutputType";
      this.comboBoxOutputType.ReadOnly = false;
      this.comboBoxOutputType.RegExMask = "";
      this.comboBoxOutputType.SelectedIndex = -1;
      this.comboBoxOutputType.SelectedItem = null;
      this.comboBoxOutputType.SelectedValue = null;
      this.comboBoxOutputType.Size = new System.Drawing.Size(428, 20);
      this.comboBoxOutputType.TabIndex = 2;
      this.comboBoxOutputType.ToolTip = "";
      this.comboBoxOutputType.ToolTipTitle = "";
      // 
      // labelInputType
      // 
      this.labelInputType.AccessibleName = "dsLabel";
      this.labelInputType.Location = new System.Drawing.Point(6, 103);
      this.labelInputType.Name = "labelInputType";
      this.labelInputType.Padding = new System.Windows.Forms.Padding(0, 3, 0, 0);
      this.labelInputType.Size = new System.Drawing.Size(61, 16);
      this.labelInputType.TabIndex = 24;
      this.labelInputType.Text = "Input Type:";
      // 
      // comboBoxInputType
      // 
      this.comboBoxInputType.AccessibleName = "dsDropDown";
      this.comboBoxInputType.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
      this.comboBoxInputType.AutoSize = false;
      this.comboBoxInputType.DropDownStyle = DevExpress.XtraEditors.Controls.TextEditStyles.DisableTextEditor;
      this.comboBoxInputType.Location = new System.Drawing.Point(100, 103);
      this.comboBoxInputType.MaximumSize = new System.Drawing.Size(10000, 20);
      this.comboBoxInputType.MinimumSize = new System.Drawing.Size(30, 20);
      this.comboBoxInputType.Name = "comboBoxInputType";
      this.comboBoxInputType.ReadOnly = false;
      this.comboBoxInputType.RegExMask = "";
      this.comboBoxInputType.SelectedIndex = -1;
      this.comboBoxInputType.SelectedItem = null;
      this.comboBoxInputType.SelectedValue = null;
      this.comboBoxInputType.Size = new System.Drawing.Size(428, 20);
      this.comboBoxInputType.TabIndex = 1;
      this.comboBoxInputType.ToolTip = "";
      this.comboBoxInputType.ToolTipTitle = "";
      // 
      // buttonSetDefaultCustomCode
      // 
      this.buttonSetDefaultCustomCode.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
      this.buttonSetDefaultCustomCode.Location = new System.Drawing.Point(377, 341);
      this.buttonSetDefaultCustomCode.Name = "buttonSetDefaultCustomCode";
      this.buttonSetDefaultCustomCode.Size = new System.Drawing.Size(151, 23);
      this.buttonSetDefaultCustomCode.TabIndex = 28;
      this.buttonSetDefaultCustomCode.Text = "Set Default Custom Code";
      this.buttonSetDefaultCustomCode.UseVisualStyleBackColor = true;
      this.buttonSetDefaultCustomCode.Click += new System.EventHandler(this.buttonSetDefaultCustomCode_Click);
      // 
      // comboBoxBehavior
      // 
      this.comboBoxBehavior.AccessibleName = "dsDropDown";
      this.comboBoxBehavior.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
      this.comboBoxBehavior.AutoSize = false;
      this.comboBoxBehavior.DropDownStyle = DevExpress.XtraEditors.Controls.TextEditStyles.DisableTextEditor;
      this.comboBoxBehavior.Location = new System.Drawing.Point(100, 156);
      this.comboBoxBehavior.MaximumSize = new System.Drawing.Size(10000, 20);
      this.comboBoxBehavior.MinimumSize = new System.Drawing.Size(30, 20);
      this.comboBoxBehavior.Name = "comboBoxBehavior";
      this.comboBoxBehavior.ReadOnly = false;
      this.comboBoxBehavior.RegExMask = "";
      this.comboBoxBehavior.SelectedIndex = -1;
      this.comboBoxBehavior.SelectedItem = null;
      this.comboBoxBehavior.SelectedValue = null;
      this.comboBoxBehavior.Size = new System.Drawing.Size(428, 20);
      this.comboBoxBehavior.TabIndex = 29;
      this.comboBoxBehavior.ToolTip = "";
      this.comboBoxBehavior.ToolTipTitle = "";
      // 
      // labelBehavior
      // 
      this.labelBehavior.AccessibleName = "dsLabel";
      this.labelBehavior.Location = new System.Drawing.Point(6, 156);
      this.labelBehavior.Name = "labelBehavior";
      this.labelBehavior.Padding = new System.Windows.Forms.Padding(0, 3, 0, 0);
      this.labelBehavior.Size = new System.Drawing.Size(52, 16);
      this.labelBehavior.TabIndex = 30;
      this.labelBehavior.Text = "Behavior:";
      // 
      // TestServicePropertyDialog
      // 
      this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
      this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
      this.ClientSize = new System.Drawing.Size(542, 453);
      this.Name = "TestServicePropertyDialog";
      this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
      this.Text = "Test Service: {0}";
      this.tabPageGeneral.ResumeLayout(false);
      this.tabPageGeneral.PerformLayout();
      this.tabControlInternal.ResumeLayout(false);
      this.panelMain.ResumeLayout(false);
      this.panelContents.ResumeLayout(false);
      this.ResumeLayout(false);

    }

    #endregion

  }
}
