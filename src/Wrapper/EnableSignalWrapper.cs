using torneTec.SystemDesk.Components.RteGenerationController.ExportedTypes;
using torneTec.SystemDesk.Components.TestPointMappingEditor.Properties;
using System;
using torneTec.SystemDesk.Components.TestPointMappingEditor.Internal;

namespace torneTec.SystemDesk.Components.TestPointMappingEditor.Wrapper
{
    /// <summary>
    /// Wrapper for the enable signals
    /// </summary>
    internal class EnableSignalWrapper : IEnableSignalWrapper
    {
        #region Constructors

        /// <summary>
        /// Initializes a new instance of the <see cref="EnableSignalWrapper"/> class.
        /// </summary>
        /// <param name="enableSignal">The enable signal.</param>
        /// <param name="testPointMappingWrapper">The test point mapping wrapper.</param>
        internal EnableSignalWrapper(IRteInterventionServiceEnable enableSignal, ITestPointMappingEntitiesWrapper testPointMappingWrapper)
        {
            // The signal is set before UpdateFromContainer so that method can read its name and
            // access. With a null signal, name stays empty and enableAccess stays null.
            this.EnableSignal = enableSignal;
            this.testPointMappingWrapper = testPointMappingWrapper;
            UpdateFromContainer();
        }

        #endregion Constructors

        #region Properties

        /// <summary>
        /// Gets or sets the name.
        /// </summary>
        /// <value>
        /// The name.
        /// </value>
        public string Name 
        { 
            get 
            {
                return this.name;
            }

            set 
            {
                // Validation runs on every assignment, even one that does not change the name, so
                // an invalid value always throws.
                Exception exception = Helper.CheckForAutosarIdentifier(value);
                if (exception != null)
                {
                    throw exception;
                }

                try 
                {
                    // The name is written and the module exported only when the value differs from
                    // both the cached name and the signal's own name. With a null signal the call
                    // does nothing, and the cache is updated only after SetName succeeds.
                    if (this.name != value && this.EnableSignal != null && !this.EnableSignal.GetName().Equals(value))
                    {                        
                        this.EnableSignal.SetName(value);
                        this.name = value;
                        // Every accepted change exports the module right away, so a rename costs
                        // one export.
                        this.testPointMappingWrapper.ExportModule();
                    }
                }
                catch 
                {
                    throw;
                }
            } 
        }

        /// <summary>
        /// Gets or sets the enable access.
        /// </summary>
        /// <value>
        /// The enable access.
        /// </value>
        public string EnableAccess 
        { 
            get 
            {
                return this.enableAccess;
            }

            set 
            {
                try
                {
                    if (this.enableAccess != value)
                    {
                        EnumRteInterventionServiceEnableInput enableInput;
                        // Enum.TryParse is case-sensitive here and also accepts numeric strings.
                        // Unparseable text, a null signal or an unchanged value leave everything
                        // as it is.
                        if (Enum.TryParse(value, out enableInput) && this.EnableSignal != null && !(this.EnableSignal.RteInterventionServiceEnableInput).Equals(enableInput))
                        {
                            // The cached string keeps the text exactly as entered, such as a
                            // number, until UpdateFromContainer rewrites it as the enum name.
                            this.enableAccess = value;
                            this.EnableSignal.RteInterventionServiceEnableInput = enableInput;
                            this.testPointMappingWrapper.ExportModule();
                        }
                    }
                }
                catch (Exception) 
                {
                }
            }
        }
        
        /// <summary>
        /// Gets or sets the enable signal.
        /// </summary>
        /// <value>
        /// The enable signal.
        /// </value>
        public IRteInterventionServiceEnable EnableSignal { get; set; }       
        #endregion Properties

        #region Methods

        /// <summary>
        /// Updates the from container.
        /// </summary>
        public void UpdateFromContainer() 
        {
            // With no signal the cached name and access keep their previous values.
            if (this.EnableSignal == null)
            {
                return;
            }

            this.name = this.EnableSignal.GetName();
            this.enableAccess = this.EnableSignal.RteInterventionServiceEnableInput.ToString();
        }

        /// <summary>
        /// Checks the name of the enable signal.
        /// </summary>
        /// <param name="newName">The new name.</param>
        /// <returns>
        ///   <c>true</c> if is an valid name; otherwise, <c>false</c>.
        /// </returns>
        public bool CheckEnableSignalName(string newName) 
        {
            // Returns false if any wrapper already has this name, which includes this one when the
            // name is unchanged. The comparison is ordinal and case-sensitive, and it throws if a
            // wrapper's Name is null.
            if (this.testPointMappingWrapper != null && this.testPointMappingWrapper.EnableSignalWrappers != null)
            {
                foreach (IEnableSignalWrapper enableSig in this.testPointMappingWrapper.EnableSignalWrappers)
                {
                    if (enableSig.Name.Equals(newName))
                    {
                        return false;
                    }
                }
            }

            return true;
        }

        #endregion Methods

        #region ForCheckingDupletts

        /// <summary>
        ///   Determines whether the specified <see cref="object" />, is equal to this instance.
        /// </summary>
        /// <param name="obj">The <see cref="object" /> to compare with this instance.</param>
        /// <returns>
        ///   <c>true</c> if the specified <see cref="object" /> is equal to this instance; otherwise, <c>false</c>.
        /// </returns>
        public override bool Equals(object obj)
        {
            // Two wrappers are equal when they wrap the same signal instance, so duplicates are
            // found by signal identity, not by name.
            if (obj is EnableSignalWrapper)
            {
                return ((EnableSignalWrapper)obj).EnableSignal == this.EnableSignal;
            }

            return base.Equals(obj);
        }

        /// <summary>
        ///   Returns a hash code for this instance.
        /// </summary>
        /// <returns>
        ///   A hash code for this instance, suitable for use in hashing algorithms and data structures like a hash table.
        /// </returns>
        public override int GetHashCode()
        {
            // Throws NullReferenceException when EnableSignal is null, so wrappers without a
            // signal must not be used as hash keys.
            return this.EnableSignal.GetHashCode();
        }

        #endregion ForCheckingDupletts

        #region Overrite ToString()
        /// <summary>
        /// Returns the name
        /// </summary>
        public override string ToString()
        {
            return this.name;
        }
        #endregion

        #region Fields

        /// <summary>
        /// The name
        /// </summary>
        private string name = string.Empty; 

        /// <summary>
        /// The test point mapping wrapper
        /// </summary>
        private ITestPointMappingEntitiesWrapper testPointMappingWrapper;

        /// <summary>
        /// The enable access string
        /// </summary>
        private string enableAccess;

        #endregion Fields
    }
}
