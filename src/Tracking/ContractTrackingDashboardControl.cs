/*
 * Dashboard tile that shows the items of IContractTrackingNotifyService in a read-only grid with
 * three columns, two of them links. The constructor builds the columns and applies saved column
 * settings right away. The data itself is bound only on the control's Load event or on ReloadData.
 * The column layout is stored per user under ColumnSettingsInfo when it is set, otherwise under
 * the fixed section and key below. Clicking a link opens the contract or its confirmation when the
 * row's Data is a ts_DataContractConfirmation, and the toolbar button runs a command.
 */
using System;
using System.Collections.Generic;
using DevExpress.XtraEditors;
using Jalbeno.Core.Settings;
using Jalbeno.Core.Interfaces;
using Jalbeno.Core.Forms.Dashboard;
using Jalbeno.Core.InversionOfControl;
using Jalbeno.Framework.Annotations;
using Jalbeno.Framework.Forms.DialogService;
using Jalbeno.DataClasses.Personal;
using Jalbeno.Core.Forms.Grid;
using Jalbeno.Core.Commands;

namespace Jalbeno.Contract.Forms.Tracking
{
  [UsedImplicitly]
  public partial class ContractTrackingDashboardControl : XtraUserControl, IDashboardView
  {
    /// <summary>
    /// Default settings location for the column layout, used whenever ColumnSettingsInfo is null;
    /// LoadSettings and SaveSettings resolve the same key, so the layout round-trips.
    /// </summary>
    private const string SettingSection = "contractTRackingDashboard";
    private const string ColumnSettings = "columnsettings";
    private static readonly SettingsInfo TrackingListColumnSettingsInfo = new()
    {
      Section = SettingSection,
      Key = ColumnSettings
    };
    private readonly IContractTrackingNotifyService m_contractTrackingNotifyService;
    private readonly ICommandService m_commandService;
    private readonly ISettingsService m_settingsService;
    private readonly IContractViewService m_contractViewService;

    public ContractTrackingDashboardControl(ISettingsService settingsService, IContractTrackingNotifyService contractTrackingNotifyService, ICommandService commandService, IContractViewService contractViewService)
    {
      m_settingsService = settingsService;
      m_contractTrackingNotifyService = contractTrackingNotifyService;
      m_commandService = commandService;
      m_contractViewService = contractViewService;
      InitializeComponent();
      InitializeDatagrid();
    }

    public SettingsInfo? ColumnSettingsInfo { get; set; } //need this to be able to differentiate in the dashboard

    private void InitializeDatagrid()
    {
      // Overrides the designer's AllowDelete = true, because InitializeDatagrid runs after
      // InitializeComponent.
      ctrlGrid.AllowAddNew = false;
      ctrlGrid.AllowDelete = false;
      ctrlGrid.Columns.Add(new LinkGridColumn("Name1", Properties.Resources.ContractTrackingDashboardControl_ColumnContract, typeof(string), onLinkClickedAction: OpenContract));
      ctrlGrid.Columns.Add(new LinkGridColumn("Name2", Properties.Resources.ContractTrackingDashboardControl_ColumnDocument, typeof(string), onLinkClickedAction: OpenContractLetter));
      ctrlGrid.Columns.Add(new GridColumn("Description", Properties.Resources.ContractTrackingDashboardControl_ColumnStatus, typeof(string)));
      LoadSettings();
    }

    private void OpenContract(object o)
    {
      // The link action receives the row object; a row of another type throws InvalidCastException
      // here, while a tracking item whose Data is not a confirmation is simply ignored.
      var trackingitem = (IContractTrackingViewItem)o;
      ts_DataContractConfirmation concon =
        trackingitem.Data as ts_DataContractConfirmation;
      if (concon != null)
      {
        m_contractViewService.ShowContract(concon.Contract);
      }
    }

    private void OpenContractLetter(object o)
    {
      var trackingitem = (IContractTrackingViewItem)o;
      ts_DataContractConfirmation concon =
        trackingitem.Data as ts_DataContractConfirmation;
      if (concon != null)
      {
        m_contractViewService.ShowContractConfirmation(concon);
      }
    }

    private void OpenTrackings_Click(object sender, EventArgs e)
    {
      m_commandService.ExecuteCommand("jalbeno.dispo.showContractTrackingView");
    }


    private void LoadData()
    {
      ctrlGrid.DataSource = m_contractTrackingNotifyService.Items;
    }



    public void SaveSettings()
    {
      // Reads the grid's current column layout so LoadSettings can reapply it later.
      var columnSettings = ctrlGrid.GetColumnSettings();
      m_settingsService.SetUserSetting(ColumnSettingsInfo ?? TrackingListColumnSettingsInfo, columnSettings);
    }

    public void LoadSettings()
    {
      var columnSettings = m_settingsService.GetUserSetting<List<Framework.Forms.FlexGridColumnSettings>>(ColumnSettingsInfo ?? TrackingListColumnSettingsInfo);
      ctrlGrid.ApplyColumnSettings(columnSettings);
    }

    public void ReloadData()
    {
      LoadData();
    }

    /// <summary>
    /// Empty accessors discard every subscription, so this tile never raises configuration events.
    /// </summary>
    event EventHandler<ConfigurationEventArgs> IDashboardView.EditConfiguration
    {
      add { }
      remove { }
    }

    event EventHandler<ConfigurationEventArgs> IDashboardView.SaveConfiguration
    {
      add { }
      remove { }
    }

    /// <summary>
    /// Binds the grid on Load rather than in the constructor; ReloadData rebinds to the same
    /// service collection.
    /// </summary>
    private void ContractTrackingDashboardControl_Load(object sender, EventArgs e)
    {
      LoadData();
    }
  }
}
