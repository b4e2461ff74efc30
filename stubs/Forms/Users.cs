// Stand-in for the host's "create logins" dialog (Jalbeno.Core.Forms.Management.Users): lists the persons
// with a proposed login name; OK only records the checked entries in AddUsersDialog.Requests.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Forms;
using Jalbeno.DataClasses.Personal;

namespace Jalbeno.Core.Forms.Management.Users
{
    public class AddUser
    {
        public AddUser(ts_DataPerson person, bool hasUser, ISet<string> loginNames)
        {
            Person = person;
            HasUser = hasUser;
            var baseName = ((person.FirstName ?? string.Empty).Take(1).Aggregate(string.Empty, (s, c) => s + c) + person.Name).ToLowerInvariant().Replace(" ", string.Empty);
            LoginName = baseName;
            for (int i = 2; loginNames.Contains(LoginName); i++)
            {
                LoginName = baseName + i;
            }
            Create = !hasUser;
        }

        public ts_DataPerson Person { get; }
        public bool HasUser { get; }
        public string LoginName { get; set; }
        public bool Create { get; set; }
    }

    public class AddUsersDialog : Form
    {
        private readonly ListView m_list = new ListView { Dock = DockStyle.Fill, View = View.Details, CheckBoxes = true, FullRowSelect = true };

        public AddUsersDialog()
        {
            Text = "Create logins";
            ClientSize = new System.Drawing.Size(420, 300);
            StartPosition = FormStartPosition.CenterParent;
            m_list.Columns.Add("Person", 200);
            m_list.Columns.Add("Login", 120);
            m_list.Columns.Add("Has user", 80);
            var buttons = new Panel { Dock = DockStyle.Bottom, Height = 28 };
            var ok = new Button { Text = "OK", DialogResult = DialogResult.OK, Dock = DockStyle.Right };
            buttons.Controls.Add(ok);
            buttons.Controls.Add(new Button { Text = "Cancel", DialogResult = DialogResult.Cancel, Dock = DockStyle.Right });
            Controls.Add(m_list);
            Controls.Add(buttons);
            AcceptButton = ok;
        }

        /// <summary>Entries confirmed with OK, across all dialogs.</summary>
        public static List<AddUser> Requests { get; } = new List<AddUser>();

        public IList<AddUser> Users { get; set; } = new List<AddUser>();

        protected override void OnLoad(EventArgs e)
        {
            base.OnLoad(e);
            foreach (var user in Users)
            {
                var item = new ListViewItem(new[] { user.Person.ToString(), user.LoginName, user.HasUser ? "x" : string.Empty }) { Tag = user, Checked = user.Create };
                m_list.Items.Add(item);
            }
        }

        protected override void OnFormClosed(FormClosedEventArgs e)
        {
            base.OnFormClosed(e);
            foreach (ListViewItem item in m_list.Items)
            {
                ((AddUser)item.Tag).Create = item.Checked;
            }
            if (DialogResult == DialogResult.OK)
            {
                Requests.AddRange(Users.Where(u => u.Create));
            }
        }
    }
}
