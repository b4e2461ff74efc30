// Stand-in for DevExpress.XtraEditors.Controls and .Repository: editor buttons, lookup columns, list items
// and the "Properties" objects of the editor stand-ins (plain data holders that tell their editor to refresh).
using System;
using System.Collections.ObjectModel;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using DevExpress.XtraEditors.Controls;

namespace DevExpress.XtraEditors.Controls
{
    public enum ButtonPredefines
    {
        /// <summary>
        /// Only five of the predefined button kinds exist here; the DevExpress ButtonPredefines
        /// enumeration has many more, such as OK, Close and the arrow kinds.
        /// </summary>
        Combo, Plus, Delete, Ellipsis, Clear
    }

    public enum TextEditStyles
    {
        Standard,
        DisableTextEditor,
        HideTextEditor
    }

    public class EditorButton
    {
        public EditorButton()
            : this(ButtonPredefines.Ellipsis)
        {
        }

        public EditorButton(ButtonPredefines kind)
        {
            Kind = kind;
        }

        public ButtonPredefines Kind { get; set; }
        public string Caption { get; set; }
        public Image Image { get; set; }
        public string ToolTip { get; set; }
        public object Tag { get; set; }
        public bool Visible { get; set; } = true;
    }

    public class ButtonPressedEventArgs : EventArgs
    {
        public ButtonPressedEventArgs(EditorButton button)
        {
            Button = button;
        }

        public EditorButton Button { get; }
    }

    public delegate void ButtonPressedEventHandler(object sender, ButtonPressedEventArgs e);

    public class LookUpColumnInfo
    {
        public LookUpColumnInfo(string fieldName)
        {
            FieldName = fieldName;
        }

        public string FieldName { get; set; }
        public string Caption { get; set; }
    }

    public class ListBoxItem
    {
        public ListBoxItem(object value)
        {
            Value = value;
        }

        public object Value { get; set; }
    }

    public class CheckedListBoxItem : ListBoxItem
    {
        public CheckedListBoxItem(object value, string description, CheckState checkState)
            : base(value)
        {
            Description = description;
            CheckState = checkState;
        }

        public string Description { get; set; }
        public CheckState CheckState { get; set; }

        public override string ToString() => Description ?? Convert.ToString(Value);
    }

    /// <summary>Collection that reports every change, so the owning editor can redraw.</summary>
    public class NotifyingCollection<T> : Collection<T>
    {
        public event EventHandler Changed;

        public void AddRange(T[] items)
        {
            foreach (var item in items)
            {
                Items.Add(item);
            }
            Changed?.Invoke(this, EventArgs.Empty);
        }

        protected override void InsertItem(int index, T item)
        {
            base.InsertItem(index, item);
            Changed?.Invoke(this, EventArgs.Empty);
        }

        protected override void RemoveItem(int index)
        {
            base.RemoveItem(index);
            Changed?.Invoke(this, EventArgs.Empty);
        }

        protected override void SetItem(int index, T item)
        {
            base.SetItem(index, item);
            Changed?.Invoke(this, EventArgs.Empty);
        }

        protected override void ClearItems()
        {
            base.ClearItems();
            Changed?.Invoke(this, EventArgs.Empty);
        }
    }
}

namespace DevExpress.XtraEditors.Repository
{
    public enum EditValueTypeCollection
    {
        CSV,
        List
    }

    public class RepositoryItem : ISupportInitialize
    {
        public NotifyingCollection<EditorButton> Buttons { get; } = new NotifyingCollection<EditorButton>();

        /// <summary>Raised when a property the editor shows was changed.</summary>
        public event EventHandler Changed;

        protected void OnChanged() => Changed?.Invoke(this, EventArgs.Empty);

        public void BeginInit()
        {
        }

        public void EndInit() => OnChanged();
    }

    public class RepositoryItemLookUpEdit : RepositoryItem
    {
        private object m_dataSource;
        private string m_displayMember;
        private string m_nullText = "[EditValue is null]";

        public object DataSource { get => m_dataSource; set { m_dataSource = value; OnChanged(); } }
        public string DisplayMember { get => m_displayMember; set { m_displayMember = value; OnChanged(); } }
        public string NullText { get => m_nullText; set { m_nullText = value; OnChanged(); } }
        public NotifyingCollection<LookUpColumnInfo> Columns { get; } = new NotifyingCollection<LookUpColumnInfo>();
        public bool ShowHeader { get; set; } = true;
        public bool ShowFooter { get; set; } = true;
    }

    public class RepositoryItemSearchLookUpEdit : RepositoryItemLookUpEdit
    {
        public XtraGrid.Views.Grid.GridView PopupView { get; set; }
    }

    public class RepositoryItemCheckedComboBoxEdit : RepositoryItem
    {
        public NotifyingCollection<CheckedListBoxItem> Items { get; } = new NotifyingCollection<CheckedListBoxItem>();
        public bool SelectAllItemVisible { get; set; } = true;
        public TextEditStyles TextEditStyle { get; set; }
        public EditValueTypeCollection EditValueType { get; set; }
    }
}
