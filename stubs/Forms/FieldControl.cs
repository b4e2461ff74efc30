// Stand-in for the host's dynamic field control (Jalbeno.Core.Forms.DynamicFieldControl): one label plus a
// TextBox, CheckBox or DateTimePicker per field, chosen by the field's DataType property (String, Int,
// Decimal, Date, Bool); the caption is the field's Name or ToString().
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Globalization;
using System.Linq;
using System.Windows.Forms;

namespace Jalbeno.Core.Forms.DynamicFieldControl
{
    public class FieldControl : UserControl
    {
        private readonly List<KeyValuePair<object, Control>> m_editors = new List<KeyValuePair<object, Control>>();
        private bool m_isEditable = true;

        public FieldControl()
        {
            AutoScroll = true;
        }

        public int TextToControlDistance { get; set; } = 120;

        public bool IsEditable
        {
            get => m_isEditable;
            set
            {
                m_isEditable = value;
                m_editors.ForEach(e => e.Value.Enabled = value);
            }
        }

        /// <summary>The current values of all fields, in layout order.</summary>
        public IEnumerable<FieldData> Data => m_editors.Select(e => new FieldData(e.Key) { Data = ReadValue(e.Key, e.Value) }).ToList();

        /// <summary>Creates the rows for the fields; readOnly disables the editors.</summary>
        public void BuildLayout(IEnumerable<object> fields, bool readOnly, object context)
        {
            SuspendLayout();
            Controls.Clear();
            m_editors.Clear();
            int top = 4;
            foreach (var field in fields)
            {
                var caption = Convert.ToString(field.GetType().GetProperty("Name")?.GetValue(field) ?? field);
                Controls.Add(new Label { Text = caption, Left = 4, Top = top + 3, Width = TextToControlDistance - 8, AutoEllipsis = true });
                Control editor;
                switch (DataTypeName(field))
                {
                    case "Bool":
                        editor = new CheckBox();
                        break;
                    case "Date":
                        editor = new DateTimePicker { ShowCheckBox = true, Checked = false, Format = DateTimePickerFormat.Short };
                        break;
                    default:
                        editor = new TextBox();
                        break;
                }
                editor.SetBounds(TextToControlDistance, top, Math.Max(100, Width - TextToControlDistance - 8), 20);
                editor.Anchor = AnchorStyles.Left | AnchorStyles.Top | AnchorStyles.Right;
                editor.Enabled = m_isEditable && !readOnly;
                Controls.Add(editor);
                m_editors.Add(new KeyValuePair<object, Control>(field, editor));
                top += 26;
            }
            ResumeLayout();
        }

        public void FillData(IEnumerable<FieldData> data)
        {
            foreach (var item in data)
            {
                var editor = m_editors.FirstOrDefault(e => Equals(e.Key, item.Field)).Value;
                if (editor is CheckBox check)
                {
                    check.Checked = item.Data is bool b && b;
                }
                else if (editor is DateTimePicker picker)
                {
                    picker.Checked = item.Data is DateTime;
                    if (item.Data is DateTime date)
                    {
                        picker.Value = date;
                    }
                }
                else if (editor != null)
                {
                    editor.Text = item.Data is IFormattable f ? f.ToString(null, CultureInfo.CurrentCulture) : Convert.ToString(item.Data);
                }
            }
        }

        private static string DataTypeName(object field) => Convert.ToString(field.GetType().GetProperty("DataType")?.GetValue(field));

        private static object ReadValue(object field, Control editor)
        {
            if (editor is CheckBox check)
            {
                return check.Checked;
            }
            if (editor is DateTimePicker picker)
            {
                return picker.Checked ? (object)picker.Value.Date : null;
            }
            var text = editor.Text.Trim();
            switch (DataTypeName(field))
            {
                case "Int":
                    return int.TryParse(text, NumberStyles.Integer, CultureInfo.CurrentCulture, out var i) ? (object)i : null;
                case "Decimal":
                    return decimal.TryParse(text, NumberStyles.Number, CultureInfo.CurrentCulture, out var d) ? (object)d : null;
                default:
                    return text.Length == 0 ? null : text;
            }
        }
    }
}
