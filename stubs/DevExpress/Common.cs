// Stand-in for the grid library's common types (written from how this project calls them).
using System;
using System.Collections.ObjectModel;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;

namespace DevExpress.Data
{
    public enum ColumnSortOrder { None, Ascending, Descending }

    public class SelectionChangedEventArgs : EventArgs
    {
    }

    public delegate void SelectionChangedEventHandler(object sender, SelectionChangedEventArgs e);
}

namespace DevExpress.LookAndFeel
{
    /// <summary>Look options; accepted and ignored.</summary>
    public class UserLookAndFeel
    {
        /// <summary>
        /// Setting these changes nothing in this stub, unlike DevExpress, where they pick the look
        /// and feel the controls paint with.
        /// </summary>
        public bool UseDefaultLookAndFeel { get; set; } = true;
        public bool UseWindowsXPTheme { get; set; }
    }
}

namespace DevExpress.Utils
{
    public enum DefaultBoolean { Default, True, False }

    /// <summary>A list with AddRange that tells its owner about changes.</summary>
    public class ItemCollection<T> : Collection<T>
    {
        internal Action<T> Added;

        public void AddRange(T[] items)
        {
            foreach (T item in items)
            {
                Add(item);
            }
        }

        protected override void InsertItem(int index, T item)
        {
            base.InsertItem(index, item);
            Added?.Invoke(item);
        }
    }

    public class ToolTipControlInfo
    {
        public ToolTipControlInfo()
        {
        }

        public ToolTipControlInfo(object obj, string text)
        {
            Object = obj;
            Text = text;
        }

        /// <summary>Identifies what the tip is for; the tip is renewed when it changes.</summary>
        public object Object { get; set; }
        public string Text { get; set; }
    }

    public class ToolTipControllerGetActiveObjectInfoEventArgs : EventArgs
    {
        public ToolTipControllerGetActiveObjectInfoEventArgs(Control control, Point position)
        {
            SelectedControl = control;
            ControlMousePosition = position;
        }

        public Control SelectedControl { get; }
        public Point ControlMousePosition { get; }
        public ToolTipControlInfo Info { get; set; }
    }

    public delegate void ToolTipControllerGetActiveObjectInfoEventHandler(object sender, ToolTipControllerGetActiveObjectInfoEventArgs e);

    /// <summary>Asks its handlers what is under the pointer and shows that text as a tool tip.</summary>
    public class ToolTipController : Component
    {
        private ToolTip toolTip;

        public ToolTipController()
        {
        }

        public ToolTipController(IContainer container)
        {
            container.Add(this);
        }

        public event ToolTipControllerGetActiveObjectInfoEventHandler GetActiveObjectInfo;

        public bool Active { get; set; } = true;

        /// <summary>The info the handlers gave for the last pointer position (null when none).</summary>
        public ToolTipControlInfo ActiveObjectInfo { get; private set; }

        internal void ProcessMove(Control control, Point position)
        {
            ToolTipControlInfo info = null;
            if (Active)
            {
                var e = new ToolTipControllerGetActiveObjectInfoEventArgs(control, position);
                GetActiveObjectInfo?.Invoke(this, e);
                info = e.Info;
            }
            if (info != null && ActiveObjectInfo != null && Equals(info.Object, ActiveObjectInfo.Object) && info.Text == ActiveObjectInfo.Text)
            {
                return;
            }
            ActiveObjectInfo = info;
            if (toolTip == null)
            {
                toolTip = new ToolTip { ShowAlways = true };
            }
            // The text goes to a plain Windows Forms ToolTip on the control, whereas DevExpress
            // shows the tip in its own tool tip window with its own appearance.
            toolTip.SetToolTip(control, info?.Text ?? string.Empty);
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing)
            {
                toolTip?.Dispose();
            }
            base.Dispose(disposing);
        }
    }
}
