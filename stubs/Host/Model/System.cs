// Stand-in for the host tool's system, topology and ECU configuration model (written from how this project calls it).
using System;
using System.Collections.Generic;
using System.Xml.Linq;
using torneTec.SystemDesk.Entities.EntityFoundation.Core;
using torneTec.SystemDesk.Entities.EntityFoundation.TypedElements;
using torneTec.SystemDesk.Entities.SoftwareSystems.InternalBehaviour;
using torneTec.SystemDesk.Entities.SoftwareSystems.SoftwareComponent;

namespace torneTec.SystemDesk.Entities.Topology
{
    using torneTec.SystemDesk.Entities.EcuConfigurations;

    /// <summary>A system: its software components (and interface types) and its topology.</summary>
    public class SystemValue : ValueElement
    {
        public TopologyValue Topology { get; internal set; }
        public List<AtomicSoftwareComponentValue> Components { get; } = new List<AtomicSoftwareComponentValue>();
    }

    /// <summary>Owner: the system.</summary>
    public class TopologyValue : ValueElement
    {
        public List<EcuInstanceValue> Ecus { get; } = new List<EcuInstanceValue>();
    }

    /// <summary>Owner: the topology.</summary>
    public class EcuInstanceValue : ValueElement
    {
        public List<EcuConfiguration> EcuConfigurations { get; } = new List<EcuConfiguration>();
    }
}

namespace torneTec.SystemDesk.Entities.EcuConfigurations
{
    /// <summary>An ECU configuration (Owner: its ECU instance) with its module configurations.</summary>
    public class EcuConfiguration : ValueElement
    {
        internal Project Project { get; set; }
        internal List<AtomicSoftwareComponentValue> Components { get; } = new List<AtomicSoftwareComponentValue>();
        internal List<InternalBehaviourEntityValue> SelectedBehaviours { get; } = new List<InternalBehaviourEntityValue>();

        public List<ModuleConfiguration> Modules { get; } = new List<ModuleConfiguration>();

        /// <summary>The system the ECU's topology belongs to; null without ECU or topology.</summary>
        public ValueElement OwnerSystemValue => Owner?.Owner?.Owner as ValueElement;

        public ModuleConfiguration AddNewModuleConfiguration(string definitionReference)
        {
            var moduleConfiguration = new ModuleConfiguration(definitionReference)
            {
                Name = definitionReference.Substring(definitionReference.LastIndexOf('/') + 1),
                Owner = this
            };
            Modules.Add(moduleConfiguration);
            OnPropertyChanged("Modules");
            return moduleConfiguration;
        }

        /// <summary>The atomic software components mapped to this configuration.</summary>
        public List<AtomicSoftwareComponentValue> GetAllAtomicSoftwareComponents() => new List<AtomicSoftwareComponentValue>(Components);

        /// <summary>The internal behaviours of those components selected for this configuration.</summary>
        public List<InternalBehaviourEntityValue> GetAllSelectedInternalBehaviors() => new List<InternalBehaviourEntityValue>(SelectedBehaviours);
    }

    /// <summary>
    /// The configuration of one module (e.g. "/torneTec/Rte") in an ECU configuration. It keeps the
    /// state of the last export, from which an import builds the typed module object.
    /// </summary>
    public class ModuleConfiguration : NamedEntity
    {
        internal ModuleConfiguration(string definitionReference)
        {
            DefinitionReference = definitionReference;
        }

        public string DefinitionReference { get; }
        public string DefinitionFilename { get; set; }
        public DateTime LastModifiedUtcTime { get; private set; }
        internal XElement Data { get; set; }

        internal void Touch()
        {
            DateTime now = DateTime.UtcNow;
            LastModifiedUtcTime = now > LastModifiedUtcTime ? now : LastModifiedUtcTime.AddTicks(1);
            OnPropertyChanged("LastModifiedUtcTime");
        }

        /// <summary>A model element of the project by qualified name (null if none).</summary>
        internal NamedEntity FindModelElement(string qualifiedName) => (Owner as EcuConfiguration)?.Project?.FindElement(qualifiedName);
    }
}
