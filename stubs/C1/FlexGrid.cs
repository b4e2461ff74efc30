// Stand-in for C1.Win.C1FlexGrid.C1FlexGrid: an owner-drawn cell matrix (fixed rows/columns, styles, custom
// merges, header-click sorting, a TextBox cell editor raising StartEdit/AfterEdit, owner draw, MouseEnterCell).
using System;
using System.ComponentModel;
using System.Drawing;
using System.Globalization;
using System.Linq;
using System.Windows.Forms;

namespace C1.Win.C1FlexGrid
{
    public class C1FlexGrid : ScrollableControl, ISupportInitialize
    {
        private readonly TextBox m_editor = new TextBox { Visible = false, BorderStyle = BorderStyle.FixedSingle };
        private int m_row = -1, m_col = -1, m_editRow, m_editCol, m_sortCol = -1;
        private bool m_sortDescending;

        public C1FlexGrid()
        {
            DoubleBuffered = true;
            AutoScroll = true;
            BackColor = SystemColors.Window;
            Styles = new CellStyleCollection();
            Rows = new RowCollection(this) { Count = 50 };
            Cols = new ColumnCollection(this) { Count = 10 };
            Controls.Add(m_editor);
            m_editor.KeyDown += (s, e) =>
            {
                if (e.KeyCode == Keys.Enter) { FinishEditing(true); e.Handled = true; }
                else if (e.KeyCode == Keys.Escape) { FinishEditing(false); e.Handled = true; }
            };
            m_editor.Leave += (s, e) => FinishEditing(true);
        }

        public RowCollection Rows { get; }
        public ColumnCollection Cols { get; }
        public CellStyleCollection Styles { get; }
        public CellRangeCollection MergedRanges { get; } = new CellRangeCollection();
        public bool AllowEditing { get; set; } = true;
        /// <summary>
        /// AllowFiltering and AutoGenerateColumns are only stored in this stub, which has no filter
        /// row and no DataSource, unlike the library.
        /// </summary>
        public bool AllowFiltering { get; set; }
        public bool AutoGenerateColumns { get; set; } = true;
        public AllowMergingEnum AllowMergingFixed { get; set; }
        public DrawModeEnum DrawMode { get; set; }
        public int MouseRow { get; private set; } = -1;
        public int MouseCol { get; private set; } = -1;

        /// <summary>The active cell editor (a TextBox); its Text is committed when editing ends.</summary>
        public Control Editor => m_editor;

        public int Row { get => m_row; set { m_row = value; Invalidate(); } }
        public int Col { get => m_col; set { m_col = value; Invalidate(); } }

        public event RowColEventHandler StartEdit;
        public event RowColEventHandler AfterEdit;
        public event RowColEventHandler MouseEnterCell;
        public event OwnerDrawCellEventHandler OwnerDrawCell;
        public event SortColEventHandler AfterSort;

        public void BeginInit()
        {
        }

        public void EndInit() => Invalidate();

        public object GetData(int row, int col) => Cell(row, col, false)?.Data;

        /// <summary>
        /// This stub stores the value as given and always returns true; the library converts it to
        /// the column's DataType and returns false when that fails.
        /// </summary>
        public bool SetData(int row, int col, object data)
        {
            Cell(row, col, true).Data = data;
            Invalidate();
            return true;
        }

        public object GetUserData(int row, int col) => Cell(row, col, false)?.UserData;

        public void SetUserData(int row, int col, object data) => Cell(row, col, true).UserData = data;

        public void SetCellStyle(int row, int col, CellStyle style)
        {
            Cell(row, col, true).Style = style;
            Invalidate();
        }

        public CellStyle GetCellStyle(int row, int col) => Cell(row, col, false)?.Style;

        public CellRange GetCellRange(int r1, int c1, int r2, int c2) => new CellRange(r1, c1, r2, c2);

        /// <summary>The text a cell shows: its data formatted with the cell style's or column's format.</summary>
        public string GetDataDisplay(int row, int col)
        {
            var data = GetData(row, col);
            var format = row < Rows.Fixed ? null : GetCellStyle(row, col)?.Format ?? Cols[col].Format;
            return data is IFormattable formattable && !string.IsNullOrEmpty(format) ? formattable.ToString(format, CultureInfo.CurrentCulture) : Convert.ToString(data, CultureInfo.CurrentCulture);
        }

        private CellData Cell(int row, int col, bool create)
        {
            var cells = Rows[row].Cells;
            var column = Cols[col];
            if (!cells.TryGetValue(column, out var cell) && create)
            {
                cells[column] = cell = new CellData();
            }
            return cell;
        }

        /// <summary>
        /// A width of -1 gives a fixed 100 pixels in this stub; the library uses Cols.DefaultSize
        /// instead.
        /// </summary>
        private int ColWidth(Column c) => c.Visible ? (c.Width < 0 ? 100 : c.Width) : 0;

