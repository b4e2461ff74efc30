// Stand-in for the host's filter editor (Jalbeno.Core.Forms.FilterControls): a text box holding the
// criteria string (grammar of DevExpress.Data.Filtering.CriteriaOperator) and the list of filter fields;
// double-clicking a field inserts "[Field] = ".
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Forms;
using DevExpress.Data.Filtering;

namespace Jalbeno.Core.Forms.FilterControls
{
    public interface IFilterColumn
    {
        string FieldName { get; }
        string Caption { get; }
        Type DataType { get; }
    }

    public interface IFilterColumnProvider
    {
        IEnumerable<IFilterColumn> GetColumns();
    }

    public class FilterControl : UserControl
    {
        private readonly TextBox m_text = new TextBox { Dock = DockStyle.Fill, Multiline = true, ScrollBars = ScrollBars.Vertical };
        private readonly ListBox m_fields = new ListBox { Dock = DockStyle.Right, Width = 180 };
        private readonly Label m_error = new Label { Dock = DockStyle.Bottom, Height = 18, ForeColor = System.Drawing.Color.Red };

        public FilterControl()
        {
            Controls.Add(m_text);
            Controls.Add(m_fields);
            Controls.Add(m_error);
            m_fields.DoubleClick += (s, e) =>
            {
                if (m_fields.SelectedItem is Item item)
                {
                    m_text.SelectedText = (m_text.TextLength > 0 && m_text.SelectionStart > 0 ? " And " : string.Empty) + "[" + item.Column.FieldName + "] = ";
                }
            };
            m_text.TextChanged += (s, e) => Validate(m_text.Text);
        }

        public void InitializeFilterColumns(IFilterColumnProvider provider)
        {
            m_fields.Items.Clear();
            m_fields.Items.AddRange(provider.GetColumns().Select(c => (object)new Item(c)).ToArray());
        }

        public void SetFilterString(string filter) => m_text.Text = filter ?? string.Empty;

        public string GetFilterString() => m_text.Text.Trim();

        private void Validate(string text)
        {
            try
            {
                CriteriaOperator.Parse(text);
                m_error.Text = string.Empty;
            }
            catch (FormatException ex)
            {
                m_error.Text = ex.Message;
            }
        }

        private sealed class Item
        {
            public Item(IFilterColumn column)
            {
                Column = column;
            }

            public IFilterColumn Column { get; }

            public override string ToString() => Column.Caption + " [" + Column.FieldName + "]";
        }
    }
}
