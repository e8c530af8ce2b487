/*
 * Keeps the editor-facing wrapper lists for test services, test points and enable signals in step
 * with the Rte module of one ECU configuration. The constructor finds the Rte module and runs the
 * BSW plugin update on it. It then builds an IRte wrapper through a ModuleManager and reads the
 * intervention flag, and UpdateFromMappingEntities fills the three BindingLists from that wrapper.
 * Each add or delete edits both a BindingList and the IRte collections, then writes the IRte state
 * back into the module with ExportModule and refreshes through UpdateRteConfig or
 * GenerateRteComponent. GetTestPointInfo builds candidate intervention points in a separate IRte
 * for one model element, and MapTestPointsToTestService asks the RTE generation controller about
 * compatibility before it maps anything.
 */
#region using directives

using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;

using torneTec.CmnEcuConfigBaseServices;
using torneTec.SystemDesk.Components.RteGenerationController.ExportedTypes;
using torneTec.SystemDesk.Components.TestPointMappingEditor.Internal;
using torneTec.SystemDesk.Components.TestPointMappingEditor.Messages;
using torneTec.SystemDesk.Components.TestPointMappingEditor.Presentation;
using torneTec.SystemDesk.Components.TestPointMappingEditor.Properties;
using torneTec.SystemDesk.Entities.EcuConfigurations;
using torneTec.SystemDesk.Entities.EntityFoundation.Core;
using torneTec.SystemDesk.Entities.SoftwareSystems.InterfaceElements;
using torneTec.SystemDesk.Entities.SoftwareSystems.InternalBehaviour;
using torneTec.SystemDesk.Entities.SoftwareSystems.SoftwareComponent;
using torneTec.SystemDesk.Libraries.EcuConfigurationServices.WrapperEntityImportExport;

#endregion

namespace torneTec.SystemDesk.Components.TestPointMappingEditor.Wrapper
{

    /// <summary>
    /// Wrapper for the Entities of the TestPointMappingEditor
    /// 
    /// With this Wrapper the existing Entities (inBuild, Exported, Tornetec) become
    /// WrapperEntities to make a simpler access to them and to make the
    /// TestPointMappingEditorPart more readable
    /// </summary>
    class TestPointMappingEntitiesWrapper : ITestPointMappingEntitiesWrapper
    {

        #region Fields

        /// <summary>
        /// Owning editor part. It supplies RpBswPluginManager and RpRteGenerationController, and
        /// every plugin run, compatibility check, update and generation in this class goes through
        /// them.
        /// </summary>
        private readonly Internal.TestPointMappingEditorPart part;
        /// <summary>
        /// Shared by the IRte wrapper built in the constructor and by each temporary IRte built in
        /// GetTestPointInfo.
        /// </summary>
        private readonly ModuleManager moduleManager;
        /// <summary>
        /// Copy of RteIntervention.RteInterventionEnabled, read once at construction. The
        /// RteInterventionEnabled setter compares against it, so setting the value it already holds
        /// skips both the write and the export.
        /// </summary>
        private bool interventionEnabled;

        #endregion

        #region Constructor

        /// <summary>
        /// Order matters here. The module is found and updated by the plugin before the IRte
        /// wrapper is created, so the wrapper reads the updated configuration. UpdateRteConfig runs
        /// last because it needs RteModuleConfiguration, the flag and RteConfiguration to be set.
        /// </summary>
        internal TestPointMappingEntitiesWrapper(Internal.TestPointMappingEditorPart part, EcuConfiguration ecuConfiguration)
        {
            this.part = part;

            EcuConfiguration = ecuConfiguration;

            // The lists start empty; UpdateFromMappingEntities fills them, not the constructor.
            TestServiceWrappers = new BindingList<ITestServiceWrapper>();
            TestPointWrappers = new BindingList<ITestPointWrapper>();
            EnableSignalWrappers = new BindingList<IEnableSignalWrapper>();
            
            moduleManager = new ModuleManager();

            // Takes the first module whose definition reference ends with "Rte". With no match the
            // property stays null and no plugin update runs.
            RteModuleConfiguration = ecuConfiguration.Modules.FirstOrDefault(
                p => p.DefinitionReference.EndsWith("Rte"));

            if (RteModuleConfiguration != null)
            {
                // Exact, culture-invariant comparison. A module whose reference only ends with
                // "Rte" but differs from this path leaves the flag false, and then
                // UpdateRteConfig, GenerateRteComponent and the three private Add... methods
                // return without doing anything.
                IsTornetecRteConfiguration = "/torneTec/Rte".Equals(RteModuleConfiguration.DefinitionReference, StringComparison.InvariantCulture);

                // initially updates the RTE config even if it has not been perfomed before
                part.RpBswPluginManager.RunBswPlugin(RteModuleConfiguration, "Update Rte Configuration");
            }

            // Runs even when no Rte module was found. The check below and the guards in many
            // methods test RteConfiguration for null before they use it.
            RteConfiguration = Helper.CreateEcuConfigurationWrapper<IRte>(RteModuleConfiguration, moduleManager);

            if (RteConfiguration != null)
            {
                // Seeds the cached flag from the loaded configuration; when there is no wrapper it
                // stays false.
                interventionEnabled = RteConfiguration.RteIntervention.RteInterventionEnabled;
            }

            UpdateRteConfig();
        }

