// Stand-in for the host tool's dialog foundation: the small edit controls (written from how this project calls them).
using System;
using System.Collections;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using DevExpress.XtraEditors.Controls;

namespace torneTec.SystemDesk.DialogFoundation.Controls
{
    public class LabelBaseControl : Label
    {
    }

    public class TextControl : TextBox
    {
        private readonly ToolTip toolTip = new ToolTip();
        private string toolTipText = string.Empty;

        public Color ReadOnlyBackColor { get; set; } = SystemColors.Control;

        public string ToolTip
        {
            get { return toolTipText; }
            set { toolTipText = value; toolTip.SetToolTip(this, value); }
        }

        public string ToolTipTitle
        {
            get { return toolTip.ToolTipTitle; }
            set { toolTip.ToolTipTitle = value; }
        }

        protected override void OnReadOnlyChanged(EventArgs e)
        {
            base.OnReadOnlyChanged(e);
            BackColor = ReadOnly ? ReadOnlyBackColor : SystemColors.Window;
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

    public class MultiLineTextControl : TextBox
    {
        public MultiLineTextControl()
        {
            Multiline = true;
            AcceptsReturn = true;
            ScrollBars = ScrollBars.Vertical;
        }
    }

    /// <summary>A drop-down list; SelectedValue is the selected item itself; a new selection raises TextChanged.</summary>
    public class DropDownControl : ComboBox
    {
        private readonly ToolTip toolTip = new ToolTip();
        private string toolTipText = string.Empty;
        private DropDownItems items;
        private bool readOnly;
        private string lastText;

        public DropDownControl()
        {
            base.DropDownStyle = ComboBoxStyle.DropDownList;
            // Choosing the Text binding's NullValue entry writes null back.
            DataBindings.CollectionChanged += (sender, e) =>
            {
                var binding = e.Element as Binding;
                if (e.Action == CollectionChangeAction.Add && binding != null && binding.PropertyName == "Text")
                {
                    binding.Parse += (s, args) => args.Value = binding.FormattingEnabled && Equals(args.Value, binding.NullValue) ? null : args.Value;
                }
            };
        }

        public new DropDownItems Items
        {
            get { return items ?? (items = new DropDownItems(base.Items)); }
        }

        public new TextEditStyles DropDownStyle
        {
            get { return base.DropDownStyle == ComboBoxStyle.DropDown ? TextEditStyles.Standard : TextEditStyles.DisableTextEditor; }
            set { base.DropDownStyle = value == TextEditStyles.Standard ? ComboBoxStyle.DropDown : ComboBoxStyle.DropDownList; }
        }

        public new object SelectedValue
        {
            get { return SelectedItem; }
            set { SelectedItem = value; }
        }

        public bool ReadOnly
        {
            get { return readOnly; }
            set { readOnly = value; Enabled = !value; }
        }

        /// <summary>Input mask of the text editor; kept only, the list takes no typed text.</summary>
        public string RegExMask { get; set; } = string.Empty;

        public string ToolTip
        {
            get { return toolTipText; }
            set { toolTipText = value; toolTip.SetToolTip(this, value); }
        }

        public string ToolTipTitle
        {
            get { return toolTip.ToolTipTitle; }
            set { toolTip.ToolTipTitle = value; }
        }

        protected override void OnTextChanged(EventArgs e)
        {
            lastText = Text;
            base.OnTextChanged(e);
        }

        protected override void OnSelectedIndexChanged(EventArgs e)
        {
            base.OnSelectedIndexChanged(e);
            if (Text != lastText)
            {
                OnTextChanged(e);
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

        public class DropDownItems
        {
            private readonly ObjectCollection inner;

            internal DropDownItems(ObjectCollection inner)
            {
                this.inner = inner;
            }

            public int Add(object item)
            {
                return inner.Add(item);
            }

            public void AddRange(IEnumerable values)
            {
                foreach (object value in values)
                {
                    inner.Add(value);
                }
            }
        }
    }

    /// <summary>
    /// A text box with a button ("..." unless ButtonCaption says otherwise) and an optional delete
    /// button. A click raises ButtonClick with the button's kind and ButtonEllipsisClick or ButtonDeleteClick.
    /// </summary>
    public class TextButtonControl : UserControl
    {
        private static readonly Font ButtonFont = new Font(DefaultFont.FontFamily, 7F);
        private readonly TextBox textBox = new TextBox { Name = "textBox", Dock = DockStyle.Fill };
        private readonly Button buttonEllipsis = new Button { Name = "buttonEllipsis", Text = "...", Dock = DockStyle.Right, Width = 26, Padding = Padding.Empty, Font = ButtonFont };
        private readonly Button buttonDelete = new Button { Name = "buttonDelete", Text = "X", Dock = DockStyle.Right, Width = 22, Padding = Padding.Empty, Font = ButtonFont };
        private readonly ToolTip toolTip = new ToolTip();
        private string buttonCaption = string.Empty;
        private string toolTipText = string.Empty;
        private string toolTipDelete = string.Empty;
        private string toolTipEllipsis = string.Empty;
        private bool showDeleteButton;

        public delegate void ButtonClickHandler();

        public event ButtonPressedEventHandler ButtonClick;
        public event ButtonClickHandler ButtonEllipsisClick;
        public event ButtonClickHandler ButtonDeleteClick;

        public TextButtonControl()
        {
            buttonDelete.Visible = false;
            Controls.Add(textBox);
            Controls.Add(buttonDelete);
            Controls.Add(buttonEllipsis);
            Height = 20;
            textBox.TextChanged += (sender, e) => OnTextChanged(e);
            buttonEllipsis.Click += (sender, e) =>
            {
                ButtonEllipsisClick?.Invoke();
                ButtonClick?.Invoke(this, new ButtonPressedEventArgs(new EditorButton(ButtonKind)));
            };
            buttonDelete.Click += (sender, e) =>
            {
                ButtonDeleteClick?.Invoke();
                ButtonClick?.Invoke(this, new ButtonPressedEventArgs(new EditorButton(ButtonPredefines.Delete)));
            };
        }

        public override string Text
        {
            get { return textBox.Text; }
            set { textBox.Text = value; }
        }

        public bool ReadOnly
        {
            get { return textBox.ReadOnly; }
            set { textBox.ReadOnly = value; }
        }

        public ButtonPredefines ButtonKind { get; set; } = ButtonPredefines.Ellipsis;

        public string ButtonCaption
        {
            get { return buttonCaption; }
            set { buttonCaption = value; buttonEllipsis.Text = string.IsNullOrEmpty(value) ? "..." : value; }
        }

        public bool ShowDeleteButton
        {
            get { return showDeleteButton; }
            set { showDeleteButton = value; buttonDelete.Visible = value; }
        }

        /// <summary>The stand-in has no local element button; these settings are kept only.</summary>
        public bool ShowLocalElementButton { get; set; }
        public string ButtonLocalElementCaption { get; set; } = string.Empty;
        public string ToolTipForButtonLocalElement { get; set; } = string.Empty;

        public string ToolTip
        {
            get { return toolTipText; }
            set { toolTipText = value; toolTip.SetToolTip(textBox, value); }
        }

        public string ToolTipForButtonDelete
        {
            get { return toolTipDelete; }
            set { toolTipDelete = value; toolTip.SetToolTip(buttonDelete, value); }
        }

        public string ToolTipForButtonEllipsis
        {
            get { return toolTipEllipsis; }
            set { toolTipEllipsis = value; toolTip.SetToolTip(buttonEllipsis, value); }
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
}
