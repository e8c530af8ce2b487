// Stand-in for the host tool's project loading: reads the model from a small XML file of its own format.
using System.Collections.Generic;
using System.Linq;
using System.Xml.Linq;
using torneTec.SystemDesk.Entities.EcuConfigurations;
using torneTec.SystemDesk.Entities.EntityFoundation.Core;
using torneTec.SystemDesk.Entities.EntityFoundation.TypedElements;
using torneTec.SystemDesk.Entities.SoftwareSystems.DataTypes;
using torneTec.SystemDesk.Entities.SoftwareSystems.Interface;
using torneTec.SystemDesk.Entities.SoftwareSystems.InterfaceElements;
using torneTec.SystemDesk.Entities.SoftwareSystems.InternalBehaviour;
using torneTec.SystemDesk.Entities.SoftwareSystems.Port;
using torneTec.SystemDesk.Entities.SoftwareSystems.SoftwareComponent;
using torneTec.SystemDesk.Entities.Topology;

namespace torneTec.SystemDesk.Entities
{
    /// <summary>A loaded project: its systems, and every model element for lookups by qualified name.</summary>
    public class Project
    {
        public List<SystemValue> Systems { get; } = new List<SystemValue>();
        internal List<NamedEntity> Elements { get; } = new List<NamedEntity>();

        internal NamedEntity FindElement(string qualifiedName) =>
            Elements.FirstOrDefault(e => !e.IsDeleted && e.QualifiedName == qualifiedName);
    }

    /// <summary>
    /// Reads a project file:
    /// Project/System(name): SenderReceiverInterface(name)/{DataElement(name, type?), EventMessage(name)},
    /// ClientServerInterface(name)/Operation(name, required=true)/Argument(name, direction=Read|Write|ReadWrite),
    /// Component(name, kind?)/{Port(name, interface), InternalBehaviour(name)/{InterRunnableVariable(name),
    /// Runnable(name)/{DataAccess(name, kind, element="Port/Element"), OperationAccess(name, kind, operation="Port/Operation"),
    /// VariableAccess(name, kind, variable)}}}, Topology(name)/Ecu(name)/EcuConfiguration(name)/
    /// {Module(name?, definition, file?)[/Container: a stored module state], Component(ref, behaviours="Ib ...")}.
    /// A data element without type makes its interface invalid for test points.
    /// </summary>
    public static class ProjectFile
    {
        public static Project Load(string path)
        {
            var project = new Project();
            foreach (XElement system in XDocument.Load(path).Root.Elements("System"))
            {
                project.Systems.Add(new Reader(project).ReadSystem(system));
            }
            return project;
        }

        private class Reader
        {
            private readonly Project project;
            private readonly Dictionary<string, XElement> interfaceElements = new Dictionary<string, XElement>();
            private readonly Dictionary<string, LibraryElement> interfaceTypes = new Dictionary<string, LibraryElement>();
            private readonly Dictionary<string, DataType> dataTypes = new Dictionary<string, DataType>();

            internal Reader(Project project)
            {
                this.project = project;
            }

            internal SystemValue ReadSystem(XElement element)
            {
                SystemValue system = Add(new SystemValue(), element, null);
                foreach (XElement sr in element.Elements("SenderReceiverInterface"))
                {
                    var type = Add(new SenderReceiverInterfaceType(), sr, system);
                    foreach (XElement de in sr.Elements("DataElement"))
                    {
                        type.DataElements.Add(Add(new DataElement { DataType = GetDataType((string)de.Attribute("type"), system) }, de, type));
                    }
                    interfaceTypes[type.Name] = type;
                    interfaceElements[type.Name] = sr;
                }
                foreach (XElement cs in element.Elements("ClientServerInterface"))
                {
                    interfaceTypes[(string)cs.Attribute("name")] = Add(new ClientServerInterfaceType(), cs, system);
                    interfaceElements[(string)cs.Attribute("name")] = cs;
                }
                system.Components.AddRange(element.Elements("Component").Select(c => ReadComponent(c, system)));
                XElement topology = element.Element("Topology");
                if (topology != null)
                {
                    system.Topology = ReadTopology(topology, system);
                }
                return system;
            }

            private AtomicSoftwareComponentValue ReadComponent(XElement element, SystemValue system)
            {
                var swc = Add(new AtomicSoftwareComponentValue
                {
                    BasicSoftwareComponentKind = Parse(element, "kind", BasicSoftwareComponentKind.ApplicationSwComponentType)
                }, element, system);
                swc.PortValues.AddRange(element.Elements("Port").Select(p => ReadPort(p, swc)));
                foreach (XElement ibElement in element.Elements("InternalBehaviour"))
                {
                    var ib = Add(new InternalBehaviourEntityValue(), ibElement, swc);
                    swc.InternalBehaviours.Add(ib);
                    ib.InterRunnableVariables.AddRange(ibElement.Elements("InterRunnableVariable").Select(v => Add(new InterRunnableVariableValue(), v, ib)));
                    foreach (XElement runnableElement in ibElement.Elements("Runnable"))
                    {
                        var runnable = Add(new RunnableValue(), runnableElement, ib);
                        ib.Runnables.Add(runnable);
                        runnable.DataAccess.AddRange(runnableElement.Elements("DataAccess").Select(a => Add(new DataAccessDetailValue
                        {
                            AccessType = Parse(a, "kind", DataAccessTypeEnum.DataReadAccess),
                            AssociatedInterfaceElement = FindInterfaceElement(swc, (string)a.Attribute("element"))
                        }, a, runnable)));
                        runnable.OperationAccess.AddRange(runnableElement.Elements("OperationAccess").Select(a => Add(new OperationAccessDetailValue
                        {
                            AccessType = Parse(a, "kind", OperationAccessTypeEnum.Synchronous),
                            AssociatedOperation = (OperationValue)FindInterfaceElement(swc, (string)a.Attribute("operation"))
                        }, a, runnable)));
                        runnable.UsedInterRunnableVariablesDetail.AddRange(runnableElement.Elements("VariableAccess").Select(a => Add(new UsedInterRunnableVariableDetailValue
                        {
                            AccessType = Parse(a, "kind", VariableAccessType.ReadAccess),
                            AssociatedVariable = ib.InterRunnableVariables.First(v => v.Name == (string)a.Attribute("variable"))
                        }, a, runnable)));
                    }
                }
                return swc;
            }