        #endregion

        #region Public Members

        /// <summary>
        /// BindingLists, so bound controls see additions and removals. They hold wrappers rather
        /// than the IRte containers, and the private methods match wrappers back to containers by
        /// reference or by ToString().
        /// </summary>
        public BindingList<ITestServiceWrapper> TestServiceWrappers { get; set; }
        public BindingList<ITestPointWrapper> TestPointWrappers { get; set; }
        public BindingList<IEnableSignalWrapper> EnableSignalWrappers { get; set; }

        public EcuConfiguration EcuConfiguration { get; private set; }

        public IRte RteConfiguration { get; private set; }
        public ModuleConfiguration RteModuleConfiguration { get; private set; }
        /// <summary>
        /// True only when the Rte module's definition reference equals the exact path tested in the
        /// constructor. It gates the update, generation and wrapper-filling methods.
        /// </summary>
        public bool IsTornetecRteConfiguration { get; private set; }
        public bool RteInterventionEnabled
        {
            get
            {
                return interventionEnabled;
            }
            // A real change writes the value into the IRte wrapper and exports the module at once,
            // so the new value reaches the module configuration without a separate save step.
            set 
            {
                if (interventionEnabled != value)
                {
                    interventionEnabled = value;
                    RteConfiguration.RteIntervention.RteInterventionEnabled = value;
                    ExportModule();
                }
            }
        }

        /// <summary>
        /// Services are handled first because creating a service wrapper also creates its test
        /// point and enable signal wrappers. UpdateMappedWrappers then copies those into the global
        /// lists, so the two Add... passes that follow only add containers that still have no
        /// wrapper. Any exception is shown as an error message and does not propagate to the
        /// caller.
        /// </summary>
        internal void UpdateFromMappingEntities()
        {
            try
            {
                AddTestServices();
                UpdateMappedWrappers();
                AddUnmappedTestPoints();
                AddUnlinkedEnableSignals();
            }
            catch (Exception e)
            {
                new ErrUnhandledException(e.Message + "\n" + e.StackTrace).Submit().Display();
            }
        }

