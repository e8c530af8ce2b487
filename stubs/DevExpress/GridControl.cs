// Stand-in for the grid library's grid control (written from how this project calls it).
using System;
using System.Collections;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using DevExpress.LookAndFeel;
using DevExpress.Utils;
using DevExpress.XtraEditors.Repository;
using DevExpress.XtraGrid.Views.Base;
using DevExpress.XtraGrid.Views.Grid;

namespace DevExpress.XtraGrid
{
    /// <summary>
    /// Owner-drawn control showing its MainView: a header line, then one line per row; an expanded
    /// master row is followed by its detail view's lines, indented. Mouse and key input is passed
    /// to the view under the pointer (key input to the focused view) as that view's events.
    /// </summary>
    public class GridControl : Control, ISupportInitialize
    {
        public const int InvalidRowHandle = int.MinValue;
        internal const int LineHeight = 18, DetailIndent = 20, GroupIndent = 12, ExpanderWidth = 16;

        private static GridControl dropTarget;
        private static Point dropPoint;

        private readonly VScrollBar scrollBar = new VScrollBar { Dock = DockStyle.Right, Visible = false };
        private bool scrolling;
        private object dataSource;
        private string dataMember;
        private BaseView mainView;
        private BaseView focusedView;
        private GridView captureView;
        private Point lastDown;
        private bool loaded;

        public GridControl()
        {
            SetStyle(ControlStyles.AllPaintingInWmPaint | ControlStyles.OptimizedDoubleBuffer | ControlStyles.UserPaint |
                     ControlStyles.ResizeRedraw | ControlStyles.Selectable, true);
            BackColor = SystemColors.Window;
            scrollBar.ValueChanged += (s, e) =>
            {
                (FocusedView as GridView)?.CloseEditor();
                Invalidate();
            };
            Controls.Add(scrollBar);
        }

        public event EventHandler Load;
        public event ViewFocusEventHandler FocusedViewChanged;

        public GridLevelNode LevelTree { get; } = new GridLevelNode();
        public List<BaseView> ViewCollection { get; } = new List<BaseView>();
        public List<RepositoryItem> RepositoryItems { get; } = new List<RepositoryItem>();
        public UserLookAndFeel LookAndFeel { get; } = new UserLookAndFeel();
        public bool ShowOnlyPredefinedDetails { get; set; }
        public ToolTipController ToolTipController { get; set; }

        /// <summary>A list, IListSource or BindingSource; its ListChanged events refresh the view.</summary>
        public object DataSource
        {
            get { return dataSource; }
            set
            {
                dataSource = value;
                mainView?.RefreshData();
            }
        }

        public string DataMember
        {
            get { return dataMember; }
            set
            {
                dataMember = value;
                mainView?.RefreshData();
            }
        }

        internal IList DataList => dataSource == null ? null : ListBindingHelper.GetList(dataSource, dataMember) as IList;

        public BaseView MainView
        {
            get { return mainView; }
            set
            {
                (mainView as GridView)?.Detach();
                mainView = value;
                focusedView = null;
                if (value != null)
                {
                    value.GridControl = this;
                    value.RefreshData();
                }
            }
        }

        /// <summary>The view that gets key input (MainView unless a detail view was focused).</summary>
        public BaseView FocusedView
        {
            get { return focusedView ?? mainView; }
            set
            {
                BaseView previous = FocusedView;
                if (previous == value)
                {
                    return;
                }
                focusedView = value;
                if (value is GridView view && view.ParentView is GridView parent)
                {
                    parent.FocusedRowHandle = view.SourceRowHandle;
                }
                FocusedViewChanged?.Invoke(this, new ViewFocusEventArgs(previous, value));
                Invalidate();
            }
        }

        /// <summary>The view showing the given client point (MainView outside any detail view).</summary>
        public BaseView GetViewAt(Point point)
        {
            List<Line> lines = GetLines();
            int index = LineIndexAt(point.Y);
            return ContentBounds.Contains(point) && index < lines.Count ? lines[index].View : mainView;
        }

