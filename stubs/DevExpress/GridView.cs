// Stand-in for the grid library's views (written from how this project calls them).
using System;
using System.Collections;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;
using DevExpress.Data;
using DevExpress.Utils;
using DevExpress.XtraEditors;
using DevExpress.XtraEditors.Repository;
using DevExpress.XtraGrid.Columns;
using DevExpress.XtraGrid.Views.Base;
using DevExpress.XtraGrid.Views.Grid.ViewInfo;

namespace DevExpress.XtraGrid.Views.Base
{
    public abstract class BaseView : Component, ISupportInitialize
    {
        public string Name { get; set; }
        public GridControl GridControl { get; set; }

        /// <summary>For a detail view: the view holding its master row.</summary>
        public BaseView ParentView { get; internal set; }

        public bool IsDetailView => ParentView != null;

        public abstract object GetRow(int rowHandle);

        /// <summary>Reads the bound list again (filter, sort, groups, details).</summary>
        public abstract void RefreshData();

        /// <summary>Makes this the grid control's focused view and focuses the control.</summary>
        public void Focus()
        {
            if (GridControl != null)
            {
                GridControl.FocusedView = this;
                GridControl.Focus();
            }
        }

        void ISupportInitialize.BeginInit()
        {
        }

        void ISupportInitialize.EndInit() => RefreshData();
    }
}

namespace DevExpress.XtraGrid.Views.Grid
{
    /// <summary>
    /// Rows of the bound list in columns. Data rows have handles 0.. in display order (after filter
    /// and sort); group rows have handles -1, -2, ... A master row's detail view is a clone of the
    /// level's pattern view; the clone raises the pattern's event handlers with itself as sender.
    /// </summary>
    public class GridView : BaseView
    {
        private const int Invalid = GridControl.InvalidRowHandle;

        private readonly GridView pattern;
        private readonly Dictionary<object, GridView> details = new Dictionary<object, GridView>();
        private readonly List<object> selected = new List<object>();
        private readonly HashSet<int> selectedGroups = new HashSet<int>();
        private List<object> dataRows = new List<object>();
        private readonly List<GroupRow> groups = new List<GroupRow>();
        private readonly List<int> visible = new List<int>();
        private readonly List<int> parents = new List<int>();
        private IBindingList boundList;
        private PropertyDescriptorCollection itemProperties;
        private int focused = Invalid;
        private int groupCount;
        private int selectionLock;
        private bool selectionPending;
        private int pendingSingle = Invalid;
        private GridColumn focusedColumn;

        public GridView()
        {
            Columns.Added = column => column.View = this;
            SortInfo.Added = sort => RefreshData();
        }

        private GridView(GridView parent, object sourceRow, GridView pattern) : this()
        {
            this.pattern = pattern;
            ParentView = parent;
            SourceRow = sourceRow;
            GridControl = parent.GridControl;
            Name = pattern.Name;
            // The clone takes over the pattern's own column, sort-info and option objects, so a
            // change made through any one detail view reaches the pattern and every other clone,
            // and each column's View stays the pattern; in the grid library each clone view gets
            // its own copies of the pattern's columns and settings.
            Columns = pattern.Columns;
            SortInfo = pattern.SortInfo;
            groupCount = pattern.GroupCount;
            OptionsBehavior = pattern.OptionsBehavior;
            OptionsSelection = pattern.OptionsSelection;
            OptionsView = pattern.OptionsView;
            OptionsDetail = pattern.OptionsDetail;
        }

        public event FocusedRowChangedEventHandler FocusedRowChanged;
        public event SelectionChangedEventHandler SelectionChanged;
        public event MouseEventHandler MouseDown;
        public event MouseEventHandler MouseUp;
        public event MouseEventHandler MouseMove;
        public event KeyEventHandler KeyDown;
        public event EventHandler DoubleClick;