        /// <summary>
        /// Builds the candidate test points for one model element. Points derived from each access
        /// to the element go into a fresh empty IRte, the generation controller updates that list,
        /// and each result is paired with the element as a tree node. Returns null for a null
        /// element; an element of none of the four handled types adds no points before the
        /// controller update.
        /// </summary>
        public List<TestPointTreeElement> GetTestPointInfo(IBaseElement element)
        {
            if (element == null)
            {
                return null;
            }

            // Separate from RteConfiguration; AddTestPoints is the method that copies chosen
            // candidates into RteConfiguration.
            IRte tempRte = Helper.CreateEmptyEcuConfigurationWrapper<IRte>(RteModuleConfiguration, moduleManager);

            if (element is DataElementValue)
            {
                DataElementValue dataElementValue = (DataElementValue)element;

                // if a runnable uses the data element as a sender then it has to be written from outside the runnable
                // => data provide point read and write permission from outside the runnable
                // if a runnable uses the data element as a receiver then it has to be read from outside the runnable
                // => data receive point read and write permission from outside the runnable
                // if a runnable requires writing permission on its data access its permission has to be set
                foreach (RunnableValue runnable in dataElementValue.GetAccessingRunnables())
                {
                    foreach (DataAccessDetailValue access in runnable.DataAccess)
                    {
                        // A runnable can access several interface elements, and only the accesses
                        // bound to this element produce points.
                        if (access.AssociatedInterfaceElement != dataElementValue)
                        {
                            continue;
                        }

                        // Receive points get value points named after the access and companions
                        // named access + "_Status" of kind ReadDataStatus. Within this branch the
                        // points differ in which reference property is set to string.Empty after
                        // SetElementReference: DataReadAccessRef for the first pair,
                        // DataReceivePointRef for the second.
                        if (access.AccessType == DataAccessTypeEnum.ReceivePoint)
                        {
                            IRteInterventionPoint readInterventionpoint = tempRte.RteIntervention.RteInterventionPoint.AddNew(access.Name);
                            Helper.SetElementReference(access, readInterventionpoint);
                            readInterventionpoint.DataReadAccessRef = string.Empty;

                            IRteInterventionPoint readStatusPoint = tempRte.RteIntervention.RteInterventionPoint.AddNew(access.Name + "_Status");
                            Helper.SetElementReference(access, readStatusPoint);
                            readStatusPoint.DataReadAccessRef = string.Empty;
                            readStatusPoint.RteInterventionPointKind = EnumRteInterventionPointKind.ReadDataStatus;

                            readInterventionpoint = tempRte.RteIntervention.RteInterventionPoint.AddNew(access.Name);
                            Helper.SetElementReference(access, readInterventionpoint);
                            readInterventionpoint.DataReceivePointRef = string.Empty;

                            readStatusPoint = tempRte.RteIntervention.RteInterventionPoint.AddNew(access.Name + "_Status");
                            Helper.SetElementReference(access, readStatusPoint);
                            readStatusPoint.DataReceivePointRef = string.Empty;
                            readStatusPoint.RteInterventionPointKind = EnumRteInterventionPointKind.ReadDataStatus;
                        }
                        else if (access.AccessType == DataAccessTypeEnum.SendPoint)
                        {
                            // Send points follow the same naming and status pattern. The
                            // properties set to string.Empty are DataWriteAccessRef and
                            // DataSendPointRef.
                            IRteInterventionPoint writeInterventionpoint = tempRte.RteIntervention.RteInterventionPoint.AddNew(access.Name);
                            Helper.SetElementReference(access, writeInterventionpoint);
                            writeInterventionpoint.DataWriteAccessRef = string.Empty;

                            IRteInterventionPoint writeStatus = tempRte.RteIntervention.RteInterventionPoint.AddNew(access.Name + "_Status");
                            Helper.SetElementReference(access, writeStatus);
                            writeStatus.DataWriteAccessRef = string.Empty;
                            writeStatus.RteInterventionPointKind = EnumRteInterventionPointKind.ReadDataStatus;

                            writeStatus = tempRte.RteIntervention.RteInterventionPoint.AddNew(access.Name + "_Status");
                            Helper.SetElementReference(access, writeStatus);
                            writeStatus.DataWriteAccessRef = string.Empty;
                            writeStatus.RteInterventionPointKind = EnumRteInterventionPointKind.ReadDataStatus;

                            writeStatus = tempRte.RteIntervention.RteInterventionPoint.AddNew(access.Name + "_Status");
                            Helper.SetElementReference(access, writeStatus);
                            writeStatus.DataWriteAccessRef = string.Empty;
                            writeStatus.RteInterventionPointKind = EnumRteInterventionPointKind.ReadDataStatus;

                            writeInterventionpoint = tempRte.RteIntervention.RteInterventionPoint.AddNew(access.Name);
                            Helper.SetElementReference(access, writeInterventionpoint);
                            writeInterventionpoint.DataSendPointRef = string.Empty;

                            writeStatus = tempRte.RteIntervention.RteInterventionPoint.AddNew(access.Name + "_Status");
                            Helper.SetElementReference(access, writeStatus);
                            writeStatus.DataSendPointRef = string.Empty;
                            writeStatus.RteInterventionPointKind = EnumRteInterventionPointKind.ReadDataStatus;
                        }
                        else if (access.AccessType == DataAccessTypeEnum.ModeSwitchAck)
                        {
                            // Mode switch acknowledgements get a value point plus "_Status"
                            // points, and each of them has only DataWriteAccessRef set to
                            // string.Empty.
                            IRteInterventionPoint writeDataMode = tempRte.RteIntervention.RteInterventionPoint.AddNew(access.Name);
                            Helper.SetElementReference(access, writeDataMode);
                            writeDataMode.DataWriteAccessRef = string.Empty;

                            IRteInterventionPoint writeDataModeStatus = tempRte.RteIntervention.RteInterventionPoint.AddNew(access.Name + "_Status");
                            Helper.SetElementReference(access, writeDataModeStatus);
                            writeDataModeStatus.DataWriteAccessRef = string.Empty;
                            writeDataModeStatus.RteInterventionPointKind = EnumRteInterventionPointKind.ReadDataStatus;

                            writeDataModeStatus = tempRte.RteIntervention.RteInterventionPoint.AddNew(access.Name + "_Status");
                            Helper.SetElementReference(access, writeDataModeStatus);
                            writeDataModeStatus.DataWriteAccessRef = string.Empty;
                            writeDataModeStatus.RteInterventionPointKind = EnumRteInterventionPointKind.ReadDataStatus;

                            writeDataModeStatus = tempRte.RteIntervention.RteInterventionPoint.AddNew(access.Name + "_Status");
                            Helper.SetElementReference(access, writeDataModeStatus);
                            writeDataModeStatus.DataWriteAccessRef = string.Empty;
                            writeDataModeStatus.RteInterventionPointKind = EnumRteInterventionPointKind.ReadDataStatus;
                        }
                        else
                        {
                            // Any other access type gets one value point and one "_Status" point,
                            // with no reference property overwritten.
                            IRteInterventionPoint insDataAccess = tempRte.RteIntervention.RteInterventionPoint.AddNew(access.Name);
                            Helper.SetElementReference(access, insDataAccess);
                            IRteInterventionPoint insStatus = tempRte.RteIntervention.RteInterventionPoint.AddNew(access.Name + "_Status");
                            Helper.SetElementReference(access, insStatus);
                            insStatus.RteInterventionPointKind = EnumRteInterventionPointKind.ReadDataStatus;
                        }
                    }
                }
            }
            else if (element is EventMessageValue)
            {
                EventMessageValue interfaceElement = (EventMessageValue)element;
                AtomicSoftwareComponentValue asw;
                // The third owner up must be an atomic software component; for any other owner
                // chain this branch adds no points.
                if ((asw = interfaceElement.Owner.Owner.Owner as AtomicSoftwareComponentValue) != null)
                {
                    List<InternalBehaviourEntityValue> selectedInternalBehaviours = EcuConfiguration.GetAllSelectedInternalBehaviors();

                    foreach (InternalBehaviourEntityValue ib in asw.InternalBehaviours)
                    {
                        // Only the first of the component's internal behaviours that is selected
                        // in the ECU configuration is searched. The break after it ends the loop
                        // even if another selected behaviour follows.
                        if (selectedInternalBehaviours.Contains(ib))
                        {
                            foreach (RunnableValue runnable in ib.Runnables)
                            {
                                foreach (DataAccessDetailValue access in runnable.DataAccess)
                                {
                                    if (access.AssociatedInterfaceElement == interfaceElement)
                                    {
                                        IRteInterventionPoint operationInvoked = tempRte.RteIntervention.RteInterventionPoint.AddNew(access.Name);
                                        Helper.SetElementReference(access, operationInvoked);
                                        IRteInterventionPoint operationInvokedStatus = tempRte.RteIntervention.RteInterventionPoint.AddNew(access.Name + "_Status");
                                        Helper.SetElementReference(access, operationInvokedStatus);
                                        operationInvokedStatus.RteInterventionPointKind = EnumRteInterventionPointKind.ReadDataStatus;
                                    }
                                }
                            }

                            break;
                        }
                    }
                }
            }
            else if (element is OperationValue)
            {
                OperationValue operationValue = (OperationValue)element;
                foreach (RunnableValue runnable in operationValue.GetAccessingRunnables())
                {
                    foreach (OperationAccessDetailValue access in runnable.OperationAccess)
                    {
                        if (access.AssociatedOperation == operationValue)
                        {
                            // Every matching operation access gets a ReadDataStatus point named
                            // access + "_<status>". A synchronous access adds a second point with
                            // the same name and kind.
                            IRteInterventionPoint beginAccess = tempRte.RteIntervention.RteInterventionPoint.AddNew(access.Name + "_<status>");
                            Helper.SetElementReference(access, beginAccess);
                            beginAccess.RteInterventionPointKind = EnumRteInterventionPointKind.ReadDataStatus;

                            if (access.AccessType == OperationAccessTypeEnum.Synchronous)
                            {
                                IRteInterventionPoint endAccess = tempRte.RteIntervention.RteInterventionPoint.AddNew(access.Name + "_<status>");
                                Helper.SetElementReference(access, endAccess);
                                endAccess.RteInterventionPointKind = EnumRteInterventionPointKind.ReadDataStatus;
                            }

                            // Argument points carry direction markers in their names. Read mode
                            // gives "_>" + name + ">" of kind WriteArgument, Write mode gives "_<"
                            // + name + "<" of kind ReadArgument, and ReadWrite gives both. For
                            // access "Call" and a ReadWrite argument "x" the names are "Call_>x>"
                            // and "Call_<x<". Any other mode adds nothing.
                            foreach (OperationArgumentValue operationArgument in operationValue.Arguments)
                            {
                                switch (operationArgument.ArgumentMode)
                                {

                                    case ArgumentModeEnum.Read:
                                        {
                                            IRteInterventionPoint arg = tempRte.RteIntervention.RteInterventionPoint.AddNew(access.Name + "_>" + operationArgument.Name + ">");
                                            Helper.SetElementReference(access, arg);
                                            // The argument point gets references to both the
                                            // access and the argument.
                                            Helper.SetElementReference(operationArgument, arg);
                                            arg.RteInterventionPointKind = EnumRteInterventionPointKind.WriteArgument;
                                        }
                                        break;

                                    case ArgumentModeEnum.ReadWrite:
                                        {
                                            IRteInterventionPoint argWrite = tempRte.RteIntervention.RteInterventionPoint.AddNew(access.Name + "_>" + operationArgument.Name + ">");
                                            Helper.SetElementReference(access, argWrite);
                                            Helper.SetElementReference(operationArgument, argWrite);
                                            argWrite.RteInterventionPointKind = EnumRteInterventionPointKind.WriteArgument;

                                            IRteInterventionPoint argRead = tempRte.RteIntervention.RteInterventionPoint.AddNew(access.Name + "_<" + operationArgument.Name + "<");
                                            Helper.SetElementReference(access, argRead);
                                            Helper.SetElementReference(operationArgument, argRead);
                                            argRead.RteInterventionPointKind = EnumRteInterventionPointKind.ReadArgument;
                                        }
                                        break;

                                    case ArgumentModeEnum.Write:
                                        {
                                            IRteInterventionPoint argRead = tempRte.RteIntervention.RteInterventionPoint.AddNew(access.Name + "_<" + operationArgument.Name + "<");
                                            Helper.SetElementReference(access, argRead);
                                            Helper.SetElementReference(operationArgument, argRead);
                                            argRead.RteInterventionPointKind = EnumRteInterventionPointKind.ReadArgument;
                                        }
                                        break;
                                }
                            }
                        }
                    }
                }
            }
            else if (element is InterRunnableVariableValue)
            {
                InterRunnableVariableValue interRunnableVariable = (InterRunnableVariableValue)element;
                InternalBehaviourEntityValue internalBehaviour;
                // Only variables owned by an internal behaviour are handled, and only that
                // behaviour's own runnables are searched.
                if ((internalBehaviour = interRunnableVariable.Owner as InternalBehaviourEntityValue) != null)
                {
                    foreach (RunnableValue runnable in internalBehaviour.Runnables)
                    {
                        foreach (UsedInterRunnableVariableDetailValue access in runnable.UsedInterRunnableVariablesDetail)
                        {
                            if (access.AssociatedVariable == interRunnableVariable)
                            {
                                // An access of any type other than ReadWrite yields one point
                                // named after the access. ReadWrite yields two points, suffixed
                                // "R" and "W", passed together to SetElementReference; for access
                                // "Var" that gives "VarR" and "VarW".
                                if (access.AccessType != VariableAccessType.ReadWrite)
                                {
                                    IRteInterventionPoint readWriteAccess = tempRte.RteIntervention.RteInterventionPoint.AddNew(access.Name);
                                    Helper.SetElementReference(access, readWriteAccess);
                                }
                                else
                                {
                                    IRteInterventionPoint readAccess = tempRte.RteIntervention.RteInterventionPoint.AddNew(access.Name + "R");
                                    IRteInterventionPoint writeAccess = tempRte.RteIntervention.RteInterventionPoint.AddNew(access.Name + "W");
                                    Helper.SetElementReference(access, readAccess, writeAccess);
                                }
                            }
                        }
                    }
                }
            }

            IList<IRteInterventionPoint> tempTestPoints = tempRte.RteIntervention.RteInterventionPoint;
            // The controller takes the list by ref and may change or replace it, so the tree nodes
            // are built from the list as it stands after the call.
            part.RpRteGenerationController.UpdateTestPointConfiguration(ref tempTestPoints);
            List<TestPointTreeElement> testPointNodes = tempTestPoints.Select(
                testPoint => new TestPointTreeElement(element, testPoint)).ToList();

            return testPointNodes;
        }