        private int RowHeight(Row r) => r.Visible ? (r.Height < 0 ? Rows.DefaultSize : r.Height) : 0;

        /// <summary>Cell bounds on screen; fixed rows and columns do not scroll.</summary>
        private Rectangle CellBounds(int row, int col)
        {
            int x = Cols.Take(col).Sum(ColWidth), y = Rows.Take(row).Sum(RowHeight);
            if (col >= Cols.Fixed)
            {
                x += AutoScrollPosition.X;
            }
            if (row >= Rows.Fixed)
            {
                y += AutoScrollPosition.Y;
            }
            return new Rectangle(x, y, ColWidth(Cols[col]), RowHeight(Rows[row]));
        }

        private Rectangle RangeBounds(CellRange range) => Rectangle.Union(CellBounds(range.r1, range.c1), CellBounds(range.r2, range.c2));

        /// <summary>
        /// This stub merges only the ranges listed in MergedRanges, for scrolling cells as well,
        /// and treats Free like Custom; in the library AllowMergingFixed covers only fixed cells,
        /// and Free joins neighbouring cells with equal content.
        /// </summary>
        private CellRange? MergeAt(int row, int col) => AllowMergingFixed == AllowMergingEnum.None ? null : MergedRanges.Find(row, col);

        private void HitTest(Point p, out int row, out int col)
        {
            row = col = -1;
            for (int r = 0; r < Rows.Count && row < 0; r++)
            {
                var b = CellBounds(r, 0);
                if (p.Y >= b.Top && p.Y < b.Bottom && b.Height > 0) row = r;
            }
            for (int c = 0; c < Cols.Count && col < 0; c++)
            {
                var b = CellBounds(0, c);
                if (p.X >= b.Left && p.X < b.Right && b.Width > 0) col = c;
            }
        }

        protected override void OnPaint(PaintEventArgs e)
        {
            base.OnPaint(e);
            AutoScrollMinSize = new Size(Cols.Sum(ColWidth), Rows.Sum(RowHeight));
            // Scrolling cells first, then fixed ones on top of them.
            for (int pass = 0; pass < 2; pass++)
            {
                for (int r = 0; r < Rows.Count; r++)
                {
                    for (int c = 0; c < Cols.Count; c++)
                    {
                        bool isFixed = r < Rows.Fixed || c < Cols.Fixed;
                        if (isFixed == (pass == 1))
                        {
                            PaintCell(e.Graphics, r, c);
                        }
                    }
                }
            }
        }

        private void PaintCell(Graphics g, int r, int c)
        {
            var merge = MergeAt(r, c);
            if (merge.HasValue && (merge.Value.r1 != r || merge.Value.c1 != c))
            {
                return;
            }
            var bounds = merge.HasValue ? RangeBounds(merge.Value) : CellBounds(r, c);
            if (bounds.Width <= 0 || bounds.Height <= 0 || !bounds.IntersectsWith(ClientRectangle))
            {
                return;
            }
            bool isFixed = r < Rows.Fixed || c < Cols.Fixed;
            var style = GetCellStyle(r, c) ?? (isFixed ? Styles.Fixed : Styles.Normal);
            var args = new OwnerDrawCellEventArgs(this, g, r, c, bounds, style, GetDataDisplay(r, c));
            if (DrawMode == DrawModeEnum.OwnerDraw)
            {
                OwnerDrawCell?.Invoke(this, args);
            }
            if (!args.Handled)
            {
                args.DrawCell(DrawCellFlags.All);
            }
            if (r == m_row && c == m_col && !isFixed)
            {
                ControlPaint.DrawFocusRectangle(g, bounds);
            }
        }

        internal void DrawCellParts(Graphics g, Rectangle bounds, CellStyle style, string text, DrawCellFlags flags)
        {
            if ((flags & DrawCellFlags.Background) != 0)
            {
                using (var brush = new SolidBrush(style.BackColor))
                    g.FillRectangle(brush, bounds);
            }
            if ((flags & DrawCellFlags.Border) != 0)
            {
                g.DrawRectangle(SystemPens.ControlDark, bounds.X, bounds.Y, bounds.Width - 1, bounds.Height - 1);
            }
            if ((flags & DrawCellFlags.Content) != 0 && !string.IsNullOrEmpty(text))
            {
                // General alignments fall through to left alignment here, while the library
                // right-aligns numbers and left-aligns text under General.
                var name = style.TextAlign.ToString();
                var format = new StringFormat
                {
                    Alignment = name.StartsWith("Right") ? StringAlignment.Far : name.StartsWith("Center") ? StringAlignment.Center : StringAlignment.Near,
                    LineAlignment = name.EndsWith("Top") ? StringAlignment.Near : name.EndsWith("Bottom") ? StringAlignment.Far : StringAlignment.Center,
                    Trimming = StringTrimming.EllipsisCharacter
                };
                using (var brush = new SolidBrush(style.ForeColor))
                    g.DrawString(text, Font, brush, Rectangle.Inflate(bounds, -2, 0), format);
            }
        }

