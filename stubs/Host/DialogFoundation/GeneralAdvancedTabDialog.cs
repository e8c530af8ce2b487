// Stand-in for the host tool's dialog foundation: the General/Advanced property dialog (written from how this project calls it).
using System;
using System.Linq;
using System.Windows.Forms;
using torneTec.SystemDesk.Core;
using torneTec.SystemDesk.DialogFoundation.ComplexControls;
using torneTec.SystemDesk.DialogFoundation.DialogBase.Messages;
using torneTec.SystemDesk.DialogFoundation.DialogUtilities;

namespace torneTec.SystemDesk.DialogFoundation.DialogBase
{
    /// <summary>
    /// A property dialog with a General tab (name and description of an INameDescriptionData) and
    /// an Advanced tab (author of an IAuthorData; custom string and file attributes of an
    /// IStringAttributeDataContainer and IFileAttributeDataContainer: add, edit through
    /// ShowSubDialog, remove, open the file). OK applies (OnButtonApplyClicked) and closes.
    /// </summary>
    public class GeneralAdvancedTabDialog : GenericDialog
    {
        protected TabControl tabControlInternal;
        protected TabPage tabPageGeneral;
        protected TabPage tabPageAdvanced;
        protected NameDescriptionControl nameDescriptionControl;
        private readonly TextBox textBoxAuthor = new TextBox { Name = "textBoxAuthor", Dock = DockStyle.Fill };
        private readonly ErrorProvider errorProvider = new ErrorProvider { BlinkStyle = ErrorBlinkStyle.NeverBlink };
        private readonly ListView listViewStringAttributes;
        private readonly ListView listViewFileAttributes;
        private bool loading;

        public GeneralAdvancedTabDialog()
        {
            nameDescriptionControl = new NameDescriptionControl { Name = "nameDescriptionControl", Height = 103, Anchor = AnchorStyles.Top | AnchorStyles.Left | AnchorStyles.Right };
            tabPageGeneral = new TabPage("General") { Name = "tabPageGeneral" };
            tabPageGeneral.Controls.Add(nameDescriptionControl);
            nameDescriptionControl.Changed += ActivateApply;

            var advanced = new TableLayoutPanel { Dock = DockStyle.Fill, ColumnCount = 2, RowCount = 3 };
            advanced.ColumnStyles.Add(new ColumnStyle(SizeType.Absolute, 94F));
            advanced.ColumnStyles.Add(new ColumnStyle(SizeType.Percent, 100F));
            advanced.RowStyles.Add(new RowStyle(SizeType.Absolute, 28F));
            advanced.RowStyles.Add(new RowStyle(SizeType.Percent, 50F));
            advanced.RowStyles.Add(new RowStyle(SizeType.Percent, 50F));
            advanced.Controls.Add(new Label { Text = "Author:", AutoSize = true, Padding = new Padding(0, 4, 0, 0) }, 0, 0);
            advanced.Controls.Add(textBoxAuthor, 1, 0);
            errorProvider.SetIconPadding(textBoxAuthor, -18);
            textBoxAuthor.TextChanged += OnAuthorChanged;

            listViewStringAttributes = AddAttributeList(advanced, 1, "Custom string attributes", "StringAttribute", "Value",
                () => Strings.AddNewCustomStringAttribute(),
                data => Strings.StringAttributeDataList.IndexOf((IStringAttributeData)data),
                index => Strings.PropetiesOfCustomStringAttribute(index),
                index => Strings.RemoveCustomStringAttribute(index));
            listViewFileAttributes = AddAttributeList(advanced, 2, "Custom file attributes", "FileAttribute", "Path",
                () => Files.AddNewCustomFileAttribute(),
                data => Files.FileAttributeDataList.IndexOf((IFileAttributeData)data),
                index => Files.PropetiesOfCustomFileAttribute(index),
                index => Files.RemoveCustomFileAttribute(index));
            Button open = AddButton(listViewFileAttributes.Parent, "buttonOpenFileAttribute", "Open");
            open.Click += (sender, e) =>
            {
                int index = SelectedIndex(listViewFileAttributes);
                if (index >= 0)
                {
                    Files.OpenFile(Files.PropetiesOfCustomFileAttribute(index).CustomFileAttributeValue);
                }
            };

            tabPageAdvanced = new TabPage("Advanced") { Name = "tabPageAdvanced" };
            tabPageAdvanced.Controls.Add(advanced);
            tabControlInternal = new TabControl { Name = "tabControlInternal", Dock = DockStyle.Fill };
            tabControlInternal.TabPages.Add(tabPageGeneral);
            tabControlInternal.TabPages.Add(tabPageAdvanced);
            panelContents.Controls.Add(tabControlInternal);
        }

        public override object DataObject
        {
            get
            {
                return base.DataObject;
            }
            set
            {
                base.DataObject = value;
                nameDescriptionControl.Data = value as INameDescriptionData;
                IAuthorData author = value as IAuthorData;
                loading = true;
                textBoxAuthor.Text = author?.Author ?? string.Empty;
                loading = false;
                textBoxAuthor.ReadOnly = author == null || !author.IsAuthorWriteable;
                errorProvider.Clear();
                listViewStringAttributes.Parent.Enabled = Strings != null && Strings.IsStringAttributeDataListWriteable;
                listViewFileAttributes.Parent.Enabled = Files != null && Files.IsFileAttributeDataListWriteable;
                RefreshAttributeLists();
            }
        }