        /// <summary>
        /// Pass-through to the controller. The list is passed by ref, so the caller must read it
        /// back after the call to see which points the controller kept.
        /// </summary>
        public bool CheckTestPointCompatibility(ref IList<IRteInterventionPoint> testPoints)
        {
            return part.RpRteGenerationController.CheckTestPointCompatibility(ref testPoints);
        }

        /// <summary>
        /// Hands the current IRte state to the controller's update. It returns quietly unless the
        /// Rte module, the flag and the wrapper are all in place, and any exception is shown as an
        /// error message.
        /// </summary>
        public void UpdateRteConfig()
        {
            if (RteModuleConfiguration == null || !IsTornetecRteConfiguration || RteConfiguration == null)
            {
                return;
            }

            try
            {
                part.RpRteGenerationController.UpdateTornetecRteConfiguration(RteModuleConfiguration, RteConfiguration);
            }
            catch (Exception e)
            {
                new ErrUnhandledException(e.Message + "\n" + e.StackTrace).Submit().Display();
            }
        }

        /// <summary>
        /// Uses the same guard as UpdateRteConfig. After generation the module is exported so the
        /// IRte state reaches the module configuration. If generation throws, the export is skipped
        /// and the error is shown.
        /// </summary>
        public void GenerateRteComponent()
        {
            if (RteModuleConfiguration == null || !IsTornetecRteConfiguration || RteConfiguration == null)
            {
                return;
            }

            try
            {
                part.RpRteGenerationController.GenerateRteComponent(RteModuleConfiguration, RteConfiguration);
                ExportModule();
            }
            catch (Exception e)
            {
                new ErrUnhandledException(e.Message + "\n" + e.StackTrace).Submit().Display();
            }
        }

