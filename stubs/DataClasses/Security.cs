// Stand-in for the host's users, user groups and permissions (Jalbeno.DataClasses.Security).
using System;
using System.Collections.Generic;
using System.Linq;
using Jalbeno.DataClasses.Personal;

namespace Jalbeno.DataClasses.Security
{
    public class ts_DataUser : ts_DataClass
    {
        public string UserName { get; set; }
        public ts_DataPerson PersObject { get; set; }
        public List<ts_DataUserGroup> UserGroups { get; set; } = new List<ts_DataUserGroup>();
        /// <summary>Group accounts this user belongs to.</summary>
        public List<ts_DataUser> MemberOfGroups { get; set; } = new List<ts_DataUser>();

        public bool CanWriteContractMeasureParticipations(ts_DataContract contract)
        {
            return UserGroups.Any(g => g.PermissionArea == ts_DataPermission.ts_PermissionArea.Contract && ((ContractDataPermissions)g.OptionsFlag).HasFlag(ContractDataPermissions.Edit)
                                       && (g.OwnerGroup == null || g.OwnerGroup == contract.OwnerGroup));
        }

        /// <summary>Format "i" gives the initials.</summary>
        public string ToString(string format)
        {
            if (format != "i")
            {
                return UserName;
            }
            var name = PersObject != null ? PersObject.FirstName + " " + PersObject.Name : UserName ?? string.Empty;
            return string.Concat(name.Split(new[] { ' ' }, StringSplitOptions.RemoveEmptyEntries).Select(p => char.ToUpper(p[0])));
        }

        public override string ToString() => UserName;
    }

    public class ts_DataUserGroup : ts_DataClass
    {
        public string Name { get; set; }
        public ts_DataPermission.ts_PermissionArea PermissionArea { get; set; }
        public int OptionsFlag { get; set; }
        public ts_DataOwnerGroup OwnerGroup { get; set; }
    }

    public class ts_DataPermission
    {
        public enum ts_PermissionArea
        {
            Person,
            Contract,
            Dispo
        }
    }

    [Flags]
    public enum ContractDataPermissions
    {
        None = 0,
        Edit = 1,
        ViewReport = 2,
        SeeAllContracts = 4,
        SeeNoContracts = 8
    }

    public class ts_DataOwnerGroup : ts_DataClass
    {
        public string Name { get; set; }

        public override string ToString() => Name;
    }

    public class ts_DataUser_C : ts_DataClass_C<ts_DataUser>
    {
    }
}