            private PortValue ReadPort(XElement element, AtomicSoftwareComponentValue swc)
            {
                var port = Add(new PortValue(), element, swc);
                string interfaceName = (string)element.Attribute("interface");
                XElement definition = interfaceElements[interfaceName];
                if (definition.Name == "SenderReceiverInterface")
                {
                    var value = Add(new SenderReceiverInterfaceValue { LibraryElementLink = interfaceTypes[interfaceName] }, definition, port);
                    value.DataElementValues.AddRange(definition.Elements("DataElement").Select(d => Add(new DataElementValue(), d, value)));
                    value.EventMessageValues.AddRange(definition.Elements("EventMessage").Select(m => Add(new EventMessageValue(), m, value)));
                    port.InterfaceValue = value;
                }
                else
                {
                    var value = Add(new ClientServerInterfaceValue { LibraryElementLink = interfaceTypes[interfaceName] }, definition, port);
                    foreach (XElement operationElement in definition.Elements("Operation"))
                    {
                        var operation = Add(new OperationValue { IsRequired = (bool?)operationElement.Attribute("required") ?? true }, operationElement, value);
                        operation.Arguments.AddRange(operationElement.Elements("Argument").Select(a => Add(new OperationArgumentValue
                        {
                            ArgumentMode = Parse(a, "direction", ArgumentModeEnum.Read)
                        }, a, operation)));
                        value.OperationValues.Add(operation);
                    }
                    port.InterfaceValue = value;
                }
                return port;
            }

            private TopologyValue ReadTopology(XElement element, SystemValue system)
            {
                var topology = Add(new TopologyValue(), element, system);
                foreach (XElement ecuElement in element.Elements("Ecu"))
                {
                    var ecu = Add(new EcuInstanceValue { OwnerList = topology.Ecus }, ecuElement, topology);
                    topology.Ecus.Add(ecu);
                    foreach (XElement configElement in ecuElement.Elements("EcuConfiguration"))
                    {
                        var config = Add(new EcuConfiguration { Project = project, OwnerList = ecu.EcuConfigurations }, configElement, ecu);
                        ecu.EcuConfigurations.Add(config);
                        foreach (XElement moduleElement in configElement.Elements("Module"))
                        {
                            ModuleConfiguration module = config.AddNewModuleConfiguration((string)moduleElement.Attribute("definition"));
                            module.Name = (string)moduleElement.Attribute("name") ?? module.Name;
                            module.DefinitionFilename = (string)moduleElement.Attribute("file");
                            XElement stored = moduleElement.Element("Container");
                            module.Data = stored == null ? null : new XElement(stored);
                        }
                        foreach (XElement componentElement in configElement.Elements("Component"))
                        {
                            AtomicSoftwareComponentValue swc = system.Components.First(c => c.Name == (string)componentElement.Attribute("ref"));
                            config.Components.Add(swc);
                            string[] behaviours = ((string)componentElement.Attribute("behaviours") ?? string.Empty).Split(' ');
                            config.SelectedBehaviours.AddRange(swc.InternalBehaviours.Where(ib => behaviours.Contains(ib.Name)));
                        }
                    }
                }
                return topology;
            }

            private NamedEntity FindInterfaceElement(AtomicSoftwareComponentValue swc, string path)
            {
                string[] names = path.Split('/');
                InterfaceValue value = swc.PortValues.First(p => p.Name == names[0]).InterfaceValue;
                var senderReceiver = value as SenderReceiverInterfaceValue;
                IEnumerable<NamedEntity> elements = senderReceiver != null
                    ? senderReceiver.DataElementValues.Cast<NamedEntity>().Concat(senderReceiver.EventMessageValues)
                    : ((ClientServerInterfaceValue)value).OperationValues;
                return elements.First(e => e.Name == names[1]);
            }

            private DataType GetDataType(string name, SystemValue system)
            {
                DataType type;
                if (name != null && !dataTypes.TryGetValue(name, out type))
                {
                    dataTypes[name] = Add(new DataType(), new XElement("DataType", new XAttribute("name", name)), system);
                }
                return name == null ? null : dataTypes[name];
            }

            private T Add<T>(T entity, XElement element, NamedEntity owner) where T : NamedEntity
            {
                entity.Name = (string)element.Attribute("name");
                entity.Owner = owner;
                project.Elements.Add(entity);
                return entity;
            }

            private static T Parse<T>(XElement element, string attribute, T fallback) where T : struct
            {
                string text = (string)element.Attribute(attribute);
                return text == null ? fallback : (T)System.Enum.Parse(typeof(T), text);
            }
        }
    }
}
