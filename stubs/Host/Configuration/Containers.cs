// Stand-in for the host tool's ECU configuration framework (written from how this project calls it).
using System;
using System.Collections;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Runtime.CompilerServices;
using System.Text.RegularExpressions;
using System.Xml.Linq;
using torneTec.CmnEcuConfigBaseServices.Messages;
using torneTec.SystemDesk.Entities.EcuConfigurations;

namespace torneTec.CmnEcuConfigBaseServices
{
    /// <summary>
    /// Keeps a module configuration as a tree of containers, each holding parameters as strings or
    /// string lists keyed by property name, with a Module at the root and MultiValueContainer lists
    /// creating and parenting items through a factory delegate. SetName checks the identifier and
    /// sibling names, then rewrites matching qualified-name strings across the module. Save and
    /// Load map the tree to XML elements and back, reporting unknown child containers as messages.
    /// Apply and edit mode snapshot the module as a State tree that Cancel or a rejected edit
    /// restores. ModuleManager resolves qualified names across registered modules, then
    /// instance-ref targets, then model elements.
    /// </summary>
    public enum EnumContainerType { Single, Choice, Multivalued }

    public interface IModuleContainer
    {
        string Description { get; set; }

        string GetName();

        void SetName(string name);
    }

    public interface IContainerHome
    {
        Module Root { get; }
    }

    public interface IModule : IModuleContainer
    {
        object GetReferenceTarget(string qualifiedName);
    }

    public interface IMultiValueContainer : IModuleContainer
    {
        double LowerMultiplicity { get; }

        double UpperMultiplicity { get; }
    }

    /// <summary>A list of sub-containers of one definition (e.g. all intervention points).</summary>
    public interface IMultiValueContainer<T> : IMultiValueContainer, IList<T>
    {
        /// <summary>Adds an item; null gets a default name, a name used by a sibling gets a suffix.</summary>
        T AddNew(string name);

        T GetContainerByName(string name);
    }

    public class CustomStringAttribute
    {
        public string AttributeName { get; set; } = "NewAttribute";
        public string AttributeValue { get; set; } = string.Empty;
    }

    public class CustomFileAttribute
    {
        public string AttributeName { get; set; } = "NewAttribute";
        public string AttributeValue { get; set; } = string.Empty;
    }

    /// <summary>
    /// A container of a module configuration. Parameters are kept in a dictionary keyed by the
    /// property name (strings, or lists of strings); references are qualified-name strings.
    /// </summary>
    public abstract class ContainerBase : IModuleContainer, IContainerHome
    {
        private static readonly Regex Identifier = new Regex("^[A-Za-z_][A-Za-z0-9_]*$");
        private string name;
        internal Dictionary<string, object> Values = new Dictionary<string, object>();
        internal List<ContainerBase> Children = new List<ContainerBase>();

        protected ContainerBase(string name, EnumContainerType containerType)
        {
            this.name = name;
            ContainerType = containerType;
        }

        public string Name => name;
        public EnumContainerType ContainerType { get; }
        public string Description { get; set; } = string.Empty;
        public string Author { get; set; } = string.Empty;
        public List<CustomStringAttribute> CustomStringAttributes { get; private set; } = new List<CustomStringAttribute>();
        public List<CustomFileAttribute> CustomFileAttributes { get; private set; } = new List<CustomFileAttribute>();
        public ContainerBase Parent { get; internal set; }
        public virtual Module Root => Parent?.Root;
        public IEnumerable<ContainerBase> Containers => Children.ToList();

        public string GetName() => name;

        /// <summary>
        /// Renames the container; throws for an invalid identifier or a name a sibling has.
        /// References to it (and below it) in the module follow the new name.
        /// </summary>
        public void SetName(string newName)
        {
            if (newName == name)
            {
                return;
            }
            if (newName == null || !Identifier.IsMatch(newName))
            {
                throw new ArgumentException(string.Format(
                    "'{0}' is not a valid name: it must start with a letter or '_' and contain only letters, digits and '_'.", newName));
            }
            if (Parent != null && Parent.Children.Any(c => c != this && c.name == newName))
            {
                throw new ArgumentException(string.Format("The name '{0}' is already used in '{1}'.", newName, Parent.name));
            }
            string oldQualifiedName = GetQualifiedName(false);
            name = newName;
            Root?.RenameReferences(oldQualifiedName, GetQualifiedName(false));
        }

