// Stand-in for the host tool's main window: an MDI form with the project tree.
using System.Collections.Generic;
using System.Drawing;
using System.Windows.Forms;
using torneTec.SystemDesk.Entities;
using torneTec.SystemDesk.Entities.EntityFoundation.Core;
using torneTec.SystemDesk.Entities.Topology;

namespace torneTec.SystemDesk.Host
{
    public class MainWindow : Form
    {
        private readonly HostApplication host;
        private readonly TreeView tree = new TreeView { Dock = DockStyle.Left, Width = 260, LabelEdit = true, HideSelection = false };

        public MainWindow(HostApplication host)
        {
            this.host = host;
            Text = "Host";
            IsMdiContainer = true;
            Size = new Size(1300, 760);
            Controls.Add(tree);
            tree.NodeMouseClick += OnNodeMouseClick;
            tree.NodeMouseDoubleClick += (s, e) => host.BarKeeper.GetDefaultGuiCommands(e.Node.Tag, e.Location);
            tree.AfterLabelEdit += OnAfterLabelEdit;
            tree.KeyDown += OnTreeKeyDown;
        }

        public TreeView ProjectTree { get { return tree; } }

        public void ShowProject(Project project)
        {
            foreach (SystemValue system in project.Systems)
            {
                TreeNode systemNode = Add(tree.Nodes, system);
                if (system.Topology != null)
                {
                    TreeNode topologyNode = Add(systemNode.Nodes, system.Topology);
                    foreach (var ecu in system.Topology.Ecus)
                    {
                        TreeNode ecuNode = Add(topologyNode.Nodes, ecu);
                        foreach (var configuration in ecu.EcuConfigurations)
                        {
                            Add(ecuNode.Nodes, configuration);
                        }
                    }
                }
            }
            tree.ExpandAll();
        }

        private static TreeNode Add(TreeNodeCollection nodes, NamedEntity entity)
        {
            TreeNode node = nodes.Add(entity.Name);
            node.Tag = entity;
            return node;
        }

        private void OnNodeMouseClick(object sender, TreeNodeMouseClickEventArgs e)
        {
            tree.SelectedNode = e.Node;
            if (e.Button == MouseButtons.Right)
            {
                ContextMenu menu = host.BarKeeper.CreateContextMenu(e.Node.Tag, e.Location);
                if (menu.Items.Count > 0)
                {
                    menu.Show(tree, e.Location);
                }
            }
        }

        private void OnAfterLabelEdit(object sender, NodeLabelEditEventArgs e)
        {
            if (!string.IsNullOrEmpty(e.Label))
            {
                ((NamedEntity)e.Node.Tag).Name = e.Label;
            }
        }

        private void OnTreeKeyDown(object sender, KeyEventArgs e)
        {
            TreeNode node = tree.SelectedNode;
            if (node == null)
            {
                return;
            }
            if (e.KeyCode == Keys.F2)
            {
                node.BeginEdit();
            }
            else if (e.KeyCode == Keys.Delete)
            {
                ((NamedEntity)node.Tag).Delete();
                node.Remove();
            }
        }

        protected override void OnFormClosing(FormClosingEventArgs e)
        {
            host.CloseProject();
            base.OnFormClosing(e);
        }
    }
}
