// Stand-in for the host's control extension methods (lookup setup/selection, note corner drawing).
using System;
using System.Drawing;
using System.Linq;
using DevExpress.XtraEditors;
using DevExpress.XtraEditors.Controls;

namespace Jalbeno.Core.Forms.Extensions
{
    public static class LookUpEditExtensions
    {
        /// <summary>Sets up a lookup for rows of type T: shows T's Name when it has one, else ToString().</summary>
        public static void SetData<T>(this LookUpEdit edit)
        {
            edit.Properties.Columns.Clear();
            bool hasName = typeof(T).GetProperty("Name") != null;
            edit.Properties.DisplayMember = hasName ? "Name" : null;
            edit.Properties.Columns.Add(new LookUpColumnInfo(hasName ? "Name" : string.Empty));
            edit.Properties.ShowHeader = false;
            edit.Properties.NullText = string.Empty;
        }
    }
}

namespace Jalbeno.Framework.Forms.Extensions
{
    public enum Corner
    {
        TopLeft,
        TopRight,
        BottomLeft,
        BottomRight
    }

    public static class ControlExtensions
    {
        /// <summary>Selects the first row of the lookup's data source (nothing when it is empty).</summary>
        public static void SelectFirstItem(this LookUpEdit edit)
        {
            edit.EditValue = edit.Items.FirstOrDefault();
        }

        /// <summary>Adds a clear button that sets EditValue to null.</summary>
        public static void MakeNullableFilter(this LookUpEdit edit)
        {
            var clear = new EditorButton(ButtonPredefines.Clear);
            edit.Properties.Buttons.Add(clear);
            edit.ButtonClick += (s, e) =>
            {
                if (e.Button == clear)
                {
                    edit.EditValue = null;
                }
            };
        }

        /// <summary>Fills a small right-angled triangle of the given size into a corner at the point.</summary>
        public static void DrawNotesSign(this Graphics graphics, Brush brush, Point corner, int size, Corner position)
        {
            int dx = position == Corner.TopLeft || position == Corner.BottomLeft ? size : -size;
            int dy = position == Corner.TopLeft || position == Corner.TopRight ? size : -size;
            graphics.FillPolygon(brush, new[] { corner, new Point(corner.X + dx, corner.Y), new Point(corner.X, corner.Y + dy) });
        }
    }
}
