/*
 * Registers the contract tracking tile with the dashboard and decides whether the current user may
 * see it. The tile can be displayed only if the user passes a contract permission check and at
 * least one tracking workflow targets the user or one of the user's groups. It has no
 * configuration: the configuration type is null and the configuration methods throw
 * NotSupportedException.
 */
using System;
using System.Linq;
using Jalbeno.Core.Forms.Dashboard;
using Jalbeno.Core.InversionOfControl;
using Jalbeno.Framework;
using Jalbeno.Framework.Annotations;
using Jalbeno.DataClasses.Global;
using Jalbeno.DataClasses.Personal;
using Jalbeno.DataClasses.Security;

namespace Jalbeno.Contract.Forms.Tracking
{
  [UsedImplicitly]
  public class ContractTrackingDashboardViewProvider : IDashboardViewProvider
  {
    #region Implementation of IDashboardViewProvider

    public string Id { get { return "jalbeno.dashboard.contracttracking"; } }

    public string Name { get { return Properties.Resources.ContractTrackingDashboardViewProvider_Name; } }

    public Type DashBoardViewConfigurationType { get { return null; } }


    public bool IsViewDisplayable
    {
      get
      {
        bool bRes = true;
        // Requires a user group in the Contract permission area whose options flags match
        // SeeAllContracts or SeeNoContracts under FlagType.Any.
        if (!ts_evt.Security.User.UserGroups.Any(ug => (ug.PermissionArea == ts_DataPermission.ts_PermissionArea.Contract) && (((ContractDataPermissions)ug.OptionsFlag).IsFlaggedWith(FlagType.Any,
                                                 ContractDataPermissions.SeeAllContracts, ContractDataPermissions.SeeNoContracts))))
          bRes = false; //not visible in dashboard if user has not enough permission

        // The && short-circuits, so the data cache is read only when the permission check passed.
        return bRes && ts_evt.DataCache.GetMasterDataList<ts_DataPersContractTrackingWorkflow_C, ts_DataPersContractTrackingWorkflow>().Where(n => n.ByUser == ts_evt.Security.User ||
                                                    ts_evt.Security.User.MemberOfGroups.Contains(n.ByUser)).Any();
      }
    }

    public int OrderIndex { get { return 30; } }

    public bool IsVisibleByDefault { get { return true; } }

    public IDashboardView CreateDashboardView(object dashboardViewConfiguration = null)
    {
      // The configuration argument is ignored; the control's dependencies come from the container.
      return Dependency.Resolve<ContractTrackingDashboardControl>();
    }

    public OperationResult ShowSettingsEditor(object dashboardViewConfiguration)
    {
      throw new NotSupportedException();
    }

    [CanBeNull]
    public object GetDefaultConfiguration()
    {
      throw new NotSupportedException();
    }

    public void UpdateConfiguration(IDashboardView view, object dashboardViewConfiguration)
    {
      throw new NotSupportedException();
    }
    #endregion
  }
}
