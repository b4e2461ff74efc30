/*
 * Collects the contract documents whose next open tracking step belongs to the current user, either
 * directly or through one of the group accounts he is a member of. Each becomes an item naming the
 * person, the document and the status to enter, which opens the contract tracking view.
 */
using System.Collections.Generic;
using System.Linq;
using Jalbeno.Core.Interfaces;
using Jalbeno.DataClasses.Global;
using Jalbeno.DataClasses.Personal;
using Jalbeno.DataClasses.Security;
using Jalbeno.Framework.Annotations;

namespace Jalbeno.Contract.Forms.Tracking
{
    [UsedImplicitly]
    public class ContractTrackingNotifyService : IContractTrackingNotifyService
    {
        public IList<IContractTrackingViewItem> Items
        {
            get
            {
                ts_DataUser user = ts_evt.Security.User;
                var items = new List<IContractTrackingViewItem>();
                if (user == null)
                {
                    return items;
                }
                var filter = new PersContractConfirmationFilter { ValidityStatus = ts_DataContractConfirmation.ts_ValidityStatus.Active };
                foreach (ts_DataContractConfirmation confirmation in new ts_DataContractConfirmation_C(ts_evt.aktConnection, filter))
                {
                    ts_DataPersContractTrackingWorkflow step = ContractNotificationService.GetNextStep(confirmation);
                    if (step?.ByUser != null && (step.ByUser == user || user.MemberOfGroups.Contains(step.ByUser)))
                    {
                        items.Add(new ContractTrackingViewItem
                        {
                            Name1 = confirmation.Contract?.PersonName,
                            Name2 = confirmation.Subject,
                            Description = step.ContractTrackingStatus.Name,
                            CommandId = "jalbeno.dispo.showContractTrackingView",
                            Data = confirmation
                        });
                    }
                }
                return items;
            }
        }
    }
}
