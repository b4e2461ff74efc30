// Stand-in for the host's ctrlDataClassGrid: a virtual-mode DataGridView showing the items of an IList or
// BindingSource through GridColumn getters, with link/image columns, header sorting, column settings, a
// context menu with delete, row details on double click and text-file printing (see GridPrinter).
using System;
using System.Collections;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.ComponentModel;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;
using Jalbeno.Framework.Forms;

namespace Jalbeno.Core.Forms.Grid
{
    public enum DataClassGridHighLightMode
    {
        None,
        Cell,
        Row
    }

    public enum DataClassGridMultiSelectMode
    {
        RowOnly,
        CellOnly
    }

    public class GridRowDetailsRequestedEventArgs : EventArgs
    {
        public GridRowDetailsRequestedEventArgs(object data)
        {
            Data = data;
        }

        public object Data { get; }
    }

    public class GridColumnCollection : Collection<IGridColumn>
    {
        internal event EventHandler Changed;

        public void AddRange(IEnumerable<IGridColumn> columns)
        {
            foreach (var column in columns)
            {
                Add(column);
            }
        }

        internal GridColumn Get(int index) => (GridColumn)this[index];

        /// <summary>Puts the columns in the given order without rebuilding the view.</summary>
        internal void Reorder(IEnumerable<IGridColumn> order)
        {
            var columns = order.ToList();
            Items.Clear();
            columns.ForEach(Items.Add);
        }

        protected override void InsertItem(int index, IGridColumn item)
        {
            base.InsertItem(index, item as GridColumn ?? new GridColumn(item.FieldName, item.Caption, item.DataType) { ColumnName = item.ColumnName });
            Changed?.Invoke(this, EventArgs.Empty);
        }

        protected override void ClearItems()
        {
            base.ClearItems();
            Changed?.Invoke(this, EventArgs.Empty);
        }
    }

    public class ctrlDataClassGrid : UserControl, ISupportInitialize
    {
        private readonly DataGridView m_view = new DataGridView
        {
            Dock = DockStyle.Fill, VirtualMode = true, AllowUserToAddRows = false, AllowUserToDeleteRows = false, ReadOnly = true,
            AutoGenerateColumns = false, RowHeadersVisible = false, BackgroundColor = SystemColors.Window
        };
        private readonly Label m_navigator = new Label { Dock = DockStyle.Bottom, Height = 18, Visible = false };
        private static readonly Image s_noImage = new Bitmap(1, 1);
        private readonly List<object> m_rows = new List<object>();
        private object m_dataSource;
        private GridColumn m_sortColumn;
        private bool m_sortDescending, m_extendLastColumn = true;

        public ctrlDataClassGrid()
        {
            Controls.Add(m_view);
            Controls.Add(m_navigator);
            Columns.Changed += (s, e) => BuildColumns();
            m_view.CellValueNeeded += (s, e) => e.Value = CellValue(e.RowIndex, e.ColumnIndex);
            m_view.CellFormatting += OnCellFormatting;
            m_view.CellContentClick += OnCellContentClick;
            m_view.CellDoubleClick += (s, e) =>
            {
                if (e.RowIndex >= 0 && !(Columns.Get(e.ColumnIndex) is LinkGridColumn))
                {
                    DataRowDetailsRequested?.Invoke(this, new GridRowDetailsRequestedEventArgs(m_rows[e.RowIndex]));
                }
            };
            m_view.ColumnHeaderMouseClick += (s, e) => SortBy(Columns.Get(e.ColumnIndex));
            m_view.CellMouseDown += (s, e) =>
            {
                if (e.Button == MouseButtons.Right && e.RowIndex >= 0 && !m_view.Rows[e.RowIndex].Selected)
                {
                    m_view.CurrentCell = m_view.Rows[e.RowIndex].Cells[Math.Max(0, e.ColumnIndex)];
                }
            };
            m_view.KeyDown += (s, e) =>
            {
                if (e.KeyCode == Keys.Delete && AllowDelete)
                {
                    DeleteCurrent();
                }
            };
            HighLight = DataClassGridHighLightMode.Row;
        }

        public GridColumnCollection Columns { get; } = new GridColumnCollection();
        public event EventHandler<GridRowDetailsRequestedEventArgs> DataRowDetailsRequested;

        public bool ShowGroupPanel { get; set; }
        public bool AllowAddNew { get; set; }
        public bool AllowDelete { get; set; }
        public bool AllowEditing { get => !m_view.ReadOnly; set => m_view.ReadOnly = !value; }
        public bool MultiSelect { get => m_view.MultiSelect; set => m_view.MultiSelect = value; }
        public DataClassGridMultiSelectMode MultiSelectMode { get; set; }
        public bool ShowNavigator { get => m_navigator.Visible; set => m_navigator.Visible = value; }
        public string ToolbarCaption { get; set; }
        public int TopRowIndex { get; set; }

        public DataClassGridHighLightMode HighLight
        {
            get => m_view.SelectionMode == DataGridViewSelectionMode.FullRowSelect ? DataClassGridHighLightMode.Row : DataClassGridHighLightMode.Cell;
            set => m_view.SelectionMode = value == DataClassGridHighLightMode.Row ? DataGridViewSelectionMode.FullRowSelect : DataGridViewSelectionMode.CellSelect;
        }

