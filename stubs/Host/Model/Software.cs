// Stand-in for the host tool's software component model (written from how this project calls it).
using System.Collections.Generic;
using System.Linq;
using torneTec.SystemDesk.Entities.EntityFoundation.Core;
using torneTec.SystemDesk.Entities.EntityFoundation.TypedElements;
using torneTec.SystemDesk.Entities.SoftwareSystems.DataTypes;
using torneTec.SystemDesk.Entities.SoftwareSystems.InterfaceElements;
using torneTec.SystemDesk.Entities.SoftwareSystems.InternalBehaviour;
using torneTec.SystemDesk.Entities.SoftwareSystems.Port;
using torneTec.SystemDesk.Entities.SoftwareSystems.SoftwareComponent;

namespace torneTec.SystemDesk.Entities.SoftwareSystems.DataTypes
{
    public class DataType : LibraryElement
    {
    }
}

namespace torneTec.SystemDesk.Entities.SoftwareSystems.SoftwareComponent
{
    public enum BasicSoftwareComponentKind { ApplicationSwComponentType }

    public class AtomicSoftwareComponentValue : ValueElement
    {
        public BasicSoftwareComponentKind BasicSoftwareComponentKind { get; internal set; }
        public List<PortValue> PortValues { get; } = new List<PortValue>();
        public List<InternalBehaviourEntityValue> InternalBehaviours { get; } = new List<InternalBehaviourEntityValue>();

        /// <summary>The runnables of all internal behaviours for which the predicate holds.</summary>
        internal List<RunnableValue> RunnablesWhere(System.Func<RunnableValue, bool> accesses) =>
            InternalBehaviours.SelectMany(ib => ib.Runnables).Where(accesses).ToList();
    }
}

namespace torneTec.SystemDesk.Entities.SoftwareSystems.Port
{
    using torneTec.SystemDesk.Entities.SoftwareSystems.Interface;

    public class PortValue : ValueElement
    {
        public InterfaceValue InterfaceValue { get; internal set; }
    }
}

namespace torneTec.SystemDesk.Entities.SoftwareSystems.Interface
{
    /// <summary>The interface of a port (owned by the port), linked to its interface type.</summary>
    public class InterfaceValue : ValueElement
    {
        public LibraryElement LibraryElementLink { get; internal set; }
    }

    public class SenderReceiverInterfaceValue : InterfaceValue
    {
        public List<DataElementValue> DataElementValues { get; } = new List<DataElementValue>();
        public List<EventMessageValue> EventMessageValues { get; } = new List<EventMessageValue>();
    }

    public class ClientServerInterfaceValue : InterfaceValue
    {
        public List<OperationValue> OperationValues { get; } = new List<OperationValue>();
    }

    public class SenderReceiverInterfaceType : LibraryElement
    {
        public List<DataElement> DataElements { get; } = new List<DataElement>();
    }

    public class ClientServerInterfaceType : LibraryElement
    {
    }
}

namespace torneTec.SystemDesk.Entities.SoftwareSystems.InterfaceElements
{
    public class DataInterfaceElement : NamedEntity
    {
        public DataType DataType { get; internal set; }
    }

    /// <summary>A data element of a sender-receiver interface type.</summary>
    public class DataElement : DataInterfaceElement
    {
    }

    /// <summary>A data element of a port (Owner: interface value, Owner.Owner: port).</summary>
    public class DataElementValue : ValueElement
    {
        /// <summary>The runnables of the component that access this data element.</summary>
        public List<RunnableValue> GetAccessingRunnables() =>
            ((AtomicSoftwareComponentValue)Owner.Owner.Owner).RunnablesWhere(r => r.DataAccess.Any(a => a.AssociatedInterfaceElement == this));
    }

    public class EventMessageValue : ValueElement
    {
    }

    public enum ArgumentModeEnum { Read, Write, ReadWrite }

    public class OperationValue : ValueElement
    {
        public bool IsRequired { get; internal set; }
        public List<OperationArgumentValue> Arguments { get; } = new List<OperationArgumentValue>();

        /// <summary>The runnables of the component that call this operation.</summary>
        public List<RunnableValue> GetAccessingRunnables() =>
            ((AtomicSoftwareComponentValue)Owner.Owner.Owner).RunnablesWhere(r => r.OperationAccess.Any(a => a.AssociatedOperation == this));
    }

    /// <summary>An argument of an operation (Owner: the operation); its direction seen from the caller.</summary>
    public class OperationArgumentValue : ValueElement
    {
        public ArgumentModeEnum ArgumentMode { get; internal set; }
    }
}

namespace torneTec.SystemDesk.Entities.SoftwareSystems.InternalBehaviour
{
    /// <summary>Receive and send points are the accesses that combine both ways of reading or writing.</summary>
    public enum DataAccessTypeEnum
    {
        DataReadAccess,
        DataWriteAccess,
        DataReceivedEvent,
        DataSendPoint,
        DataReadAccessWithDataReceived,
        DataWriteAccessWithDataSend,
        ModeSwitchAck,
        ReceivePoint = DataReadAccessWithDataReceived,
        SendPoint = DataWriteAccessWithDataSend
    }

    public enum OperationAccessTypeEnum { Synchronous, Asynchronous }

    /// <summary>ReadWrite is the read-with-write access.</summary>
    public enum VariableAccessType { ReadAccess, WriteAccess, ReadAccessWithWrite, ReadWrite = ReadAccessWithWrite }

    public class InternalBehaviourEntityValue : ValueElement
    {
        public List<RunnableValue> Runnables { get; } = new List<RunnableValue>();
        public List<InterRunnableVariableValue> InterRunnableVariables { get; } = new List<InterRunnableVariableValue>();
    }

    public class InterRunnableVariableValue : ValueElement
    {
    }

    public class RunnableValue : ValueElement
    {
        public List<DataAccessDetailValue> DataAccess { get; } = new List<DataAccessDetailValue>();
        public List<OperationAccessDetailValue> OperationAccess { get; } = new List<OperationAccessDetailValue>();
        public List<UsedInterRunnableVariableDetailValue> UsedInterRunnableVariablesDetail { get; } = new List<UsedInterRunnableVariableDetailValue>();
    }

    /// <summary>An access of a runnable to a data element or event message of a port.</summary>
    public class DataAccessDetailValue : ValueElement
    {
        public DataAccessTypeEnum AccessType { get; internal set; }
        public NamedEntity AssociatedInterfaceElement { get; internal set; }
    }

    public class OperationAccessDetailValue : ValueElement
    {
        public OperationAccessTypeEnum AccessType { get; internal set; }
        public OperationValue AssociatedOperation { get; internal set; }
    }

    public class UsedInterRunnableVariableDetailValue : ValueElement
    {
        public VariableAccessType AccessType { get; internal set; }
        public InterRunnableVariableValue AssociatedVariable { get; internal set; }
    }
}
