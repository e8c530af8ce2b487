/*
 * Shows a checkbox tree of the intervention points found in every atomic software component of the
 * wrapper's ECU configuration, so the user can pick the points to map. On construction the tree is
 * built, and the points the wrapper already holds as test points are pre-checked. Checking a node
 * by hand updates its ancestors and its whole subtree. On OK the checked leaves are collected, and
 * points that already existed are filtered out. The result is exposed through SelectedElements
 * only after the dialog closes with OK.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;

using torneTec.SystemDesk.Components.RteGenerationController.ExportedTypes;
using torneTec.SystemDesk.Components.TestPointMappingEditor.Internal;
using torneTec.SystemDesk.Components.TestPointMappingEditor.Wrapper;
using torneTec.SystemDesk.DialogFoundation.ComplexControls;
using torneTec.SystemDesk.DialogFoundation.Controls;
using torneTec.SystemDesk.DialogFoundation.DialogBase;
using torneTec.SystemDesk.DialogFoundation.DialogUtilities;
using torneTec.SystemDesk.Core;
using torneTec.SystemDesk.Entities;
using torneTec.SystemDesk.Entities.EcuConfigurations;
using torneTec.SystemDesk.Entities.SoftwareSystems.Presentation;

using TPMEResources = torneTec.SystemDesk.Components.TestPointMappingEditor.Properties.Resources;

namespace torneTec.SystemDesk.Components.TestPointMappingEditor.Presentation
{
    public partial class ElementSelectionDialog : BaseDialog
    {
        #region Private Members
        /// <summary>
        /// ECU configuration taken from the wrapper; InitElementsTree reads all atomic software
        /// components from it.
        /// </summary>
        private EcuConfiguration ecuConfiguration;
        /// <summary>
        /// Source of the existing test points and of the GetTestPointInfo callback handed to the
        /// tree builder.
        /// </summary>
        private ITestPointMappingEntitiesWrapper entitiesWrapper;

        /// <summary>
        /// Filled only by ValidateSelection, which clears it first, so it holds the newly selected
        /// points from the last OK attempt.
        /// </summary>
        private List<IRteInterventionPoint> selectedElements;
        /// <summary>
        /// Intervention points of the test points that existed when the dialog opened; used both to
        /// pre-check the tree and to keep those points out of the result.
        /// </summary>
        private List<IRteInterventionPoint> previousElements;
        #endregion

        #region Properties
        /// <summary>
        /// Returns a new list built from the internal one, so callers can change the returned list
        /// without touching the dialog's state.
        /// </summary>
        public List<IRteInterventionPoint> SelectedElements
        {
            get
            {
                var list = new List<IRteInterventionPoint>(selectedElements);

                return list;
            }
        }
        #endregion

        #region Constructor
        /// <summary>
        /// InitializeComponent must run first because every later step uses designer-created
        /// controls, and the tree is built last because it needs the wrapper, previousElements and
        /// the image delegate set up before it.
        /// </summary>
        internal ElementSelectionDialog(ITestPointMappingEntitiesWrapper entitiesWrapper)
        {
            InitializeComponent();

            this.Text = TPMEResources.SelectionDialogCaption;

            this.labelSelectInteracesText.Text = TPMEResources.SelectionDialogMessage;

            this.selectedElements = new List<IRteInterventionPoint>();

            this.ecuConfiguration = entitiesWrapper.EcuConfiguration;

            this.entitiesWrapper = entitiesWrapper;

            // Snapshot taken once at construction; test points added to the wrapper afterwards are
            // not seen by this dialog.
            this.previousElements = entitiesWrapper.TestPointWrappers.
                Select(wrapper => wrapper.TestPoint).ToList();

            // add event handling
            this.helpOkCancelControl.ButtonAccept.Click += ButtonOKClick;
            this.helpOkCancelControl.ButtonHelp.Click += ButtonHelpClick;
            this.helpOkCancelControl.ButtonCancel.Click += ButtonCancelClicked;

            // register default image delegate of FilteredTree
            this.filteredTree_Interfaces.DefaultImageDelegate = GetImageBypass;

            // Replaces whatever menu the tree control brings with the two expand and collapse
            // entries.
            TweakContextMenu(filteredTree_Interfaces);

            InitElementsTree();
        }

        #endregion

        #region Methods
        /// <summary>
        /// Adjustment of the context menu of the tree control
        /// </summary>
        /// <param name="treeControl">tree control</param>
        private void TweakContextMenu(FilteredTreeControl treeControl)
        {
            // Clears the existing menu items and adds an expand entry and a collapse entry, each
            // with the tree stored in its Tag so the shared click handlers can find the control
            // from the sender alone.
            var contextMenuStrip = treeControl.TreeViewContextMenuStrip;

            contextMenuStrip.Items.Clear();

            var openMenuItem = new ToolStripMenuItem("Expand all sub elements") { Tag = treeControl };
            openMenuItem.Click += new EventHandler(ExpandSubElements);
            contextMenuStrip.Items.Add(openMenuItem);

            var removeMenuItem = new ToolStripMenuItem("Collapse all sub elements") { Tag = treeControl };
            removeMenuItem.Click += new EventHandler(CollapseSubElements);
            contextMenuStrip.Items.Add(removeMenuItem);

            treeControl.ShowTreeViewContextMenuStrip = true;
        }

        /// <summary>
        /// Image lookup for tree elements: a TestPointTreeElement uses its Kind name as the key
        /// into imageListModuleConfig, whose keys are "Read", "Status" and "Write". Any other
        /// object, or a kind with no matching key, falls back to CommonHelper.GetImage.
        /// </summary>
        private KeyValuePair<string, Image>? GetImageBypass(object o)
        {
            if (o is TestPointTreeElement)
            {
                string key = ((TestPointTreeElement)o).Kind.ToString();

                if (!string.IsNullOrEmpty(key) && imageListModuleConfig.Images.ContainsKey(key))
                {
                    return new KeyValuePair<string, Image>(key, imageListModuleConfig.Images[key]);
                }
            }

            return CommonHelper.GetImage(o);
        }

        /// <summary>
        /// Initializes the interfaces tree view
        /// </summary>
        private void InitElementsTree()
        {
            // Saved so the finally block can restore the cursor even if building the tree throws.
            Cursor previousCursor = Cursor.Current;

            Application.UseWaitCursor = true;
            Cursor.Current = Cursors.WaitCursor;
            Cursor.Show();

            try
            {
                // The searcher writes one entry per component into the XML builder, and the
                // filtered tree then builds its nodes from that XML in one InitView call.
                var xml = new XmlDocBuilder();
                var searcher = new InterfaceElementSearcher(xml);

                searcher.GetTestPointInfo = entitiesWrapper.GetTestPointInfo;

                var components = ecuConfiguration.GetAllAtomicSoftwareComponents();

                foreach (var component in components)
                {
                    searcher.AppendToList(string.Empty, component);
                    // Pumps pending window messages after each component so the UI keeps
                    // repainting while a large configuration is scanned.
                    Application.DoEvents();
                }

                filteredTree_Interfaces.InitView(xml);

                // Pre-checking is done after InitView because it walks the nodes that InitView
                // creates.
                CheckElementNodes(filteredTree_Interfaces.Nodes, previousElements);
            }
            finally
            {
                Application.UseWaitCursor = false;
                Cursor.Current = previousCursor;
            }
        }

        /// <summary>
        /// Collapses all nodes within a tree
        /// </summary>
        /// <param name="nodeCollection">tree nodes collection</param>
        private void InitTreeCollapsing(TreeNodeCollection nodeCollection)
        {
            foreach (TreeNode node in nodeCollection)
            {
                foreach (TreeNode childNode in node.Nodes)
                {
                    if (!HasIndeterminateState(childNode))
                    {
                        Collapse(childNode);
                    }
                }
            }
        }

        /// <summary>
        /// Determens if a node's state is indeterminate
        /// </summary>
        private bool HasIndeterminateState(TreeNode node)
        {
            // A node is indeterminate when its direct children mix checked and unchecked, or when
            // all children are checked but some child is itself indeterminate. A leaf is never
            // indeterminate. For example, children (checked, unchecked) give true, and children
            // (checked, checked) with leaf grandchildren give false.
            bool hasNoChilds = node.Nodes.Count == 0;
            bool areAllChecked = !hasNoChilds;
            bool areAllUnchecked = !hasNoChilds;

            foreach (TreeNode childNode in node.Nodes)
            {
                areAllChecked &= childNode.Checked;
                areAllUnchecked &= !childNode.Checked;
                // Once both flags are false the answer for this level is known, so the rest of the
                // children are skipped.
                if (!areAllChecked && !areAllUnchecked)
                {
                    break;
                }
            }

            bool hasIndeterminateChildNode = false;
            if (areAllChecked)
            {
                foreach (TreeNode childNode in node.Nodes)
                {
                    hasIndeterminateChildNode |= HasIndeterminateState(childNode);
                    if (hasIndeterminateChildNode)
                    {
                        break;
                    }
                }
            }


            return hasIndeterminateChildNode ||
                (!hasNoChilds && !areAllChecked && !areAllUnchecked);
        }

        /// <summary>
        /// Collapse a single node
        /// </summary>
        private void Collapse(TreeNode node)
        {
            // SelectedNode can be null when nothing is selected in the tree, so the menu handlers
            // rely on this guard.
            if (node == null)
            {
                return;
            }

            // Works bottom-up: descendants are collapsed before the node itself.
            foreach (TreeNode childNode in node.Nodes)
            {
                Collapse(childNode);
            }

            node.Collapse();
        }

        /// <summary>
        /// Expand single node with all child nodes
        /// </summary>
        private void Expand(TreeNode node)
        {
            if (node == null)
            {
                return;
            }

            // Works bottom-up: descendants are expanded before the node, so the whole subtree is
            // open once the node is.
            foreach (TreeNode childNode in node.Nodes)
            {
                Expand(childNode);
            }

            node.Expand();
        }

        /// <summary>
        /// Marks the tree with the previous selection. A node that matches a previous point is
        /// checked together with its whole subtree. Otherwise the method recurses into the
        /// children, and the node is checked when at least one direct child ended up checked. These
        /// programmatic changes raise AfterCheck with action Unknown, which the AfterCheck handler
        /// ignores.
        /// </summary>
        private void CheckElementNodes(TreeNodeCollection nodes, List<IRteInterventionPoint> checkElements)
        {
            if (nodes == null || nodes.Count == 0 || checkElements == null || checkElements.Count == 0)
            {
                return;
            }

            foreach (TreeNode node in nodes)
            {
                // check if this node must be marked
                if (IsPreviouslyCreatedInterventionPoint(checkElements, ((TreeNodeTag)node.Tag).Element))
                {
                    CheckAllChildNodes(node.Nodes, true);
                    node.Checked = true;
                }
                else
                {
                    CheckElementNodes(node.Nodes, checkElements);

                    bool hasCheckedChild = false;
                    foreach (TreeNode n in node.Nodes)
                    {
                        hasCheckedChild |= n.Checked;
                    }
                    node.Checked = hasCheckedChild;
                }
            }
        }

        /// <summary>
        /// Two points match when their kinds are equal and at least one reference that is non-empty
        /// on the tree element is equal, by case-sensitive ordinal comparison, to the same
        /// reference on the previous point. For example, a point with kind K and DataReadAccessRef
        /// "A" matches a previous point of kind K with DataReadAccessRef "A", whatever its other
        /// references hold. Elements that are not TestPointTreeElement never match.
        /// </summary>
        private bool IsPreviouslyCreatedInterventionPoint(List<IRteInterventionPoint> checkElements, object element)
        {
            if (!(element is TestPointTreeElement))
            {
                return false;
            }

            var TPTreeElement = (TestPointTreeElement)element;
            IRteInterventionPoint elemIP = TPTreeElement.PreTestPoint;

            return checkElements.Exists(prev =>
                    (elemIP.RteInterventionPointKind == prev.RteInterventionPointKind)
                    && ((!string.IsNullOrEmpty(elemIP.DataReadAccessRef)
                        && elemIP.DataReadAccessRef.Equals(prev.DataReadAccessRef))
                        || (!string.IsNullOrEmpty(elemIP.DataReceivePointRef)
                        && elemIP.DataReceivePointRef.Equals(prev.DataReceivePointRef))
                        || (!string.IsNullOrEmpty(elemIP.DataSendPointRef)
                        && elemIP.DataSendPointRef.Equals(prev.DataSendPointRef))
                        || (!string.IsNullOrEmpty(elemIP.DataWriteAccessRef)
                        && elemIP.DataWriteAccessRef.Equals(prev.DataWriteAccessRef))
                        || (!string.IsNullOrEmpty(elemIP.OperationArgumentRef)
                        && elemIP.OperationArgumentRef.Equals(prev.OperationArgumentRef))
                        || (!string.IsNullOrEmpty(elemIP.ReadVariableRef)
                        && elemIP.ReadVariableRef.Equals(prev.ReadVariableRef))
                        || (!string.IsNullOrEmpty(elemIP.ServerCallPointRef)
                        && elemIP.ServerCallPointRef.Equals(prev.ServerCallPointRef))
                        || (!string.IsNullOrEmpty(elemIP.WriteVariableRef)
                        && elemIP.WriteVariableRef.Equals(prev.WriteVariableRef))
                    ));
        }

        /// <summary>
        /// Sets the whole subtree to one state, depth-first; an empty or null collection ends the
        /// recursion.
        /// </summary>
        private void CheckAllChildNodes(TreeNodeCollection nodes, bool check)
        {
            if (nodes != null && nodes.Count > 0)
            {
                foreach (TreeNode node in nodes)
                {
                    node.Checked = check;
                    CheckAllChildNodes(node.Nodes, check);
                }
            }
        }

        /// <summary>
        /// A parent is checked when any direct child is checked. The state then propagates upward,
        /// so one checked leaf checks its whole ancestor chain, and unchecking the last checked
        /// child unchecks the parent.
        /// </summary>
        private void CheckParentNode(TreeNode parentNode)
        {
            if (parentNode != null)
            {
                bool isChecked = false;
                foreach (TreeNode node in parentNode.Nodes)
                {
                    isChecked |= node.Checked;
                }
                parentNode.Checked = isChecked;
                CheckParentNode(parentNode.Parent);
            }
        }

        /// <summary>
        /// Turns the checked leaves under a node into intervention points. Only leaves tagged with
        /// a TestPointTreeElement count, and points matching previousElements are skipped so that
        /// existing test points are not returned again.
        /// </summary>
        private List<IRteInterventionPoint> GetAllCheckedLeafElements(TreeNode node)
        {
            var list = new List<IRteInterventionPoint>();
            list.Clear();

            if (node != null)
            {
                foreach (TreeNode childNode in GetAllCheckedLeafNodes(node))
                {
                    if (childNode != null && childNode.Tag is TreeNodeTag)
                    {
                        var treeNodeTag = (TreeNodeTag)childNode.Tag;
                        // Pre-checked points exist already and are not added a second time.
                        if (treeNodeTag.Element is TestPointTreeElement && !IsPreviouslyCreatedInterventionPoint(previousElements, treeNodeTag.Element))
                        {
                            list.Add(((TestPointTreeElement)treeNodeTag.Element).PreTestPoint);
                        }
                    }
                }
            }

            return list;
        }

        /// <summary>
        /// Collects checked leaves only. A node with children is never returned itself, whatever
        /// its check state, and every leaf below it is visited regardless of the ancestors' states.
        /// </summary>
        private IEnumerable<TreeNode> GetAllCheckedLeafNodes(TreeNode node)
        {
            var list = new List<TreeNode>();
            list.Clear();

            if (node != null)
            {
                if (node.Nodes != null && node.Nodes.Count > 0)
                {
                    foreach (TreeNode n in node.Nodes)
                    {
                        list.AddRange(GetAllCheckedLeafNodes(n));
                    }
                }
                else if (node.Checked)
                {
                    list.Add(node);
                }
            }

            return list;
        }

        /// <summary>
        /// Firstly validates the selection. If amount of selected elements is
        /// greater than 0, then updates the list of elements, which are to be mapped
        /// </summary>
        /// <returns>
        /// Returns true if the selection is not empty else returns false.
        /// </returns>
        private bool ValidateSelection()
        {
            // Clears the list
            this.selectedElements.Clear();

            // Counts all checked leaves, including the ones that already existed before. A
            // selection of only pre-existing points therefore passes validation, while
            // SelectedElements ends up empty.
            int elemCount = 0;
            foreach (TreeNode node in this.filteredTree_Interfaces.Nodes)
            {
                elemCount += GetAllCheckedLeafNodes(node).Count();

                this.selectedElements.AddRange(GetAllCheckedLeafElements(node));
            }

            if (elemCount == 0)
            {
                this.errorProvider.SetError(this.filteredTree_Interfaces, TPMEResources.errorTextSelectElements);
                return false;
            }

            // Setting an empty string removes the error icon left by an earlier failed attempt.
            errorProvider.SetError(this.filteredTree_Interfaces, string.Empty);

            return true;
        }
        #endregion

        #region Event Handler
        /// <summary>
        /// Collapses all the subelements of the tree element
        /// </summary>
        private void CollapseSubElements(object sender, EventArgs e)
        {
            // The menu item's Tag holds the tree control set up in TweakContextMenu; only the
            // selected node's subtree is affected.
            var tcontrol = (FilteredTreeControl)((ToolStripMenuItem)sender).Tag;
            Collapse(tcontrol.SelectedNode);
        }

        /// <summary>
        /// Expandes all the subelements of the tree element
        /// </summary>
        private void ExpandSubElements(object sender, EventArgs e)
        {
            var tcontrol = (FilteredTreeControl)((ToolStripMenuItem)sender).Tag;
            Expand(tcontrol.SelectedNode);
        }

        /// <summary>
        /// Only check changes made by the user are handled; changes made in code report action
        /// Unknown and are skipped, so the parent and child updates below do not re-enter this
        /// handler. The parents are recomputed first, and then the node's state is pushed down to
        /// its entire subtree.
        /// </summary>
        private void FilteredTreeControl_AfterCheck(object sender, TreeViewEventArgs e)
        {
            if (e.Node != null && e.Action != TreeViewAction.Unknown)
            {
                this.filteredTree_Interfaces.SelectedNode = e.Node;
                CheckParentNode(e.Node.Parent);
                CheckAllChildNodes(e.Node.Nodes, e.Node.Checked);
            }
        }

        /// <summary>
        /// Event handler for Accept button click event
        /// </summary>
        private void ButtonOKClick(object sender, EventArgs e)
        {
            // On an empty selection the dialog stays open and shows the error icon next to the
            // tree.
            if (!ValidateSelection())
            {
                return;
            }

            this.DialogResult = DialogResult.OK;
            this.Close();
        }

        /// <summary>
        /// Event handler for Cancel button click event
        /// </summary>
        private void ButtonCancelClicked(object sender, EventArgs e)
        {
            // Closes without changing the result list.
            this.DialogResult = DialogResult.Cancel;
            this.Close();
        }

        /// <summary>
        /// Show help when help buttonis clicked
        /// </summary>
        private void ButtonHelpClick(object sender, EventArgs e)
        {
            IHelpContext helpContext;
            var helpContextId = 10;
            // A null help context is tolerated; nothing is shown in that case.
            helpContext = TestPointMappingEditorComponent.CreateHelpContext(helpContextId);

            if (helpContext != null)
            {
                helpContext.Show();
            }
        }

        private void Dialog_KeyDown(object sender, KeyEventArgs e)
        {
            // F1 and Escape reuse the button handlers, which ignore their event arguments, so
            // passing null is harmless.
            if (e.KeyCode == Keys.F1)
            {
                ButtonHelpClick(this.helpOkCancelControl.ButtonHelp, null);
            }
            if (e.KeyCode == Keys.Escape)
            {
                ButtonCancelClicked(this.helpOkCancelControl.ButtonCancel, null);
            }
        }
        #endregion
    }
}