        private GridView ViewAt(Point point) => GetViewAt(point) as GridView;

        internal void MakeRowVisible(GridView view, int rowHandle)
        {
            List<Line> lines = GetLines();
            UpdateScroll(lines.Count);
            int index = lines.FindIndex(l => l.View == view && !l.Header && l.Handle == rowHandle);
            int shown = Math.Max(1, ClientSize.Height / LineHeight);
            if (index >= 0 && (index < scrollBar.Value || index >= scrollBar.Value + shown))
            {
                scrollBar.Value = Math.Max(0, Math.Min(index, scrollBar.Maximum - shown + 1));
            }
        }

        #region Lines

        internal struct Line
        {
            public GridView View;
            public int Handle;
            public bool Header;
            public int Indent;
        }

        internal List<Line> GetLines()
        {
            var lines = new List<Line>();
            if (mainView is GridView view)
            {
                AddLines(view, 0, lines);
            }
            return lines;
        }

        private static void AddLines(GridView view, int indent, List<Line> lines)
        {
            if (view.OptionsView.ShowColumnHeaders)
            {
                lines.Add(new Line { View = view, Handle = InvalidRowHandle, Header = true, Indent = indent });
            }
            for (int i = 0; i < view.RowCount; i++)
            {
                int handle = view.GetRowHandle(i);
                lines.Add(new Line { View = view, Handle = handle, Indent = indent });
                if (view.GetDetailView(handle, 0) is GridView detail)
                {
                    AddLines(detail, indent + DetailIndent, lines);
                }
            }
        }

        internal Rectangle ContentBounds => new Rectangle(0, 0, ClientSize.Width - (scrolling ? scrollBar.Width : 0), ClientSize.Height);

        internal int LineIndexAt(int y) => y / LineHeight + scrollBar.Value;

        internal Rectangle LineBounds(int index) =>
            new Rectangle(0, (index - scrollBar.Value) * LineHeight, ContentBounds.Width, LineHeight);

        internal bool FindLine(GridView view, int rowHandle, out Line line, out Rectangle bounds)
        {
            List<Line> lines = GetLines();
            int index = lines.FindIndex(l => l.View == view && !l.Header && l.Handle == rowHandle);
            line = index < 0 ? default(Line) : lines[index];
            bounds = index < 0 ? Rectangle.Empty : LineBounds(index);
            return index >= 0;
        }

        private void UpdateScroll(int lineCount)
        {
            int shown = Math.Max(1, ClientSize.Height / LineHeight);
            bool needed = lineCount > shown;
            scrollBar.Maximum = Math.Max(0, lineCount - 1);
            scrollBar.LargeChange = shown;
            if (!needed)
            {
                scrollBar.Value = 0;
            }
            if (needed != scrolling)
            {
                scrolling = needed;
                scrollBar.Visible = needed;
            }
        }

        #endregion

        #region Painting

        protected override void OnPaint(PaintEventArgs e)
        {
            Graphics g = e.Graphics;
            g.Clear(Enabled ? BackColor : SystemColors.Control);
            List<Line> lines = GetLines();
            UpdateScroll(lines.Count);
            for (int i = scrollBar.Value; i < lines.Count && (i - scrollBar.Value) * LineHeight < ClientSize.Height; i++)
            {
                PaintLine(g, lines[i], LineBounds(i));
            }
        }

