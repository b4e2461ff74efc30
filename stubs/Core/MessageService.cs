// Stand-in for the host's message service (Jalbeno.Core.Interfaces): records every message and shows it
// in a MessageBox unless Silent is set.
using System;
using System.Collections.Generic;
using System.Windows.Forms;

namespace Jalbeno.Core.Interfaces
{
    public class MessageService : IMessageService
    {
        /// <summary>When set, nothing is shown and questions get DefaultAnswer.</summary>
        public static bool Silent { get; set; }

        public static MessageServiceResult DefaultAnswer { get; set; } = MessageServiceResult.Yes;

        public List<string> Messages { get; } = new List<string>();

        public void ShowError(string message)
        {
            Record(message);
            if (!Silent)
            {
                MessageBox.Show(message, "Error", MessageBoxButtons.OK, MessageBoxIcon.Error);
            }
        }

        public void ShowError(Exception exception)
        {
            ShowError(exception.Message);
        }

        public MessageServiceResult AskYesNoQuestion(string question)
        {
            Record(question);
            if (Silent)
            {
                return DefaultAnswer;
            }
            return MessageBox.Show(question, "Question", MessageBoxButtons.YesNo, MessageBoxIcon.Question) == DialogResult.Yes
                ? MessageServiceResult.Yes
                : MessageServiceResult.No;
        }

        private void Record(string message)
        {
            Messages.Add(message);
        }
    }
}