        public ITestServiceWrapper AddTestService()
        {
            // Uses the default name from the resources.
            return AddTestService(Resources.TestServiceDefaultName);
        }

        /// <summary>
        /// Returns null without changes when the ECU configuration is missing or deleted or no IRte
        /// wrapper exists. Otherwise the container is added to the IRte first, then wrapped, listed
        /// and exported, and the Rte component is regenerated.
        /// </summary>
        public ITestServiceWrapper AddTestService(string name)
        {
            if (EcuConfiguration == null || EcuConfiguration.IsDeleted || RteConfiguration == null)
            {
                return null;
            }

            ITestServiceWrapper testService = new TestServiceWrapper(RteConfiguration.RteIntervention.RteInterventionService.AddNew(name), this);

            TestServiceWrappers.Add(testService);

            ExportModule();

            GenerateRteComponent();

            return testService;
        }

        /// <summary>
        /// Returns false without changes under the same guard. The service's points are unmapped
        /// before its container is removed from the IRte.
        /// </summary>
        public bool DeleteTestService(ITestServiceWrapper testServiceWrapper)
        {
            if (EcuConfiguration == null || EcuConfiguration.IsDeleted || RteConfiguration == null)
            {
                return false;
            }

            TestServiceWrappers.Remove(testServiceWrapper);

            // Iterates from the end, so the remaining indices stay valid if UnmapTestPoint removes
            // the entry from this same list.
            for (int i = testServiceWrapper.TestPointWrappers.Count - 1; i >= 0; i--)
            {
                ITestPointWrapper testPointWrapper = testServiceWrapper.TestPointWrappers[i];
                testServiceWrapper.UnmapTestPoint(testPointWrapper);
            }

            RteConfiguration.RteIntervention.RteInterventionService.Remove(testServiceWrapper.RteTestService);

            ExportModule();

            GenerateRteComponent();

            return true;
        }