        public ItemCollection<GridColumn> Columns { get; } = new ItemCollection<GridColumn>();
        public ItemCollection<GridColumnSortInfo> SortInfo { get; } = new ItemCollection<GridColumnSortInfo>();
        public GridOptionsBehavior OptionsBehavior { get; } = new GridOptionsBehavior();
        public GridOptionsIgnored OptionsCustomization { get; } = new GridOptionsIgnored();
        public GridOptionsIgnored OptionsFilter { get; } = new GridOptionsIgnored();
        public GridOptionsIgnored OptionsMenu { get; } = new GridOptionsIgnored();
        public GridOptionsSelection OptionsSelection { get; } = new GridOptionsSelection();
        public GridOptionsView OptionsView { get; } = new GridOptionsView();
        public GridOptionsDetail OptionsDetail { get; } = new GridOptionsDetail();
        public Rectangle CustomizationFormBounds { get; set; }
        public int DetailHeight { get; set; }
        public int GroupRowHeight { get; set; }
        public int RowHeight { get; set; }

        /// <summary>The first GroupCount sort columns group the rows.</summary>
        public int GroupCount
        {
            get { return groupCount; }
            set
            {
                groupCount = value;
                RefreshData();
            }
        }

        /// <summary>For a detail view: its master row and that row's handle in ParentView.</summary>
        public object SourceRow { get; }

        public int SourceRowHandle => ParentView is GridView parent ? parent.HandleOf(SourceRow) : Invalid;

        public int RowCount => visible.Count;

        public int GetRowHandle(int visibleIndex) =>
            visibleIndex >= 0 && visibleIndex < visible.Count ? visible[visibleIndex] : Invalid;

        public int GetVisibleIndex(int rowHandle) => visible.IndexOf(rowHandle);

        public override object GetRow(int rowHandle) =>
            rowHandle >= 0 && rowHandle < dataRows.Count ? dataRows[rowHandle] : null;

        public bool IsGroupRow(int rowHandle) => rowHandle < 0 && rowHandle >= -groups.Count;

        /// <summary>The group row holding a row, or InvalidRowHandle at the top level.</summary>
        public int GetParentRowHandle(int rowHandle) =>
            rowHandle >= 0 && rowHandle < parents.Count ? parents[rowHandle] : IsGroupRow(rowHandle) ? groups[-rowHandle - 1].Parent : Invalid;

        public object GetRowCellValue(int rowHandle, GridColumn column) => ValueOf(GetRow(rowHandle), column?.FieldName);

        internal string GetGroupRowText(int rowHandle) => groups[-rowHandle - 1].Text;

        internal int GroupLevel(int rowHandle) => groups[-rowHandle - 1].Level;

        private bool IsValidHandle(int rowHandle) => GetRow(rowHandle) != null || IsGroupRow(rowHandle);

        private int HandleOf(object row)
        {
            int index = dataRows.IndexOf(row);
            return index < 0 ? Invalid : index;
        }

        private GridView Src => pattern ?? this;

        private bool Multi => OptionsSelection.MultiSelect;

        #region Data

        private object ValueOf(object row, string field)
        {
            if (row == null || string.IsNullOrEmpty(field))
            {
                return null;
            }
            PropertyDescriptor property = TypeDescriptor.GetProperties(row)[field] ?? itemProperties?[field];
            return property?.GetValue(row);
        }

        private IList SourceList()
        {
            if (ParentView is GridView parent)
            {
                return parent.DetailList(SourceRow);
            }
            return GridControl != null && GridControl.MainView == this ? GridControl.DataList : null;
        }

        private static int Compare(object a, object b) =>
            a is IComparable comparable && b != null && a.GetType() == b.GetType()
                ? comparable.CompareTo(b)
                : string.Compare(Convert.ToString(a), Convert.ToString(b), StringComparison.CurrentCulture);