        public bool ExtendLastColumn
        {
            get => m_extendLastColumn;
            set { m_extendLastColumn = value; BuildColumns(); }
        }

        public ContextMenuStrip DataContextMenu { get => m_view.ContextMenuStrip; set => m_view.ContextMenuStrip = value; }

        /// <summary>An IList, an IListSource or a BindingSource; its items are the rows.</summary>
        [Browsable(false)]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public object DataSource
        {
            get => m_dataSource;
            set
            {
                if (m_dataSource is IBindingList oldList)
                {
                    oldList.ListChanged -= OnListChanged;
                }
                m_dataSource = value;
                if (value is IBindingList newList)
                {
                    newList.ListChanged += OnListChanged;
                }
                RefreshAll();
            }
        }

        [Browsable(false)]
        public object Current => m_view.CurrentCell == null || m_view.CurrentCell.RowIndex >= m_rows.Count ? null : m_rows[m_view.CurrentCell.RowIndex];

        [Browsable(false)]
        public IList SelectedRows
        {
            get
            {
                var indexes = m_view.SelectedCells.Cast<DataGridViewCell>().Select(c => c.RowIndex).Distinct().OrderBy(i => i).ToList();
                if (indexes.Count == 0 && m_view.CurrentCell != null)
                {
                    indexes.Add(m_view.CurrentCell.RowIndex);
                }
                return indexes.Where(i => i < m_rows.Count).Select(i => m_rows[i]).ToList();
            }
        }

        public void BeginInit()
        {
        }

        public void EndInit()
        {
        }

        public bool IsColumnVisible(string columnName) => Columns.Cast<GridColumn>().Any(c => c.ColumnName == columnName && c.Visible);

        public List<FlexGridColumnSettings> GetColumnSettings()
        {
            SyncFromView();
            return Columns.Cast<GridColumn>().Select((c, i) => new FlexGridColumnSettings
            {
                Name = c.ColumnName, Index = i, Visible = c.Visible, Width = c.Width
            }).ToList();
        }

        /// <summary>Applies visibility, width and order (the shown columns by Index first) by column name; null keeps the current layout.</summary>
        public void ApplyColumnSettings(List<FlexGridColumnSettings> settings)
        {
            if (settings == null)
            {
                return;
            }
            SyncFromView();
            foreach (var setting in settings)
            {
                var column = Columns.Cast<GridColumn>().FirstOrDefault(c => c.ColumnName == setting.Name);
                if (column != null)
                {
                    column.Visible = setting.Visible;
                    column.Width = setting.Width > 0 ? setting.Width : column.Width;
                }
            }
            var order = settings.Where(s => s.Visible).OrderBy(s => s.Index).Select(s => s.Name).ToList();
            Columns.Reorder(Columns.OrderBy(c => order.Contains(c.ColumnName) ? order.IndexOf(c.ColumnName) : order.Count));
            BuildColumns(false);
        }

        /// <summary>Adds a "Delete" entry for the current row to the data context menu when deleting is allowed.</summary>
        public void AddDeleteToContextMenu()
        {
            if (AllowDelete && DataContextMenu != null)
            {
                DataContextMenu.Items.Add("Delete", ImageResources.Delete, (s, e) => DeleteCurrent());
            }
        }

        public void RefreshCurrentRow()
        {
            if (m_view.CurrentCell != null)
            {
                m_view.InvalidateRow(m_view.CurrentCell.RowIndex);
            }
        }

        public void RefreshAll()
        {
            m_rows.Clear();
            var source = m_dataSource is IListSource listSource ? listSource.GetList() : m_dataSource as IEnumerable;
            if (source != null)
            {
                m_rows.AddRange(source.Cast<object>());
            }
            if (m_sortColumn != null)
            {
                Sort();
            }
            m_view.RowCount = 0;
            m_view.RowCount = m_rows.Count;
            m_view.Invalidate();
            m_navigator.Text = m_rows.Count + " rows";
        }

        public GridPrintJob Print(GridPrintOptions options)
        {
            List<string> columns = null;
            return Print(options, null, ref columns);
        }

        /// <summary>Prints the given columns (by name; null = the visible ones, which are then returned).</summary>
        public GridPrintJob Print(GridPrintOptions options, string dialogText, ref List<string> selectedColumns)
        {
            var names = selectedColumns;
            var columns = Columns.Cast<GridColumn>().Where(c => names == null ? c.Visible : names.Contains(c.ColumnName)).ToList();
            selectedColumns = columns.Select(c => c.ColumnName).ToList();
            return GridPrinter.Print(options, columns.Select(c => c.Caption).ToList(), m_rows.Select(r => columns.Select(c => c.GetText(r))));
        }

        private void OnListChanged(object sender, ListChangedEventArgs e)
        {
            if (e.ListChangedType == ListChangedType.ItemChanged && e.NewIndex >= 0 && e.NewIndex < m_rows.Count && m_sortColumn == null)
            {
                m_view.InvalidateRow(e.NewIndex);
            }
            else
            {
                RefreshAll();
            }
        }

