using torneTec.CmnEcuConfigBaseServices;
using torneTec.SystemDesk.DialogFoundation.ComplexControls;
using torneTec.SystemDesk.Core;
using System;

namespace torneTec.SystemDesk.Components.TestPointMappingEditor.Internal
{
    /// <summary>
    /// UI representation of a file AttributeValue.
    /// </summary>
    public class FileAttributeData : IFileAttributeData
    {
        #region CustomFileAttributeData Members

        /// <summary>
        /// Default constructor.
        /// </summary>
        public FileAttributeData(CustomFileAttribute attribute)
        {
            this.attribute = attribute;
            // Goes through the validating setter, so an invalid stored name throws from the
            // constructor.
            this.CustomFileAttributeName = this.attribute.AttributeName;
            // The stored string value is turned into a file URI for editing, and Apply writes it
            // back via ToString.
            this.CustomFileAttributeValue = UriTools.GetFileUri(this.attribute.AttributeValue);
        }
        
        /// <summary>
        /// Name of the file AttributeValue.
        /// </summary>
        public string CustomFileAttributeName
        {
            get
            {
                return customFileAttributeName;
            }
            set
            {
                // An invalid name is rejected with an exception and the old name is kept, but
                // IsValid turns false until a valid name is set.
                var exception = Helper.CheckForAutosarIdentifier(value);
                if (exception != null)
                {
                    isNameValid = false;
                    throw exception;
                }
                customFileAttributeName = value;
                isNameValid = true;
            }
        }

        /// <summary>
        /// Object of IFileAttributeData interface. 
        /// </summary>
        public object CustomFileAttributeObject
        {
            get { return this; }
        }
        
        /// <summary>
        /// URI of the file AttributeValue.
        /// </summary>
        public Uri CustomFileAttributeValue { get; set; }

        /// <summary>
        /// Flag to indicate that <see cref="CustomFileAttributeName" /> and <see cref="CustomFileAttributeValue" />
        /// are valid and can be applied. Applied in this case, means that it is possible to create a <see cref="CustomFileAttribute" />
        /// and Apply() is called on this <see cref="IFileAttributeData" />.
        /// </summary>
        public bool IsValid
        {
            get
            {
                return isNameValid;
            }
        }

        /// <summary>
        /// Apply the values of the UI representation to the AttributeValue.
        /// </summary>
        public void Apply()
        {
            // Apply silently does nothing while the last name assignment failed; the URI value is
            // not validated.
            if (this.IsValid)
            {
                this.attribute.AttributeName = this.CustomFileAttributeName;
                this.attribute.AttributeValue = this.CustomFileAttributeValue.ToString();
            }
        }

        /// <summary>
        /// Cancel the editing, reset the values of the UI representation to the values of the AttributeValue.
        /// </summary>
        public void Cancel()
        {
            // Reset goes through the validating setter, so it also restores IsValid when the
            // stored name is a valid identifier.
            this.CustomFileAttributeName = this.attribute.AttributeName;
            this.CustomFileAttributeValue = UriTools.GetFileUri(this.attribute.AttributeValue);
        }

        #endregion

        #region Fields
        /// <summary>
        /// Internal file AttributeValue.
        /// </summary>
        private readonly CustomFileAttribute attribute;

        private string customFileAttributeName;

        private bool isNameValid = true;
        #endregion
    }
}