        public override void RefreshData()
        {
            IList list = SourceList();
            Rebind(list as IBindingList);
            itemProperties = list == null ? null : ListBindingHelper.GetListItemProperties(list);
            object focusedRow = GetRow(focused);
            int oldFocused = focused;
            int oldIndex = GetVisibleIndex(focused);

            List<object> rows = list == null ? new List<object>() : list.Cast<object>()
                .Where(row => row != null && Columns.All(c => c.FilterInfo == null || c.FilterInfo.Fits(ValueOf, row))).ToList();
            List<GridColumnSortInfo> sorts = SortInfo.Where(s => s.Column != null && s.SortOrder != ColumnSortOrder.None).ToList();
            Comparison<object> compare = (a, b) => sorts
                .Select(s => (s.SortOrder == ColumnSortOrder.Ascending ? 1 : -1) * Compare(ValueOf(a, s.Column.FieldName), ValueOf(b, s.Column.FieldName)))
                .FirstOrDefault(c => c != 0);
            dataRows = rows.OrderBy(row => row, Comparer<object>.Create(compare)).ToList();

            groups.Clear();
            visible.Clear();
            parents.Clear();
            int levels = GroupLevels;
            int[] open = new int[levels];
            object[] last = null;
            for (int i = 0; i < dataRows.Count; i++)
            {
                object[] values = sorts.Take(levels).Select(s => ValueOf(dataRows[i], s.Column.FieldName)).ToArray();
                int level = 0;
                while (last != null && level < levels && Equals(last[level], values[level]))
                {
                    level++;
                }
                for (; level < levels; level++)
                {
                    GridColumn column = sorts[level].Column;
                    groups.Add(new GroupRow { Level = level, Parent = level == 0 ? Invalid : open[level - 1], Text = column.Caption + ": " + values[level] });
                    open[level] = -groups.Count;
                    visible.Add(open[level]);
                }
                last = values;
                parents.Add(levels > 0 ? open[levels - 1] : Invalid);
                visible.Add(i);
            }

            foreach (object row in details.Keys.ToList())
            {
                if (dataRows.Contains(row))
                {
                    details[row].RefreshData();
                }
                else
                {
                    RemoveDetail(row);
                }
            }

            if (selected.RemoveAll(row => !dataRows.Contains(row)) + selectedGroups.RemoveWhere(h => !IsGroupRow(h)) > 0)
            {
                OnSelectionChanged();
            }

            focused = focusedRow != null && dataRows.Contains(focusedRow) ? HandleOf(focusedRow)
                : visible.Count == 0 ? Invalid : visible[Math.Max(0, Math.Min(oldIndex, visible.Count - 1))];
            if (focused != oldFocused || GetRow(focused) != focusedRow)
            {
                HideEditor();
                OnFocusedRowChanged(oldFocused);
            }
            GridControl?.Invalidate();
        }

        private void Rebind(IBindingList list)
        {
            if (list == boundList)
            {
                return;
            }
            if (boundList != null)
            {
                boundList.ListChanged -= OnListChanged;
            }
            boundList = list;
            if (list != null)
            {
                list.ListChanged += OnListChanged;
            }
        }

        private void OnListChanged(object sender, ListChangedEventArgs e) => RefreshData();

        internal void Detach()
        {
            Rebind(null);
            foreach (object row in details.Keys.ToList())
            {
                RemoveDetail(row);
            }
        }

        /// <summary>
        /// Does nothing in this stub, unlike the grid library, where BeginUpdate holds back
        /// repaints and layout updates until the matching EndUpdate; here EndUpdate only repaints
        /// the control.
        /// </summary>
        public void BeginUpdate()
        {
        }

        public void EndUpdate() => GridControl?.Invalidate();

        /// <summary>Ends the edit of the focused row (nothing is held back here) and repaints it.</summary>
        public void UpdateCurrentRow() => GridControl?.Invalidate();

        #endregion

        #region Master/detail

