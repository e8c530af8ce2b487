using torneTec.SystemDesk.Components.RteGenerationController.ExportedTypes;

namespace torneTec.SystemDesk.Components.TestPointMappingEditor.Wrapper
{
    /// <summary>
    /// Interface for a wrapper of a enable signal
    /// </summary>
    internal interface IEnableSignalWrapper
    {
        /// <summary>
        /// Returns or sets the name
        /// </summary>
        string Name { get; set; }

        /// <summary>
        /// Returns or sets the name of the service access this signal is created for
        /// </summary>
        string EnableAccess { get; set; }

        /// <summary>
        /// Returns or sets the IRteInterventionServiceEnable this wrapper refers to and uses
        /// </summary>
        IRteInterventionServiceEnable EnableSignal { get; set; }

        /// <summary>
        /// Check theName of the wrapper against the underlying IEnableSignal
        /// </summary>
        /// <param name="newName"> The new name. </param>
        /// <returns> If the name could be set. </returns>
        bool CheckEnableSignalName(string newName);

        /// <summary>
        /// Updates the wrapper from its underlying container
        /// </summary>
        void UpdateFromContainer();
        /// <summary>
        /// Eqauals method
        /// </summary>
        /// <param name="obj"> Object to compare. </param>
        /// <returns> Wheter or not the objects are equal. </returns>
        bool Equals(object obj);
        /// <summary>
        /// Hashcode.
        /// </summary>
        /// <returns> The Hashcode. </returns>
        int GetHashCode();
    }
}
