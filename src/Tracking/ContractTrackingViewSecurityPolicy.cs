/*
 * Lets a user open the contract tracking view when at least one of their user groups carries
 * contract permissions that include editing or viewing reports.
 */
using System.Linq;
using Jalbeno.Core.Commands;
using Jalbeno.Core.Policies;
using Jalbeno.DataClasses.Global;
using Jalbeno.DataClasses.Security;
using Jalbeno.Framework.Annotations;

namespace Jalbeno.Contract.Forms.Tracking
{
    [UsedImplicitly]
    public class ContractTrackingViewSecurityPolicy : IViewSecurityPolicy
    {
        #region IViewSecurityPolicy Members

        public bool HasAccess(IViewConfiguration viewConfiguration)
        {
            // The viewConfiguration argument is not used, and groups whose PermissionArea is not
            // Contract are skipped whatever their OptionsFlag holds.
            return ts_evt.Security.User.UserGroups.Any(n => n.PermissionArea == ts_DataPermission.ts_PermissionArea.Contract && ((ContractDataPermissions)n.OptionsFlag).IsFlaggedWith(FlagType.Any, ContractDataPermissions.Edit, ContractDataPermissions.ViewReport));
        }

        #endregion
    }
}