        /// <summary>"/Module/Container/..."; relative to the module: without the module's name.</summary>
        public string GetQualifiedName(bool relativeToModule)
        {
            if (Parent == null)
            {
                return relativeToModule ? string.Empty : "/" + name;
            }
            return Parent.GetQualifiedName(relativeToModule) + "/" + name;
        }

        /// <summary>Commits the module's current state; a later Cancel returns to it.</summary>
        public void Apply()
        {
            Root?.Commit();
        }

        /// <summary>Restores this container and everything below it to the last commit.</summary>
        public void Cancel()
        {
            Root?.Committed?.Find(this)?.Restore();
        }

        public override string ToString() => GetQualifiedName(false);

        internal virtual ContainerBase CreateItem(string itemName) => null;

        internal ContainerBase Find(string qualifiedName)
        {
            string own = GetQualifiedName(false);
            if (qualifiedName == own)
            {
                return this;
            }
            if (!qualifiedName.StartsWith(own + "/", StringComparison.Ordinal))
            {
                return null;
            }
            return Children.Select(c => c.Find(qualifiedName)).FirstOrDefault(c => c != null);
        }

        internal IEnumerable<ContainerBase> Descendants() => new[] { this }.Concat(Children.SelectMany(c => c.Descendants()));

        protected void AddChild(ContainerBase child)
        {
            child.Parent = this;
            Children.Add(child);
        }

        protected T Child<T>(string childName) => (T)(object)Children.First(c => c.name == childName);

        protected T Get<T>(T fallback = default(T), [CallerMemberName] string key = null)
        {
            object stored;
            if (!Values.TryGetValue(key, out stored) || !(stored is string))
            {
                return fallback;
            }
            Type type = Nullable.GetUnderlyingType(typeof(T)) ?? typeof(T);
            string text = (string)stored;
            return (T)(type.IsEnum ? Enum.Parse(type, text) : Convert.ChangeType(text, type, CultureInfo.InvariantCulture));
        }

        protected void Set<T>(T value, [CallerMemberName] string key = null)
        {
            if (value == null)
            {
                Values.Remove(key);
            }
            else
            {
                Values[key] = Convert.ToString(value, CultureInfo.InvariantCulture);
            }
        }

        protected IList<string> GetList([CallerMemberName] string key = null)
        {
            object stored;
            if (!Values.TryGetValue(key, out stored))
            {
                Values[key] = stored = new List<string>();
            }
            return (List<string>)stored;
        }

        internal XElement Save()
        {
            var element = new XElement("Container", new XAttribute("name", name),
                new XAttribute("description", Description ?? string.Empty), new XAttribute("author", Author ?? string.Empty));
            foreach (KeyValuePair<string, object> value in Values)
            {
                var list = value.Value as List<string>;
                element.Add(list == null
                    ? new XElement("Param", new XAttribute("name", value.Key), value.Value)
                    : new XElement("List", new XAttribute("name", value.Key), list.Select(i => new XElement("Item", i))));
            }
            element.Add(CustomStringAttributes.Select(a => new XElement("StringAttribute",
                new XAttribute("name", a.AttributeName ?? string.Empty), new XAttribute("value", a.AttributeValue ?? string.Empty))));
            element.Add(CustomFileAttributes.Select(a => new XElement("FileAttribute",
                new XAttribute("name", a.AttributeName ?? string.Empty), new XAttribute("value", a.AttributeValue ?? string.Empty))));
            element.Add(Children.Select(c => c.Save()));
            return element;
        }

