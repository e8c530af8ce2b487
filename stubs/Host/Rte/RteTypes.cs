// Stand-in for the host tool's RTE module types (written from how this project calls them).
using System.Collections.Generic;
using System.ComponentModel;
using torneTec.CmnEcuConfigBaseServices;

namespace torneTec.SystemDesk.Components.RteGenerationController.ExportedTypes
{
    /// <summary>VFB_READ is the Input and VFB_WRITE the Output kind, declared last so that Mono names the two by them.</summary>
    public enum EnumRteInterventionPointKind { Input, Output, ReadDataStatus, ReadArgument, WriteArgument, VFB_READ = Input, VFB_WRITE = Output }

    public enum EnumRteInterventionServiceInput { CUSTOM_IN, PassThrough, UseExternalSetter }

    public enum EnumRteInterventionServiceOutput { CUSTOM_OUT, PassThrough, UseExternalGetter }

    public enum EnumRteInterventionServiceEnableInput { CUSTOM_IN }

    public enum EnumRteInterventionServiceBehavior { Default }

    public interface IRte : IModule
    {
        IRteIntervention RteIntervention { get; }
    }

    public interface IRteIntervention : IModuleContainer
    {
        bool RteInterventionEnabled { get; set; }
        IMultiValueContainer<IRteInterventionPoint> RteInterventionPoint { get; }
        IMultiValueContainer<IRteInterventionService> RteInterventionService { get; }
        IMultiValueContainer<IRteInterventionServiceEnable> RteInterventionServiceEnable { get; }
    }

    public interface IRteInterventionPoint : IModuleContainer
    {
        EnumRteInterventionPointKind RteInterventionPointKind { get; set; }
        string DataReadAccessRef { get; set; }
        string DataWriteAccessRef { get; set; }
        string DataReceivePointRef { get; set; }
        string DataSendPointRef { get; set; }
        string ReadVariableRef { get; set; }
        string WriteVariableRef { get; set; }
        string ServerCallPointRef { get; set; }
        string OperationArgumentRef { get; set; }
    }

    public interface IRteInterventionService : IModuleContainer
    {
        IRteInterventionServiceInput RteInterventionServiceInput { get; }
        IRteInterventionServiceOutput RteInterventionServiceOutput { get; }
        EnumRteInterventionServiceBehavior RteInterventionServiceBehavior { get; set; }
        string RteInterventionServiceCustomCode { get; set; }
        string RteInterventionServiceEnableRef { get; set; }
        IList<string> RteInterventionPointRef { get; }
    }

    public interface IRteInterventionServiceInput
    {
        EnumRteInterventionServiceInput? NullableChoiceRteInterventionServiceInput { get; set; }
        EnumRteInterventionServiceInput ChoiceRteInterventionServiceInput { get; set; }
    }

    public interface IRteInterventionServiceOutput
    {
        EnumRteInterventionServiceOutput? NullableChoiceRteInterventionServiceOutput { get; set; }
        EnumRteInterventionServiceOutput ChoiceRteInterventionServiceOutput { get; set; }
    }

    public interface IRteInterventionServiceEnable : IModuleContainer
    {
        EnumRteInterventionServiceEnableInput RteInterventionServiceEnableInput { get; set; }
    }

    public class Rte : Module, IRte
    {
        public Rte(string name) : base(name)
        {
            AddChild(new RteIntervention());
        }

        public IRteIntervention RteIntervention => Child<IRteIntervention>("RteIntervention");
    }

    public class RteIntervention : ContainerBase, IRteIntervention
    {
        public RteIntervention() : base("RteIntervention", EnumContainerType.Single)
        {
            AddChild(new MultiValueContainer<IRteInterventionPoint>("RteInterventionPoint", n => new RteInterventionPoint(n)));
            AddChild(new MultiValueContainer<IRteInterventionService>("RteInterventionService", n => new RteInterventionService(n)));
            AddChild(new MultiValueContainer<IRteInterventionServiceEnable>("RteInterventionServiceEnable", n => new RteInterventionServiceEnable(n)));
        }

