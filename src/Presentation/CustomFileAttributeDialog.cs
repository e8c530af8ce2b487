using torneTec.SystemDesk.Components.TestPointMappingEditor.Internal;
using torneTec.SystemDesk.Components.TestPointMappingEditor.Properties;
using DevExpress.XtraEditors.Controls;
using System;
using System.ComponentModel;
using System.Windows.Forms;
using torneTec.SystemDesk.DialogFoundation.DialogUtilities;
using torneTec.SystemDesk.DialogFoundation.Controls;
using torneTec.SystemDesk.Core;
using System.IO;
using torneTec.SystemDesk.DialogFoundation.DialogBase.Messages;

namespace torneTec.SystemDesk.Components.TestPointMappingEditor.Presentation
{
    /// <summary>
    /// Displays the CustomFileAttributeDialog with the attribute.
    /// </summary>
    public partial class CustomFileAttributeDialog : GenericDialog
    {
        /// <summary>
        /// Stays null until a FileAttributeData is assigned through DataObject. IsValid and the
        /// path handlers dereference it without a check.
        /// </summary>
        private FileAttributeData attribute = null;
        private IHelpContext helpContext;

        /// <summary>
        /// Initializes a new instance of the CustomFileAttributeDialog class.
        /// </summary>
        public CustomFileAttributeDialog()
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
        /// Sets the DataObject that is used in the CustomFileAttributeDialog.<br/>  
        /// Only FileAttributeData objects are accepted; other values are ignored.
        /// </summary>
        public override object DataObject
        {
            set
            {
                // Values of any other type are silently ignored, so the base DataObject and the
                // bindings keep the previous attribute.
                if (value is FileAttributeData)
                {
                    this.attribute = value as FileAttributeData;
                    base.DataObject = value;

                    // will be called each time a valid FileAttributeData was inserted to the dialog
                    SetDataBinding();
                }
            }
        }

        #region DataBinding
        /// <summary>
        /// Does nothing if attribute is null.<br/>
        /// Checks whether the attribute is same as before, if not connect the name and path controls to the properties of attribute.
        /// </summary>        
        private void SetDataBinding()
        {
            if (this.attribute != null)
            {
                // The bindings are added only once, because Count is checked first. Later
                // attributes just swap the binding source, which avoids duplicate bindings and
                // duplicate Apply handlers.
                if (this.commonBindingSource.DataSource != this.attribute)
                {
                    this.commonBindingSource.DataSource = this.attribute;
                    if (this.textControlName.DataBindings.Count == 0)
                    {
                        this.textControlName.DataBindings.Add("Text", this.commonBindingSource, "CustomFileAttributeName", true, DataSourceUpdateMode.OnPropertyChanged);
                        this.textControlName.TextChanged += new EventHandler(this.ActivateApply);
                    }

                    if (this.textButtonControlPath.DataBindings.Count == 0)
                    {
                        this.textButtonControlPath.DataBindings.Add("Text", this.commonBindingSource, "CustomFileAttributeValue", true, DataSourceUpdateMode.OnPropertyChanged);
                        this.textButtonControlPath.TextChanged += new EventHandler(this.ActivateApply);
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
            // attribute.Apply. The finally block always restores the default cursor.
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

        #region CustomFileAttributeDialog's Events

        private void OnTextButtonControlPath_ButtonClick(object sender, ButtonPressedEventArgs e)
        {
            string initialPath = string.Empty;
            string initialName = string.Empty;

            // Any failure while working out the start location, such as a bad stored path, leaves
            // the file dialog at empty defaults instead of stopping it.
            try
            {
                string initialAbsoluteFileName = UriTools.GetAbsoluteFileName(UriTools.ProjectRoot, attribute.CustomFileAttributeValue);

                initialPath = UriTools.GetDirectoryWithBackSlashEnding(initialAbsoluteFileName);
                // Falls back to the project root when the stored directory no longer exists.
                if (!Directory.Exists(initialPath))
                    initialPath = EnvironmentManager.ProjectRoot;

                initialName = GetFileNameFromFullFileName(initialAbsoluteFileName);
            }
            catch { }

            System.Windows.Forms.OpenFileDialog openFileDialog = new System.Windows.Forms.OpenFileDialog();
            openFileDialog.RestoreDirectory = false;
            openFileDialog.SupportMultiDottedExtensions = true;
            openFileDialog.Filter = "All files (*.*)|*.*";
            // CheckFileExists is false, so the user may pick a file that does not exist yet.
            openFileDialog.CheckFileExists = false;
            openFileDialog.InitialDirectory = initialPath;
            openFileDialog.FileName = initialName;

            if (openFileDialog.ShowDialog() == System.Windows.Forms.DialogResult.OK)
            {
                // The model stores the value as a file URI while the box shows the plain path.
                // Setting Text also fires the TextChanged handler, which converts it again.
                attribute.CustomFileAttributeValue = UriTools.GetFileUri(openFileDialog.FileName);
                this.textButtonControlPath.Text = openFileDialog.FileName;
            }
            openFileDialog.Dispose();
        }

        private static string GetFileNameFromFullFileName(string fullFileName)
        {
            string fileName = "";
            if (!string.IsNullOrEmpty(fullFileName))
            {
                try
                {
                    FileInfo fileInfo = new FileInfo(fullFileName);
                    fileName = fileInfo.Name;
                }
                catch { }
            }
            return fileName;
        }

        /// <summary>
        /// Every edit rewrites the stored URI and shows the absolute path as a tooltip.
        /// </summary>
        private void OnTextButtonControlPath_TextChanged(object sender, EventArgs e)
        {
            attribute.CustomFileAttributeValue = UriTools.GetFileUri(textButtonControlPath.Text);
            this.textButtonControlPath.ToolTip = UriTools.GetAbsoluteFileName(UriTools.ProjectRoot, attribute.CustomFileAttributeValue);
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
            // The help context is created again on every click.
            helpContext = TestPointMappingEditorComponent.CreateHelpContext(23);
            if (helpContext != null)// check if it's not null because the pressing of buttons can be faster than 
                                    //the CreateHelpContext logic, in that moment the ShowHelp method will throw exception
            {
                helpContext.Show();
            }
        }
        #endregion
    }
}
