// Stand-in for the host tool's dialog foundation: composite controls (written from how this project calls them).
using System;
using System.Windows.Forms;

namespace torneTec.SystemDesk.DialogFoundation.ComplexControls
{
    public class BaseComplexUserControl : UserControl
    {
    }

    /// <summary>The dialog button row: Help, OK and Cancel (the dialogs handle their Click events).</summary>
    public class HelpOkCancelControl : UserControl
    {
        private readonly FlowLayoutPanel panel = new FlowLayoutPanel { Dock = DockStyle.Fill, FlowDirection = FlowDirection.RightToLeft, Padding = new Padding(3) };

        public HelpOkCancelControl()
        {
            Controls.Add(panel);
            Height = 35;
            ButtonCancel = AddButton("buttonCancel", "Cancel");
            ButtonAccept = AddButton("buttonAccept", "OK");
            ButtonHelp = AddButton("buttonHelp", "Help");
        }

        public Button ButtonAccept { get; private set; }
        public Button ButtonCancel { get; private set; }
        public Button ButtonHelp { get; private set; }

        /// <summary>Adds a button left of the ones there.</summary>
        internal Button AddButton(string name, string text)
        {
            var button = new Button { Name = name, Text = text, Size = new System.Drawing.Size(75, 23) };
            panel.Controls.Add(button);
            return button;
        }
    }

    /// <summary>Shows a status (e.g. "Refresh") as a button that raises RefreshClicked; hidden while the status is empty.</summary>
    public class EditorStatusInfoControl : UserControl
    {
        private readonly Button buttonRefresh = new Button { Name = "buttonRefresh", Dock = DockStyle.Fill, Text = "\u21BB", Visible = false };
        private readonly ToolTip toolTip = new ToolTip { ShowAlways = true };
        private string statusText = string.Empty;

        public event EventHandler RefreshClicked;

        public EditorStatusInfoControl()
        {
            Controls.Add(buttonRefresh);
            buttonRefresh.Click += (sender, e) => RefreshClicked?.Invoke(this, e);
        }

        public string StatusText
        {
            get
            {
                return statusText;
            }
            set
            {
                statusText = value ?? string.Empty;
                buttonRefresh.AccessibleName = statusText;
                buttonRefresh.Visible = statusText.Length > 0;
                toolTip.SetToolTip(buttonRefresh, statusText);
            }
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing)
            {
                toolTip.Dispose();
            }
            base.Dispose(disposing);
        }
    }

    /// <summary>
    /// Edits EntityName and Description of an INameDescriptionData as they are typed; a refused
    /// value keeps the old one and shows the thrown message at the box.
    /// </summary>
    public class NameDescriptionControl : UserControl
    {
        private readonly TextBox textBoxName = new TextBox { Name = "textBoxName", Dock = DockStyle.Fill };
        private readonly TextBox textBoxDescription = new TextBox { Name = "textBoxDescription", Dock = DockStyle.Fill, Multiline = true, AcceptsReturn = true, ScrollBars = ScrollBars.Vertical };
        private readonly ErrorProvider errorProvider = new ErrorProvider { BlinkStyle = ErrorBlinkStyle.NeverBlink };
        private INameDescriptionData data;
        private bool loading;

        internal event EventHandler Changed;

        public NameDescriptionControl()
        {
            var table = new TableLayoutPanel { Dock = DockStyle.Fill, ColumnCount = 2, RowCount = 2 };
            table.ColumnStyles.Add(new ColumnStyle(SizeType.Absolute, 94F));
            table.ColumnStyles.Add(new ColumnStyle(SizeType.Percent, 100F));
            table.RowStyles.Add(new RowStyle(SizeType.Absolute, 26F));
            table.RowStyles.Add(new RowStyle(SizeType.Percent, 100F));
            table.Controls.Add(new Label { Text = "Name:", AutoSize = true, Padding = new Padding(0, 4, 0, 0) }, 0, 0);
            table.Controls.Add(new Label { Text = "Description:", AutoSize = true, Padding = new Padding(0, 4, 0, 0) }, 0, 1);
            table.Controls.Add(textBoxName, 1, 0);
            table.Controls.Add(textBoxDescription, 1, 1);
            Controls.Add(table);
            errorProvider.SetIconPadding(textBoxName, -18);
            errorProvider.SetIconPadding(textBoxDescription, -18);
            textBoxName.TextChanged += (sender, e) => Push(textBoxName, () => data.EntityName = textBoxName.Text);
            textBoxDescription.TextChanged += (sender, e) => Push(textBoxDescription, () => data.Description = textBoxDescription.Text);
        }

        internal INameDescriptionData Data
        {
            get
            {
                return data;
            }
            set
            {
                data = value;
                loading = true;
                textBoxName.Text = data?.EntityName ?? string.Empty;
                textBoxDescription.Text = data?.Description ?? string.Empty;
                loading = false;
                textBoxName.ReadOnly = data == null || !data.IsNameWriteable;
                textBoxDescription.ReadOnly = data == null || !data.IsDescriptionWriteable;
                errorProvider.Clear();
            }
        }

        /// <summary>The first refusal still shown, or an empty string.</summary>
        internal string Error
        {
            get
            {
                string error = errorProvider.GetError(textBoxName);
                return error.Length > 0 ? error : errorProvider.GetError(textBoxDescription);
            }
        }

        private void Push(Control box, Action write)
        {
            if (loading || data == null)
            {
                return;
            }
            try
            {
                write();
                errorProvider.SetError(box, string.Empty);
            }
            catch (Exception ex)
            {
                errorProvider.SetError(box, ex.Message);
            }
            Changed?.Invoke(this, EventArgs.Empty);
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
