using torneTec.CmnEcuConfigBaseServices;
using torneTec.SystemDesk.DialogFoundation.ComplexControls;
using System;

namespace torneTec.SystemDesk.Components.TestPointMappingEditor.Internal
{
    /// <summary>
    /// UI representation of a string AttributeValue.
    /// </summary>
    public class StringAttributeData : IStringAttributeData
    {
        #region CustomStringAttributeData Members

        /// <summary>
        /// Default constructor.
        /// </summary>
        public StringAttributeData(CustomStringAttribute attribute)
        {
            this.attribute = attribute;
            // The name field is set directly, bypassing validation, so an invalid stored name is
            // accepted here and IsValid starts as true.
            customStringAttributeName = attribute.AttributeName;
            this.CustomStringAttributeValue = attribute.AttributeValue;
        }

        /// <summary>
        /// Name of the string AttributeValue.
        /// </summary>
        public string CustomStringAttributeName
        {
            get
            {
                return customStringAttributeName;
            }
            set
            {
                // A failed check leaves the previous name in place but marks the data invalid
                // until a valid name is assigned.
                var exception = Helper.CheckForAutosarIdentifier(value);
                if (exception != null)
                {
                    isNameValid = false;
                    throw exception;
                }
                customStringAttributeName = value;
                isNameValid = true;
            }
        }

        /// <summary>
        /// Object of IStringAttributeData interface. 
        /// </summary>
        public object CustomStringAttributeObject
        {
            get { return this; }
        }

        /// <summary>
        /// Value of the string AttributeValue.
        /// </summary>
        public string CustomStringAttributeValue { get; set; }

        /// <summary>
        /// Flag to indicate that <see cref="CustomStringAttributeName" /> and <see cref="CustomStringAttributeValue" />
        /// are valid and can be applied. Applied in this case, means that it is possible to create a <see cref="CustomStringAttribute" />
        /// and Apply() is called on this <see cref="IStringAttributeData" />.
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
            // While IsValid is false nothing is written back; the value itself is never checked.
            if (this.IsValid)
            {
                this.attribute.AttributeName = this.CustomStringAttributeName;
                this.attribute.AttributeValue = this.CustomStringAttributeValue;
            }
            
        }

        /// <summary>
        /// Cancel the editing, reset the values of the UI representation to the values of the AttributeValue.
        /// </summary>
        public void Cancel()
        {
            // Unlike the constructor, Cancel validates the stored name and throws if it is not a
            // valid identifier.
            this.CustomStringAttributeName = this.attribute.AttributeName;
            this.CustomStringAttributeValue = this.attribute.AttributeValue;
        }

        #endregion

        #region Fields

        private readonly CustomStringAttribute attribute;

        private string customStringAttributeName;

        private bool isNameValid = true;
        #endregion
    }
}
