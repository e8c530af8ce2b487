/*
 * Lets the user pick, add, delete and rename enable signals under the RteIntervention part of an
 * RTE configuration. The constructor finds the multi-valued container for the signals and fills a
 * filtered tree with the RTE root, the intervention node, that container (if found) and each
 * signal. Selecting a signal node binds the name text box and access combo box to it. Name edits
 * reach the signal only through ValidateName, and its exceptions show up in the error provider. OK
 * needs a selection and a valid name, then applies the container; Cancel drops the selection and
 * cancels the container.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;
using torneTec.SystemDesk.Components.RteGenerationController.ExportedTypes;
using torneTec.SystemDesk.DialogFoundation.DialogUtilities;
using torneTec.SystemDesk.Components.TestPointMappingEditor.Properties;
using torneTec.SystemDesk.Core;
using torneTec.CmnEcuConfigBaseServices;

namespace torneTec.SystemDesk.Components.TestPointMappingEditor.Presentation
{
    public partial class EnableSignalDialog : DialogFoundation.DialogBase.BaseDialog
    {
        /// <summary>
        /// Starts as the signal passed to the constructor and changes when a signal node is
        /// selected. StopEditing sets it to null, so after Cancel, after a delete or after
        /// selecting a non-signal node it is null.
        /// </summary>
        public IRteInterventionServiceEnable Selected
        {
            get
            {
                return selected;
            }
        }

        private readonly IRte rteConfiguration;
        /// <summary>
        /// Stays null when no matching multi-valued container exists. In that case the tree has no
        /// container level, and Apply and Cancel are skipped.
        /// </summary>
        private readonly ContainerBase enableSignalContainer;
        /// <summary>
        /// Tree node of the selected signal; ValidateName writes the signal's current name back
        /// into its Text.
        /// </summary>
        private TreeNode selectedNode;
        private IRteInterventionServiceEnable selected;

        internal EnableSignalDialog(IRte rteConfiguration, IRteInterventionServiceEnable currentEnableSignal)
        {
            InitializeComponent();

            this.rteConfiguration = rteConfiguration;

            this.selected = currentEnableSignal;

            helpOkCancelControl.ButtonAccept.Click += ButtonOKClick;
            helpOkCancelControl.ButtonHelp.Click += ButtonHelpClick;
            helpOkCancelControl.ButtonCancel.Click += ButtonCancelClicked;

            // Matches the container whose name is the interface name without its first character,
            // e.g. "IRteInterventionServiceEnable" gives "RteInterventionServiceEnable". Only the
            // first match is used, and only if it is a multi-value container.
            var matchingContainers = ((ContainerBase)rteConfiguration.RteIntervention).Containers.Where(item => item.GetName() == typeof(IRteInterventionServiceEnable).Name.Substring(1));
            if (matchingContainers.Any() 
                && matchingContainers.First() is IMultiValueContainer)
            {                
                enableSignalContainer = matchingContainers.First();
            }

            filteredTreeEnableSignals.DefaultImageDelegate = ModulConfigImageDelegate;

            // The combo lists every value of the enum, so the SelectedItem binding added in
            // FilteredTreeOnAfterSelect can select the signal's value directly.
            comboBoxEnableSignalAccess.DataSource = Enum.GetValues(typeof(EnumRteInterventionServiceEnableInput));

            // The details panel stays disabled until a signal node is selected.
            splitContainer1.Panel2.Enabled = false;

            TweakContextMenu(filteredTreeEnableSignals);

            InitElementsTree();
        }

        /// <summary>
        /// Order of checks matters: a multi-value container that is also a ContainerBase gets
        /// "Containers" here before the ContainerBase branch is reached. Plain containers default
        /// to "Container", refined by ContainerType. Any other object returns null. The keys are
        /// the names given to the image list entries.
        /// </summary>
        private KeyValuePair<string, Image>? ModulConfigImageDelegate(object o)
        {
            string imageKey = null;
            if (o is Module)
            {
                imageKey = "ModuleConfiguration";
            }
            else if (o is IMultiValueContainer)
            {
                imageKey = "Containers";
            }
            else if (o is ContainerBase)
            {
                imageKey = "Container";
                EnumContainerType type = (o as ContainerBase).ContainerType;
                if (type == EnumContainerType.Choice)
                {
                    imageKey = "ChoiceContainer";
                }
                else if (type == EnumContainerType.Multivalued)
                {
                    imageKey = "Containers";
                }
            }

            if (!string.IsNullOrEmpty(imageKey))
            {
                return new KeyValuePair<string, Image>(imageKey, imageListModuleConfig.Images[imageKey]);
            }
            return null;
        }

        private void TweakContextMenu(DialogFoundation.ComplexControls.FilteredTreeControl treeControl)
        {
            var menu = treeControl.TreeViewContextMenuStrip;

            menu.MenuItemNewText = "&New Enable Signal";
            menu.MenuItemNewShortCut = Keys.Insert;
            menu.MenuItemDeleteText = "&Delete Enable Signal";
            // Delete is bound to Shift+Delete, not plain Delete.
            menu.MenuItemDeleteShortCut = Keys.Delete
                                          | Keys.Shift;

            menu.ShowMenuItemNew2 = false;
            menu.ShowMenuItemProperties = false;

            // Tag carries the tree control so the shared expand/collapse handlers can find it from
            // the clicked menu item.
            var expand = new ToolStripMenuItem("Expand all sub elements")
                             {
                                 Tag = treeControl
                             };
            expand.Click += ExpandSubElements;


            menu.Items.Add(expand);

            var collapse = new ToolStripMenuItem("Collapse all sub elements")
                               {
                                   Tag = treeControl
                               };
            collapse.Click += CollapseSubElements;

            menu.Items.Add(collapse);

            treeControl.ShowTreeViewContextMenuStrip = true;
        }

        /// <summary>
        /// Rebuilds the whole tree from the configuration. New and Delete call it afterwards so the
        /// tree matches the changed signal collection.
        /// </summary>
        private void InitElementsTree()
        {
            var docBuilder = new DialogFoundation.DialogUtilities.XmlDocBuilder();

            SearchEnableSignals(docBuilder);

            filteredTreeEnableSignals.InitView(docBuilder);
        }

        private void SearchEnableSignals(XmlDocBuilder docBuilder)
        {
            // search for enable signals only within the RteIntervention container 
            // The root is added with an empty path. Each later level extends the path with "/"
            // plus its parent's name, e.g. "/Rte/RteIntervention".
            AddToDoc(docBuilder, rteConfiguration, "", rteConfiguration.GetName());

            var path = "/" + rteConfiguration.GetName();

            IRteIntervention rteInterventionConfiguration = rteConfiguration.RteIntervention;

            AddToDoc(docBuilder, rteInterventionConfiguration, path, rteInterventionConfiguration.GetName());
            path = path + "/" + rteInterventionConfiguration.GetName();

            var multiValueContainer = enableSignalContainer as IMultiValueContainer;
            if (multiValueContainer != null)
            {
                // An infinite bound prints as "*", e.g. lower 0 and upper infinity give a display
                // name ending in " [0...*]".
                var rangeUpperBound = (Double.IsInfinity(multiValueContainer.UpperMultiplicity)) ? "*" : multiValueContainer.UpperMultiplicity.ToString();
                var rangeLowerBound = (Double.IsInfinity(multiValueContainer.LowerMultiplicity)) ? "*" : multiValueContainer.LowerMultiplicity.ToString();

                var containerDisplayName = multiValueContainer.GetName() + " [" + rangeLowerBound + "..." + rangeUpperBound + "]";

                AddToDoc(docBuilder, multiValueContainer, path, containerDisplayName);
                // The path continues with the display name, brackets included, so the signal paths
                // below line up with the container node just added.
                path = path + "/" + containerDisplayName;
            }

            // Signals sit under the container node when one was found, otherwise directly under
            // the intervention node.
            foreach (var enableSignal in rteInterventionConfiguration.RteInterventionServiceEnable)
            {
                AddToDoc(docBuilder, enableSignal, path, enableSignal.GetName());
            }
        }

        private void AddToDoc(XmlDocBuilder docBuilder, Object obj, String path, String name)
        {
            var treePath = new DialogFoundation.DialogUtilities.TreePath(path);
            treePath.RemoveRoot();

            // Each element gets a single "Name" attribute that holds the same text as its display
            // name.
            docBuilder.AddElement(treePath, obj, name,
                new Dictionary<string, string>
                    {                        
                        {"Name", name}
                    });
        }

        /// <summary>
        /// Recurses into the children before collapsing the node itself. A null node, such as when
        /// nothing is selected, does nothing.
        /// </summary>
        private void Collapse(TreeNode node)
        {
            if (node == null)
            {
                return;
            }

            foreach (TreeNode subNode in node.Nodes)
            {
                Collapse(subNode);
            }

            node.Collapse();
        }

        /// <summary>
        /// Same recursion as Collapse, expanding every descendant and then the node.
        /// </summary>
        private void Expand(TreeNode node)
        {
            if (node == null)
            {
                return;
            }

            foreach (TreeNode subNode in node.Nodes)
            {
                Expand(subNode);
            }

            node.Expand();
        }

        /// <summary>
        /// Clears any earlier error first so that a stale message disappears once a signal is
        /// selected.
        /// </summary>
        private bool ValidateSelection()
        {
            errorProvider.SetError(filteredTreeEnableSignals, string.Empty);
            if (this.Selected == null)
            {
                errorProvider.SetError(filteredTreeEnableSignals, Resources.ValidationSelectSignal);
            }

            return Selected != null;
        }

        private void CollapseSubElements(object sender, EventArgs e)
        {
            var treeControl = (DialogFoundation.ComplexControls.FilteredTreeControl)((ToolStripMenuItem)sender).Tag;
            Collapse(treeControl.SelectedNode);
        }

        private void ExpandSubElements(object sender, EventArgs e)
        {
            var treeControl = (DialogFoundation.ComplexControls.FilteredTreeControl)((ToolStripMenuItem)sender).Tag;
            Expand(treeControl.SelectedNode);
        }

        private void ButtonOKClick(object sender, EventArgs e)
        {
            // Short-circuits: without a selection the name is not checked, and the dialog stays
            // open whichever check fails.
            if (!ValidateSelection()
                || !ValidateName())
            {
                return;
            }

            // apply the EnableSignalContainer, if one was found
            this.enableSignalContainer?.Apply();

            this.DialogResult = DialogResult.OK;
            Close();
        }

        private void ButtonCancelClicked(object sender, EventArgs e)
        {
            // StopEditing runs first, so Selected is null once the dialog is cancelled.
            StopEditing();

            DialogResult = DialogResult.Cancel;
            enableSignalContainer?.Cancel();

            Close();
        }

        private void ButtonHelpClick(object sender, EventArgs e)
        {
            IHelpContext helpContext = TestPointMappingEditorComponent.CreateHelpContext(22);
            if (helpContext != null)
                helpContext.Show();
        }

        /// <summary>
        /// F1 and Escape go to the same handlers as the help and cancel buttons, with those buttons
        /// as sender and no event args.
        /// </summary>
        private void Dialog_KeyDown(object sender, KeyEventArgs e)
        {
            if (e.KeyCode == Keys.F1)
            {
                ButtonHelpClick(helpOkCancelControl.ButtonHelp, null);
            }
            if (e.KeyCode == Keys.Escape)
            {
                ButtonCancelClicked(helpOkCancelControl.ButtonCancel, null);
            }
        }

        private void FilteredTreeOnNewClicked(object sender, EventArgs e)
        {
            // Adds a signal to the collection and rebuilds the tree. This code then reselects the
            // previously selected signal, if any, not the new one.
            rteConfiguration.RteIntervention.RteInterventionServiceEnable.AddNew(null);
            InitElementsTree();

             if (Selected != null)
            {
                filteredTreeEnableSignals.SelectedElement = Selected;
            }
        }

        private void FilteredTreeOnDeleteClicked(object sender, EventArgs e)
        {
            // Without a selected signal there is nothing to remove.
            if (Selected == null)
            {
                return;
            }
            rteConfiguration.RteIntervention.RteInterventionServiceEnable.Remove(Selected);
            // Editing is stopped before the rebuild, so the removed signal is no longer bound to
            // the text box or combo box.
            StopEditing();
            InitElementsTree();

            filteredTreeEnableSignals.SelectedElement = null;
        }

        private void FilteredTreeOnAfterSelect(object sender, TreeViewEventArgs e)
        {
            // Editing is enabled only for nodes whose tag element is a signal. Null args, a
            // missing tag or any other element fall through to StopEditing.
            TreeNodeTag tag = null;
            if (e != null)
                tag = ((TreeNodeTag)e.Node.Tag);

            if (tag != null)
            {
                var element = tag.Element;
                if (element is IRteInterventionServiceEnable)
                {
                    splitContainer1.Panel2.Enabled = true;
                    
                    // Old bindings are removed first so that the previously selected signal is no
                    // longer attached to the controls.
                    this.textBoxEnableSignalName.DataBindings.Clear();
                    this.comboBoxEnableSignalAccess.DataBindings.Clear();

                    // Must be set before the bindings are added: pushing the name into the text
                    // box raises TextChanged, and its ValidateName writes selectedNode.Text.
                    this.selectedNode = e.Node;

                    this.selected = (IRteInterventionServiceEnable)element;

                    if (this.selected != null)
                    {
                        // Never write-back means the text box updates the signal's name only
                        // through ValidateName's SetName. The access binding below writes straight
                        // to the signal on each change.
                        Binding bindingName = new Binding("Text", this.selected, "Name", false, DataSourceUpdateMode.Never);
                        this.textBoxEnableSignalName.DataBindings.Add(bindingName);
                        
                        Binding bindingAccessKind = new Binding("SelectedItem", this.selected, "RteInterventionServiceEnableInput", false, DataSourceUpdateMode.OnPropertyChanged);
                        this.comboBoxEnableSignalAccess.DataBindings.Add(bindingAccessKind);

                        this.ValidateName();
                    }
                                       
                    
                    this.filteredTreeEnableSignals.TreeViewContextMenuStrip.EnableMenuItemDelete = true;

                    return;
                }
            }

            StopEditing();
        }

        /// <summary>
        /// selected is cleared before the text box is emptied. Otherwise the TextChanged that
        /// follows would make ValidateName call SetName with an empty string on the signal.
        /// </summary>
        private void StopEditing()
        {
            textBoxEnableSignalName.DataBindings.Clear();
            comboBoxEnableSignalAccess.DataBindings.Clear();

            selected = null;
            selectedNode = null;
            splitContainer1.Panel2.Enabled = false;
            textBoxEnableSignalName.Text = string.Empty;
            // An index of -1 leaves the combo box with no item shown.
            comboBoxEnableSignalAccess.SelectedIndex = -1;

            this.filteredTreeEnableSignals.TreeViewContextMenuStrip.EnableMenuItemDelete = false;
        }


        private void BindingOnParse(object sender, ConvertEventArgs convertEventArgs)
        {
            if (selectedNode == null)
            {
                return;
            }

            selectedNode.Text = convertEventArgs.Value.ToString();
        }

        /// <summary>
        /// Preselects in the tree the signal given to the constructor, then focuses the tree.
        /// </summary>
        private void EnableSignalDialog_Load(object sender, EventArgs e)
        {
            filteredTreeEnableSignals.SelectedElement = Selected;
            filteredTreeEnableSignals.Focus();
        }

        private void textBoxEnableSignalName_TextChanged(object sender, EventArgs e)
        {
            ValidateName();
        }

        /// <summary>
        /// The signal's own SetName does the checking: any exception's message becomes the text box
        /// error. On success the node text is refreshed from GetName, which may differ from the
        /// typed text. With no selection it returns false, which also stops OK.
        /// </summary>
        private bool ValidateName()
        {
            try
            {
                errorProvider.SetError(this.textBoxEnableSignalName, "");

                if (this.selected != null)
                {
                    this.selected.SetName(this.textBoxEnableSignalName.Text);

                    this.selectedNode.Text = this.selected.GetName();

                    return true;
                }
            }
            catch (Exception ex)
            {
                errorProvider.SetError(this.textBoxEnableSignalName, ex.Message);
            }

            return false;
        }

        /// <summary>
        /// Cancelling the event keeps focus in the text box while the name is rejected.
        /// </summary>
        private void textBoxEnableSignalName_Validating(object sender, CancelEventArgs e)
        {
            if(this.ValidateName() == false)
            {
                e.Cancel = true;
            }
        }
    }
}
