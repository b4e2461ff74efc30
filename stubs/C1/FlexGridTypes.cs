// Stand-in for the C1.Win.C1FlexGrid object model (rows, columns, cell styles, ranges, event args) used by the
// owner-drawn grid stand-in in FlexGrid.cs.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Drawing;
using System.Linq;

namespace C1.Win.C1FlexGrid
{
    public enum TextAlignEnum
    {
        LeftTop, LeftCenter, LeftBottom, CenterTop, CenterCenter, CenterBottom, RightTop, RightCenter, RightBottom, GeneralTop, GeneralCenter, GeneralBottom
    }

    public enum AllowMergingEnum
    {
        /// <summary>
        /// Only three of the library's merge modes exist in this stub; the library also has modes
        /// such as RestrictRows, RestrictCols and Spill.
        /// </summary>
        None,
        Free,
        Custom
    }

    public enum DrawModeEnum
    {
        Normal,
        OwnerDraw
    }

    [Flags]
    public enum DrawCellFlags
    {
        Background = 1,
        Border = 2,
        Content = 4,
        All = 7
    }

    /// <summary>A named style; unset values come from the style it is based on.</summary>
    public class CellStyle
    {
        private Color? m_backColor, m_foreColor;
        private Type m_dataType;
        private string m_format;
        private TextAlignEnum? m_textAlign;

        internal CellStyle(string name, CellStyle baseStyle)
        {
            Name = name;
            BaseStyle = baseStyle;
        }

        public string Name { get; }
        internal CellStyle BaseStyle { get; }
        public Color BackColor { get => m_backColor ?? BaseStyle?.BackColor ?? SystemColors.Window; set => m_backColor = value; }
        public Color ForeColor { get => m_foreColor ?? BaseStyle?.ForeColor ?? SystemColors.WindowText; set => m_foreColor = value; }
        public Type DataType { get => m_dataType ?? BaseStyle?.DataType; set => m_dataType = value; }
        public string Format { get => m_format ?? BaseStyle?.Format; set => m_format = value; }
        public TextAlignEnum TextAlign { get => m_textAlign ?? BaseStyle?.TextAlign ?? TextAlignEnum.GeneralCenter; set => m_textAlign = value; }
    }

    public class CellStyleCollection
    {
        private readonly Dictionary<string, CellStyle> m_styles = new Dictionary<string, CellStyle>();

        internal CellStyleCollection()
        {
            Normal = Add("Normal", (CellStyle)null);
            Fixed = Add("Fixed", Normal);
            Fixed.BackColor = SystemColors.Control;
        }

        public CellStyle Normal { get; }
        public CellStyle Fixed { get; }
        public CellStyle this[string name] => m_styles.TryGetValue(name, out var style) ? style : null;

        public CellStyle Add(string name, CellStyle basedOn) => m_styles[name] = new CellStyle(name, basedOn);

        public CellStyle Add(string name, string basedOn) => Add(name, this[basedOn]);
    }

    public class Row
    {
        internal readonly Dictionary<Column, CellData> Cells = new Dictionary<Column, CellData>();

        internal Row(RowCollection owner)
        {
            Owner = owner;
        }

        internal RowCollection Owner { get; }
        public int Index => Owner.IndexOf(this);
        public object UserData { get; set; }
        public bool AllowEditing { get; set; } = true;
        public bool Visible { get; set; } = true;
        public int Height { get; set; } = -1;
    }

    internal class CellData
    {
        public object Data;
        public object UserData;
        public CellStyle Style;
    }

    public class Column
    {
        internal Column(ColumnCollection owner)
        {
            Owner = owner;
        }

        internal ColumnCollection Owner { get; }
        public int Index => Owner.IndexOf(this);
        public string Name { get; set; }
        public int Width { get; set; } = -1;
        public bool Visible { get; set; } = true;
        public string Format { get; set; }
        public Type DataType { get; set; }
        public object UserData { get; set; }
        public bool AllowEditing { get; set; } = true;

        /// <summary>The text of the column in the first fixed row.</summary>
        public string Caption
        {
            get => Convert.ToString(Owner.Grid.GetData(0, Index));
            set => Owner.Grid.SetData(0, Index, value);
        }
    }

