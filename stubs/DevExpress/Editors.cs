// Stand-in for the grid library's editors (written from how this project calls them).
using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using DevExpress.LookAndFeel;
using DevExpress.Utils;
using DevExpress.XtraEditors.Controls;
using DevExpress.XtraEditors.Repository;

namespace DevExpress.XtraEditors.Controls
{
    /// <summary>
    /// Only four button kinds can be chosen here, while the library's ButtonPredefines offers many
    /// more.
    /// </summary>
    public enum ButtonPredefines { Ellipsis, Combo, Delete, Close }

    public enum TextEditStyles { Standard, HideTextEditor, DisableTextEditor }

    public class EditorButton
    {
        /// <summary>A plain button is an ellipsis ("...") button.</summary>
        public EditorButton() : this(ButtonPredefines.Ellipsis)
        {
        }

        public EditorButton(ButtonPredefines kind)
        {
            Kind = kind;
        }

        public ButtonPredefines Kind { get; set; }

        internal string Glyph => Kind == ButtonPredefines.Ellipsis ? "..." : Kind == ButtonPredefines.Combo ? "v" : "X";
    }

    public class ButtonPressedEventArgs : EventArgs
    {
        public ButtonPressedEventArgs(EditorButton button)
        {
            Button = button;
        }

        public EditorButton Button { get; }
    }

    public delegate void ButtonPressedEventHandler(object sender, ButtonPressedEventArgs e);
}

namespace DevExpress.XtraEditors.Repository
{
    /// <summary>Settings of an in-place editor; a grid column shows its cells with it (ColumnEdit).</summary>
    public class RepositoryItem : Component, ISupportInitialize
    {
        public string Name { get; set; }
        public bool AutoHeight { get; set; } = true;

        public event EventHandler EditValueChanged;

        internal void RaiseEditValueChanged(object editor) => EditValueChanged?.Invoke(editor, EventArgs.Empty);

        internal virtual BaseEdit CreateEditor() => new BaseEdit(this);

        internal virtual void DrawCell(Graphics g, Rectangle cell, string text, Font font, Color color) =>
            TextRenderer.DrawText(g, text, font, cell, color, TextFormatFlags.VerticalCenter | TextFormatFlags.EndEllipsis);

        void ISupportInitialize.BeginInit()
        {
        }

        void ISupportInitialize.EndInit()
        {
        }
    }

    /// <summary>A text with buttons at its right end; a click on a button raises ButtonClick.</summary>
    public class RepositoryItemButtonEdit : RepositoryItem
    {
        private const int ButtonWidth = 18;

        public ItemCollection<EditorButton> Buttons { get; } = new ItemCollection<EditorButton>();
        public TextEditStyles TextEditStyle { get; set; }

        public event ButtonPressedEventHandler ButtonClick;

        internal void RaiseButtonClick(object editor, ButtonPressedEventArgs e) => ButtonClick?.Invoke(editor, e);

        internal override BaseEdit CreateEditor() => new ButtonEdit(this);

        internal Rectangle GetButtonBounds(Rectangle cell, int index) =>
            new Rectangle(cell.Right - (Buttons.Count - index) * ButtonWidth, cell.Y + 1, ButtonWidth - 1, cell.Height - 2);

        internal EditorButton ButtonAt(Rectangle cell, Point p)
        {
            for (int i = 0; i < Buttons.Count; i++)
            {
                if (GetButtonBounds(cell, i).Contains(p))
                {
                    return Buttons[i];
                }
            }
            return null;
        }

        internal override void DrawCell(Graphics g, Rectangle cell, string text, Font font, Color color)
        {
            base.DrawCell(g, new Rectangle(cell.X, cell.Y, cell.Width - Buttons.Count * ButtonWidth, cell.Height), text, font, color);
            for (int i = 0; i < Buttons.Count; i++)
            {
                Rectangle r = GetButtonBounds(cell, i);
                ControlPaint.DrawButton(g, r, ButtonState.Normal);
                TextRenderer.DrawText(g, Buttons[i].Glyph, font, r, SystemColors.ControlText);
            }
        }
    }

    public class RepositoryItemComboBox : RepositoryItemButtonEdit
    {
        public ItemCollection<object> Items { get; } = new ItemCollection<object>();

