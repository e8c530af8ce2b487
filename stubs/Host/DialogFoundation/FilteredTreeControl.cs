// Stand-in for the host tool's dialog foundation: the filtered tree (written from how this project calls it).
using System;
using System.Collections;
using System.Collections.Generic;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;
using torneTec.SystemDesk.DialogFoundation.DialogUtilities;

namespace torneTec.SystemDesk.DialogFoundation.ComplexControls
{
    /// <summary>
    /// A tree built by InitView from the elements of an XmlDocBuilder (TreeNode.Tag is their
    /// TreeNodeTag), with a filter box above it that narrows the tree to the nodes whose name
    /// contains the filter text (with their ancestors and sub-trees).
    /// </summary>
    public class FilteredTreeControl : UserControl
    {
        private readonly TextBox textBoxFilter = new TextBox { Name = "textBoxFilter", Dock = DockStyle.Top };
        private readonly TreeView treeView = new TreeView { Name = "treeView", Dock = DockStyle.Fill, HideSelection = false };
        private readonly ImageList imageList = new ImageList { ColorDepth = ColorDepth.Depth32Bit };
        private readonly TreeViewContextMenuStrip menu = new TreeViewContextMenuStrip();
        private XmlDocBuilder doc;

        public event TreeViewEventHandler AfterCheck;
        public event TreeViewEventHandler AfterSelect;
        public event EventHandler NewClicked;
        public event EventHandler DeleteClicked;

        public FilteredTreeControl()
        {
            treeView.ImageList = imageList;
            Controls.Add(treeView);
            Controls.Add(textBoxFilter);
            textBoxFilter.TextChanged += (sender, e) => Rebuild();
            treeView.AfterCheck += (sender, e) => AfterCheck?.Invoke(this, e);
            treeView.AfterSelect += (sender, e) => AfterSelect?.Invoke(this, e);
            treeView.NodeMouseClick += (sender, e) =>
            {
                if (e.Button == MouseButtons.Right)
                {
                    treeView.SelectedNode = e.Node;
                }
            };
            treeView.KeyDown += (sender, e) => e.Handled = treeView.ContextMenuStrip == menu && menu.ProcessShortcut(e.KeyData);
            menu.ItemNew.Click += (sender, e) => NewClicked?.Invoke(this, e);
            menu.ItemDelete.Click += (sender, e) => DeleteClicked?.Invoke(this, e);
        }

        public TreeNodeCollection Nodes
        {
            get { return treeView.Nodes; }
        }

        public bool CheckBoxes
        {
            get { return treeView.CheckBoxes; }
            set { treeView.CheckBoxes = value; }
        }

        /// <summary>Kept only: the tree selects one node at a time.</summary>
        public bool MultipleSelect { get; set; }

        /// <summary>Gives a node's image key and image for its element; null means no image.</summary>
        public Func<object, KeyValuePair<string, Image>?> DefaultImageDelegate { get; set; }

        public TreeViewContextMenuStrip TreeViewContextMenuStrip
        {
            get { return menu; }
        }

        public bool ShowTreeViewContextMenuStrip
        {
            get { return treeView.ContextMenuStrip == menu; }
            set { treeView.ContextMenuStrip = value ? menu : null; }
        }

        public TreeNode SelectedNode
        {
            get
            {
                return treeView.SelectedNode;
            }
            set
            {
                treeView.SelectedNode = value;
                value?.EnsureVisible();
            }
        }

        public object SelectedElement
        {
            get { return ElementOf(SelectedNode); }
            set { SelectedNode = value == null ? null : AllNodes().FirstOrDefault(n => Equals(ElementOf(n), value)); }
        }

        public ArrayList SelectedNodes
        {
            get { return new ArrayList(SelectedNode == null ? new object[0] : new object[] { SelectedNode }); }
            set { SelectedNode = value != null && value.Count > 0 ? (TreeNode)value[0] : SelectedNode; }
        }

        public ArrayList SelectedElements
        {
            get { return new ArrayList(SelectedNode == null ? new object[0] : new[] { SelectedElement }); }
            set { SelectedElement = value != null && value.Count > 0 ? value[0] : SelectedElement; }
        }

        public ArrayList CheckedNodes
        {
            get { return new ArrayList(AllNodes().Where(n => n.Checked).ToArray()); }
            set { AllNodes().ToList().ForEach(n => n.Checked = value != null && value.Contains(n)); }
        }

        public ArrayList CheckedElements
        {
            get { return new ArrayList(AllNodes().Where(n => n.Checked).Select(ElementOf).ToArray()); }
            set { AllNodes().ToList().ForEach(n => n.Checked = value != null && value.Contains(ElementOf(n))); }
        }

