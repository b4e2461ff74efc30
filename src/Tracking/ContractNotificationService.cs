/*
 * Tells the person responsible for the next step of a contract document's tracking workflow that it
 * is his turn: after a date was entered, the first workflow status of the document type (in status
 * order) without a tracking date is looked up and its user gets a mail. Nothing is sent when the
 * workflow is complete or that user has no mail address.
 */
using System.Linq;
using Jalbeno.Contract.Forms.Properties;
using Jalbeno.Core.Interfaces;
using Jalbeno.Core.Mailing;
using Jalbeno.DataClasses.Global;
using Jalbeno.DataClasses.Personal;
using Jalbeno.Framework.Annotations;

namespace Jalbeno.Contract.Forms.Tracking
{
    [UsedImplicitly]
    public class ContractNotificationService : IContractNotificationService
    {
        private readonly IMailerService m_mailerService;

        public ContractNotificationService(IMailerService mailerService)
        {
            m_mailerService = mailerService;
        }

        public void SendNotification(ts_DataContractConfirmation confirmation)
        {
            ts_DataPersContractTrackingWorkflow step = GetNextStep(confirmation);
            string mail = step?.ByUser?.PersObject?.Mail;
            if (string.IsNullOrEmpty(mail))
            {
                return;
            }
            m_mailerService.SendMailTo(mail, null, null, string.Format(Resources.ContractNotificationService_Subject, confirmation.Subject),
                step.ByUser.PersObject.SalutationInOpening, string.Format(Resources.ContractNotificationService_Body, confirmation.Subject, confirmation.Contract?.PersonName, step.ContractTrackingStatus?.Name));
        }

        /// <summary>The first workflow step of the document's type, by status Sort, whose status has no dated tracking entry; null when all are done.</summary>
        [CanBeNull]
        internal static ts_DataPersContractTrackingWorkflow GetNextStep(ts_DataContractConfirmation confirmation)
        {
            return ts_evt.DataCache.GetMasterDataList<ts_DataPersContractTrackingWorkflow_C, ts_DataPersContractTrackingWorkflow>()
                .Where(w => w.DocumentType == confirmation.DocumentType && w.ContractTrackingStatus != null)
                .OrderBy(w => w.ContractTrackingStatus.Sort)
                .FirstOrDefault(w => !confirmation.ContractTrackings.Any(t => t.ContractTrackingStatus == w.ContractTrackingStatus && t.TrackingDate != null));
        }
    }
}
