// Stand-in for the host tool's component framework (written from how this project calls it).
using System;
using System.Collections.Generic;
using System.Linq;

namespace torneTec.SystemDesk.ComponentFoundation
{
    /// <summary>
    /// Base of a host component. The host runs the lifecycle: Create (parts, then ports), connects its
    /// services to the required ports, then Connect (provided, then required), PrepareToStart, and
    /// ProjectClosing when the project closes.
    /// </summary>
    public abstract class ComponentBase
    {
        private readonly List<MultiPort> ports = new List<MultiPort>();

        public IEnumerable<MultiPort> Ports
        {
            get { return ports; }
        }

        public void Create()
        {
            CreateParts();
            CreateMultiPorts();
        }

        public void Connect()
        {
            ConnectProvidedInternal();
            ConnectRequiredInternal();
        }

        public void PrepareToStart()
        {
            PrepareToStartImpl();
        }

        public void ProjectClosing()
        {
            ProjectClosingInternal();
        }

        protected abstract void CreateParts();

        protected abstract void CreateMultiPorts();

        protected virtual void ConnectProvidedInternal()
        {
        }

        protected virtual void ConnectRequiredInternal()
        {
        }

        protected virtual void PrepareToStartImpl()
        {
        }

        protected virtual void ProjectClosingInternal()
        {
        }

        protected MultiPort CreateMultiPort(string name, string ownerName, Type interfaceType)
        {
            return CreateMultiPort(name, ownerName, interfaceType.Name);
        }

        protected MultiPort CreateMultiPort(string name, string ownerName, string interfaceName)
        {
            MultiPort port = new MultiPort(name, interfaceName);
            ports.Add(port);
            return port;
        }

        protected T CreateIncludedComponentPart<T>() where T : new()
        {
            return new T();
        }
    }

    /// <summary>A port that holds services by their type.</summary>
    public class MultiPort
    {
        private readonly Dictionary<Type, object> services = new Dictionary<Type, object>();

        public MultiPort(string name, string interfaceName)
        {
            Name = name;
            InterfaceName = interfaceName;
        }

        public string Name { get; private set; }

        public string InterfaceName { get; private set; }

        public IDictionary<Type, object> Services
        {
            get { return services; }
        }

        public void AddService(Type type, object service)
        {
            services[type] = service;
        }

        public object GetService(Type type)
        {
            object service;
            return services.TryGetValue(type, out service) ? service : null;
        }
    }
}