        public bool RteInterventionEnabled { get => Get<bool>(); set => Set(value); }
        public IMultiValueContainer<IRteInterventionPoint> RteInterventionPoint => Child<IMultiValueContainer<IRteInterventionPoint>>("RteInterventionPoint");
        public IMultiValueContainer<IRteInterventionService> RteInterventionService => Child<IMultiValueContainer<IRteInterventionService>>("RteInterventionService");
        public IMultiValueContainer<IRteInterventionServiceEnable> RteInterventionServiceEnable => Child<IMultiValueContainer<IRteInterventionServiceEnable>>("RteInterventionServiceEnable");
    }

    public class RteInterventionPoint : ContainerBase, IRteInterventionPoint
    {
        public RteInterventionPoint(string name) : base(name, EnumContainerType.Single)
        {
        }

        public EnumRteInterventionPointKind RteInterventionPointKind { get => Get<EnumRteInterventionPointKind>(); set => Set(value); }
        public string DataReadAccessRef { get => Get<string>(); set => Set(value); }
        public string DataWriteAccessRef { get => Get<string>(); set => Set(value); }
        public string DataReceivePointRef { get => Get<string>(); set => Set(value); }
        public string DataSendPointRef { get => Get<string>(); set => Set(value); }
        public string ReadVariableRef { get => Get<string>(); set => Set(value); }
        public string WriteVariableRef { get => Get<string>(); set => Set(value); }
        public string ServerCallPointRef { get => Get<string>(); set => Set(value); }
        public string OperationArgumentRef { get => Get<string>(); set => Set(value); }
    }

    public class RteInterventionService : ContainerBase, IRteInterventionService
    {
        public const string DefaultCustomCode = "/* custom intervention code */";

        public RteInterventionService(string name) : base(name, EnumContainerType.Single)
        {
            AddChild(new RteInterventionServiceInput());
            AddChild(new RteInterventionServiceOutput());
        }

        public IRteInterventionServiceInput RteInterventionServiceInput => Child<IRteInterventionServiceInput>("RteInterventionServiceInput");
        public IRteInterventionServiceOutput RteInterventionServiceOutput => Child<IRteInterventionServiceOutput>("RteInterventionServiceOutput");
        public EnumRteInterventionServiceBehavior RteInterventionServiceBehavior { get => Get<EnumRteInterventionServiceBehavior>(); set => Set(value); }

        [DefaultValue(DefaultCustomCode)]
        public string RteInterventionServiceCustomCode { get => Get(DefaultCustomCode); set => Set(value); }

        public string RteInterventionServiceEnableRef { get => Get<string>(); set => Set(value); }
        public IList<string> RteInterventionPointRef => GetList();
    }

    public class RteInterventionServiceInput : ContainerBase, IRteInterventionServiceInput
    {
        public RteInterventionServiceInput() : base("RteInterventionServiceInput", EnumContainerType.Choice)
        {
        }

        public EnumRteInterventionServiceInput? NullableChoiceRteInterventionServiceInput { get => Get<EnumRteInterventionServiceInput?>(); set => Set(value); }

        public EnumRteInterventionServiceInput ChoiceRteInterventionServiceInput
        {
            get => NullableChoiceRteInterventionServiceInput ?? default(EnumRteInterventionServiceInput);
            set => NullableChoiceRteInterventionServiceInput = value;
        }
    }

    public class RteInterventionServiceOutput : ContainerBase, IRteInterventionServiceOutput
    {
        public RteInterventionServiceOutput() : base("RteInterventionServiceOutput", EnumContainerType.Choice)
        {
        }

        public EnumRteInterventionServiceOutput? NullableChoiceRteInterventionServiceOutput { get => Get<EnumRteInterventionServiceOutput?>(); set => Set(value); }

        public EnumRteInterventionServiceOutput ChoiceRteInterventionServiceOutput
        {
            get => NullableChoiceRteInterventionServiceOutput ?? default(EnumRteInterventionServiceOutput);
            set => NullableChoiceRteInterventionServiceOutput = value;
        }
    }

    public class RteInterventionServiceEnable : ContainerBase, IRteInterventionServiceEnable
    {
        public RteInterventionServiceEnable(string name) : base(name, EnumContainerType.Single)
        {
        }

        public EnumRteInterventionServiceEnableInput RteInterventionServiceEnableInput { get => Get<EnumRteInterventionServiceEnableInput>(); set => Set(value); }
    }
}
