using System.ComponentModel;
using torneTec.SystemDesk.Components.RteGenerationController.ExportedTypes;
using torneTec.SystemDesk.Entities.EntityFoundation.TypedElements;

namespace torneTec.SystemDesk.Components.TestPointMappingEditor.Wrapper
{
    /// <summary>
    /// Interface for a wrapper of an EcuConfig test service with connected test points
    /// </summary>
    internal interface ITestServiceWrapper
    {
        /// <summary>
        /// Returns or sets the list of test point wrappers for this test service
        /// </summary>
        BindingList<ITestPointWrapper> TestPointWrappers { get; set; }

        /// <summary>
        /// Returns or sets the enable signal wrapper for this test service
        /// </summary>
        IEnableSignalWrapper EnableSignalWrapper { get; set; }

        /// <summary>
        /// Returns or sets the name
        /// </summary>
        string Name { get; set; }

        /// <summary>
        /// Returns or sets the description
        /// </summary>
        string Description { get; set; }

        /// <summary>
        /// Returns or sets the service input type
        /// </summary>
        string ServiceInputType { get; set; }

        /// <summary>
        /// Returns or sets the service output type
        /// </summary>
        string ServiceOutputType { get; set; }

        /// <summary>
        /// Returns the enable signal name
        /// </summary>
        string EnableSignalName { get; }

        /// <summary>
        /// Returns the IRteInterventionService used by this wrapper
        /// </summary>
        IRteInterventionService RteTestService { get;}

        /// <summary>
        /// Creates IRteEnabledInterventionPoint and corresponding wrapper
        /// </summary>
        void CreateTestPointWrappers();

        /// <summary>
        /// Creates IRteInterventionServiceEnable and corresponding wrapper
        /// </summary>
        void CreateEnableSignalWrapper();

        /// <summary>
        /// Maps a test point onto the service by creating an IRteEnabledInterventionPoint
        /// </summary>
        /// <param name="testPointWrapper"> The mapped point. </param>
        void MapTestPoint(ITestPointWrapper testPointWrapper);

        /// <summary>
        /// Maps a test point onto the service by creating an IRteEnabledInterventionPoint
        /// and adding this to a specified list position
        /// </summary>
        /// <param name="testPointWrapper"> The testPointWrapper to add. </param>
        /// <param name="index"> The list index. </param>
        void MapTestPoint(ITestPointWrapper testPointWrapper, int index);

        /// <summary>
        /// Unmaps a testpoint from the service by beginning to delete it and removing it from the wrapper list
        /// </summary>
        /// <param name="testPointWrapper"> The testPointWrapper to unmap. </param>
        /// <returns> If the process was successfull. </returns>
        bool UnmapTestPoint(ITestPointWrapper testPointWrapper);

        /// <summary>
        /// This checks if the DapModule will always exist if needed
        /// </summary>
        void CheckIfDapModuleNeeded();
    }
}