        internal void Load(XElement element, List<IMessage> messages)
        {
            Description = (string)element.Attribute("description") ?? string.Empty;
            Author = (string)element.Attribute("author") ?? string.Empty;
            foreach (XElement param in element.Elements("Param"))
            {
                Values[(string)param.Attribute("name")] = param.Value;
            }
            foreach (XElement list in element.Elements("List"))
            {
                ((List<string>)GetList((string)list.Attribute("name"))).AddRange(list.Elements("Item").Select(i => i.Value));
            }
            CustomStringAttributes.AddRange(element.Elements("StringAttribute").Select(a => new CustomStringAttribute
                { AttributeName = (string)a.Attribute("name"), AttributeValue = (string)a.Attribute("value") }));
            CustomFileAttributes.AddRange(element.Elements("FileAttribute").Select(a => new CustomFileAttribute
                { AttributeName = (string)a.Attribute("name"), AttributeValue = (string)a.Attribute("value") }));
            foreach (XElement childElement in element.Elements("Container"))
            {
                string childName = (string)childElement.Attribute("name");
                ContainerBase child = CreateItem(childName) ?? Children.FirstOrDefault(c => c.name == childName);
                if (child == null)
                {
                    messages.Add(new ConfigurationMessage(string.Format("{0}: unknown container '{1}' was not imported.", GetQualifiedName(false), childName)));
                }
                else
                {
                    child.Load(childElement, messages);
                }
            }
        }

        /// <summary>The state of a container and its sub-containers, kept for Cancel and edit mode.</summary>
        internal sealed class State
        {
            private readonly ContainerBase owner;
            private readonly string name, description, author;
            private readonly Dictionary<string, object> values;
            private readonly List<Tuple<CustomStringAttribute, string, string>> strings;
            private readonly List<Tuple<CustomFileAttribute, string, string>> files;
            private readonly List<State> children;

            internal State(ContainerBase container)
            {
                owner = container;
                name = container.name;
                description = container.Description;
                author = container.Author;
                values = container.Values.ToDictionary(v => v.Key, v => v.Value is List<string> ? new List<string>((List<string>)v.Value) : v.Value);
                strings = container.CustomStringAttributes.Select(a => Tuple.Create(a, a.AttributeName, a.AttributeValue)).ToList();
                files = container.CustomFileAttributes.Select(a => Tuple.Create(a, a.AttributeName, a.AttributeValue)).ToList();
                children = container.Children.Select(c => new State(c)).ToList();
            }

            internal State Find(ContainerBase container) =>
                owner == container ? this : children.Select(c => c.Find(container)).FirstOrDefault(c => c != null);

            internal void Restore()
            {
                owner.name = name;
                owner.Description = description;
                owner.Author = author;
                var restored = new Dictionary<string, object>();
                foreach (KeyValuePair<string, object> value in values)
                {
                    // Lists keep their identity, so callers holding one see the restored items.
                    var saved = value.Value as List<string>;
                    object current;
                    if (saved != null && owner.Values.TryGetValue(value.Key, out current) && current is List<string>)
                    {
                        ((List<string>)current).Clear();
                        ((List<string>)current).AddRange(saved);
                        restored[value.Key] = current;
                    }
                    else
                    {
                        restored[value.Key] = saved != null ? new List<string>(saved) : value.Value;
                    }
                }
                owner.Values = restored;
                owner.CustomStringAttributes = strings.Select(s => { s.Item1.AttributeName = s.Item2; s.Item1.AttributeValue = s.Item3; return s.Item1; }).ToList();
                owner.CustomFileAttributes = files.Select(s => { s.Item1.AttributeName = s.Item2; s.Item1.AttributeValue = s.Item3; return s.Item1; }).ToList();
                owner.Children = children.Select(c => { c.Restore(); c.owner.Parent = owner; return c.owner; }).ToList();
            }
        }
    }

    /// <summary>The root container of a module configuration (the typed module object).</summary>
    public abstract class Module : ContainerBase, IModule
    {
        private State editModeState;

        protected Module(string name) : base(name, EnumContainerType.Single)
        {
        }

        public override Module Root => this;
        public ImportExportResult ImportExportResult { get; } = new ImportExportResult();
        internal ModuleManager Manager { get; set; }
        internal ModuleConfiguration Configuration { get; set; }
        internal State Committed { get; private set; }

        public ModuleManager GetModuleManager() => Manager;

        /// <summary>A container of this module, else what the module manager or the model resolves.</summary>
        public object GetReferenceTarget(string qualifiedName)
        {
            return (object)Find(qualifiedName)
                ?? (Manager != null ? Manager.GetReferenceTarget(qualifiedName) : Configuration?.FindModelElement(qualifiedName));
        }

        public void EnterApplyCancelEditMode()
        {
            editModeState = new State(this);
        }

