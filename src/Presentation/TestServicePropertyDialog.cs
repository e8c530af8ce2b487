using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Reflection;
using System.Windows.Forms;

using torneTec.SystemDesk.Components.RteGenerationController.ExportedTypes;
using torneTec.SystemDesk.DialogFoundation.ComplexControls;
using torneTec.SystemDesk.Components.TestPointMappingEditor.Wrapper;
using torneTec.SystemDesk.Components.TestPointMappingEditor.Properties;
using torneTec.SystemDesk.Core;
using torneTec.SystemDesk.Components.TestPointMappingEditor.Messages;

namespace torneTec.SystemDesk.Components.TestPointMappingEditor.Presentation
{
    /// <summary>
    /// Properties dialog for test services.
    /// </summary>
    public partial class TestServicePropertyDialog : DialogFoundation.DialogBase.GeneralAdvancedTabDialog
    {
      private ITestPointMappingEntitiesWrapper entitiesWrapper = null;
      private IRteInterventionService testService = null;
      private IRte module = null;
      private TestServiceContainerWrapper containerWrapper = null; 

      /// <summary>
      /// Dialog constructor
      /// </summary>
      internal TestServicePropertyDialog(ITestPointMappingEntitiesWrapper entitiesWrapper, IRteInterventionService testService)
      {
        InitializeComponent();
        this.entitiesWrapper = entitiesWrapper;
        DataObject = testService;

        // setting up the combo box items
        this.comboBoxInputType.Items.Add(Resources.ComboBoxNoneType);
        this.comboBoxInputType.Items.AddRange(Enum.GetNames(typeof(EnumRteInterventionServiceInput)));
        this.comboBoxOutputType.Items.Add(Resources.ComboBoxNoneType);
        this.comboBoxOutputType.Items.AddRange(Enum.GetNames(typeof(EnumRteInterventionServiceOutput)));
        // Behavior holds enum values, not names, because it binds through SelectedValue rather
        // than Text and has no "none" entry.
        this.comboBoxBehavior.Items.AddRange(Enum.GetValues(typeof(EnumRteInterventionServiceBehavior)));
      }


      /// <summary>
      /// sets the test service this dialog should edit
      /// </summary>
      public sealed override object DataObject
      {
        set
        {
          // Only an IRteInterventionService is taken; any other value, including null, leaves the
          // dialog unbound with no caption and no edit mode entered.
          if(value is IRteInterventionService)
          {
            testService = value as IRteInterventionService;
            // The cast assumes the test service derives from ContainerBase and that its Root is an
            // IRte; module must be set before edit mode is entered and before the enable signal is
            // resolved below.
            module = (testService as CmnEcuConfigBaseServices.ContainerBase).Root as IRte;
            (module as CmnEcuConfigBaseServices.Module).EnterApplyCancelEditMode();
            containerWrapper = new TestServiceContainerWrapper(testService);
            // The base dialog gets the wrapper rather than the raw service, while the combo and
            // text bindings below still bind straight to testService.
            base.DataObject = containerWrapper;
            BindToDataSources();

            // initialize enabled signal text
            if(!string.IsNullOrEmpty(testService.RteInterventionServiceEnableRef))
            {
              IRteInterventionServiceEnable enableRef = null;

              // calling the String-Based Version of the Method is required here to get the correct value
              enableRef = module.GetReferenceTarget(testService.RteInterventionServiceEnableRef) as IRteInterventionServiceEnable;
              if(enableRef != null)
              {
                textButtonEnableSignal.Text = enableRef.GetName();
              }
            }

            // set the caption of the dialog to display the test service name
            Text = string.Format(Resources.TestServicePropertyDialogCaption, testService.GetName());
          }
        }
      } 


      /// <summary>
      /// Opens a property sheet for the specified data exchange element.
      /// </summary>
      /// <param name="entity"></param>
      /// <returns></returns>
      override public DialogResult ShowSubDialog(object entity)
      {
        DialogResult dr = DialogResult.Cancel;
        if(entity is IStringAttributeData)
        {
          using(var dialog = new CustomStringAttributeDialog { DataObject = entity as IStringAttributeData }) dr = dialog.ShowDialog();
        }
        else if(entity is IFileAttributeData)
        {
          using(var dialog = new CustomFileAttributeDialog { DataObject = entity as IFileAttributeData }) dr = dialog.ShowDialog();
        }

        return dr;
      }


      /// <summary>
      /// Called when button help is clicked
      /// </summary>
      /// <param name="sender"></param>
      /// <param name="e"></param>
      public override void OnButtonHelpClicked(object sender, EventArgs e)
      {
        // Help follows the visible tab, so any tab other than General, not only Advanced, opens
        // the advanced help page.
        int helpID = (tabControlInternal.SelectedTab == tabPageGeneral)?(int)EnumHelpIDs.DialogTestService:(int)EnumHelpIDs.DialogTestServiceAdvanced;

        IHelpContext helpContext = TestPointMappingEditorComponent.CreateHelpContext(helpID);

        if(helpContext != null)
        {
          helpContext.Show();
        }
      }

      #region apply/cancel edit mode
      /// <summary>
      /// When Apply is clicked the editMode
      /// is left.
      /// Call this method after you have applied all changes within your dialog.
      /// </summary>
      /// <param name="sender">sender</param>
      /// <param name="e">event arguments</param>
      public override void OnButtonApplyClicked(object sender, EventArgs e)
      {
        (module as CmnEcuConfigBaseServices.Module).LeaveApplyCancelEditMode(true);
        // Edit mode is left with true before the base handler runs, so all edits made since the
        // DataObject setter entered edit mode are kept as one unit.
        base.OnButtonApplyClicked(sender, e);
      }