        private void PaintLine(Graphics g, Line line, Rectangle bounds)
        {
            const TextFormatFlags flags = TextFormatFlags.VerticalCenter | TextFormatFlags.EndEllipsis;
            GridView view = line.View;
            int start = view.RowStart(line);
            var rowBounds = new Rectangle(bounds.X + start, bounds.Y, bounds.Width - start, bounds.Height);
            if (line.Header)
            {
                foreach (var cell in view.Cells(line, bounds))
                {
                    g.FillRectangle(SystemBrushes.Control, cell.Value);
                    ControlPaint.DrawBorder3D(g, cell.Value, Border3DStyle.RaisedInner);
                    TextRenderer.DrawText(g, cell.Key.Caption, Font, cell.Value, SystemColors.ControlText, flags);
                }
                return;
            }
            bool selected = view.IsRowSelected(line.Handle);
            if (view.IsGroupRow(line.Handle))
            {
                g.FillRectangle(selected ? SystemBrushes.Highlight : SystemBrushes.Control, rowBounds);
                using (var bold = new Font(Font, FontStyle.Bold))
                {
                    TextRenderer.DrawText(g, view.GetGroupRowText(line.Handle), bold, rowBounds,
                        selected ? SystemColors.HighlightText : SystemColors.ControlText, flags);
                }
                return;
            }
            if (selected)
            {
                g.FillRectangle(SystemBrushes.Highlight, rowBounds);
            }
            if (view.ShowsExpanders && view.IsMasterRow(line.Handle))
            {
                Rectangle box = GridView.ExpanderBounds(line, bounds);
                g.DrawRectangle(Pens.Gray, box);
                g.DrawLine(Pens.Black, box.X + 2, box.Y + 5, box.Right - 2, box.Y + 5);
                if (!view.GetMasterRowExpanded(line.Handle))
                {
                    g.DrawLine(Pens.Black, box.X + 5, box.Y + 2, box.X + 5, box.Bottom - 2);
                }
            }
            Color color = selected ? SystemColors.HighlightText : SystemColors.WindowText;
            foreach (var cell in view.Cells(line, bounds))
            {
                string text = Convert.ToString(view.GetRowCellValue(line.Handle, cell.Key));
                if (cell.Key.ColumnEdit != null)
                {
                    cell.Key.ColumnEdit.DrawCell(g, cell.Value, text, Font, color);
                }
                else
                {
                    TextRenderer.DrawText(g, text, Font, cell.Value, color, flags);
                }
                if (view.ActiveEditor != null && line.Handle == view.FocusedRowHandle && cell.Key == view.FocusedColumn)
                {
                    view.ActiveEditor.Bounds = cell.Value;
                }
            }
            if (view.OptionsView.ShowHorzLines)
            {
                g.DrawLine(Pens.LightGray, rowBounds.X, rowBounds.Bottom - 1, rowBounds.Right, rowBounds.Bottom - 1);
            }
        }

        #endregion

        #region Input

        protected override void OnCreateControl()
        {
            base.OnCreateControl();
            if (!loaded)
            {
                loaded = true;
                Load?.Invoke(this, EventArgs.Empty);
            }
        }

        protected override bool IsInputKey(Keys keyData) => keyData == Keys.Enter || base.IsInputKey(keyData);

        protected override void OnMouseDown(MouseEventArgs e)
        {
            base.OnMouseDown(e);
            lastDown = e.Location;
            captureView = ViewAt(e.Location);
            captureView?.RaiseMouseDown(e);
            captureView?.ProcessMouseDown(e, ModifierKeys);
        }

        protected override void OnMouseMove(MouseEventArgs e)
        {
            base.OnMouseMove(e);
            GridView view = e.Button != MouseButtons.None && captureView != null ? captureView : ViewAt(e.Location);
            view?.RaiseMouseMove(e);
            ToolTipController?.ProcessMove(this, e.Location);
        }

        protected override void OnMouseUp(MouseEventArgs e)
        {
            base.OnMouseUp(e);
            GridView view = captureView ?? ViewAt(e.Location);
            captureView = null;
            view?.RaiseMouseUp(e);
            view?.ProcessMouseUp(false);
        }

        protected override void OnDoubleClick(EventArgs e)
        {
            base.OnDoubleClick(e);
            ViewAt(lastDown)?.RaiseDoubleClick();
        }

        protected override void OnKeyDown(KeyEventArgs e)
        {
            base.OnKeyDown(e);
            if (!e.Handled)
            {
                (FocusedView as GridView)?.RaiseKeyDown(e);
            }
        }