        /// <summary>false rolls the module back to where edit mode was entered (or last applied).</summary>
        public void LeaveApplyCancelEditMode(bool apply)
        {
            if (editModeState == null)
            {
                return;
            }
            if (apply)
            {
                editModeState = new State(this);
            }
            else
            {
                editModeState.Restore();
                editModeState = null;
            }
            Commit();
        }

        internal void Commit()
        {
            Committed = new State(this);
        }

        internal void RenameReferences(string oldName, string newName)
        {
            Func<string, string> rename = s => s == oldName || s.StartsWith(oldName + "/", StringComparison.Ordinal)
                ? newName + s.Substring(oldName.Length) : s;
            foreach (ContainerBase container in Descendants())
            {
                foreach (string key in container.Values.Keys.ToList())
                {
                    var list = container.Values[key] as List<string>;
                    if (list == null)
                    {
                        container.Values[key] = rename((string)container.Values[key]);
                    }
                    else
                    {
                        for (int i = 0; i < list.Count; i++)
                        {
                            list[i] = rename(list[i]);
                        }
                    }
                }
            }
        }
    }

    /// <summary>A multi-valued container; its children are its items.</summary>
    public class MultiValueContainer<T> : ContainerBase, IMultiValueContainer<T> where T : class
    {
        private readonly Func<string, ContainerBase> createItem;

        public MultiValueContainer(string name, Func<string, ContainerBase> createItem) : base(name, EnumContainerType.Multivalued)
        {
            this.createItem = createItem;
        }

        public double LowerMultiplicity => 0;
        public double UpperMultiplicity => double.PositiveInfinity;
        public int Count => Children.Count;
        public bool IsReadOnly => false;

        public T this[int index]
        {
            get { return (T)(object)Children[index]; }
            set { RemoveAt(index); Insert(index, value); }
        }

        public T AddNew(string itemName)
        {
            string baseName = itemName ?? GetName();
            string unique = baseName;
            for (int i = 1; Children.Any(c => c.GetName() == unique); i++)
            {
                unique = baseName + "_" + i;
            }
            return (T)(object)CreateItem(unique);
        }

        public T GetContainerByName(string itemName) => (T)(object)Children.FirstOrDefault(c => c.GetName() == itemName);

        internal override ContainerBase CreateItem(string itemName)
        {
            ContainerBase item = createItem(itemName);
            AddChild(item);
            return item;
        }

        public int IndexOf(T item) => Children.IndexOf(item as ContainerBase);

        public void Insert(int index, T item)
        {
            ((ContainerBase)(object)item).Parent = this;
            Children.Insert(index, (ContainerBase)(object)item);
        }

        public void RemoveAt(int index) => Children.RemoveAt(index);
        public void Add(T item) => Insert(Children.Count, item);
        public void Clear() => Children.Clear();
        public bool Contains(T item) => Children.Contains(item as ContainerBase);
        public void CopyTo(T[] array, int arrayIndex) => Children.Cast<T>().ToList().CopyTo(array, arrayIndex);
        public bool Remove(T item) => Children.Remove(item as ContainerBase);
        public IEnumerator<T> GetEnumerator() => Children.Cast<T>().ToList().GetEnumerator();
        IEnumerator IEnumerable.GetEnumerator() => GetEnumerator();
    }

    /// <summary>
    /// Resolves references of the modules it imported: their containers, registered instance-ref
    /// targets, and model elements by qualified name.
    /// </summary>
    public class ModuleManager
    {
        private readonly List<Module> modules = new List<Module>();
        private readonly Dictionary<string, object> instanceRefTargets = new Dictionary<string, object>();

        internal void Register(Module module)
        {
            if (!modules.Contains(module))
            {
                modules.Add(module);
            }
        }

        public void AddInstanceRefTargetObject(string qualifiedName, object target)
        {
            instanceRefTargets[qualifiedName] = target;
        }

        public object GetReferenceTarget(string qualifiedName)
        {
            object target = modules.Select(m => m.Find(qualifiedName)).FirstOrDefault(c => c != null);
            if (target == null && !instanceRefTargets.TryGetValue(qualifiedName, out target))
            {
                target = modules.Where(m => m.Configuration != null)
                    .Select(m => m.Configuration.FindModelElement(qualifiedName)).FirstOrDefault(e => e != null);
            }
            return target;
        }
    }
}