        protected override void OnMouseMove(MouseEventArgs e)
        {
            HitTest(e.Location, out int row, out int col);
            if (row != MouseRow || col != MouseCol)
            {
                MouseRow = row;
                MouseCol = col;
                if (row >= 0 && col >= 0)
                {
                    MouseEnterCell?.Invoke(this, new RowColEventArgs(row, col));
                }
            }
            base.OnMouseMove(e);
        }

        protected override void OnMouseDown(MouseEventArgs e)
        {
            Focus();
            HitTest(e.Location, out int row, out int col);
            MouseRow = row;
            MouseCol = col;
            if (row >= Rows.Fixed && col >= 0)
            {
                Row = row;
                Col = col;
            }
            else if (row >= 0 && row < Rows.Fixed && col >= 0 && e.Button == MouseButtons.Left && e.Clicks == 1)
            {
                // Here any single left click in a fixed row sorts, with no AllowSorting check and
                // no BeforeSort event, unlike the library.
                Sort(col);
            }
            base.OnMouseDown(e);
        }

        protected override void OnDoubleClick(EventArgs e)
        {
            base.OnDoubleClick(e);
            if (MouseRow >= Rows.Fixed && MouseCol >= Cols.Fixed)
            {
                BeginEdit(MouseRow, MouseCol);
            }
        }

        protected override void OnKeyDown(KeyEventArgs e)
        {
            base.OnKeyDown(e);
            if (e.Handled || m_row < Rows.Fixed || m_col < 0)
            {
                return;
            }
            if (e.KeyCode == Keys.F2 || e.KeyCode == Keys.Enter)
            {
                BeginEdit(m_row, m_col);
            }
            else if (e.KeyCode == Keys.Down && m_row < Rows.Count - 1) Row = m_row + 1;
            else if (e.KeyCode == Keys.Up && m_row > Rows.Fixed) Row = m_row - 1;
            else if (e.KeyCode == Keys.Right && m_col < Cols.Count - 1) Col = m_col + 1;
            else if (e.KeyCode == Keys.Left && m_col > 0) Col = m_col - 1;
        }

        protected override bool IsInputKey(Keys keyData) => (keyData & Keys.KeyCode) >= Keys.Left && (keyData & Keys.KeyCode) <= Keys.Down || base.IsInputKey(keyData);

        /// <summary>Opens the editor on a cell unless editing is off or a StartEdit handler cancels.</summary>
        public bool BeginEdit(int row, int col)
        {
            if (!AllowEditing || !Rows[row].AllowEditing || !Cols[col].AllowEditing || row < Rows.Fixed || col < Cols.Fixed)
            {
                return false;
            }
            m_editor.Text = GetDataDisplay(row, col);
            var args = new RowColEventArgs(row, col);
            StartEdit?.Invoke(this, args);
            if (args.Cancel)
            {
                return false;
            }
            m_editRow = row;
            m_editCol = col;
            m_editor.Bounds = CellBounds(row, col);
            m_editor.Visible = true;
            m_editor.Focus();
            m_editor.SelectAll();
            return true;
        }

        /// <summary>Stores the editor text converted to the cell's data type and raises AfterEdit.</summary>
        public void FinishEditing(bool commit)
        {
            if (!m_editor.Visible)
            {
                return;
            }
            m_editor.Visible = false;
            if (!commit)
            {
                return;
            }
            var type = GetCellStyle(m_editRow, m_editCol)?.DataType ?? Cols[m_editCol].DataType;
            type = type == null ? null : Nullable.GetUnderlyingType(type) ?? type;
            object value = m_editor.Text;
            if (type != null && type != typeof(string))
            {
                try
                {
                    value = string.IsNullOrWhiteSpace(m_editor.Text) ? null : Convert.ChangeType(m_editor.Text, type, CultureInfo.CurrentCulture);
                }
                catch (Exception ex) when (ex is FormatException || ex is InvalidCastException || ex is OverflowException)
                {
                    return;
                }
            }
            SetData(m_editRow, m_editCol, value);
            AfterEdit?.Invoke(this, new RowColEventArgs(m_editRow, m_editCol));
            Focus();
        }

        /// <summary>Sorts the scrolling rows by a column (toggling the direction) and raises AfterSort.</summary>
        public void Sort(int col)
        {
            m_sortDescending = m_sortCol == col && !m_sortDescending;
            m_sortCol = col;
            int sign = m_sortDescending ? -1 : 1;
            Rows.Sort((a, b) => sign * Jalbeno.Framework.Forms.SortableBindingList<object>.CompareValues(a.Cells.TryGetValue(Cols[col], out var x) ? x.Data : null, b.Cells.TryGetValue(Cols[col], out var y) ? y.Data : null));
            Invalidate();
            AfterSort?.Invoke(this, new SortColEventArgs(col));
        }
    }
}
