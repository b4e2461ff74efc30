// Stand-in for the host's mail services (Jalbeno.Core.Mailing): instead of sending, every mail is
// recorded and written as an .eml text file to %TEMP%\StubMail.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Text;
using Jalbeno.Core.Settings;
using Jalbeno.DataClasses.Personal;
using Jalbeno.Framework;
using Jalbeno.Framework.Mail;

namespace Jalbeno.Core.Mailing
{
    public class SentMail
    {
        public string To { get; set; }
        public string Cc { get; set; }
        public string Bcc { get; set; }
        public string Subject { get; set; }
        public string Body { get; set; }
        public string FileName { get; set; }

        /// <summary>Writes the mail as a text file and remembers its name.</summary>
        internal void Write()
        {
            var directory = Path.Combine(Path.GetTempPath(), "StubMail");
            Directory.CreateDirectory(directory);
            FileName = Path.Combine(directory, DateTime.Now.ToString("yyyyMMdd-HHmmss-fff") + "-" + Guid.NewGuid().ToString("N").Substring(0, 6) + ".eml");
            var text = new StringBuilder();
            text.AppendLine("To: " + To);
            if (!string.IsNullOrEmpty(Cc))
            {
                text.AppendLine("Cc: " + Cc);
            }
            if (!string.IsNullOrEmpty(Bcc))
            {
                text.AppendLine("Bcc: " + Bcc);
            }
            text.AppendLine("Subject: " + Subject);
            text.AppendLine("Content-Type: text/plain; charset=utf-8");
            text.AppendLine();
            text.AppendLine(Body);
            File.WriteAllText(FileName, text.ToString(), Encoding.UTF8);
        }
    }

    public interface IMailerService
    {
        OperationResult SendMailTo(string to, string cc, string bcc, string subject, string salutation, string body);
    }

    public class MailerService : IMailerService
    {
        public List<SentMail> Sent { get; } = new List<SentMail>();

        public OperationResult SendMailTo(string to, string cc, string bcc, string subject, string salutation, string body)
        {
            var mail = new SentMail { To = to, Cc = cc, Bcc = bcc, Subject = subject, Body = string.Join(Environment.NewLine + Environment.NewLine, new[] { salutation, body }.Where(t => !string.IsNullOrEmpty(t))) };
            mail.Write();
            Sent.Add(mail);
            return OperationResult.Succeeded();
        }
    }

    /// <summary>A receiver sorted under the person a mail is about, for example an agency under its artist.</summary>
    public class GroupedByPersonMailingReceiver : MailingReceiver
    {
        public GroupedByPersonMailingReceiver(ts_DataPerson person, ts_DataPerson groupedByPerson, MailingDeliveryType deliveryType)
            : base(person.Fullname, person.Mail, deliveryType)
        {
            GroupedByPerson = groupedByPerson;
        }

        public ts_DataPerson GroupedByPerson { get; }
    }

    public static class PersonMailingExtensions
    {
        public static IMailingReceiver GetMailingReceiver(this ts_DataPerson person, MailingDeliveryType deliveryType)
        {
            return new MailingReceiver(person.Fullname, person.Mail, deliveryType);
        }

        public static GroupedByPersonMailingReceiver GetGroupedMailingReceiver(this ts_DataPerson person, ts_DataPerson groupedByPerson, MailingDeliveryType deliveryType)
        {
            return new GroupedByPersonMailingReceiver(person, groupedByPerson, deliveryType);
        }
    }

    /// <summary>Mails a list of receivers: one mail for all, or with a grouping function one mail per group.</summary>
    public class MailReceiverSelector
    {
        public List<SentMail> Sent { get; } = new List<SentMail>();

        public OperationResult SendMail(List<IMailingReceiver> receivers, SettingsInfo mailingSettingsInfo, SettingsInfo mailParameterSettingsInfo,
            Func<IMailingReceiver, object> groupingFunction = null, Func<IMailingReceiver, string> groupingHeaderFunction = null,
            IList<string> attachments = null, bool oneMailPerGroup = false)
        {
            var withAddress = receivers.Where(r => !string.IsNullOrEmpty(r.MailAddress)).ToList();
            if (withAddress.Count == 0)
            {
                return OperationResult.Failed("None of the receivers has a mail address.");
            }
            var groups = groupingFunction != null && oneMailPerGroup
                ? withAddress.GroupBy(groupingFunction).Select(g => g.ToList())
                : new[] { withAddress };
            foreach (var group in groups)
            {
                var mail = new SentMail
                {
                    To = Addresses(group, MailingDeliveryType.To),
                    Cc = Addresses(group, MailingDeliveryType.Cc),
                    Bcc = Addresses(group, MailingDeliveryType.Bcc),
                    Subject = groupingHeaderFunction?.Invoke(group[0]) ?? string.Empty,
                    Body = attachments == null ? string.Empty : "Attachments: " + string.Join(", ", attachments)
                };
                mail.Write();
                Sent.Add(mail);
            }
            return OperationResult.Succeeded();
        }

        private static string Addresses(IEnumerable<IMailingReceiver> receivers, MailingDeliveryType type)
        {
            return string.Join("; ", receivers.Where(r => r.DeliveryType == type).Select(r => r.Name + " <" + r.MailAddress + ">"));
        }
    }
}
