// Stand-in for the host's data-class grid column model (Jalbeno.Core.Forms.Grid): bound/computed columns,
// link and image-link columns, master-data field columns and the person detail columns.
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Globalization;
using System.Linq;
using Jalbeno.Core.Forms.Interfaces;
using Jalbeno.DataClasses.Personal;

namespace Jalbeno.Core.Forms.Grid
{
    public interface IGridColumn
    {
        string ColumnName { get; }
        string FieldName { get; }
        string Caption { get; }
        Type DataType { get; }
    }

    public enum GridImageAlignment
    {
        Left,
        Center,
        Right
    }

    public struct BackAndForeColor
    {
        public BackAndForeColor(Color backColor, Color foreColor)
        {
            BackColor = backColor;
            ForeColor = foreColor;
        }

        public Color BackColor { get; }
        public Color ForeColor { get; }
    }

    public struct FontStyleAndColor
    {
        public FontStyle? FontStyle { get; set; }
        public BackAndForeColor? Colors { get; set; }
    }

    public class GridColumn : IGridColumn
    {
        private string m_columnName;

        public GridColumn()
        {
        }

        public GridColumn(string fieldName, string caption, Type dataType)
        {
            FieldName = fieldName;
            Caption = caption;
            DataType = dataType;
        }

        public GridColumn(string fieldName, string caption, Type dataType, int width)
            : this(fieldName, caption, dataType)
        {
            Width = width;
        }

        public GridColumn(string fieldName, string caption, Type dataType, Func<object, object> getter)
            : this(fieldName, caption, dataType)
        {
            Getter = getter;
        }

        public string ColumnName { get => m_columnName ?? FieldName; set => m_columnName = value; }
        public string FieldName { get; set; }
        public string Caption { get; set; }
        public Type DataType { get; set; }
        public string Format { get; set; }
        public int Width { get; set; } = 100;
        public bool Visible { get; set; } = true;
        public bool AllowEditing { get; set; } = true;
        public ContentAlignment TextAlign { get; set; } = ContentAlignment.MiddleLeft;
        public Func<object, FontStyleAndColor?> FontStyleAndColor { get; set; }
        public Func<object, object> Getter { get; set; }

        /// <summary>The cell value: the getter's result, else the row's property named FieldName.</summary>
        public virtual object GetValue(object row)
        {
            if (row == null)
            {
                return null;
            }
            if (Getter != null)
            {
                return Getter(row);
            }
            return TypeDescriptor.GetProperties(row)[FieldName]?.GetValue(row);
        }

        public virtual string GetText(object row)
        {
            var value = GetValue(row);
            return value is IFormattable formattable && !string.IsNullOrEmpty(Format) ? formattable.ToString(Format, CultureInfo.CurrentCulture) : Convert.ToString(value, CultureInfo.CurrentCulture);
        }
    }

    public class LinkGridColumn : GridColumn
    {
        public LinkGridColumn(string name, string caption, Type dataType, int width = 100, Action<object> onLinkClickedAction = null, string linkText = null)
            : base(name, caption, dataType, width)
        {
            OnLinkClickedAction = onLinkClickedAction;
            LinkText = linkText;
        }

        public Action<object> OnLinkClickedAction { get; set; }
        public string LinkText { get; set; }

        public override string GetText(object row) => LinkText ?? base.GetText(row);
    }

    public class UnboundImageLinkGridColumn : GridColumn
    {
        public Dictionary<int, Image> ImageMap { get; set; } = new Dictionary<int, Image>();
        public GridImageAlignment ImageAlign { get; set; }
        public Func<object, int?> GetImageMapId { get; set; }
        public Action<object> OnClick { get; set; }

        public Image GetImage(object row)
        {
            var id = row == null ? null : GetImageMapId?.Invoke(row);
            return id.HasValue && ImageMap.TryGetValue(id.Value, out var image) ? image : null;
        }
    }

    /// <summary>Makes one column per master-data item, named prefix + the item's id.</summary>
    public class FieldColumnAdapter
    {
        private readonly string m_prefix;

        public FieldColumnAdapter(string prefix)
        {
            m_prefix = prefix;
        }

        public IEnumerable<IGridColumn> AddColumns<T>(IEnumerable<T> items, Func<object, object, object> getter)
        {
            var result = new List<IGridColumn>();
            foreach (var item in items)
            {
                var type = item.GetType();
                var idProperty = type.GetProperty(type.Name.Replace("ts_Data", string.Empty) + "Id") ?? type.GetProperty("Id");
                var name = m_prefix + idProperty?.GetValue(item);
                var caption = Convert.ToString(type.GetProperty("Name")?.GetValue(item) ?? item);
                var current = item;
                result.Add(new GridColumn(name, caption, DataTypeOf(item), row => getter(row, current)));
            }
            return result;
        }

        private static Type DataTypeOf(object item)
        {
            switch (Convert.ToString(item.GetType().GetProperty("DataType")?.GetValue(item)))
            {
                case "Bool": return typeof(bool);
                case "Date": return typeof(DateTime);
                case "Int": return typeof(int);
                case "Decimal": return typeof(decimal);
                default: return typeof(string);
            }
        }
    }

    public enum PersonColumnType
    {
        String,
        Object
    }

    public interface IPersonColumnProvider
    {
        PersonPreload GetPreLoadByFieldName(string fieldName);

        IEnumerable<IGridColumn> GetColumns(Func<object, ts_DataPerson> getPerson, PersonColumnType columnType, string fieldName, string prefix);
    }

    /// <summary>Person detail columns (name, first name, full name, mail), hidden by default.</summary>
    public class PersonColumnProvider : IPersonColumnProvider
    {
        private static readonly string[] s_fields = { "Name", "FirstName", "Fullname", "Mail" };

        public PersonPreload GetPreLoadByFieldName(string fieldName) =>
            fieldName != null && fieldName.EndsWith("#Mail", StringComparison.Ordinal) ? PersonPreload.Communication : PersonPreload.None;

        public IEnumerable<IGridColumn> GetColumns(Func<object, ts_DataPerson> getPerson, PersonColumnType columnType, string fieldName, string prefix)
        {
            return s_fields.Select(field => new GridColumn(prefix + fieldName + "#" + field, prefix + " " + field, typeof(string), row =>
            {
                var person = getPerson(row);
                return person == null ? null : typeof(ts_DataPerson).GetProperty(field)?.GetValue(person);
            }) { Visible = false }).ToList();
        }
    }
}

namespace Jalbeno.Core.Forms.Interfaces
{
    /// <summary>Person data a grid needs to load up front for its visible columns.</summary>
    [Flags]
    public enum PersonPreload
    {
        None = 0,
        Communication = 1
    }
}