        /// <summary>
        /// Only the main view can be a master, and only through the first level node that has a
        /// GridView template and a relation name; unlike the grid library, nested levels and more
        /// than one relation per master row are not supported here.
        /// </summary>
        private GridLevelNode DetailLevel =>
            !IsDetailView && GridControl != null && GridControl.MainView == this && OptionsDetail.EnableMasterViewMode
                ? GridControl.LevelTree.Nodes.FirstOrDefault(n => n.LevelTemplate is GridView && !string.IsNullOrEmpty(n.RelationName))
                : null;

        private IList DetailList(object row)
        {
            GridLevelNode level = DetailLevel;
            return level == null || row == null ? null : ListBindingHelper.GetList(ValueOf(row, level.RelationName)) as IList;
        }

        internal bool IsMasterRow(int rowHandle)
        {
            IList list = DetailList(GetRow(rowHandle));
            return list != null && (list.Count > 0 || OptionsDetail.AllowExpandEmptyDetails);
        }

        public bool GetMasterRowExpanded(int rowHandle) => GetRow(rowHandle) is object row && details.ContainsKey(row);

        public void SetMasterRowExpanded(int rowHandle, bool expand)
        {
            object row = GetRow(rowHandle);
            if (row == null || expand == details.ContainsKey(row))
            {
                return;
            }
            if (!expand)
            {
                RemoveDetail(row);
            }
            else if (IsMasterRow(rowHandle))
            {
                var detail = new GridView(this, row, (GridView)DetailLevel.LevelTemplate);
                details[row] = detail;
                detail.RefreshData();
            }
            GridControl?.Invalidate();
        }

        public void ExpandMasterRow(int rowHandle) => SetMasterRowExpanded(rowHandle, true);

        public void CollapseMasterRow(int rowHandle) => SetMasterRowExpanded(rowHandle, false);

        /// <summary>The detail view of an expanded master row (null when collapsed).</summary>
        public BaseView GetDetailView(int rowHandle, int relationIndex) =>
            GetRow(rowHandle) is object row && details.TryGetValue(row, out GridView detail) ? detail : null;

        private void RemoveDetail(object row)
        {
            GridView detail = details[row];
            details.Remove(row);
            detail.HideEditor();
            detail.Detach();
            if (GridControl != null && GridControl.FocusedView == detail)
            {
                GridControl.FocusedView = this;
            }
        }

        #endregion

        #region Focus and selection

        public int FocusedRowHandle
        {
            get { return focused; }
            set
            {
                if (value == focused || (value != Invalid && !IsValidHandle(value)))
                {
                    return;
                }
                CloseEditor();
                int previous = focused;
                focused = value;
                OnFocusedRowChanged(previous);
            }
        }

        public GridColumn FocusedColumn
        {
            get { return focusedColumn; }
            set
            {
                if (value != focusedColumn)
                {
                    CloseEditor();
                    focusedColumn = value;
                }
            }
        }

        private void OnFocusedRowChanged(int previous)
        {
            Src.FocusedRowChanged?.Invoke(this, new FocusedRowChangedEventArgs(previous, focused));
            if (!Multi)
            {
                OnSelectionChanged();
            }
            GridControl?.Invalidate();
        }

        /// <summary>Without MultiSelect the focused row is the selection.</summary>
        public bool IsRowSelected(int rowHandle) =>
            !Multi ? rowHandle == focused && IsValidHandle(rowHandle)
            : IsGroupRow(rowHandle) ? selectedGroups.Contains(rowHandle)
            : GetRow(rowHandle) is object row && selected.Contains(row);

        public int[] GetSelectedRows() => visible.Where(IsRowSelected).ToArray();

        public int SelectedRowsCount => GetSelectedRows().Length;

        public void SelectRow(int rowHandle)
        {
            if (!Multi)
            {
                FocusedRowHandle = rowHandle;
                return;
            }
            if (!IsValidHandle(rowHandle) || IsRowSelected(rowHandle))
            {
                return;
            }
            if (rowHandle < 0)
            {
                selectedGroups.Add(rowHandle);
            }
            else
            {
                selected.Add(GetRow(rowHandle));
            }
            OnSelectionChanged();
        }