        /// <summary>Builds the tree from the builder's elements; all nodes are expanded.</summary>
        public void InitView(XmlDocBuilder builder)
        {
            doc = builder;
            Rebuild();
        }

        private void Rebuild()
        {
            foreach (TreeNode node in AllNodes())
            {
                ((TreeNodeTag)node.Tag).Checked = node.Checked;
            }
            treeView.BeginUpdate();
            treeView.Nodes.Clear();
            if (doc != null)
            {
                AddNodes(treeView.Nodes, doc.Root, textBoxFilter.Text.Trim());
            }
            treeView.ExpandAll();
            treeView.EndUpdate();
        }

        private void AddNodes(TreeNodeCollection nodes, TreeNodeTag parent, string filter)
        {
            foreach (TreeNodeTag tag in parent.Children.Where(t => Matches(t, filter)))
            {
                var node = new TreeNode(tag.Name) { Tag = tag, Checked = tag.Checked };
                KeyValuePair<string, Image>? image = tag.Element == null || DefaultImageDelegate == null ? null : DefaultImageDelegate(tag.Element);
                if (image.HasValue && image.Value.Value != null)
                {
                    if (!imageList.Images.ContainsKey(image.Value.Key))
                    {
                        imageList.Images.Add(image.Value.Key, image.Value.Value);
                    }
                    node.ImageKey = node.SelectedImageKey = image.Value.Key;
                }
                nodes.Add(node);
                AddNodes(node.Nodes, tag, NameMatches(tag, filter) ? string.Empty : filter);
            }
        }

        private static bool NameMatches(TreeNodeTag tag, string filter)
        {
            return tag.Name.IndexOf(filter, StringComparison.OrdinalIgnoreCase) >= 0;
        }

        private static bool Matches(TreeNodeTag tag, string filter)
        {
            return NameMatches(tag, filter) || tag.Children.Any(c => Matches(c, filter));
        }

        private static object ElementOf(TreeNode node)
        {
            return node == null ? null : ((TreeNodeTag)node.Tag).Element;
        }

        private IEnumerable<TreeNode> AllNodes()
        {
            var stack = new Stack<TreeNode>(treeView.Nodes.Cast<TreeNode>());
            while (stack.Count > 0)
            {
                TreeNode node = stack.Pop();
                yield return node;
                foreach (TreeNode child in node.Nodes)
                {
                    stack.Push(child);
                }
            }
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing)
            {
                menu.Dispose();
                imageList.Dispose();
            }
            base.Dispose(disposing);
        }
    }

    /// <summary>The tree's context menu: New and Delete items (their shortcuts work in the tree), plus any items a dialog adds.</summary>
    public class TreeViewContextMenuStrip : ContextMenuStrip
    {
        internal readonly ToolStripMenuItem ItemNew = new ToolStripMenuItem("&New") { Name = "menuItemNew" };
        internal readonly ToolStripMenuItem ItemDelete = new ToolStripMenuItem("&Delete") { Name = "menuItemDelete" };

        public TreeViewContextMenuStrip()
        {
            Items.Add(ItemNew);
            Items.Add(ItemDelete);
        }

        public string MenuItemNewText
        {
            get { return ItemNew.Text; }
            set { ItemNew.Text = value; }
        }

        public Keys MenuItemNewShortCut
        {
            get { return ItemNew.ShortcutKeys; }
            set { ItemNew.ShortcutKeys = value; }
        }

        public string MenuItemDeleteText
        {
            get { return ItemDelete.Text; }
            set { ItemDelete.Text = value; }
        }

        public Keys MenuItemDeleteShortCut
        {
            get { return ItemDelete.ShortcutKeys; }
            set { ItemDelete.ShortcutKeys = value; }
        }

        public bool EnableMenuItemDelete
        {
            get { return ItemDelete.Enabled; }
            set { ItemDelete.Enabled = value; }
        }

        /// <summary>The stand-in's menu has no second New item and no Properties item; these settings are kept only.</summary>
        public bool ShowMenuItemNew2 { get; set; }
        public bool ShowMenuItemProperties { get; set; }

        internal bool ProcessShortcut(Keys keys)
        {
            ToolStripMenuItem item = new[] { ItemNew, ItemDelete }.FirstOrDefault(i => i.ShortcutKeys == keys && keys != Keys.None && Items.Contains(i) && i.Enabled);
            item?.PerformClick();
            return item != null;
        }
    }
}
