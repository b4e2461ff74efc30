// Stand-in for the DevExpress.XtraEditors editors on Windows Forms controls: LookUpEdit (a ComboBox listing
// Properties.DataSource plus the editor buttons beside it), SearchLookUpEdit, CheckedComboBoxEdit (a text box
// with a drop-down CheckedListBox), SimpleButton and XtraUserControl.
using System;
using System.Collections;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;
using DevExpress.XtraEditors.Controls;
using DevExpress.XtraEditors.Repository;

namespace DevExpress.XtraEditors
{
    public class XtraUserControl : UserControl
    {
    }

    public class SimpleButton : Button
    {
    }

    /// <summary>Base of the stand-in editors: a main control plus small buttons for Properties.Buttons.</summary>
    public abstract class EditorBase : UserControl
    {
        /// <summary>Small enough that Mono draws the button text at the editors' height of 20 pixels.</summary>
        private static readonly Font s_buttonFont = new Font(SystemFonts.DefaultFont.FontFamily, 7f);
        private readonly FlowLayoutPanel m_buttonPanel = new FlowLayoutPanel { Dock = DockStyle.Right, AutoSize = true, WrapContents = false, Padding = Padding.Empty };

        public event ButtonPressedEventHandler ButtonClick;
        public event EventHandler EditValueChanged;

        protected void Setup(Control main, RepositoryItem properties)
        {
            main.Dock = DockStyle.Fill;
            Controls.Add(main);
            Controls.Add(m_buttonPanel);
            Height = main.PreferredSize.Height;
            properties.Buttons.Changed += (s, e) => RefreshButtons(properties);
        }

        protected void OnEditValueChanged() => EditValueChanged?.Invoke(this, EventArgs.Empty);

        protected virtual void OnButtonClick(EditorButton button) => ButtonClick?.Invoke(this, new ButtonPressedEventArgs(button));

        private void RefreshButtons(RepositoryItem properties)
        {
            m_buttonPanel.Controls.Clear();
            foreach (var editorButton in properties.Buttons.Where(b => b.Visible && b.Kind != ButtonPredefines.Combo))
            {
                var button = new Button { Width = 24, Height = Height, Margin = Padding.Empty, Font = s_buttonFont, Image = editorButton.Image, Text = editorButton.Image == null ? editorButton.Caption ?? ButtonText(editorButton.Kind) : string.Empty };
                var current = editorButton;
                button.Click += (s, e) => OnButtonClick(current);
                m_buttonPanel.Controls.Add(button);
            }
        }

        private static string ButtonText(ButtonPredefines kind)
        {
            switch (kind)
            {
                case ButtonPredefines.Plus: return "+";
                case ButtonPredefines.Delete:
                case ButtonPredefines.Clear: return "x";
                default: return "...";
            }
        }
    }

    public class LookUpEdit : EditorBase
    {
        /// <summary>
        /// The drop-down shows one line of text per row; DevExpress lists the rows in a popup with
        /// columns set through Properties.Columns.
        /// </summary>
        private readonly ComboBox m_combo = new ComboBox { DropDownStyle = ComboBoxStyle.DropDown };
        private readonly List<object> m_items = new List<object>();
        private object m_editValue;
        private bool m_updating;

        public LookUpEdit()
        {
            Properties = CreateProperties();
            Setup(m_combo, Properties);
            Properties.Changed += (s, e) => RefreshItems();
            m_combo.DropDown += (s, e) => RefreshItems();
            m_combo.KeyPress += (s, e) => e.Handled = true;
            m_combo.SelectedIndexChanged += (s, e) =>
            {
                if (!m_updating && m_combo.SelectedIndex >= 0)
                {
                    // EditValue becomes the whole row here; DevExpress stores the row's
                    // ValueMember field instead when Properties.ValueMember is set.
                    EditValue = m_items[m_combo.SelectedIndex];
                }
            };
        }

        public RepositoryItemLookUpEdit Properties { get; }

        [Browsable(false)]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public object EditValue
        {
            get => m_editValue;
            set
            {
                if (Equals(m_editValue, value))
                {
                    return;
                }
                m_editValue = value;
                ShowValue();
                OnEditValueChanged();
            }
        }