        public void UnselectRow(int rowHandle)
        {
            if (Multi && IsRowSelected(rowHandle))
            {
                selectedGroups.Remove(rowHandle);
                selected.Remove(GetRow(rowHandle));
                OnSelectionChanged();
            }
        }

        public void ClearSelection()
        {
            if (selected.Count + selectedGroups.Count > 0)
            {
                selected.Clear();
                selectedGroups.Clear();
                OnSelectionChanged();
            }
        }

        /// <summary>Selection changes up to EndSelection raise SelectionChanged once.</summary>
        public void BeginSelection() => selectionLock++;

        public void EndSelection()
        {
            selectionLock = Math.Max(0, selectionLock - 1);
            if (selectionLock == 0 && selectionPending)
            {
                OnSelectionChanged();
            }
        }

        private void OnSelectionChanged()
        {
            selectionPending = selectionLock > 0;
            if (!selectionPending)
            {
                Src.SelectionChanged?.Invoke(this, new SelectionChangedEventArgs());
                GridControl?.Invalidate();
            }
        }

        private void SelectOnly(int rowHandle)
        {
            BeginSelection();
            ClearSelection();
            SelectRow(rowHandle);
            EndSelection();
        }

        #endregion

        #region Editing

        /// <summary>The editor shown over the focused cell, or null.</summary>
        public BaseEdit ActiveEditor { get; private set; }

        /// <summary>Shows the focused cell's ColumnEdit if the view and the column allow editing.</summary>
        public void ShowEditor()
        {
            GridColumn column = FocusedColumn;
            object row = GetRow(focused);
            // This stub shows no editor for a column whose ColumnEdit is null, unlike the grid
            // library, which falls back to a default editor for the column's data type.
            if (ActiveEditor != null || row == null || column?.ColumnEdit == null || GridControl == null ||
                !OptionsBehavior.Editable || !column.OptionsColumn.AllowEdit || column.OptionsColumn.ReadOnly)
            {
                return;
            }
            ActiveEditor = column.ColumnEdit.CreateEditor();
            ActiveEditor.LoadValue(ValueOf(row, column.FieldName));
            ActiveEditor.Bounds = GetCellBounds(focused, column);
            GridControl.Controls.Add(ActiveEditor);
        }

        public void HideEditor()
        {
            BaseEdit editor = ActiveEditor;
            ActiveEditor = null;
            editor?.Parent?.Controls.Remove(editor);
        }

        public void CloseEditor()
        {
            PostEditor();
            HideEditor();
        }

        /// <summary>Writes a modified editor value into the focused row through its property descriptor.</summary>
        public void PostEditor()
        {
            BaseEdit editor = ActiveEditor;
            object row = GetRow(focused);
            if (editor == null || !editor.IsModified || row == null)
            {
                return;
            }
            editor.IsModified = false;
            PropertyDescriptor property = TypeDescriptor.GetProperties(row)[FocusedColumn.FieldName] ?? itemProperties?[FocusedColumn.FieldName];
            if (property != null && !property.IsReadOnly)
            {
                object value = editor.EditValue;
                if (value != null && !property.PropertyType.IsInstanceOfType(value))
                {
                    value = property.Converter.ConvertFrom(value);
                }
                property.SetValue(row, value);
            }
            GridControl?.Invalidate();
        }

        public void RefreshEditor(bool updateEditorValue)
        {
            if (ActiveEditor != null && updateEditorValue)
            {
                ActiveEditor.LoadValue(GetRowCellValue(focused, FocusedColumn));
            }
        }

        #endregion

        #region Layout, hit test and input

        internal int GroupLevels => Math.Min(groupCount, SortInfo.Count(s => s.Column != null && s.SortOrder != ColumnSortOrder.None));

        internal bool ShowsExpanders => DetailLevel != null && OptionsView.ShowDetailButtons;

