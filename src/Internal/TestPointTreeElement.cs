using torneTec.CmnEcuConfigBaseServices;
using torneTec.SystemDesk.Components.RteGenerationController.ExportedTypes;
using torneTec.SystemDesk.Core;
using torneTec.SystemDesk.Core.Messages;
using torneTec.SystemDesk.Core.UserProtocol;
using torneTec.SystemDesk.Entities.BSWPackages.Communication;
using torneTec.SystemDesk.Entities.BSWPackages.ECUAbstraction;
using torneTec.SystemDesk.Entities.BSWPackages.EcuTools;
using torneTec.SystemDesk.Entities.BSWPackages.ErrorHandling;
using torneTec.SystemDesk.Entities.BSWPackages.MemoryHandling;
using torneTec.SystemDesk.Entities.BSWPackages.MemoryStackSystem;
using torneTec.SystemDesk.Entities.BSWPackages.NVRamAccess;
using torneTec.SystemDesk.Entities.BSWPackages.OnboardDataStoring;
using torneTec.SystemDesk.Entities.BSWPackages.OperatingSystem;
using torneTec.SystemDesk.Entities.BSWPackages.PostRunTimeConfiguration;
using torneTec.SystemDesk.Entities.BSWPackages.RunTimeEnvironment;
using torneTec.SystemDesk.Entities.BSWPackages.RunTimeSupport;
using torneTec.SystemDesk.Entities.BSWPackages.Services;
using torneTec.SystemDesk.Entities.BSWPackages.SwPackageModel;
using torneTec.SystemDesk.Entities.BSWPackages.SystemDescription;
using torneTec.SystemDesk.Entities.BSWPackages.SystemMainContainer;
using torneTec.SystemDesk.Entities.BSWPackages.TypesCommonApplication;
using torneTec.SystemDesk.Entities.BSWPackages.XcpProtocol;
using torneTec.SystemDesk.Entities.ECUExtract.Datatype;
using torneTec.SystemDesk.Entities.ECUExtract.InterfacePolicy;
using torneTec.SystemDesk.Entities.ECUExtract.Mapping;
using torneTec.SystemDesk.Entities.EcuConfigurations;
using torneTec.SystemDesk.Entities.EntityFoundation.Common;
using torneTec.SystemDesk.Entities.EntityFoundation.Core;
using torneTec.SystemDesk.Entities.RTE;
using torneTec.SystemDesk.Entities.SoftwareSystems.BehaviorView;
using torneTec.SystemDesk.Entities.SoftwareSystems.Calibration;
using torneTec.SystemDesk.Entities.SoftwareSystems.Common;
using torneTec.SystemDesk.Entities.SoftwareSystems.Common.BaseTypes;
using torneTec.SystemDesk.Entities.SoftwareSystems.Common.CalPrm;
using torneTec.SystemDesk.Entities.SoftwareSystems.ComponentModel;
using torneTec.SystemDesk.Entities.SoftwareSystems.ComponentModel.SwForcingViewConfiguration;
using torneTec.SystemDesk.Entities.SoftwareSystems.ComponentModel.SystemComponents;
using torneTec.SystemDesk.Entities.SoftwareSystems.DataTypes;
using torneTec.SystemDesk.Entities.SoftwareSystems.Decomposition;
using torneTec.SystemDesk.Entities.SoftwareSystems.Description;
using torneTec.SystemDesk.Entities.SoftwareSystems.DispenserServices;
using torneTec.SystemDesk.Entities.SoftwareSystems.InstanceView;
using torneTec.SystemDesk.Entities.SoftwareSystems.InterfaceElements;
using torneTec.SystemDesk.Entities.SoftwareSystems.InternalBehaviour;
using torneTec.SystemDesk.Entities.SoftwareSystems.InternalBehaviour.DataAccesses;
using torneTec.SystemDesk.Entities.SoftwareSystems.InternalBehaviour.ModeAccesses;
using torneTec.SystemDesk.Entities.SoftwareSystems.InternalBehaviour.ReadWrite;
using torneTec.SystemDesk.Entities.SoftwareSystems.InternalBehaviour.RunnableEntities;
using torneTec.SystemDesk.Entities.SoftwareSystems.ModeDeclarations;
using torneTec.SystemDesk.Entities.SoftwareSystems.Modes;
using torneTec.SystemDesk.Entities.SoftwareSystems.PhysicalDataTypes;
using torneTec.SystemDesk.Entities.SoftwareSystems.PortInterfaces;
using torneTec.SystemDesk.Entities.SoftwareSystems.SwGraph;
using torneTec.SystemDesk.Entities.SoftwareSystems.SwMapping;
using torneTec.SystemDesk.Entities.SoftwareSystems.SwServices;
using torneTec.SystemDesk.Entities.SoftwareSystems.TimingExtensions;
using torneTec.SystemDesk.Entities.SoftwareSystems.TimingExtensions.Constraints;
using torneTec.SystemDesk.Entities.SoftwareSystems.TimingExtensions.EventControlled;
using torneTec.SystemDesk.Entities.SoftwareSystems.TimingExtensions.ModeAccess;
using torneTec.SystemDesk.Entities.SoftwareSystems.TimingExtensions.Recording;
using torneTec.SystemDesk.Entities.SoftwareSystems.TimingExtensions.SamplesWithLabel;
using torneTec.SystemDesk.Entities.SoftwareSystems.TimingExtensions.TimingClients;
using torneTec.SystemDesk.Entities.SoftwareSystems.TimingExtensions.Timings;
using torneTec.SystemDesk.Entities.SoftwareSystems.Types;
using torneTec.SystemDesk.Entities.SoftwareSystems.ValueSpecifications;

namespace torneTec.SystemDesk.Components.TestPointMappingEditor.Internal
{
    /// <summary>
    /// Pairs a testpoint with the model element it watches. Both values are fixed at construction;
    /// Kind and Name are read live from the testpoint, so they follow later changes to it.
    /// </summary>
    internal class TestPointTreeElement
    {
        #region public

        /// <summary>
        /// Kind of a testpoint.
        /// </summary>
        public EnumRteInterventionPointKind Kind { get { return PreTestPoint.RteInterventionPointKind; } }

        /// <summary>
        /// Name of the testpoint.
        /// </summary>
        public string Name { get { return PreTestPoint.GetName(); } }

        /// <summary>
        /// Testpoint that holds the information of the TestPointTreeElement
        /// </summary>
        public IRteInterventionPoint PreTestPoint { get; private set; }

        /// <summary>
        /// Reference to the element, which is managed by this testpoint.
        /// </summary>
        public IBaseElement AssociatedElement { get; private set; }

        #endregion
        #region constructor

        /// <summary>
        /// Constructor of TestPointTreeElement, which adds an testpoint and stores the concerning data.
        /// </summary>
        /// <param name="associated"></param>
        /// <param name="preTestPoint"></param>
        public TestPointTreeElement(IBaseElement associated, IRteInterventionPoint preTestPoint)
        {
            // Neither argument is checked for null. A null testpoint only fails later, when Kind
            // or Name is read.
            PreTestPoint = preTestPoint;
            AssociatedElement = associated;
        }

        #endregion
    }
}
