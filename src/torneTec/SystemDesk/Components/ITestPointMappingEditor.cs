using torneTec.SystemDesk.Entities.EcuConfigurations;

namespace torneTec.SystemDesk.Components
{
    /// <summary>
    /// Service of the test point mapping editor, published through the component's provided port.
    /// </summary>
    public interface ITestPointMappingEditor
    {
        /// <summary>
        /// Opens the test point mapping editor for the given ECU configuration, or brings its
        /// window to the front when it is already open.
        /// </summary>
        void ShowTestPointMappingEditor(EcuConfiguration ecuConfig);
    }
}
