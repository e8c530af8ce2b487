/*
 * Wraps one RTE intervention service from the model for an editor, caching its name, description
 * and input and output type strings and writing each edit back to the model object. Each such
 * write is saved through the shared entities wrapper's ExportModule, and name and type changes
 * also regenerate the RTE component. Test point wrappers and the enable signal wrapper are not
 * built in the constructor: CreateTestPointWrappers and CreateEnableSignalWrapper resolve the
 * service's qualified-name references through the root module manager. Mapping and unmapping keep
 * the model's reference list and the bound list in step, and changes that can select a CUSTOM_IN
 * or CUSTOM_OUT choice end with a DAP module check.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;
using torneTec.CmnEcuConfigBaseServices;
using torneTec.SystemDesk.Components.RteGenerationController.ExportedTypes;
using torneTec.SystemDesk.Components.TestPointMappingEditor.Internal;
using torneTec.SystemDesk.Components.TestPointMappingEditor.Messages;
using torneTec.SystemDesk.Components.TestPointMappingEditor.Properties;

namespace torneTec.SystemDesk.Components.TestPointMappingEditor.Wrapper
{
    internal class TestServiceWrapper : ITestServiceWrapper
    {
        #region Attributes
        #region Private
        /// <summary>
        /// Name of the test service (backup)
        /// </summary>
        private string name = string.Empty;

        /// <summary>
        /// Description of a test service (backup)
        /// </summary>
        private string description = string.Empty;

        /// <summary>
        /// Input type of the service (backup)
        /// </summary>
        private string inputType;

        /// <summary>
        /// Output type of the service (backup)
        /// </summary>
        private string outputType;

        /// <summary>
        /// Shared collaborator used to save the module, regenerate the RTE component, check name
        /// uniqueness and check the DAP configuration; it is also handed to every wrapper this
        /// class creates.
        /// </summary>
        private ITestPointMappingEntitiesWrapper entitiesWrapper;

        /// <summary>
        /// Backing field for EnableSignalWrapper; UpdateFromTestService resets it to null, and
        /// CreateEnableSignalWrapper fills it later through the property setter.
        /// </summary>
        private IEnableSignalWrapper enableSignalWrapper;

        private string customCode;

        #endregion Private

        #region Public

        /// <summary>
        /// Assigned only in UpdateFromTestService, so it is non-null for any instance whose
        /// constructor returned.
        /// </summary>
        public IRteInterventionService RteTestService { get; private set; }

        #endregion Public
        #endregion Attributes


        /// <summary>
        /// Bound list shown by the editor; MapTestPoint inserts here at the same position as in the
        /// model's RteInterventionPointRef, so both keep the same order.
        /// </summary>
        public BindingList<ITestPointWrapper> TestPointWrappers { get; set; }

        public IEnableSignalWrapper EnableSignalWrapper
        {
            get
            {
                return enableSignalWrapper;
            }
            // With no RteTestService the new value is dropped and the field keeps its old value.
            set
            {
                if (enableSignalWrapper == value)
                {
                    return;
                }

                if (RteTestService != null)
                {
                    if (value != null)
                    {
                        // The model stores the enable signal as its qualified name, the same form
                        // used for test point references.
                        String qname = ((ContainerBase)value.EnableSignal).GetQualifiedName(false);
                        RteTestService.RteInterventionServiceEnableRef = qname;
                    }
                    else
                    {
                        RteTestService.RteInterventionServiceEnableRef = null;
                    }

                    // The field is assigned only after the model is saved, and before the DAP
                    // check, because CheckIfDapModuleNeeded reads the field and not the value.
                    entitiesWrapper.ExportModule();
                    enableSignalWrapper = value;

                    CheckIfDapModuleNeeded();
                }
            }
        }

        public string Name
        {
            get
            {
                return name;
            }
            set
            {
                // The order of checks matters: an invalid identifier warns even when unchanged,
                // and the equality test runs before the uniqueness test because the list searched
                // there contains this wrapper, so re-entering the current name would otherwise be
                // reported as a duplicate.
                Exception exception = Helper.CheckForAutosarIdentifier(value);
                if (exception != null)
                {
                    new WarningNoValidIdentifier().Submit().Display();
                    return;
                }

                if (name == value)
                {
                    return;
                }

                if (!CheckTestServiceName(value))
                {
                    new WarningIdentifierAlreadyExists().Submit().Display();
                    return;
                }

                name = value;

                // The model is only written, saved and regenerated when its own name differs, so a
                // cache that already matches the model costs nothing.
                if (RteTestService != null && !RteTestService.GetName().Equals(name))
                {
                    RteTestService.SetName(name);
                    entitiesWrapper.ExportModule();
                    entitiesWrapper.GenerateRteComponent();
                }
            }
        }

        public string Description
        {
            get
            {
                return description;
            }
            set
            {
                if (description == value)
                {
                    return;
                }
                
                description = value;
                
                // Unlike Name, a description change only saves the module and does not regenerate
                // the RTE component.
                if (RteTestService != null && !RteTestService.Description.Equals(description))
                {
                    RteTestService.Description = description;
                    entitiesWrapper.ExportModule();
                }
            }
        }

        public string ServiceInputType
        {
            get 
            {
                return inputType; 
            }
            set
            {
                // After an exception from parsing, saving or generating, the cached inputType is
                // read back from the module and the error is shown.
                try
                {
                    // The cache is updated before parsing, so a string that neither parses nor
                    // equals the none entry stays cached while the model choice is left as it was.
                    if (inputType == value)
                    {
                        return;
                    }

                    if (RteTestService == null)
                    {
                        return;
                    }

                    inputType = value;

                    EnumRteInterventionServiceInput serviceInputType;
                    // Enum.TryParse is case-sensitive here, so "CUSTOM_IN" selects that choice and
                    // then triggers the DAP check, while "custom_in" falls to the else branch.
                    if (Enum.TryParse(value, out serviceInputType))
                    {
                        RteTestService.RteInterventionServiceInput.NullableChoiceRteInterventionServiceInput = serviceInputType;
                        entitiesWrapper.ExportModule();
                        entitiesWrapper.GenerateRteComponent();
                        CheckIfDapModuleNeeded();
                    }
                    else
                    {
                        
                        // Choosing the none entry clears the model choice, and the save and
                        // regeneration happen only if a choice was set, avoiding a needless
                        // export.
                        if (value.Equals(Resources.ComboBoxNoneType))
                        {
                            Nullable<EnumRteInterventionServiceInput> enumInputType = RteTestService.RteInterventionServiceInput.NullableChoiceRteInterventionServiceInput;
                            if (enumInputType != null)
                            {
                                RteTestService.RteInterventionServiceInput.NullableChoiceRteInterventionServiceInput = null;
                                entitiesWrapper.ExportModule();
                                entitiesWrapper.GenerateRteComponent();
                            }
                        }
                    }
                }
                catch (Exception ex)
                {
                    // The error is shown, not rethrown, so a failed save does not break the editor
                    // binding.
                    inputType = RteTestService.RteInterventionServiceInput.NullableChoiceRteInterventionServiceInput?.ToString() ?? Resources.ComboBoxNoneType;
                    new ErrUnhandledException(ex.Message + "\n" + ex.StackTrace).Submit().Display();
                    return;
                }
            }
        }

        /// <summary>
        /// Follows the same steps as ServiceInputType, with CUSTOM_OUT as the choice that makes the
        /// DAP check act.
        /// </summary>
        public string ServiceOutputType
        {
            get 
            {
                return outputType;
            }
            set
            {
                try
                {
                    if (outputType == value)
                    {
                        return;
                    }

                    if (RteTestService == null)
                    {
                        return;
                    } 
                    
                    outputType = value;

                    EnumRteInterventionServiceOutput serviceOutputType;
                    if (Enum.TryParse(value, out serviceOutputType))
                    {
                        RteTestService.RteInterventionServiceOutput.NullableChoiceRteInterventionServiceOutput = serviceOutputType;
                        entitiesWrapper.ExportModule();
                        entitiesWrapper.GenerateRteComponent();
                        CheckIfDapModuleNeeded();
                    }
                    else
                    {
                        
                        if (value.Equals(Resources.ComboBoxNoneType))
                        {
                            Nullable<EnumRteInterventionServiceOutput> enumOutputType = RteTestService.RteInterventionServiceOutput.NullableChoiceRteInterventionServiceOutput;
                            if (enumOutputType != null)
                            {
                                RteTestService.RteInterventionServiceOutput.NullableChoiceRteInterventionServiceOutput = null;
                                entitiesWrapper.ExportModule();
                                entitiesWrapper.GenerateRteComponent();
                            }
                        }
                    }
                }
                catch (Exception ex)
                {
                    // Restores the cache from the model so the editor shows the choice that is
                    // actually stored, or the none entry when none is set.
                    outputType = RteTestService.RteInterventionServiceOutput.NullableChoiceRteInterventionServiceOutput?.ToString() ?? Resources.ComboBoxNoneType;
                    new ErrUnhandledException(ex.Message + "\n" + ex.StackTrace).Submit().Display();
                    return;
                }
            }
        }

        /// <summary>
        /// Display helper that gives an empty string rather than null while no enable signal
        /// wrapper exists.
        /// </summary>
        public string EnableSignalName
        {
            get
            {
                if (EnableSignalWrapper != null)
                {
                    return EnableSignalWrapper.Name;
                }
                return string.Empty;
            }
        }

        /// <summary>
        /// The entities wrapper is assigned before UpdateFromTestService because that method ends
        /// with CheckIfDapModuleNeeded, which may call into it; a null rteTestService throws in
        /// UpdateFromTestService.
        /// </summary>
        internal TestServiceWrapper(IRteInterventionService rteTestService, ITestPointMappingEntitiesWrapper entitiesWrapper)
        {
            this.TestPointWrappers = new BindingList<ITestPointWrapper>();
            this.entitiesWrapper = entitiesWrapper;
            UpdateFromTestService(rteTestService);
        }


        #region IdentifierGetterAndSetter

        /// <summary>
        /// Checks, whether the new test service name doesn't exist already in the entities wrapper
        /// </summary>
        /// <param name="newName">The new name of the test service</param>
        /// <returns>Returns true if the name is available. False otherwise</returns>
        private bool CheckTestServiceName(string newName)
        {
            // A null entities wrapper or list counts as available; the comparison is an exact,
            // case-sensitive string match, so "Svc" and "svc" can coexist.
            if(entitiesWrapper != null && entitiesWrapper.TestServiceWrappers != null)
            {
                foreach (ITestServiceWrapper testService in entitiesWrapper.TestServiceWrappers)
                {
                    if(testService.Name.Equals(newName))
                        return false;
                }
            }
            return true;
        }

        #endregion IdentifierGetterAndSetter

        /// <summary>
        /// Updates all attributes of this wrapper depending on the rte test service
        /// </summary>
        /// <param name="testService">Rte test service</param>
        private void UpdateFromTestService(IRteInterventionService testService)
        {
            this.RteTestService = testService;
            name = testService.GetName();
            description = testService.Description;
            // The non-nullable choice is read first for its enum name and then replaced by the
            // none entry when no choice is set, so the cache always holds either an enum name or
            // the none entry.
            inputType = testService.RteInterventionServiceInput.ChoiceRteInterventionServiceInput.ToString();

            if (RteTestService.RteInterventionServiceInput.NullableChoiceRteInterventionServiceInput == null)
            {
                inputType = Resources.ComboBoxNoneType;
            }

            outputType = testService.RteInterventionServiceOutput.ChoiceRteInterventionServiceOutput.ToString();

            if (RteTestService.RteInterventionServiceOutput.NullableChoiceRteInterventionServiceOutput == null)
            {
                outputType = Resources.ComboBoxNoneType;
            }
            customCode = testService.RteInterventionServiceCustomCode;

            // Only the input and output choices can trigger the DAP check here, since the enable
            // signal wrapper is not yet resolved.
            enableSignalWrapper = null;
            CheckIfDapModuleNeeded();
        }

        public void CreateTestPointWrappers()
        {
            if (RteTestService == null)
            {
                return;
            }

            // References are qualified names, so they are resolved through the module manager of
            // the service's root container.
            ModuleManager moduleManager = ((ContainerBase)RteTestService).Root.GetModuleManager();

            foreach (String testPointRef in RteTestService.RteInterventionPointRef)
            {
                IRteInterventionPoint testPoint = GetTestPoint(testPointRef, moduleManager);

                if (testPoint != null)
                {
                    // An existing wrapper for the same test point object is reused, otherwise a
                    // new one is created; references that do not resolve to a test point are
                    // skipped, and wrappers already in the list are never removed here.
                    ITestPointWrapper testPointWrapper = TestPointWrappers.FirstOrDefault(t => (t.TestPoint == testPoint)) ?? new TestPointWrapper(testPoint, entitiesWrapper, null);
                    if (!this.TestPointWrappers.Contains(testPointWrapper))
                    {
                        this.TestPointWrappers.Add(testPointWrapper);
                    }
                    // This is a reference comparison against this instance, so the back link is
                    // only rewritten when it points elsewhere or is null.
                    if (!Equals(testPointWrapper.TestServiceWrapper))
                    {
                        testPointWrapper.TestServiceWrapper = this;
                    }
                }
            }
        }

        public void CreateEnableSignalWrapper()
        {
            if (RteTestService == null)
            {
                return;
            }
            ModuleManager moduleManager = ((ContainerBase)RteTestService).Root.GetModuleManager();

            // An empty reference or a target that is not an enable signal returns early and leaves
            // any current wrapper untouched.
            IRteInterventionServiceEnable enableSignal = GetEnableSignal(RteTestService.RteInterventionServiceEnableRef, moduleManager);

            if (enableSignal == null)
            {
                return;
            }

            if (this.EnableSignalWrapper == null || EnableSignalWrapper.EnableSignal != enableSignal)
            {
                // Assigning through the property runs its setter, which writes the reference back,
                // saves the module and runs the DAP check.
                this.EnableSignalWrapper = new EnableSignalWrapper(enableSignal, this.entitiesWrapper);
            }
        }

        /// <summary>
        /// Gets the test point of a given reference
        /// </summary>
        /// <param name="reference">A given test point reference</param>
        /// <param name="moduleManager">A moduleManager to get its reference target</param>
        /// <returns>Corresponding test point</returns>
        private IRteInterventionPoint GetTestPoint(string reference, ModuleManager moduleManager)
        {
            IRteInterventionPoint testPoint = null;

            if (!string.IsNullOrEmpty(reference))
            {
                // The as cast yields null when the reference resolves to a different kind of
                // container.
                testPoint = moduleManager.GetReferenceTarget(reference) as IRteInterventionPoint;
            }

            return testPoint;
        }

        private IRteInterventionServiceEnable GetEnableSignal(string reference, ModuleManager moduleManager)
        {
            IRteInterventionServiceEnable enableSignal = null;

            if (!string.IsNullOrEmpty(reference))
            {
                enableSignal = moduleManager.GetReferenceTarget(reference) as IRteInterventionServiceEnable;
            }

            return enableSignal;
        }

        /// <summary>
        /// Appends at the end of both the model reference list and the bound list; nothing here
        /// stops the same test point from being mapped twice.
        /// </summary>
        public void MapTestPoint(ITestPointWrapper testPointWrapper)
        {
            if (testPointWrapper == null)
            {
                return;
            }

            MapTestPointInModule(testPointWrapper);

            // update values
            TestPointWrappers.Add(testPointWrapper);

            // save test service
            entitiesWrapper.ExportModule();
        }

        /// <summary>
        /// The same index is used for the model list and the bound list, so it must be valid for
        /// both; the model is changed first, before the bound list.
        /// </summary>
        public void MapTestPoint(ITestPointWrapper testPointWrapper, int index)
        {
            if (testPointWrapper == null)
            {
                return;
            }

            MapTestPointInModule(testPointWrapper, index);

            // update values
            TestPointWrappers.Insert(index, testPointWrapper);

            // save test service
            entitiesWrapper.ExportModule();
        }

        /// <summary>
        /// A negative index means append: with three references and index -1 the reference is
        /// inserted at position 3.
        /// </summary>
        private void MapTestPointInModule(ITestPointWrapper testPointWrapper, int index = -1)
        {
            testPointWrapper.TestServiceWrapper = this;
            string qnameTestPoint = ((ContainerBase)testPointWrapper.TestPoint).GetQualifiedName(false);
            RteTestService.RteInterventionPointRef.Insert(index < 0 ? RteTestService.RteInterventionPointRef.Count : index, qnameTestPoint);
        }

        /// <summary>
        /// Every path returns true; a null wrapper is treated as already unmapped and nothing is
        /// saved.
        /// </summary>
        public bool UnmapTestPoint(ITestPointWrapper testPointWrapper)
        {
            if (testPointWrapper == null)
            {
                return true;
            }
            
            UnmapTestPointInModule(testPointWrapper);

            // update values
            this.TestPointWrappers.Remove(testPointWrapper);

            // save test service
            entitiesWrapper.ExportModule();

            return true;
        }

        private void UnmapTestPointInModule(ITestPointWrapper testPointWrapper)
        {
            // The reference is looked up by the same qualified name form that MapTestPointInModule
            // inserted, and the back link is cleared afterwards.
            string qnameTestPoint = ((ContainerBase)testPointWrapper.TestPoint).GetQualifiedName(false);
            RteTestService.RteInterventionPointRef.Remove(qnameTestPoint);
            testPointWrapper.TestServiceWrapper = null;
        }

        /// <summary>
        /// Reads RteTestService without a null check, so callers run it only after confirming a
        /// service is present.
        /// </summary>
        public void CheckIfDapModuleNeeded()
        {
            bool dapEnableNeeded = (this.enableSignalWrapper != null && (this.enableSignalWrapper.EnableSignal.RteInterventionServiceEnableInput == EnumRteInterventionServiceEnableInput.CUSTOM_IN));
            bool dapInputNeeded = RteTestService.RteInterventionServiceInput.NullableChoiceRteInterventionServiceInput == EnumRteInterventionServiceInput.CUSTOM_IN;
            bool dapOutputNeeded = RteTestService.RteInterventionServiceOutput.NullableChoiceRteInterventionServiceOutput == EnumRteInterventionServiceOutput.CUSTOM_OUT;
            // For example an input choice of CUSTOM_IN alone is enough to run the configuration
            // check, while no enable signal wrapper and non-custom input and output choices skip
            // it.
            bool checkConfiguration = dapEnableNeeded || dapInputNeeded || dapOutputNeeded;
            
            if (checkConfiguration)
            {
                entitiesWrapper.CheckDapModuleConfiguration();
            }
        }
    }
}
