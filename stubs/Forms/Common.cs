// Stand-in for small host UI helpers: image resources (generated bitmaps), design-mode check, field data,
// the core forms string resources, editor button factory, wait cursor, sortable binding list, column settings
// and the document viewer (records each file and opens it with the system).
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Diagnostics;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;
using DevExpress.XtraEditors.Controls;

namespace Jalbeno.Core
{
    public static class ImageResources
    {
        public static Image Add => Glyph("+", Color.Green, 16);
        public static Image Delete => Glyph("x", Color.Red, 16);
        public static Image Contract => Glyph("C", Color.SteelBlue, 16);
        public static Image Document => Glyph("D", Color.DimGray, 16);
        public static Image GenericPrint => Glyph("P", Color.Black, 16);
        public static Image PaperClip_12x12 => Glyph("@", Color.Gray, 12);
        public static Image WebGlobe => Glyph("W", Color.Teal, 16);

        private static Image Glyph(string text, Color color, int size)
        {
            var bitmap = new Bitmap(size, size);
            using (var g = Graphics.FromImage(bitmap))
            using (var font = new Font(FontFamily.GenericSansSerif, size * 0.6f, FontStyle.Bold, GraphicsUnit.Pixel))
            using (var brush = new SolidBrush(color))
            {
                g.DrawString(text, font, brush, new RectangleF(0, 0, size, size), new StringFormat { Alignment = StringAlignment.Center, LineAlignment = StringAlignment.Center });
            }
            return bitmap;
        }
    }

    public static class DesignUtilities
    {
        public static bool InDesignMode => LicenseManager.UsageMode == LicenseUsageMode.Designtime;
    }

    /// <summary>One value of a dynamic field: Field is the field definition, Data its value.</summary>
    public class FieldData
    {
        public FieldData(object field)
        {
            Field = field;
        }

        public object Field { get; }
        public object Data { get; set; }
        public bool IsEmpty => Data == null || Data is string text && text.Length == 0;
    }
}

namespace Jalbeno.Core.Forms.Properties
{
    public static class Resources
    {
        public static string CreateContractExportProfileDialogController_DescriptionText => "Choose the export type and enter a name for the new export profile.";
    }
}

namespace Jalbeno.Core.Forms
{
    public enum ButtonKind
    {
        Add,
        Edit,
        Delete
    }

    public static class EditorButtonTools
    {
        /// <summary>An editor button for the kind, with the kind in its Tag.</summary>
        public static EditorButton CreateNewButton(ButtonKind kind)
        {
            var predefine = kind == ButtonKind.Add ? ButtonPredefines.Plus : kind == ButtonKind.Delete ? ButtonPredefines.Delete : ButtonPredefines.Ellipsis;
            return new EditorButton(predefine) { Tag = kind, ToolTip = kind.ToString() };
        }
    }
}

namespace Jalbeno.Framework.Forms
{
    /// <summary>Shows the wait cursor until disposed.</summary>
    public sealed class WaitCursor : IDisposable
    {
        private readonly Cursor m_previous = Cursor.Current;

        public WaitCursor()
        {
            Cursor.Current = Cursors.WaitCursor;
        }

        public void Dispose() => Cursor.Current = m_previous;
    }

    /// <summary>A BindingList that sorts by any property (ascending/descending) through IBindingList.ApplySort.</summary>
    public class SortableBindingList<T> : BindingList<T>
    {
        private PropertyDescriptor m_sortProperty;
        private ListSortDirection m_sortDirection;

        public SortableBindingList(IEnumerable<T> items)
            : base(items.ToList())
        {
        }

        protected override bool SupportsSortingCore => true;
        protected override bool IsSortedCore => m_sortProperty != null;
        protected override PropertyDescriptor SortPropertyCore => m_sortProperty;
        protected override ListSortDirection SortDirectionCore => m_sortDirection;

        protected override void ApplySortCore(PropertyDescriptor prop, ListSortDirection direction)
        {
            m_sortProperty = prop;
            m_sortDirection = direction;
            var sorted = direction == ListSortDirection.Ascending ? Items.OrderBy(i => prop.GetValue(i), Comparer<object>.Create(CompareValues)).ToList() : Items.OrderByDescending(i => prop.GetValue(i), Comparer<object>.Create(CompareValues)).ToList();
            Items.Clear();
            sorted.ForEach(Items.Add);
            OnListChanged(new ListChangedEventArgs(ListChangedType.Reset, -1));
        }

        protected override void RemoveSortCore() => m_sortProperty = null;

        internal static int CompareValues(object a, object b)
        {
            if (a == null || b == null)
            {
                return a == null ? (b == null ? 0 : -1) : 1;
            }
            return a.GetType() == b.GetType() && a is IComparable comparable ? comparable.CompareTo(b) : string.Compare(a.ToString(), b.ToString(), StringComparison.CurrentCulture);
        }
    }

    /// <summary>Stored layout of one grid column.</summary>
    public class FlexGridColumnSettings
    {
        public string Name { get; set; }
        public int Index { get; set; }
        public bool Visible { get; set; }
        public int Width { get; set; }
        public int? GroupIndex { get; set; }
    }

    public static class Tools
    {
        /// <summary>Every file passed to ShowDocument, in order.</summary>
        public static List<string> ShownDocuments { get; } = new List<string>();

        public static void ShowDocument(string fileName)
        {
            ShownDocuments.Add(fileName);
            try
            {
                Process.Start(fileName);
            }
            catch (Exception ex)
            {
                Trace.TraceWarning("Could not open {0}: {1}", fileName, ex.Message);
            }
        }
    }
}