        /// <summary>
        /// Copies each candidate, such as those from GetTestPointInfo, into RteConfiguration as a
        /// new container with the same name, kind and all eight reference properties, and wraps it
        /// as a test point. Returns the new wrappers, an empty list for empty input, or null under
        /// the usual guard.
        /// </summary>
        public List<ITestPointWrapper> AddTestPoints(IEnumerable<IRteInterventionPoint> preTestPoints)
        {
            if (EcuConfiguration == null || EcuConfiguration.IsDeleted || RteConfiguration == null)
            {
                return null;
            }

            List<ITestPointWrapper> testPointWrappers = new List<ITestPointWrapper>();

            foreach (IRteInterventionPoint preTestPoint in preTestPoints)
            {
                IRteInterventionPoint testPoint = RteConfiguration.RteIntervention.RteInterventionPoint.AddNew(preTestPoint.GetName());
                testPoint.RteInterventionPointKind = preTestPoint.RteInterventionPointKind;
                testPoint.DataReadAccessRef = preTestPoint.DataReadAccessRef;
                testPoint.DataReceivePointRef = preTestPoint.DataReceivePointRef;
                testPoint.DataSendPointRef = preTestPoint.DataSendPointRef;
                testPoint.DataWriteAccessRef = preTestPoint.DataWriteAccessRef;
                testPoint.ReadVariableRef = preTestPoint.ReadVariableRef;
                testPoint.WriteVariableRef = preTestPoint.WriteVariableRef;
                testPoint.OperationArgumentRef = preTestPoint.OperationArgumentRef;
                testPoint.ServerCallPointRef = preTestPoint.ServerCallPointRef;

                ITestPointWrapper testPointWrapper = new TestPointWrapper(testPoint, this);
                TestPointWrappers.Add(testPointWrapper);

                testPointWrappers.Add(testPointWrapper);
            }

            // Export and update run once after the loop, not once per point.
            ExportModule();

            UpdateRteConfig();

            return testPointWrappers;
        }

        /// <summary>
        /// Removes the wrapper from the global list, unmaps it from its service if it is mapped,
        /// then deletes its container from the IRte. Returns false without changes under the usual
        /// guard.
        /// </summary>
        public bool DeleteTestPoint(ITestPointWrapper testPointWrapper)
        {
            if (EcuConfiguration == null || EcuConfiguration.IsDeleted || RteConfiguration == null)
            {
                return false;
            }

            TestPointWrappers.Remove(testPointWrapper);

            if (testPointWrapper.IsMapped)
            {
                testPointWrapper.TestServiceWrapper.UnmapTestPoint(testPointWrapper);
            }

            RteConfiguration.RteIntervention.RteInterventionPoint.Remove(testPointWrapper.TestPoint);

            ExportModule();

            UpdateRteConfig();

            return true;
        }

        /// <summary>
        /// Maps a list of TestPoints is a specified index to a TestService
        /// if any TestPoints can not be mapped the method will return false and
        /// the incompatible list will have the incompatible TestPoints
        /// </summary>
        public bool MapTestPointsToTestService(IEnumerable<ITestPointWrapper> testPointWrappers, ITestServiceWrapper testServiceWrapper, out List<ITestPointWrapper> incompatible, int index = -1)
        {
            // Null or empty input maps nothing and sets incompatible to null rather than to an
            // empty list.
            if (testPointWrappers == null || !testPointWrappers.Any())
            {
                incompatible = null;
                return false;
            }

            // the TestPoints selected to be mapped must be checked if they are compatible if they can be mapped
            // the underlying RteInterventionPoints of the wrappers for the algorithm, those being mapped and
            // those the TestService already has
            Dictionary<IRteInterventionPoint, ITestPointWrapper> reverseDict = testPointWrappers.Concat(testServiceWrapper.TestPointWrappers).Distinct().ToDictionary(wrapper => wrapper.TestPoint);

            // all the underlying RteInterventionPoints of currently mapped TestPoints, if no mapping is existing
            // the list is empty
            List<IRteInterventionPoint> preMappedTestPoints = new List<IRteInterventionPoint>();

            if (testServiceWrapper.TestPointWrappers.Count > 0)
            {
                preMappedTestPoints.AddRange(testServiceWrapper.TestPointWrappers.Select(tp => tp.TestPoint));
            }

            // the underlying RteInterventionPoints of the TestPoints that should be mapped to the TestService
            preMappedTestPoints.AddRange(testPointWrappers.Select(tp => tp.TestPoint));

            // the check only checks inter-testservice compatibility
            IList<IRteInterventionPoint> checkList = new List<IRteInterventionPoint>(preMappedTestPoints);
            // From here on incompatible is a fresh list, and it stays empty when the check passes.
            incompatible = new List<ITestPointWrapper>();
            if (!CheckTestPointCompatibility(ref checkList))
            {
                // When the check fails it shrinks checkList to the points it accepts, so every
                // pre-mapped point missing from checkList is reported as incompatible. The lookup
                // goes through reverseDict, which holds the wrappers being mapped now and those
                // the service already has.
                incompatible.AddRange(preMappedTestPoints.Where(tp => !checkList.Contains(tp)).Select(tp => reverseDict[tp]));
            }

            // Only points the check kept are mapped, and rejected ones stay where they were. A
            // kept point that is already mapped, to this or another service, is unmapped first.
            foreach (ITestPointWrapper testPointWrapper in testPointWrappers)
            {
                if (checkList.Contains(testPointWrapper.TestPoint))
                {
                    if (testPointWrapper.IsMapped)
                    {
                        testPointWrapper.TestServiceWrapper.UnmapTestPoint(testPointWrapper);
                    }

                    // With a valid index the points are inserted one after another from that
                    // position: index 2 with three points gives positions 2, 3 and 4, because the
                    // count grows with each insert. An index of -1, or one at or past the current
                    // count, appends.
                    if (index > -1 && index < testServiceWrapper.TestPointWrappers.Count)
                    {
                        testServiceWrapper.MapTestPoint(testPointWrapper, index++);
                    }
                    else
                    {
                        testServiceWrapper.MapTestPoint(testPointWrapper);
                    }

                    // Generation runs only when the service holds exactly one point after this
                    // mapping, which happens when its first point has just been added.
                    if (testServiceWrapper.TestPointWrappers.Count == 1)
                    {
                        GenerateRteComponent();
                    }
                }
            }
            
            // True only when no point was rejected. Points that passed are mapped even when this
            // returns false.
            return incompatible.Count == 0;
        }