        /// <summary>The visible columns in order; grouped columns show in the group rows instead.</summary>
        private List<GridColumn> VisibleColumns
        {
            get
            {
                var grouped = SortInfo.Take(GroupLevels).Select(s => s.Column).ToList();
                return Columns.Where(c => c.Visible && !grouped.Contains(c)).OrderBy(c => c.VisibleIndex).ToList();
            }
        }

        internal int RowStart(GridControl.Line line) =>
            !line.Header && IsGroupRow(line.Handle) ? line.Indent + GroupLevel(line.Handle) * GridControl.GroupIndent
            : line.Indent + (ShowsExpanders ? GridControl.ExpanderWidth : 0) + GroupLevels * GridControl.GroupIndent;

        internal List<KeyValuePair<GridColumn, Rectangle>> Cells(GridControl.Line line, Rectangle bounds)
        {
            var cells = new List<KeyValuePair<GridColumn, Rectangle>>();
            List<GridColumn> columns = VisibleColumns;
            int x = bounds.X + RowStart(line);
            for (int i = 0; i < columns.Count; i++)
            {
                int width = columns[i].Width > 0 ? columns[i].Width : 100;
                if (i == columns.Count - 1)
                {
                    width = Math.Max(width, bounds.Right - x);
                }
                cells.Add(new KeyValuePair<GridColumn, Rectangle>(columns[i], new Rectangle(x, bounds.Y, width, bounds.Height)));
                x += width;
            }
            return cells;
        }

        internal static Rectangle ExpanderBounds(GridControl.Line line, Rectangle bounds) =>
            new Rectangle(bounds.X + line.Indent + 2, bounds.Y + 3, 11, 11);

        /// <summary>Client rectangle of a row's cells in the grid control (empty when not shown).</summary>
        public Rectangle GetRowBounds(int rowHandle)
        {
            if (GridControl == null || !GridControl.FindLine(this, rowHandle, out GridControl.Line line, out Rectangle bounds))
            {
                return Rectangle.Empty;
            }
            int start = RowStart(line);
            return new Rectangle(bounds.X + start, bounds.Y, bounds.Width - start, bounds.Height);
        }

        /// <summary>Scrolls the grid control so that the row is shown.</summary>
        public void MakeRowVisible(int rowHandle) => GridControl?.MakeRowVisible(this, rowHandle);

        private Rectangle GetCellBounds(int rowHandle, GridColumn column)
        {
            GridControl.FindLine(this, rowHandle, out GridControl.Line line, out Rectangle bounds);
            return Cells(line, bounds).FirstOrDefault(c => c.Key == column).Value;
        }

        public GridHitInfo CalcHitInfo(Point point)
        {
            var hit = new GridHitInfo { View = this, HitPoint = point };
            GridControl grid = GridControl;
            if (grid == null || !grid.ContentBounds.Contains(point))
            {
                return hit;
            }
            List<GridControl.Line> lines = grid.GetLines();
            int index = grid.LineIndexAt(point.Y);
            if (index >= lines.Count)
            {
                hit.HitTest = grid.MainView == this ? GridHitTest.EmptyRow : GridHitTest.None;
                return hit;
            }
            GridControl.Line line = lines[index];
            if (line.View != this)
            {
                return hit;
            }
            Rectangle bounds = grid.LineBounds(index);
            hit.RowHandle = line.Handle;
            if (!line.Header && IsGroupRow(line.Handle))
            {
                hit.HitTest = GridHitTest.Row;
                return hit;
            }
            if (!line.Header && ShowsExpanders && IsMasterRow(line.Handle) && ExpanderBounds(line, bounds).Contains(point))
            {
                hit.HitTest = GridHitTest.RowExpandButton;
                return hit;
            }
            foreach (var cell in Cells(line, bounds).Where(c => c.Value.Contains(point)))
            {
                hit.Column = cell.Key;
                hit.HitTest = line.Header ? GridHitTest.Column : GridHitTest.RowCell;
                return hit;
            }
            hit.HitTest = line.Header ? GridHitTest.None : GridHitTest.Row;
            return hit;
        }

