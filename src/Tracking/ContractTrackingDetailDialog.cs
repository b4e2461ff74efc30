/*
 * Small dialog for the note and the deadline of one contract tracking entry. OK writes both into the
 * entry and saves it; when the save fails the message is shown, the old values are put back and
 * the dialog stays open. Cancel leaves the entry untouched.
 */
using System;
using System.Windows.Forms;
using Jalbeno.Contract.Forms.Properties;
using Jalbeno.Core.Interfaces;
using Jalbeno.Core.InversionOfControl;
using Jalbeno.DataClasses.Personal;

namespace Jalbeno.Contract.Forms.Tracking
{
    public class ContractTrackingDetailDialog : Form
    {
        private readonly ts_DataPersContractTracking m_entry;
        private readonly TextBox txtNote = new TextBox { Multiline = true, ScrollBars = ScrollBars.Vertical, Left = 12, Top = 30, Width = 360, Height = 120, Anchor = AnchorStyles.Top | AnchorStyles.Left | AnchorStyles.Right | AnchorStyles.Bottom };
        private readonly DateTimePicker dtpDeadline = new DateTimePicker { Format = DateTimePickerFormat.Short, ShowCheckBox = true, Left = 100, Top = 162, Width = 130, Anchor = AnchorStyles.Left | AnchorStyles.Bottom };

        public ContractTrackingDetailDialog(ts_DataPersContractTracking entry)
        {
            m_entry = entry;
            Text = Resources.ContractTrackingDetailDialog_Caption;
            ClientSize = new System.Drawing.Size(384, 236);
            StartPosition = FormStartPosition.CenterParent;
            MinimizeBox = false;
            MaximizeBox = false;
            ShowInTaskbar = false;
            // OK gets no DialogResult of its own, so a click closes the dialog only when
            // btnOk_Click sets one after a successful save; a failed save leaves the dialog open.
            var btnOk = new Button { Text = "OK", Left = 216, Top = 200, Anchor = AnchorStyles.Right | AnchorStyles.Bottom };
            // Cancel closes the modal dialog through its DialogResult alone; no handler runs, so
            // the entry keeps the values it had.
            var btnCancel = new Button { Text = Resources.ContractTrackingDetailDialog_Cancel, Left = 297, Top = 200, Anchor = AnchorStyles.Right | AnchorStyles.Bottom, DialogResult = DialogResult.Cancel };
            btnOk.Click += btnOk_Click;
            Controls.AddRange(new Control[]
            {
                new Label { Text = Resources.ContractTrackingDetailDialog_Note, Left = 12, Top = 10, AutoSize = true },
                txtNote,
                new Label { Text = Resources.ContractTrackingDetailDialog_Deadline, Left = 12, Top = 166, AutoSize = true, Anchor = AnchorStyles.Left | AnchorStyles.Bottom },
                dtpDeadline, btnOk, btnCancel
            });
            // Enter clicks OK and Escape clicks Cancel, so Enter also goes through the save in
            // btnOk_Click.
            AcceptButton = btnOk;
            CancelButton = btnCancel;

            txtNote.Text = entry.Note;
            // The picker always needs a value, so an entry without a deadline shows today with the
            // box unchecked; the check box, not the shown date, says whether a deadline exists.
            dtpDeadline.Value = entry.DeadlineDate ?? DateTime.Today;
            dtpDeadline.Checked = entry.DeadlineDate != null;
        }

        private void btnOk_Click(object sender, EventArgs e)
        {
            // The entry is changed in place before Save, so the old values are kept to undo the
            // edits when the save fails.
            string oldNote = m_entry.Note;
            DateTime? oldDeadline = m_entry.DeadlineDate;
            m_entry.Note = txtNote.Text;
            // .Date drops the time part, and an unchecked box stores null.
            m_entry.DeadlineDate = dtpDeadline.Checked ? dtpDeadline.Value.Date : null;
            if (!m_entry.Save(out string message))
            {
                m_entry.Note = oldNote;
                m_entry.DeadlineDate = oldDeadline;
                Dependency.Resolve<IMessageService>().ShowError(message);
                return;
            }
            // Setting DialogResult closes the modal dialog and returns OK to the caller of
            // ShowDialog.
            DialogResult = DialogResult.OK;
        }
    }
}