        /// <summary>
        /// Adds an enable signal container by passing null as the AddNew argument, then wraps,
        /// lists and exports it. Unlike AddTestService it does not regenerate the Rte component.
        /// </summary>
        public IEnableSignalWrapper AddEnableSignal()
        {
            if (EcuConfiguration == null || EcuConfiguration.IsDeleted || RteConfiguration == null)
            {
                return null;
            }

            IEnableSignalWrapper enableSignalWrapper = new EnableSignalWrapper(RteConfiguration.RteIntervention.RteInterventionServiceEnable.AddNew(null), this);

            EnableSignalWrappers.Add(enableSignalWrapper);

            ExportModule();

            return enableSignalWrapper;
        }

        /// <summary>
        /// Removes the wrapper and its container, then exports. Returns false without changes under
        /// the usual guard.
        /// </summary>
        public bool DeleteEnableSignal(IEnableSignalWrapper enableSignalWrapper)
        {
            if (EcuConfiguration == null || EcuConfiguration.IsDeleted || RteConfiguration == null)
            {
                return false;
            }

            EnableSignalWrappers.Remove(enableSignalWrapper);

            RteConfiguration.RteIntervention.RteInterventionServiceEnable.Remove(enableSignalWrapper.EnableSignal);

            ExportModule();

            return true;
        }

        /// <summary>
        /// Stale wrappers are removed first, then the wrappers held by services are refreshed and
        /// listed, and only then are the remaining containers wrapped. Because that last pass
        /// matches by ToString(), a container already wrapped by a service is not wrapped a second
        /// time.
        /// </summary>
        public void UpdateEnableSignalWrappers()
        {
            RemoveObsoleteEnableSignalWrappers();
            UpdateMappedWrappers();
            AddUnlinkedEnableSignals();
        }

        /// <summary>
        /// exports the currently edited Rte Module into the EcuConfiguration
        /// </summary>
        public void ExportModule()
        {
            // The flag stops the editor control from refreshing while the export changes the
            // configuration. It is reset afterwards, also when the export throws.
            TestPointMappingEditorControl.AvoidRefresh = true;
            try
            {
                // Writes the IRte wrapper's state into the module configuration.
                EntityExport.Export(RteModuleConfiguration, RteConfiguration);
            }
            finally
            {
                TestPointMappingEditorControl.AvoidRefresh = false;
            }
        }

        /// <summary>
        /// Adds a Dap module from the default definition and file name in the resources when no
        /// module reference ends with "/Dap". An existing Dap module is left unchanged.
        /// </summary>
        public void CheckDapModuleConfiguration()
        {
            ModuleConfiguration dapConfiguration = EcuConfiguration.Modules.FirstOrDefault(m => m.DefinitionReference.EndsWith("/Dap", StringComparison.InvariantCulture));

            if (dapConfiguration == null)
            {
                // a Dap ModuleConfiguration is needed but it does not exist, add one
                dapConfiguration = EcuConfiguration.AddNewModuleConfiguration(Resources._DefaultDapDefinition);
                dapConfiguration.DefinitionFilename = Resources._DefaultDapDefFilename;
            }
        }

        #endregion

        #region Private Methods

