// Stand-in for the host's user service (Jalbeno.Core.Interfaces): what the current user may edit.
using System.Collections.Generic;
using System.Linq;
using Jalbeno.DataClasses;
using Jalbeno.DataClasses.Contracts;
using Jalbeno.DataClasses.Global;
using Jalbeno.DataClasses.Personal;
using Jalbeno.DataClasses.Security;

namespace Jalbeno.Core.Interfaces
{
    public class UserService : IUserService
    {
        /// <summary>Every contract type and approval status pair when a Contract user group of the user has Edit, else none.</summary>
        public IList<ContractTypeAndStatus> GetContractTypesAndStatusToEdit()
        {
            var user = ts_evt.Security.User;
            var canEdit = user != null && user.UserGroups.Any(g => g.PermissionArea == ts_DataPermission.ts_PermissionArea.Contract
                                                                  && ((ContractDataPermissions)g.OptionsFlag).HasFlag(ContractDataPermissions.Edit));
            if (!canEdit)
            {
                return new List<ContractTypeAndStatus>();
            }
            return (from type in DataStore.All<ts_DataContractType>()
                    from status in DataStore.All<ts_DataContractApprovalStatus>()
                    select new ContractTypeAndStatus { ContractType = type, Status = status }).ToList();
        }
    }
}
