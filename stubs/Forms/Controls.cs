// Stand-in for host UI controls: the double list box (Framework.Forms.Controls), the popup combo box,
// the drop-down tree filter with the contract type tree (Core.Controls.Filter), the view base class (Regions)
// and namespaces the module imports without using their types.
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;
using Jalbeno.DataClasses.Personal;

namespace Jalbeno.Framework.Forms.Controls
{
    /// <summary>Two list boxes (available / chosen) with buttons to move and reorder items.</summary>
    public class ctrlDoubleList : UserControl
    {
        private readonly ListBox m_source = new ListBox { SelectionMode = SelectionMode.MultiExtended };
        private readonly ListBox m_target = new ListBox { SelectionMode = SelectionMode.MultiExtended };
        private readonly FlowLayoutPanel m_buttons = new FlowLayoutPanel { FlowDirection = FlowDirection.TopDown, Width = 40 };
        private readonly Button m_up = new Button { Text = "^", Width = 32 };
        private readonly Button m_down = new Button { Text = "v", Width = 32 };

        public ctrlDoubleList()
        {
            var table = new TableLayoutPanel { Dock = DockStyle.Fill, ColumnCount = 3 };
            table.ColumnStyles.Add(new ColumnStyle(SizeType.Percent, 50));
            table.ColumnStyles.Add(new ColumnStyle(SizeType.Absolute, 44));
            table.ColumnStyles.Add(new ColumnStyle(SizeType.Percent, 50));
            m_source.Dock = m_target.Dock = m_buttons.Dock = DockStyle.Fill;
            table.Controls.Add(m_source, 0, 0);
            table.Controls.Add(m_buttons, 1, 0);
            table.Controls.Add(m_target, 2, 0);
            Controls.Add(table);
            AddButton(">", () => Move(m_source, m_target, false));
            AddButton(">>", () => Move(m_source, m_target, true));
            AddButton("<", () => Move(m_target, m_source, false));
            AddButton("<<", () => Move(m_target, m_source, true));
            m_buttons.Controls.Add(m_up);
            m_buttons.Controls.Add(m_down);
            m_up.Click += (s, e) => Shift(-1);
            m_down.Click += (s, e) => Shift(1);
            m_source.DoubleClick += (s, e) => Move(m_source, m_target, false);
            m_target.DoubleClick += (s, e) => Move(m_target, m_source, false);
        }

        public bool HideSortButtions
        {
            get => !m_up.Visible;
            set => m_up.Visible = m_down.Visible = !value;
        }

        public void SetSourceItems<T>(IEnumerable<T> items, Func<T, string> text) => Fill(m_source, items, text);

        public void SetTargetItems<T>(IEnumerable<T> items, Func<T, string> text) => Fill(m_target, items, text);

        public IEnumerable<T> GetSourceItems<T>() => m_source.Items.Cast<Item>().Select(i => (T)i.Value).ToList();

        public IEnumerable<T> GetTargetItems<T>() => m_target.Items.Cast<Item>().Select(i => (T)i.Value).ToList();

        private void AddButton(string text, Action action)
        {
            var button = new Button { Text = text, Width = 32 };
            button.Click += (s, e) => action();
            m_buttons.Controls.Add(button);
        }

        private static void Fill<T>(ListBox list, IEnumerable<T> items, Func<T, string> text)
        {
            list.Items.Clear();
            list.Items.AddRange(items.Select(i => (object)new Item(i, text(i))).ToArray());
        }

        private static void Move(ListBox from, ListBox to, bool all)
        {
            var items = (all ? from.Items.Cast<object>() : from.SelectedItems.Cast<object>()).ToList();
            foreach (var item in items)
            {
                from.Items.Remove(item);
                to.Items.Add(item);
            }
        }

        private void Shift(int direction)
        {
            int index = m_target.SelectedIndex, other = index + direction;
            if (index < 0 || other < 0 || other >= m_target.Items.Count)
            {
                return;
            }
            var item = m_target.Items[index];
            m_target.Items.RemoveAt(index);
            m_target.Items.Insert(other, item);
            m_target.ClearSelected();
            m_target.SelectedIndex = other;
        }

        private sealed class Item
        {
            private readonly string m_text;

            public Item(object value, string text)
            {
                Value = value;
                m_text = text;
            }

            public object Value { get; }

            public override string ToString() => m_text;
        }
    }
}

namespace Jalbeno.Framework.Forms.Popup
{
    public class ComboBox : System.Windows.Forms.ComboBox
    {
    }
}

namespace Jalbeno.Core.Controls.Filter
{
    /// <summary>A button showing the checked tree nodes that opens the tree in a drop-down.</summary>
    public class DropDownTree : UserControl
    {
        private readonly Button m_button = new Button { Dock = DockStyle.Fill, TextAlign = ContentAlignment.MiddleLeft };
        private readonly Button m_clear = new Button { Dock = DockStyle.Right, Width = 22, Text = "x" };
        private TreeView m_tree;

        public DropDownTree()
        {
            Controls.Add(m_button);
            Controls.Add(m_clear);
            Height = 23;
            m_button.Click += (s, e) => ShowPopup();
            m_clear.Click += (s, e) => SetChecked(m_tree?.Nodes, false);
        }

