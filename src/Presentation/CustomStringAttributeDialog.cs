using torneTec.SystemDesk.Components.TestPointMappingEditor.Internal;
using System;
using System.Windows.Forms;
using torneTec.SystemDesk.DialogFoundation.DialogUtilities;
using torneTec.SystemDesk.Core;
using torneTec.SystemDesk.DialogFoundation.DialogBase.Messages;

namespace torneTec.SystemDesk.Components.TestPointMappingEditor.Presentation
{
    /// <summary>
    /// Displays the CustomStringAttributeDialog with the attribute.
    /// </summary>
    public partial class CustomStringAttributeDialog : GenericDialog
    {
        /// <summary>
        /// Stays null until a StringAttributeData is assigned through DataObject.
        /// </summary>
        private StringAttributeData attribute = null;
        private IHelpContext helpContext;

        /// <summary>
        /// Initializes a new instance of the CustomStringAttributeDialog class.
        /// </summary>
        public CustomStringAttributeDialog()
        {
            InitializeComponent();

            // set CausesValidation false against bug in devEpress control ITr 54348
            CausesValidation = false;

            // Initialize injected error listener for global dialog data consistency check.
            nameErrorProvider.DataSource = this.commonBindingSource;

            // The negative padding draws the error icon inside the right edge of the name box
            // instead of beside it.
            this.nameErrorProvider.SetIconAlignment(this.textControlName, ErrorIconAlignment.MiddleRight);
            this.nameErrorProvider.SetIconPadding(this.textControlName, -18);
        }

        /// <summary>
        /// Sets the DataObject that is used in the CustomStringAttributeDialog.<br/>
        /// Only StringAttributeData objects are accepted; other values are ignored.
        /// </summary>
        public override object DataObject
        {
            set
            {
                if (value is StringAttributeData)
                {
                    this.attribute = value as StringAttributeData;
                    base.DataObject = value;

                    // will be called each time a valid StringAttributeData was inserted to the dialog
                    SetDataBinding();
                }
            }
        }

        #region DataBinding
        /// <summary>
        /// Does nothing if attribute is null.<br/>
        /// Checks whether the attribute is same as before, if not connect the name and value controls to the properties of attribute.
        /// </summary>
        private void SetDataBinding()
        {
            if (this.attribute != null)
            {
                // The bindings are added only once; later attributes just swap the binding source.
                if (this.commonBindingSource.DataSource != this.attribute)
                {
                    this.commonBindingSource.DataSource = this.attribute;
                    if (this.textControlName.DataBindings.Count == 0)
                    {
                        this.textControlName.DataBindings.Add("Text", this.commonBindingSource, "CustomStringAttributeName", true, DataSourceUpdateMode.OnPropertyChanged);
                        this.textControlName.TextChanged += new EventHandler(this.ActivateApply);
                    }

                    if (this.textControlValue.DataBindings.Count == 0)
                    {
                        this.textControlValue.DataBindings.Add("Text", this.commonBindingSource, "CustomStringAttributeValue", true, DataSourceUpdateMode.OnPropertyChanged);
                        this.textControlValue.TextChanged += new EventHandler(this.ActivateApply);
                    }
                }
            }
        }
        #endregion

        /// <summary>
        /// Throws NullReferenceException if no attribute was set.
        /// </summary>
        public override bool IsValid
        {
            get
            {
                return this.attribute.IsValid;
            }
        }

        #region ButtonClicked
        /// <summary>
        /// Inherited button verification.<br/>
        /// Disables the apply button if the dialog is valid, otherwise shows a warning
        /// </summary>
        public override void OnButtonApplyClicked(object sender, EventArgs e)
        {
            // Apply only disables the button; the data itself is committed in Accept through
            // attribute.Apply.
            try
            {
                if (IsValid)
                {
                    System.Windows.Forms.Application.DoEvents();
                    System.Windows.Forms.Cursor.Current = System.Windows.Forms.Cursors.WaitCursor;
                    System.Windows.Forms.Cursor.Show();
                    this.ButtonApply.Enabled = false;
                }
                else
                {
                    new InvalidDataWarningMessage(string.Empty).Submit().Display();
                }
            }
            finally
            {
                System.Windows.Forms.Cursor.Current = System.Windows.Forms.Cursors.Default;
            }
        }

        /// <summary>
        /// Inherited button verification.<br/>
        /// Apply the changes of the dialog if valid and returns true
        /// </summary>
        public override bool OnButtonAcceptClicked(object sender, EventArgs e)
        {
            // Accept runs the Apply logic first, so invalid data shows the warning and the dialog
            // stays open because false is returned.
            this.OnButtonApplyClicked(sender, e);

            if (IsValid)
            {
                if (attribute != null)
                {
                    attribute.Apply();
                }
                return base.OnButtonAcceptClicked(sender, e);
            }
            return false;
        }

        /// <summary>
        /// Inherited button verification.<br/>
        /// The changes in the dialog are discarded
        /// </summary>
        public override void OnButtonCancelClicked(object sender, EventArgs e)
        {
            if (this.attribute != null)
            {
                this.attribute.Cancel();
            }
            base.OnButtonCancelClicked(sender, e);
        }
        #endregion

        #region HelpButton
        /// <summary>
        /// Method gets called when help button is pressed.
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        public override void OnButtonHelpClicked(object sender, EventArgs e)
        {
            // Shares the custom attribute help page with CustomFileAttributeDialog.
            helpContext = TestPointMappingEditorComponent.CreateHelpContext(23);
            if (helpContext != null)
            {
                helpContext.Show();
            }
        }
        #endregion
    }
}
