// Stand-in for the host framework's mail receiver types (Jalbeno.Framework.Mail).
namespace Jalbeno.Framework.Mail
{
    public enum MailingDeliveryType
    {
        To,
        Cc,
        Bcc
    }

    public interface IMailingReceiver
    {
        string Name { get; }
        string MailAddress { get; }
        MailingDeliveryType DeliveryType { get; }
    }

    public class MailingReceiver : IMailingReceiver
    {
        public MailingReceiver(string name, string mailAddress, MailingDeliveryType deliveryType)
        {
            Name = name;
            MailAddress = mailAddress;
            DeliveryType = deliveryType;
        }

        public string Name { get; }
        public string MailAddress { get; }
        public MailingDeliveryType DeliveryType { get; }
    }
}