        protected override void OnMouseWheel(MouseEventArgs e)
        {
            base.OnMouseWheel(e);
            int shown = Math.Max(1, ClientSize.Height / LineHeight);
            scrollBar.Value = Math.Max(0, Math.Min(scrollBar.Value - Math.Sign(e.Delta) * 3, Math.Max(0, scrollBar.Maximum - shown + 1)));
        }

        // What a user's mouse and keyboard do, for callers without them (a disabled control ignores them).

        public void PerformMouseDown(MouseButtons button, Point point) => Mouse(OnMouseDown, button, point, 1);

        public void PerformMouseMove(MouseButtons button, Point point) => Mouse(OnMouseMove, button, point, 0);

        public void PerformMouseUp(MouseButtons button, Point point) => Mouse(OnMouseUp, button, point, 1);

        public void PerformDoubleClick(Point point)
        {
            PerformMouseDown(MouseButtons.Left, point);
            PerformMouseUp(MouseButtons.Left, point);
            Mouse(OnMouseDown, MouseButtons.Left, point, 2);
            if (Enabled)
            {
                OnDoubleClick(EventArgs.Empty);
            }
            PerformMouseUp(MouseButtons.Left, point);
        }

        public void PerformKeyDown(Keys keyData)
        {
            if (Enabled)
            {
                OnKeyDown(new KeyEventArgs(keyData));
            }
        }

        private void Mouse(Action<MouseEventArgs> handler, MouseButtons button, Point point, int clicks)
        {
            if (Enabled)
            {
                handler(new MouseEventArgs(button, clicks, point.X, point.Y, 0));
            }
        }

        #endregion

        #region Drag and drop

        /// <summary>
        /// Where the next drag started by DoDragDrop ends, for callers without a mouse: that grid
        /// gets DragEnter, DragOver and (if accepted) DragDrop at the client point.
        /// </summary>
        public static void DropNextDragAt(GridControl target, Point clientPoint)
        {
            dropTarget = target;
            dropPoint = clientPoint;
        }

        /// <summary>
        /// The static fields set by DropNextDragAt are shared by all grids. The next DoDragDrop
        /// call on any grid uses them and clears them. That turns the drag into an immediate
        /// PerformDrop on the chosen grid, with no mouse involved. Without such a target, the call
        /// falls back to Control.DoDragDrop, which is all the library's grid does: it runs the
        /// system drag loop.
        /// </summary>
        public new DragDropEffects DoDragDrop(object data, DragDropEffects allowedEffects)
        {
            captureView?.ProcessMouseUp(true);
            captureView = null;
            GridControl target = dropTarget;
            dropTarget = null;
            if (target == null)
            {
                return base.DoDragDrop(data, allowedEffects);
            }
            return target.PerformDrop(data as IDataObject ?? new DataObject(data), dropPoint, allowedEffects);
        }

        /// <summary>Raises DragEnter, DragOver and, if an effect is accepted, DragDrop at the client point.</summary>
        public DragDropEffects PerformDrop(IDataObject data, Point clientPoint, DragDropEffects allowedEffects)
        {
            if (!AllowDrop || !Enabled)
            {
                return DragDropEffects.None;
            }
            Point screen = PointToScreen(clientPoint);
            var e = new DragEventArgs(data, 0, screen.X, screen.Y, allowedEffects, DragDropEffects.None);
            OnDragEnter(e);
            OnDragOver(e);
            if ((e.Effect & allowedEffects) == DragDropEffects.None)
            {
                OnDragLeave(EventArgs.Empty);
                return DragDropEffects.None;
            }
            OnDragDrop(e);
            return e.Effect;
        }

        #endregion

        void ISupportInitialize.BeginInit()
        {
        }

        void ISupportInitialize.EndInit() => mainView?.RefreshData();

        protected override void Dispose(bool disposing)
        {
            if (disposing)
            {
                (mainView as GridView)?.Detach();
            }
            base.Dispose(disposing);
        }
    }
}