      /// <summary>
      /// When Cancel is clicked the editMode
      /// is also left.
      /// Call this method after you have undone all changes within your dialog.
      /// </summary>
      /// <param name="sender">sender</param>
      /// <param name="e">event arguments</param>
      public override void OnButtonCancelClicked(object sender, EventArgs e)
      {
        (module as CmnEcuConfigBaseServices.Module).LeaveApplyCancelEditMode(false);
        // Leaving edit mode with false rolls back every change made in the dialog, including
        // enable signal and custom code edits already written to testService.
        base.OnButtonCancelClicked(sender, e);
      }
      #endregion

      #region private methods

      /// <summary>
      /// binds the dialog controls to the datasources
      /// </summary>
      private void BindToDataSources()
      {
        if(testService == null)
          return;

        // add data bindings to the combo controls
        if(this.comboBoxInputType.DataBindings.Count == 0)
        {
          // The input and output combos bind to child objects, not to testService, and show the
          // "none" entry when the bound value is null; the same entry was added first in the
          // constructor so it can be selected.
          this.comboBoxInputType.DataBindings.Add("Text", testService.RteInterventionServiceInput, "NullableChoiceRteInterventionServiceInput", true, DataSourceUpdateMode.OnPropertyChanged, Resources.ComboBoxNoneType);
        }
        if(this.comboBoxOutputType.DataBindings.Count == 0)
        {
          this.comboBoxOutputType.DataBindings.Add("Text", testService.RteInterventionServiceOutput, "NullableChoiceRteInterventionServiceOutput", true, DataSourceUpdateMode.OnPropertyChanged, Resources.ComboBoxNoneType);
        }
        if(this.comboBoxBehavior.DataBindings.Count == 0)
        {
          this.comboBoxBehavior.DataBindings.Add("SelectedValue", testService, "RteInterventionServiceBehavior", true, DataSourceUpdateMode.OnPropertyChanged);
        }
        if(this.textBoxCustomCode.DataBindings.Count == 0)
        {
          this.textBoxCustomCode.DataBindings.Add("Text", testService, "RteInterventionServiceCustomCode", true, DataSourceUpdateMode.OnPropertyChanged);
        }
      }

      /// <summary>
      /// lets the user select the enable signal of the test service
      /// </summary>
      private void textButtonEnableSignal_ButtonEllipsisClick()
      {
        IRteInterventionServiceEnable enableRef = null;
        // An empty reference means no signal is selected, so the picker opens with nothing
        // preselected.
        if(!string.IsNullOrEmpty(testService.RteInterventionServiceEnableRef))
        {
          enableRef = module.GetReferenceTarget(testService.RteInterventionServiceEnableRef) as IRteInterventionServiceEnable;
        }

        EnableSignalDialog enableSignalDialog = new EnableSignalDialog(entitiesWrapper.RteConfiguration, enableRef);
        if(enableSignalDialog.ShowDialog() == DialogResult.OK)
        {
          // Wrappers are refreshed after OK because the picker may have changed the set of enable
          // signals in the configuration.
          entitiesWrapper.UpdateEnableSignalWrappers();
          // Clearing the selection in the picker and pressing OK stores an empty reference, the
          // same as the delete button.
          string qualifiedName = string.Empty;
          textButtonEnableSignal.Text = string.Empty;
          if(enableSignalDialog.Selected != null)
          {
            textButtonEnableSignal.Text = enableSignalDialog.Selected.GetName();
            qualifiedName = ((CmnEcuConfigBaseServices.ContainerBase)enableSignalDialog.Selected).GetQualifiedName(false);
          }
          testService.RteInterventionServiceEnableRef = qualifiedName;
        }
        enableSignalDialog.Dispose();
      }

      /// <summary>
      /// removes the enable signal of the test service
      /// </summary>
      private void textButtonEnableSignal_ButtonDeleteClick()
      {
        // An empty reference is what the setter and the picker treat as "no enable signal".
        testService.RteInterventionServiceEnableRef = string.Empty;
        textButtonEnableSignal.Text = string.Empty;
      }

      /// <summary>
      /// restores the default custom code of the test service
      /// </summary>
      /// <param name="sender">sender</param>
      /// <param name="e">event arguments</param>
      private void buttonSetDefaultCustomCode_Click(object sender, EventArgs e)
      {
        // Confirmation is asked only when there is text to lose; answering No keeps it, any other
        // answer goes on.
        if(!string.IsNullOrEmpty(textBoxCustomCode.Text))
        {
          Core.MessageHelper.DisplayedMessageAdapter message = new QuestionOverwriteExistingCustomCode().Submit().Display();
          if(message.DialogResult == DialogResultCode.No)
            return;
        }

        // The default is read from the DefaultValueAttribute on the model property, so the
        // restored text always matches the type's declared default.
        PropertyInfo customCodeProperty = testService.GetType().GetProperty("RteInterventionServiceCustomCode");
        if(customCodeProperty != null)
        {
          IList<CustomAttributeData> attributes = customCodeProperty.GetCustomAttributesData();
          foreach(CustomAttributeData attribute in attributes)
          {
            // The match is by type name only; if several such attributes are found, the last one
            // wins.
            if(attribute.Constructor != null && attribute.Constructor.DeclaringType != null && attribute.Constructor.DeclaringType.Name.Equals("DefaultValueAttribute") && attribute.ConstructorArguments.Count > 0)
            {
              // Writing the text box instead of the property lets the OnPropertyChanged binding
              // carry the value into testService.
              textBoxCustomCode.Text = attribute.ConstructorArguments[0].Value.ToString();
            }
          }
        }
      }
      #endregion
    }
}