        /// <summary>
        /// adds wrappers for the enable signals of the Rte Module that are not wrapped yet
        /// </summary>
        private void AddUnlinkedEnableSignals()
        {
            // Does nothing unless the flag is set. A wrapper counts as present when its
            // container's ToString() equals this container's.
            if (RteConfiguration == null || !IsTornetecRteConfiguration)
            {
                return;
            }

            foreach (IRteInterventionServiceEnable enableSignal in RteConfiguration.RteIntervention.RteInterventionServiceEnable)
            {
                IEnableSignalWrapper enableSignalWrapper = EnableSignalWrappers.FirstOrDefault(
                    t => t.EnableSignal.ToString() == enableSignal.ToString());

                if (enableSignalWrapper == null)
                {
                    enableSignalWrapper = new EnableSignalWrapper(enableSignal, this);
                    EnableSignalWrappers.Add(enableSignalWrapper);
                }
            }
        }

        /// <summary>
        /// adds wrappers for the TestPoints of the Rte Module that are not wrapped yet
        /// </summary>
        private void AddUnmappedTestPoints()
        {
            if (RteConfiguration == null || !IsTornetecRteConfiguration)
            {
                return;
            }

            // Mapped points were already listed by UpdateMappedWrappers, so this pass adds only
            // containers whose string form matches no listed wrapper.
            foreach (IRteInterventionPoint testPoint in RteConfiguration.RteIntervention.RteInterventionPoint)
            {
                ITestPointWrapper testPointWrapper = TestPointWrappers.FirstOrDefault(
                    t => t.TestPoint.ToString() == testPoint.ToString());

                if (testPointWrapper == null)
                {
                    testPointWrapper = new TestPointWrapper(testPoint, this);
                    TestPointWrappers.Add(testPointWrapper);
                }
            }
        }

        /// <summary>
        /// adds wrappers for the TestServices of the Rte Module that are not wrapped yet
        /// and checks the Dap Module for the existing ones
        /// </summary>
        private void AddTestServices()
        {
            if (RteConfiguration == null || !IsTornetecRteConfiguration)
            {
                return;
            }

            // An existing service wrapper, matched by ToString(), only rechecks whether it needs
            // the Dap module. A new wrapper also builds its own test point and enable signal
            // wrappers, which UpdateMappedWrappers later copies into the global lists.
            foreach (IRteInterventionService rteTestService in RteConfiguration.RteIntervention.RteInterventionService)
            {
                ITestServiceWrapper testServiceWrapper = TestServiceWrappers.FirstOrDefault(
                    t => t.RteTestService.ToString() == rteTestService.ToString());

                if (testServiceWrapper != null)
                {
                    testServiceWrapper.CheckIfDapModuleNeeded();
                }
                else
                {
                    testServiceWrapper = new TestServiceWrapper(rteTestService, this);
                    TestServiceWrappers.Add(testServiceWrapper);
                    testServiceWrapper.CreateTestPointWrappers();
                    testServiceWrapper.CreateEnableSignalWrapper();
                }
            }
        }

        /// <summary>
        /// adds the TestPoint and EnableSignal wrappers of the TestServices to the global lists
        /// </summary>
        private void UpdateMappedWrappers()
        {
            // Copies each service's test point wrappers and its enable signal wrapper into the
            // global lists, skipping any already present by reference. The enable signal wrapper
            // is refreshed from its container first.
            foreach (ITestServiceWrapper testServiceWrapper in TestServiceWrappers)
            {
                foreach (ITestPointWrapper testPointWrapper in testServiceWrapper.TestPointWrappers)
                {
                    if (!TestPointWrappers.Contains(testPointWrapper))
                    {
                        TestPointWrappers.Add(testPointWrapper);
                    }
                }

                if (testServiceWrapper.EnableSignalWrapper != null)
                {
                    testServiceWrapper.EnableSignalWrapper.UpdateFromContainer();

                    if (!EnableSignalWrappers.Contains(testServiceWrapper.EnableSignalWrapper))
                    {
                        EnableSignalWrappers.Add(testServiceWrapper.EnableSignalWrapper);
                    }
                }
            }
        }

        /// <summary>
        /// removes the EnableSignal wrappers whose enable signals do not exist
        /// anymore in the currently edited RteModule
        /// </summary>
        private void RemoveObsoleteEnableSignalWrappers()
        {
            // Wrappers are collected first and removed afterwards, because removing from
            // EnableSignalWrappers inside the foreach would break the running enumeration.
            List<IEnableSignalWrapper> obsoleteEnableSignalWrappers = new List<IEnableSignalWrapper>();

            foreach (IEnableSignalWrapper enableSignalWrapper in EnableSignalWrappers)
            {
                // A wrapper is obsolete when the IRte has no enable signal container with the
                // wrapper's Name.
                IRteInterventionServiceEnable enableSignal = RteConfiguration.RteIntervention.RteInterventionServiceEnable.GetContainerByName(enableSignalWrapper.Name);

                if (enableSignal == null)
                {
                    obsoleteEnableSignalWrappers.Add(enableSignalWrapper);
                }
            }

            if (obsoleteEnableSignalWrappers.Any())
            {
                obsoleteEnableSignalWrappers.ForEach(
                    delegate(IEnableSignalWrapper wrapper)
                        {
                            EnableSignalWrappers.Remove(wrapper);
                        });
            }
        }

        #endregion
    }
}