        private void BuildColumns(bool keepViewWidths = true)
        {
            if (keepViewWidths)
            {
                SyncFromView();
            }
            m_view.Columns.Clear();
            foreach (GridColumn column in Columns)
            {
                DataGridViewColumn viewColumn = column is LinkGridColumn ? new DataGridViewLinkColumn()
                    : column is UnboundImageLinkGridColumn ? new DataGridViewImageColumn { ImageLayout = DataGridViewImageCellLayout.Normal }
                    : column.DataType == typeof(bool) ? new DataGridViewCheckBoxColumn()
                    : (DataGridViewColumn)new DataGridViewTextBoxColumn();
                viewColumn.Name = column.ColumnName;
                viewColumn.HeaderText = column.Caption;
                viewColumn.Width = Math.Max(column.Width, 5);
                viewColumn.Visible = column.Visible;
                viewColumn.ReadOnly = !column.AllowEditing;
                viewColumn.SortMode = DataGridViewColumnSortMode.Programmatic;
                viewColumn.DefaultCellStyle.Alignment = (DataGridViewContentAlignment)(int)column.TextAlign;
                m_view.Columns.Add(viewColumn);
            }
            var last = m_view.Columns.GetLastColumn(DataGridViewElementStates.Visible, DataGridViewElementStates.None);
            if (last != null && m_extendLastColumn)
            {
                last.AutoSizeMode = DataGridViewAutoSizeColumnMode.Fill;
            }
            RefreshAll();
        }

        /// <summary>Keeps widths the user changed in the view.</summary>
        private void SyncFromView()
        {
            for (int i = 0; i < m_view.Columns.Count && i < Columns.Count; i++)
            {
                if (m_view.Columns[i].AutoSizeMode != DataGridViewAutoSizeColumnMode.Fill)
                {
                    Columns.Get(i).Width = m_view.Columns[i].Width;
                }
            }
        }

        private object CellValue(int row, int col)
        {
            if (row >= m_rows.Count || col >= Columns.Count)
            {
                return null;
            }
            var column = Columns.Get(col);
            if (column is UnboundImageLinkGridColumn imageColumn)
            {
                return imageColumn.GetImage(m_rows[row]) ?? s_noImage;
            }
            return column.DataType == typeof(bool) ? column.GetValue(m_rows[row]) ?? false : column.GetText(m_rows[row]);
        }

        private void OnCellFormatting(object sender, DataGridViewCellFormattingEventArgs e)
        {
            if (e.RowIndex < 0 || e.RowIndex >= m_rows.Count || e.ColumnIndex >= Columns.Count)
            {
                return;
            }
            var style = Columns.Get(e.ColumnIndex).FontStyleAndColor?.Invoke(m_rows[e.RowIndex]);
            if (style?.FontStyle != null)
            {
                e.CellStyle.Font = new Font(e.CellStyle.Font ?? Font, style.Value.FontStyle.Value);
            }
            if (style?.Colors != null)
            {
                var colors = style.Value.Colors.Value;
                if (!colors.BackColor.IsEmpty) e.CellStyle.BackColor = colors.BackColor;
                if (!colors.ForeColor.IsEmpty) e.CellStyle.ForeColor = colors.ForeColor;
            }
        }

        private void OnCellContentClick(object sender, DataGridViewCellEventArgs e)
        {
            if (e.RowIndex < 0 || e.RowIndex >= m_rows.Count)
            {
                return;
            }
            var column = Columns.Get(e.ColumnIndex);
            (column as LinkGridColumn)?.OnLinkClickedAction?.Invoke(m_rows[e.RowIndex]);
            if (column is UnboundImageLinkGridColumn imageColumn && imageColumn.GetImage(m_rows[e.RowIndex]) != null)
            {
                imageColumn.OnClick?.Invoke(m_rows[e.RowIndex]);
            }
        }

        private void SortBy(GridColumn column)
        {
            m_sortDescending = m_sortColumn == column && !m_sortDescending;
            m_sortColumn = column;
            RefreshAll();
        }

        private void Sort()
        {
            var comparer = Comparer<object>.Create(SortableBindingList<object>.CompareValues);
            var sorted = m_sortDescending ? m_rows.OrderByDescending(m_sortColumn.GetValue, comparer).ToList() : m_rows.OrderBy(m_sortColumn.GetValue, comparer).ToList();
            m_rows.Clear();
            m_rows.AddRange(sorted);
        }

        /// <summary>Calls the current row's Delete() (data classes) and removes it from the list.</summary>
        private void DeleteCurrent()
        {
            var current = Current;
            if (current == null)
            {
                return;
            }
            current.GetType().GetMethod("Delete", Type.EmptyTypes)?.Invoke(current, null);
            var list = m_dataSource is IListSource listSource ? listSource.GetList() : m_dataSource as IList;
            if (list != null && !list.IsFixedSize && !list.IsReadOnly)
            {
                list.Remove(current);
            }
            RefreshAll();
        }
    }
}
