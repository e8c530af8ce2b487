// Stand-in for the host tool's MDI document windows (written from how this project calls them).
using System;
using System.Drawing;
using System.Windows.Forms;
using torneTec.SystemDesk.Core;

namespace torneTec.SystemDesk.Host
{
    /// <summary>An MDI child of the main window hosting a component's content.</summary>
    public class MdiWindow : Form, IWindow
    {
        private readonly Panel content = new Panel { Dock = DockStyle.Fill };

        public MdiWindow(Form mdiParent, string name, string caption)
        {
            Name = name;
            Text = caption;
            MdiParent = mdiParent;
            Controls.Add(content);
        }

        public Control Content { get { return content; } }

        public string Caption
        {
            get { return Text; }
            set { Text = value; }
        }

        public Icon WindowIcon
        {
            get { return Icon; }
            set { Icon = value; }
        }

        public new event EventHandler Activate;
        public new event EventHandler Deactivate;
        public event EventHandler MdiWindowClosed;

        protected override void OnActivated(EventArgs e)
        {
            base.OnActivated(e);
            if (Activate != null)
            {
                Activate(this, e);
            }
        }

        protected override void OnDeactivate(EventArgs e)
        {
            base.OnDeactivate(e);
            if (Deactivate != null)
            {
                Deactivate(this, e);
            }
        }

        /// <summary>Raised before the base call: Mono disposes a closed MDI child there, content and all.</summary>
        protected override void OnClosed(EventArgs e)
        {
            if (MdiWindowClosed != null)
            {
                MdiWindowClosed(this, e);
            }
            base.OnClosed(e);
        }
    }
}