        public int PopupControlHeight { get; set; } = 300;
        public int PopupControlWidth { get; set; } = 200;
        public bool RemoveFilterButtonVisible { get => m_clear.Visible; set => m_clear.Visible = value; }

        public TreeView Tree
        {
            get => m_tree;
            set
            {
                if (m_tree != null)
                {
                    m_tree.AfterCheck -= OnAfterCheck;
                }
                m_tree = value;
                if (m_tree != null)
                {
                    m_tree.AfterCheck += OnAfterCheck;
                }
                UpdateText();
            }
        }

        private void OnAfterCheck(object sender, TreeViewEventArgs e) => UpdateText();

        private static IEnumerable<TreeNode> All(TreeNodeCollection nodes) => nodes.Cast<TreeNode>().SelectMany(n => new[] { n }.Concat(All(n.Nodes)));

        private static void SetChecked(TreeNodeCollection nodes, bool value)
        {
            foreach (var node in nodes == null ? Enumerable.Empty<TreeNode>() : All(nodes))
            {
                node.Checked = value;
            }
        }

        private void UpdateText() => m_button.Text = m_tree == null ? string.Empty : string.Join(", ", All(m_tree.Nodes).Where(n => n.Checked && n.Nodes.Count == 0).Select(n => n.Text));

        private void ShowPopup()
        {
            if (m_tree == null)
            {
                return;
            }
            m_tree.Size = new Size(PopupControlWidth, PopupControlHeight);
            var host = new ToolStripControlHost(m_tree) { AutoSize = false, Size = m_tree.Size, Margin = Padding.Empty };
            var dropDown = new ToolStripDropDown { Padding = Padding.Empty };
            dropDown.Items.Add(host);
            dropDown.Closed += (s, e) => dropDown.Items.Clear();
            dropDown.Show(this, 0, Height);
        }
    }

    /// <summary>Contract types as check box nodes under an optional "all" node.</summary>
    public class DispoContractTypeTree : TreeView
    {
        private bool m_expandAll, m_updating;

        public DispoContractTypeTree()
        {
            CheckBoxes = true;
        }

        public string AllCaption { get; set; } = "All";

        /// <summary>True: no checked type gives an empty list; false: it gives null (no restriction).</summary>
        public bool NoCheckedItemsAsEmptyList { get; set; }

        public IList<ts_DataContractType> SelectedContractTypes
        {
            get
            {
                var list = TypeNodes().Where(n => n.Checked).Select(n => (ts_DataContractType)n.Tag).ToList();
                return list.Count == 0 && !NoCheckedItemsAsEmptyList ? null : list;
            }
        }

        public void ExpandAllNodes()
        {
            m_expandAll = true;
            ExpandAll();
        }

        public void FillTree(IEnumerable<ts_DataContractType> contractTypes)
        {
            BeginUpdate();
            Nodes.Clear();
            var parent = string.IsNullOrEmpty(AllCaption) ? Nodes : Nodes.Add(AllCaption).Nodes;
            foreach (var type in contractTypes ?? Enumerable.Empty<ts_DataContractType>())
            {
                parent.Add(new TreeNode(type.Name) { Tag = type });
            }
            if (m_expandAll)
            {
                ExpandAll();
            }
            EndUpdate();
        }

        public void SetAllCheckState(bool isChecked)
        {
            m_updating = true;
            foreach (TreeNode node in Nodes)
            {
                node.Checked = isChecked;
                foreach (var child in TypeNodes())
                {
                    child.Checked = isChecked;
                }
            }
            m_updating = false;
        }

        protected override void OnAfterCheck(TreeViewEventArgs e)
        {
            if (!m_updating && e.Node.Tag == null)
            {
                m_updating = true;
                foreach (TreeNode child in e.Node.Nodes)
                {
                    child.Checked = e.Node.Checked;
                }
                m_updating = false;
            }
            base.OnAfterCheck(e);
        }

        private IEnumerable<TreeNode> TypeNodes() => Nodes.Cast<TreeNode>().SelectMany(n => n.Tag != null ? new[] { n } : n.Nodes.Cast<TreeNode>());
    }
}

namespace Jalbeno.Core.Forms.Regions
{
    [AttributeUsage(AttributeTargets.Class)]
    public class ViewInfoAttribute : Attribute
    {
        public string Name { get; set; }
        public string Id { get; set; }
    }

    /// <summary>Base of host views: a UserControl shown inside a form.</summary>
    public class ViewBase : UserControl
    {
        public string ViewName { get; set; }

        public string Caption { get; set; }

        /// <summary>Closes the form that hosts the view; returns true when the view was closed.</summary>
        public virtual bool CloseView(bool force)
        {
            FindForm()?.Close();
            return true;
        }
    }
}

namespace Jalbeno.Framework.Forms.DialogService
{
    /// <summary>Keeps the namespace the module imports; the stand-in has no dialog service types.</summary>
    internal static class NamespaceAnchor
    {
    }
}

namespace Jalbeno.Framework.Forms.GridManager
{
    /// <summary>Keeps the namespace the module imports; the stand-in has no grid manager types.</summary>
    internal static class NamespaceAnchor
    {
    }
}