        internal void RaiseMouseDown(MouseEventArgs e) => Src.MouseDown?.Invoke(this, e);

        internal void RaiseMouseUp(MouseEventArgs e) => Src.MouseUp?.Invoke(this, e);

        internal void RaiseMouseMove(MouseEventArgs e) => Src.MouseMove?.Invoke(this, e);

        internal void RaiseKeyDown(KeyEventArgs e) => Src.KeyDown?.Invoke(this, e);

        internal void RaiseDoubleClick() => Src.DoubleClick?.Invoke(this, EventArgs.Empty);

        /// <summary>What a mouse press does after the view's MouseDown handlers ran.</summary>
        internal void ProcessMouseDown(MouseEventArgs e, Keys modifiers)
        {
            GridHitInfo hit = CalcHitInfo(e.Location);
            if (GridControl.FocusedView != this)
            {
                GridControl.FocusedView = this;
            }
            if (e.Button == MouseButtons.Right && hit.HitTest == GridHitTest.Column && OptionsMenu.EnableColumnMenu)
            {
                ShowColumnMenu(e.Location);
            }
            if (e.Button != MouseButtons.Left || !hit.InRow)
            {
                return;
            }
            int handle = hit.RowHandle;
            if (hit.HitTest == GridHitTest.RowExpandButton)
            {
                SetMasterRowExpanded(handle, !GetMasterRowExpanded(handle));
                return;
            }
            if (Multi && (modifiers & Keys.Control) != 0)
            {
                if (IsRowSelected(handle))
                {
                    UnselectRow(handle);
                }
                else
                {
                    SelectRow(handle);
                }
            }
            else if (Multi && (modifiers & Keys.Shift) != 0 && GetVisibleIndex(focused) >= 0)
            {
                int from = GetVisibleIndex(focused), to = GetVisibleIndex(handle);
                BeginSelection();
                ClearSelection();
                for (int i = Math.Min(from, to); i <= Math.Max(from, to); i++)
                {
                    SelectRow(visible[i]);
                }
                EndSelection();
            }
            else if (Multi && IsRowSelected(handle))
            {
                // The selection stays for a drag; a release without a drag selects only this row.
                pendingSingle = handle;
            }
            else if (Multi)
            {
                SelectOnly(handle);
            }
            FocusedRowHandle = handle;
            if (hit.InRowCell)
            {
                FocusedColumn = hit.Column;
                ShowEditor();
                if (ActiveEditor is ButtonEdit editor && hit.Column.ColumnEdit is RepositoryItemButtonEdit item)
                {
                    var button = item.ButtonAt(GetCellBounds(handle, hit.Column), e.Location);
                    if (button != null)
                    {
                        editor.PerformClick(button);
                    }
                }
            }
        }

        /// <summary>The column header menu: the column chooser shows a hidden column again.</summary>
        private void ShowColumnMenu(Point location)
        {
            // This stub's menu only lists "Show" entries for the hidden columns and does not open
            // when every column is visible, unlike the grid library's column header menu, which
            // also offers sorting, grouping and the column chooser.
            var menu = new ContextMenuStrip();
            foreach (GridColumn column in Columns.Where(c => !c.Visible))
            {
                GridColumn hidden = column;
                menu.Items.Add("Show " + hidden.Caption, null, (sender, args) =>
                {
                    hidden.VisibleIndex = Columns.Max(c => c.VisibleIndex) + 1;
                    hidden.Visible = true;
                    GridControl.Invalidate();
                });
            }
            if (menu.Items.Count > 0)
            {
                menu.Show(GridControl, location);
            }
        }

        internal void ProcessMouseUp(bool dragged)
        {
            if (pendingSingle != Invalid && !dragged)
            {
                SelectOnly(pendingSingle);
            }
            pendingSingle = Invalid;
        }

        #endregion

        private class GroupRow
        {
            public int Level;
            public int Parent;
            public string Text;
        }
    }
}
