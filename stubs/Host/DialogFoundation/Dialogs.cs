// Stand-in for the host tool's dialog foundation: the dialog base classes (written from how this project calls them).
using System;
using System.Windows.Forms;
using torneTec.SystemDesk.Core;
using torneTec.SystemDesk.DialogFoundation.ComplexControls;

namespace torneTec.SystemDesk.DialogFoundation.DialogBase
{
    /// <summary>A dialog form; it sees keys before its controls (F1, Escape handlers).</summary>
    public class BaseDialog : Form
    {
        public BaseDialog()
        {
            KeyPreview = true;
            ShowInTaskbar = false;
            MinimizeBox = false;
            MaximizeBox = false;
        }
    }
}

namespace torneTec.SystemDesk.DialogFoundation.DialogUtilities
{
    using torneTec.SystemDesk.DialogFoundation.DialogBase;

    /// <summary>
    /// A dialog editing DataObject, with its contents in panelContents and the buttons OK, Cancel,
    /// Apply and Help. OK closes with DialogResult.OK only when OnButtonAcceptClicked returns true;
    /// Cancel, Escape and closing the window run OnButtonCancelClicked; F1 runs OnButtonHelpClicked.
    /// </summary>
    public class GenericDialog : BaseDialog
    {
        protected Panel panelMain;
        protected Panel panelContents;
        private readonly HelpOkCancelControl buttons;
        private object dataObject;
        private bool finishing;

        public GenericDialog()
        {
            panelMain = new Panel { Name = "panelMain", Dock = DockStyle.Fill };
            panelContents = new Panel { Name = "panelContents", Dock = DockStyle.Fill };
            panelMain.Controls.Add(panelContents);
            buttons = new HelpOkCancelControl { Name = "helpOkCancelControl", Dock = DockStyle.Bottom };
            ButtonApply = buttons.AddButton("buttonApply", "&Apply");
            ButtonApply.Parent.Controls.SetChildIndex(ButtonApply, 0);
            ButtonApply.Enabled = false;
            Controls.Add(panelMain);
            Controls.Add(buttons);

            ButtonAccept.Click += (sender, e) =>
            {
                if (OnButtonAcceptClicked(sender, e))
                {
                    Finish(DialogResult.OK);
                }
            };
            ButtonApply.Click += (sender, e) => OnButtonApplyClicked(sender, e);
            ButtonCancel.Click += (sender, e) => OnButtonCancelClicked(sender, e);
            ButtonHelp.Click += (sender, e) => OnButtonHelpClicked(sender, e);
        }

        public Button ButtonAccept
        {
            get { return buttons.ButtonAccept; }
        }

        public Button ButtonCancel
        {
            get { return buttons.ButtonCancel; }
        }

        public Button ButtonHelp
        {
            get { return buttons.ButtonHelp; }
        }

        /// <summary>Enabled by ActivateApply (a change), disabled by OnButtonApplyClicked.</summary>
        public Button ButtonApply { get; private set; }

        public virtual object DataObject
        {
            get { return dataObject; }
            set { dataObject = value; }
        }

        public virtual bool IsValid
        {
            get { return true; }
        }

        /// <summary>Returns whether the dialog may close with OK.</summary>
        public virtual bool OnButtonAcceptClicked(object sender, EventArgs e)
        {
            return IsValid;
        }

        public virtual void OnButtonApplyClicked(object sender, EventArgs e)
        {
            ButtonApply.Enabled = false;
        }

        public virtual void OnButtonCancelClicked(object sender, EventArgs e)
        {
            Finish(DialogResult.Cancel);
        }

        public virtual void OnButtonHelpClicked(object sender, EventArgs e)
        {
        }

        protected void ActivateApply(object sender, EventArgs e)
        {
            ButtonApply.Enabled = true;
        }

        protected override void OnKeyDown(KeyEventArgs e)
        {
            base.OnKeyDown(e);
            if (e.KeyCode == Keys.F1)
            {
                OnButtonHelpClicked(this, e);
            }
            else if (e.KeyCode == Keys.Escape)
            {
                OnButtonCancelClicked(this, e);
            }
        }

        protected override void OnFormClosing(FormClosingEventArgs e)
        {
            base.OnFormClosing(e);
            if (!e.Cancel && !finishing)
            {
                // Closed another way than by OK or Cancel: the changes are dropped as by Cancel.
                finishing = true;
                OnButtonCancelClicked(this, EventArgs.Empty);
            }
        }

        protected override void OnVisibleChanged(EventArgs e)
        {
            base.OnVisibleChanged(e);
            if (Visible)
            {
                finishing = false;
            }
        }

        private void Finish(DialogResult result)
        {
            bool closing = finishing;
            finishing = true;
            DialogResult = result;
            if (!closing)
            {
                Close();
            }
        }
    }
}

namespace torneTec.SystemDesk.DialogFoundation.DialogBase.Messages
{
    /// <summary>Tells that the dialog's data is not valid and cannot be applied.</summary>
    public class InvalidDataWarningMessage : RawMessage
    {
        public InvalidDataWarningMessage(string details) : base(Severity.ClientMessage)
        {
            ModuleName = "DialogFoundation";
            MainModuleNumber = 10;
            SubModuleNumber = 100;
            MessageCode = 1;
            DialogFormat = DialogFormat.Ok;
            AddParameter(details);
        }
    }
}