        /// <summary>Valid while no refused name, description or author is shown.</summary>
        public override bool IsValid
        {
            get { return Error.Length == 0 && base.IsValid; }
        }

        /// <summary>Opens the edit dialog of an IStringAttributeData or IFileAttributeData; the base has none.</summary>
        public virtual DialogResult ShowSubDialog(object entity)
        {
            return DialogResult.Cancel;
        }

        public override bool OnButtonAcceptClicked(object sender, EventArgs e)
        {
            if (!IsValid)
            {
                new InvalidDataWarningMessage(Error).Submit().Display();
                return false;
            }
            OnButtonApplyClicked(sender, e);
            return base.OnButtonAcceptClicked(sender, e);
        }

        private IStringAttributeDataContainer Strings
        {
            get { return DataObject as IStringAttributeDataContainer; }
        }

        private IFileAttributeDataContainer Files
        {
            get { return DataObject as IFileAttributeDataContainer; }
        }

        private string Error
        {
            get
            {
                string error = nameDescriptionControl.Error;
                return error.Length > 0 ? error : errorProvider.GetError(textBoxAuthor);
            }
        }

        private void OnAuthorChanged(object sender, EventArgs e)
        {
            IAuthorData author = DataObject as IAuthorData;
            if (loading || author == null)
            {
                return;
            }
            try
            {
                author.Author = textBoxAuthor.Text;
                errorProvider.SetError(textBoxAuthor, string.Empty);
            }
            catch (Exception ex)
            {
                errorProvider.SetError(textBoxAuthor, ex.Message);
            }
            ActivateApply(sender, e);
        }

        /// <summary>A group with a two-column list and Add, Edit and Remove buttons.</summary>
        private ListView AddAttributeList(TableLayoutPanel table, int row, string title, string name, string valueTitle,
            Func<object> addNew, Func<object, int> indexOf, Func<int, object> get, Action<int> remove)
        {
            var list = new ListView { Name = "listView" + name + "s", Dock = DockStyle.Fill, View = View.Details, FullRowSelect = true, MultiSelect = false, HideSelection = false };
            list.Columns.Add("Name", 150);
            list.Columns.Add(valueTitle, 250);
            var group = new GroupBox { Text = title, Dock = DockStyle.Fill };
            var buttons = new FlowLayoutPanel { Dock = DockStyle.Right, FlowDirection = FlowDirection.TopDown, Width = 86 };
            group.Controls.Add(list);
            group.Controls.Add(buttons);
            table.Controls.Add(group, 0, row);
            table.SetColumnSpan(group, 2);

            EventHandler edit = (sender, e) =>
            {
                int index = SelectedIndex(list);
                if (index >= 0 && ShowSubDialog(get(index)) == DialogResult.OK)
                {
                    Changed(sender, e);
                }
                RefreshAttributeLists();
            };
            AddButton(group, "buttonAdd" + name, "Add...").Click += (sender, e) =>
            {
                object data = addNew();
                if (ShowSubDialog(data) != DialogResult.OK)
                {
                    // The new attribute was not accepted, so it does not stay.
                    remove(indexOf(data));
                }
                Changed(sender, e);
            };
            AddButton(group, "buttonEdit" + name, "Edit...").Click += edit;
            list.DoubleClick += edit;
            AddButton(group, "buttonRemove" + name, "Remove").Click += (sender, e) =>
            {
                int index = SelectedIndex(list);
                if (index >= 0)
                {
                    remove(index);
                    Changed(sender, e);
                }
            };
            return list;
        }

        private void Changed(object sender, EventArgs e)
        {
            RefreshAttributeLists();
            ActivateApply(sender, e);
        }

        private static Button AddButton(Control group, string name, string text)
        {
            var button = new Button { Name = name, Text = text, Size = new System.Drawing.Size(75, 23) };
            group.Controls.OfType<FlowLayoutPanel>().First().Controls.Add(button);
            return button;
        }

        private static int SelectedIndex(ListView list)
        {
            return list.SelectedIndices.Count > 0 ? list.SelectedIndices[0] : -1;
        }

        private void RefreshAttributeLists()
        {
            FillList(listViewStringAttributes, Strings == null ? null : Strings.StringAttributeDataList
                .Select(a => new[] { a.CustomStringAttributeName, a.CustomStringAttributeValue }));
            FillList(listViewFileAttributes, Files == null ? null : Files.FileAttributeDataList
                .Select(a => new[] { a.CustomFileAttributeName, a.CustomFileAttributeValue == null ? string.Empty : a.CustomFileAttributeValue.OriginalString }));
        }

        private static void FillList(ListView list, System.Collections.Generic.IEnumerable<string[]> rows)
        {
            list.BeginUpdate();
            list.Items.Clear();
            foreach (string[] row in rows ?? Enumerable.Empty<string[]>())
            {
                list.Items.Add(new ListViewItem(row));
            }
            list.EndUpdate();
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing)
            {
                errorProvider.Dispose();
            }
            base.Dispose(disposing);
        }
    }
}
