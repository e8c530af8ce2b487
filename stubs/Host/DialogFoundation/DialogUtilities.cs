// Stand-in for the host tool's dialog foundation: tree building and binding helpers (written from how this project calls them).
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;
using System.Windows.Forms;

namespace torneTec.SystemDesk.DialogFoundation.DialogUtilities
{
    /// <summary>A "/"-separated tree path. The segment before the first "/" is the root.</summary>
    public class TreePath
    {
        private readonly List<string> segments;

        public TreePath(string path)
        {
            segments = (path ?? string.Empty).Split('/').ToList();
        }

        internal IList<string> Segments
        {
            get { return segments; }
        }

        public void RemoveRoot()
        {
            if (segments.Count > 0)
            {
                segments.RemoveAt(0);
            }
        }
    }

    /// <summary>
    /// A node of the tree an XmlDocBuilder collects; the tree control puts it into TreeNode.Tag.
    /// A node named by a path before its own element was added has no Element yet.
    /// </summary>
    public class TreeNodeTag
    {
        internal TreeNodeTag(string name)
        {
            Name = name;
        }

        public object Element { get; internal set; }

        internal string Name { get; private set; }

        internal List<TreeNodeTag> Children { get; } = new List<TreeNodeTag>();

        /// <summary>Check state kept while the tree control rebuilds its nodes (filter).</summary>
        internal bool Checked { get; set; }
    }

    /// <summary>Collects elements under their tree paths; children may be added before their parent.</summary>
    public class XmlDocBuilder
    {
        internal TreeNodeTag Root { get; } = new TreeNodeTag(string.Empty);

        /// <summary>Adds the element as the child named <paramref name="name"/> of the node at <paramref name="path"/>.</summary>
        public void AddElement(TreePath path, object element, string name, Dictionary<string, string> attributes)
        {
            TreeNodeTag parent = Root;
            foreach (string segment in path.Segments)
            {
                parent = parent.Children.FirstOrDefault(c => c.Name == segment) ?? AddChild(parent, segment);
            }

            // A node created for a child's path takes the element; otherwise the element is a new node.
            TreeNodeTag node = parent.Children.FirstOrDefault(c => c.Name == name && c.Element == null) ?? AddChild(parent, name);
            node.Element = element;
        }

        private static TreeNodeTag AddChild(TreeNodeTag parent, string name)
        {
            var child = new TreeNodeTag(name);
            parent.Children.Add(child);
            return child;
        }
    }

    public class CommonBindingSource : BindingSource
    {
        public CommonBindingSource()
        {
        }

        public CommonBindingSource(IContainer container) : base(container)
        {
        }
    }

    /// <summary>
    /// Shows at a bound control the message of a value its data source refused: it watches the
    /// bindings to DataSource of the controls in ContainerControl.
    /// </summary>
    public class CommonErrorProvider : ErrorProvider
    {
        private object dataSource;

        public CommonErrorProvider(IContainer container) : base(container)
        {
        }

        public new object DataSource
        {
            get
            {
                return dataSource;
            }
            set
            {
                dataSource = value;
                if (ContainerControl != null)
                {
                    Watch(ContainerControl);
                }
            }
        }

        private void Watch(Control control)
        {
            foreach (Binding binding in control.DataBindings)
            {
                Watch(binding);
            }
            control.DataBindings.CollectionChanged += (sender, e) =>
            {
                if (e.Action == CollectionChangeAction.Add)
                {
                    Watch(e.Element as Binding);
                }
            };
            foreach (Control child in control.Controls)
            {
                Watch(child);
            }
        }

        private void Watch(Binding binding)
        {
            if (binding != null && binding.DataSource == dataSource)
            {
                binding.BindingComplete += OnBindingComplete;
            }
        }

        private void OnBindingComplete(object sender, BindingCompleteEventArgs e)
        {
            if (e.BindingCompleteContext == BindingCompleteContext.DataSourceUpdate && e.Binding != null && e.Binding.Control != null)
            {
                string message = e.BindingCompleteState == BindingCompleteState.Success ? string.Empty
                    : e.Exception != null ? e.Exception.Message : e.ErrorText;
                SetError(e.Binding.Control, message);
            }
        }
    }
}