        /// <summary>The rows of Properties.DataSource, read again when a property is set or the list opens.</summary>
        public IList<object> Items => m_items;

        protected virtual RepositoryItemLookUpEdit CreateProperties() => new RepositoryItemLookUpEdit();

        public string GetDisplayText(object item)
        {
            if (item == null)
            {
                return Properties.NullText;
            }
            var member = Properties.DisplayMember;
            var property = string.IsNullOrEmpty(member) ? null : TypeDescriptor.GetProperties(item)[member];
            return Convert.ToString(property != null ? property.GetValue(item) : item);
        }

        private void RefreshItems()
        {
            m_items.Clear();
            if (Properties.DataSource is IEnumerable list && !(Properties.DataSource is string))
            {
                m_items.AddRange(list.Cast<object>());
            }
            m_updating = true;
            m_combo.Items.Clear();
            m_combo.Items.AddRange(m_items.Select(GetDisplayText).Cast<object>().ToArray());
            m_updating = false;
            ShowValue();
        }

        private void ShowValue()
        {
            m_updating = true;
            int index = m_editValue == null ? -1 : m_items.IndexOf(m_editValue);
            m_combo.SelectedIndex = index;
            if (index < 0)
            {
                m_combo.Text = m_editValue == null ? Properties.NullText : GetDisplayText(m_editValue);
            }
            m_updating = false;
        }
    }

    /// <summary>
    /// Behaves exactly like LookUpEdit here; the DevExpress editor opens a grid of rows with a
    /// search box in its popup, which this stub does not offer.
    /// </summary>
    public class SearchLookUpEdit : LookUpEdit
    {
        public new RepositoryItemSearchLookUpEdit Properties => (RepositoryItemSearchLookUpEdit)base.Properties;

        protected override RepositoryItemLookUpEdit CreateProperties() => new RepositoryItemSearchLookUpEdit();
    }

    public class CheckedComboBoxEdit : EditorBase
    {
        private readonly TextBox m_text = new TextBox { ReadOnly = true };
        private readonly Button m_dropButton = new Button { Text = "v", Width = 22, Dock = DockStyle.Right };

        public CheckedComboBoxEdit()
        {
            Setup(m_text, Properties);
            Controls.Add(m_dropButton);
            m_dropButton.Height = Height;
            Properties.Items.Changed += (s, e) => ShowText();
            m_dropButton.Click += (s, e) => ShowPopup();
            m_text.Click += (s, e) => ShowPopup();
        }

        public RepositoryItemCheckedComboBoxEdit Properties { get; } = new RepositoryItemCheckedComboBoxEdit();

        /// <summary>The checked values, as a list or comma separated text (Properties.EditValueType).</summary>
        [Browsable(false)]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public object EditValue
        {
            // EditValue has no setter here, so items can only be checked through Properties.Items
            // or the popup; in DevExpress, assigning EditValue checks the matching items.
            get
            {
                var values = Properties.Items.Where(i => i.CheckState == CheckState.Checked).Select(i => i.Value).ToList();
                return Properties.EditValueType == EditValueTypeCollection.List ? (object)values : string.Join(", ", values);
            }
        }

        private void ShowText()
        {
            m_text.Text = string.Join(", ", Properties.Items.Where(i => i.CheckState == CheckState.Checked));
        }

        private void ShowPopup()
        {
            var list = new CheckedListBox { CheckOnClick = true, Width = Math.Max(Width, 150), Height = Math.Min(300, 20 + 18 * Properties.Items.Count) };
            foreach (var item in Properties.Items)
            {
                list.Items.Add(item, item.CheckState);
            }
            list.ItemCheck += (s, e) =>
            {
                Properties.Items[e.Index].CheckState = e.NewValue;
                ShowText();
                OnEditValueChanged();
            };
            var host = new ToolStripControlHost(list) { AutoSize = false, Size = list.Size, Margin = Padding.Empty };
            var dropDown = new ToolStripDropDown { Padding = Padding.Empty };
            dropDown.Items.Add(host);
            dropDown.Closed += (s, e) => dropDown.Dispose();
            dropDown.Show(this, 0, Height);
        }
    }
}
