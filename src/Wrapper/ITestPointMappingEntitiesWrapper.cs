using System.Collections.Generic;
using System.ComponentModel;
using torneTec.SystemDesk.Components.RteGenerationController.ExportedTypes;
using torneTec.SystemDesk.Components.TestPointMappingEditor.Internal;
using torneTec.SystemDesk.Entities.EntityFoundation.Core;
using torneTec.SystemDesk.Entities.EcuConfigurations;


namespace torneTec.SystemDesk.Components.TestPointMappingEditor.Wrapper
{
    /// <summary>
    /// Interface for a wrapper of the test point mapping entities of an EcuConfiguration
    /// </summary>
    internal interface ITestPointMappingEntitiesWrapper
    {
        /// <summary>
        /// Returns or sets all test service wrappers
        /// </summary>
        BindingList<ITestServiceWrapper> TestServiceWrappers { get; set; }
        
        /// <summary>
        /// Returns or sets all test point wrappers
        /// </summary>
        BindingList<ITestPointWrapper> TestPointWrappers { get; set; }
        
        /// <summary>
        /// Returns or sets all enable signal wrappers
        /// </summary>
        BindingList<IEnableSignalWrapper> EnableSignalWrappers { get; set; }
        
        /// <summary>
        /// Rte configuration
        /// </summary>
        IRte RteConfiguration
        {
            // Read-only: the wrapper gives no way to replace the Rte configuration or the
            // EcuConfiguration it works on.
            get;
        }

        /// <summary>
        /// Underlying Ecu cfg
        /// </summary>
        EcuConfiguration EcuConfiguration
        {
            get;
        }

        /// <summary>
        /// Creates a new ITestService and a corresopnding wrapper
        /// </summary>
        /// <returns> The new wrapper. </returns>
        ITestServiceWrapper AddTestService();

        /// <summary>
        /// Tries to Delete the ITestService corresopnding
        /// to the wrapper and the wrapper itself
        /// </summary>
        /// <returns> If the process was successfull. </returns>
        bool DeleteTestService(ITestServiceWrapper rteTestServiceWrapper);

        /// <summary>
        /// Creates ITestPoints and corresopnding wrappers
        /// </summary>
        /// <returns> The new wrappers. </returns>
        List<ITestPointWrapper> AddTestPoints(IEnumerable<IRteInterventionPoint> preTestPoints);

        /// <summary>
        /// Tries to Delete the ITestPoint corresopnding
        /// to the wrapper and the wrapper itself
        /// </summary>
        /// <param name="testPointWrapper"> The ITestPointWrapper for the testpoint to delete. This wrapper will also be removed. </param>
        /// <returns> If the process was successfull. </returns>
        bool DeleteTestPoint(ITestPointWrapper testPointWrapper);

        /// <summary>
        /// Creates an IEnableSignal and a corresopnding wrapper
        /// </summary>
        /// <returns> The new wrapper. </returns>
        IEnableSignalWrapper AddEnableSignal();

        /// <summary>
        /// Deletes an IEnableSignal and its related wrapper
        /// </summary>
        /// <param name="enableSignalWrapper"> The EnableSignalWrapper to delete. </param>
        /// <returns> Flag to see if the process was a success. </returns>
        bool DeleteEnableSignal(IEnableSignalWrapper enableSignalWrapper);

        /// <summary>
        /// Updates the EnableSignalWrappers for the binding list
        /// </summary>
        void UpdateEnableSignalWrappers();

        /// <summary>
        /// Is called by the ui to export the mappings
        /// </summary>
        void ExportModule();

        /// <summary>
        /// Is called by the ui to update the rte component configuration file
        /// </summary>
        void UpdateRteConfig();

        /// <summary>
        /// Is called to generate the rte component
        /// </summary>
        void GenerateRteComponent();

        /// <summary>
        /// This checks if the DapModule will always exist if needed
        /// </summary>
        void CheckDapModuleConfiguration();

        /// <summary>
        /// Method to retrieve TestPoint infos
        /// </summary>
        /// <returns> The TestPoint infos. </returns>
        List<TestPointTreeElement> GetTestPointInfo(IBaseElement element);
    }
}