        internal override BaseEdit CreateEditor() => new ComboBoxEdit(this);
    }
}

namespace DevExpress.XtraEditors
{
    public enum SplitFixedPanel { None, Panel1, Panel2 }

    /// <summary>The in-place editor control a grid shows over the focused cell (GridView.ActiveEditor).</summary>
    public class BaseEdit : Control
    {
        private object editValue;

        internal BaseEdit(RepositoryItem properties)
        {
            Properties = properties;
        }

        public RepositoryItem Properties { get; }

        /// <summary>Setting a new value marks the editor modified and raises the item's EditValueChanged.</summary>
        public object EditValue
        {
            get { return editValue; }
            set
            {
                if (Equals(editValue, value))
                {
                    return;
                }
                editValue = value;
                IsModified = true;
                Invalidate();
                Properties.RaiseEditValueChanged(this);
            }
        }

        public bool IsModified { get; set; }

        internal virtual void LoadValue(object value)
        {
            editValue = value;
            IsModified = false;
            Invalidate();
        }
    }

    public class ButtonEdit : BaseEdit
    {
        internal ButtonEdit(RepositoryItemButtonEdit properties) : base(properties)
        {
        }

        /// <summary>Does what a click on the button does: raises the item's ButtonClick.</summary>
        public void PerformClick(EditorButton button) =>
            ((RepositoryItemButtonEdit)Properties).RaiseButtonClick(this, new ButtonPressedEventArgs(button));

        protected override void OnPaint(PaintEventArgs e)
        {
            e.Graphics.Clear(SystemColors.Window);
            Properties.DrawCell(e.Graphics, ClientRectangle, Convert.ToString(EditValue), Font, SystemColors.WindowText);
        }

        protected override void OnMouseDown(MouseEventArgs e)
        {
            base.OnMouseDown(e);
            EditorButton button = ((RepositoryItemButtonEdit)Properties).ButtonAt(ClientRectangle, e.Location);
            if (button != null && e.Button == MouseButtons.Left)
            {
                PerformClick(button);
            }
        }
    }

    /// <summary>
    /// This combo box copies the item's Items once, when the editor is created, so items added to
    /// the RepositoryItemComboBox later do not show in an editor that is already open. The
    /// library's ComboBoxEdit reads Properties.Items directly instead. Any TextEditStyle other than
    /// Standard turns it into a plain selection list.
    /// </summary>
    public class ComboBoxEdit : ButtonEdit
    {
        private readonly ComboBox box = new ComboBox { Dock = DockStyle.Fill };

        internal ComboBoxEdit(RepositoryItemComboBox properties) : base(properties)
        {
            box.DropDownStyle = properties.TextEditStyle == TextEditStyles.Standard ? ComboBoxStyle.DropDown : ComboBoxStyle.DropDownList;
            foreach (object item in properties.Items)
            {
                box.Items.Add(item);
            }
            box.SelectionChangeCommitted += (s, e) => EditValue = box.SelectedItem;
            Controls.Add(box);
        }

        internal override void LoadValue(object value)
        {
            base.LoadValue(value);
            box.SelectedIndex = box.Items.IndexOf(value);
        }
    }

    /// <summary>Two panels with a movable splitter between them.</summary>
    public class SplitContainerControl : SplitContainer, ISupportInitialize
    {
        public UserLookAndFeel LookAndFeel { get; } = new UserLookAndFeel();

        public new SplitFixedPanel FixedPanel
        {
            get { return (SplitFixedPanel)(int)base.FixedPanel; }
            set { base.FixedPanel = (FixedPanel)(int)value; }
        }

        /// <summary>Width of Panel1; values the current size cannot hold are ignored.</summary>
        public int SplitterPosition
        {
            get { return SplitterDistance; }
            set
            {
                if (value >= Panel1MinSize && value <= Width - SplitterWidth - Panel2MinSize)
                {
                    SplitterDistance = value;
                }
            }
        }

        public Rectangle SplitterBounds => SplitterRectangle;

        void ISupportInitialize.BeginInit()
        {
        }

        void ISupportInitialize.EndInit()
        {
        }
    }
}