    public abstract class GridItemCollection<T> : IEnumerable<T>
    {
        protected readonly List<T> m_items = new List<T>();

        internal GridItemCollection(C1FlexGrid grid)
        {
            Grid = grid;
        }

        internal C1FlexGrid Grid { get; }
        public int Fixed { get; set; } = 1;
        public T this[int index] => m_items[index];

        public int Count
        {
            get => m_items.Count;
            set
            {
                while (m_items.Count > value)
                {
                    m_items.RemoveAt(m_items.Count - 1);
                }
                while (m_items.Count < value)
                {
                    m_items.Add(Create());
                }
                Grid.Invalidate();
            }
        }

        internal int IndexOf(T item) => m_items.IndexOf(item);

        protected abstract T Create();

        public IEnumerator<T> GetEnumerator() => m_items.GetEnumerator();

        IEnumerator IEnumerable.GetEnumerator() => GetEnumerator();
    }

    public class RowCollection : GridItemCollection<Row>
    {
        internal RowCollection(C1FlexGrid grid)
            : base(grid)
        {
        }

        /// <summary>
        /// A fixed 18 pixels in this stub; the library derives the default row height from the
        /// grid's font.
        /// </summary>
        public int DefaultSize { get; set; } = 18;

        protected override Row Create() => new Row(this);

        internal void Sort(Comparison<Row> comparison)
        {
            var sorted = m_items.Skip(Fixed).OrderBy(r => r, Comparer<Row>.Create(comparison)).ToList();
            m_items.RemoveRange(Fixed, sorted.Count);
            m_items.AddRange(sorted);
        }
    }

    public class ColumnCollection : GridItemCollection<Column>
    {
        internal ColumnCollection(C1FlexGrid grid)
            : base(grid)
        {
        }

        public Column this[string name] => m_items.FirstOrDefault(c => c.Name == name);

        protected override Column Create() => new Column(this);
    }

    public struct CellRange
    {
        public CellRange(int r1, int c1, int r2, int c2)
        {
            this.r1 = Math.Min(r1, r2);
            this.r2 = Math.Max(r1, r2);
            this.c1 = Math.Min(c1, c2);
            this.c2 = Math.Max(c1, c2);
        }

        public int r1, c1, r2, c2;

        public bool Contains(int row, int col) => row >= r1 && row <= r2 && col >= c1 && col <= c2;
    }

    public class CellRangeCollection : List<CellRange>
    {
        internal CellRange? Find(int row, int col) => this.Where(r => r.Contains(row, col)).Cast<CellRange?>().FirstOrDefault();
    }

    public class RowColEventArgs : EventArgs
    {
        public RowColEventArgs(int row, int col)
        {
            Row = row;
            Col = col;
        }

        public int Row { get; }
        public int Col { get; }
        public bool Cancel { get; set; }
    }

    public delegate void RowColEventHandler(object sender, RowColEventArgs e);

    public class SortColEventArgs : EventArgs
    {
        public SortColEventArgs(int col)
        {
            Col = col;
        }

        public int Col { get; }
    }

    public delegate void SortColEventHandler(object sender, SortColEventArgs e);

    public class OwnerDrawCellEventArgs : EventArgs
    {
        private readonly C1FlexGrid m_grid;

        internal OwnerDrawCellEventArgs(C1FlexGrid grid, Graphics graphics, int row, int col, Rectangle bounds, CellStyle style, string text)
        {
            m_grid = grid;
            Graphics = graphics;
            Row = row;
            Col = col;
            Bounds = bounds;
            Style = style;
            Text = text;
        }

        public Graphics Graphics { get; }
        public int Row { get; }
        public int Col { get; }
        public Rectangle Bounds { get; }
        public CellStyle Style { get; set; }
        public string Text { get; set; }
        public bool Handled { get; set; }

        public void DrawCell(DrawCellFlags flags) => m_grid.DrawCellParts(Graphics, Bounds, Style, Text, flags);

        public void DrawCell() => DrawCell(DrawCellFlags.All);
    }

    public delegate void OwnerDrawCellEventHandler(object sender, OwnerDrawCellEventArgs e);
}
