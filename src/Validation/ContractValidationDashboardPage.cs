/*
 * Shows a dashboard list of the contracts whose type and status the current user may edit, with
 * toolbar buttons to open the contract search and to move the selected contracts to their next
 * status. Loading the page fills the list. Loading the inner list control applies the saved column
 * layout, and SaveSettings writes that layout back. The provider offers the page only when the
 * user has at least one contract type and status to edit.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;
using System.Windows.Forms;
using DevExpress.XtraEditors;
using Jalbeno.Contract.Forms.Properties;
using Jalbeno.Core.DataModel;
using Jalbeno.Core.Forms.Dashboard;
using Jalbeno.Core.Interfaces;
using Jalbeno.Core.InversionOfControl;
using Jalbeno.Core.Settings;
using Jalbeno.DataClasses.Global;
using Jalbeno.DataClasses.Personal;
using Jalbeno.DataClasses.Security;
using Jalbeno.Framework;
using Jalbeno.Framework.Annotations;
using Jalbeno.Framework.Forms;

namespace Jalbeno.Contract.Forms.Validation
{
	[UsedImplicitly]
	public class ContractValidationDashboardPage : XtraUserControl, IDashboardView
	{
		private readonly IUserService m_userService;
		private readonly IContractViewService m_contractViewService;
		private readonly ISettingsService m_settingsService;
		private const string SettingSection = "contractValidationDashboard";
		private const string ColumnSettings = "columnsettings";
		private ToolStrip toolStrip1;
		private ToolStripButton tsmiOpenContractManagementView;
		private ToolStripButton tsbtnSetNextValidationStatus;
		private ctrlVertragsListe ctrlVertragsListe;
		private IContainer components = null;

		/// <summary>
		/// One static section and key are shared by every instance, so all instances read and write
		/// the same per-user column layout.
		/// </summary>
		private static readonly SettingsInfo ContractValidationDashboardSettingsInfo = new SettingsInfo
		{
			Section = SettingSection,
			Key = ColumnSettings
		};

		public ContractValidationDashboardPage(IUserService userService, IContractViewService contractViewService, ISettingsService settingsService)
		{
			m_settingsService = settingsService;
			m_userService = userService;
			m_contractViewService = contractViewService;
			InitializeComponent();
		}

		private void LoadData()
		{
			// The filter limits loading to the type and status pairs this user may edit and
			// preloads employee data.
			var userContractTypes = m_userService.GetContractTypesAndStatusToEdit();
			var contractFilter = new ContractFilter()
			{
				ContractTypeStatus = userContractTypes,
				PreLoadingData = ContractFilter.PreLoading.Employee
			};
			var data = new ts_DataContract_C(ts_evt.aktConnection, contractFilter, null);
			data.LoadPersonen();
			// Every loaded item is cast to IContractInformation, and the new list replaces the
			// control's contracts before LoadData displays them.
			ctrlVertragsListe.Vertraege = data.Cast<IContractInformation>().ToList();
			ctrlVertragsListe.LoadData();
		}

		public void SaveSettings()
		{
            var columnSettings = ctrlVertragsListe.GetColumnSettings();
            var settingsInfo = ContractValidationDashboardSettingsInfo;
            m_settingsService.SetUserSetting(settingsInfo, columnSettings);
		}

		public void LoadSettings()
		{
            var settingsInfo = ContractValidationDashboardSettingsInfo;
            var columnSettings = m_settingsService.GetUserSetting<List<FlexGridColumnSettings>>(settingsInfo);
			// Only the first entry named exactly "Open" is renamed to "#OPEN#" before the layout
			// is applied. When no settings are stored, columnSettings is null, the lookup is
			// skipped, and null is passed on.
			var openColumn = columnSettings?.FirstOrDefault(s => s.Name == "Open");
			if (openColumn != null)
			{
				openColumn.Name = "#OPEN#";
			}
            ctrlVertragsListe.ApplyColumnSettings(columnSettings);
		}

		public void ReloadData()
		{
			LoadData();
		}

		/// <summary>
		/// Both configuration events have empty accessors: subscribing has no effect and they are
		/// never raised. This fits the provider, which has no configuration type.
		/// </summary>
		event EventHandler<ConfigurationEventArgs> IDashboardView.EditConfiguration
		{
			add
			{
			}
			remove
			{
			}
		}

		event EventHandler<ConfigurationEventArgs> IDashboardView.SaveConfiguration
		{
			add
			{
			}
			remove
			{
			}
		}

		/// <summary>
		/// Data is loaded when the page loads, not in the constructor.
		/// </summary>
		private void ContractValidationDashboardPage_Load(object sender, EventArgs e)
		{
			LoadData();
		}

		private void tsmiOpenContractManagementView_Click(object sender, EventArgs e)
		{
			m_contractViewService.ShowContractSearch(new ContractSearchFilterInformation
			{
				ShowContractsToEdit = true
			});
		}

		private void tsbtnSetNextValidationStatus_Click(object sender, EventArgs e)
		{
			// The service receives the underlying contract data of the selected rows, which may be
			// an empty list.
			var contracts = ctrlVertragsListe.SelectedContracts.Select(c => c.ContractData).ToList();
			m_contractViewService.SetNextStatus(contracts);
		}

		/// <summary>
		/// The designer turns off automatic column loading, so the stored layout is applied here
		/// once the list control has loaded.
		/// </summary>
		private void ctrlVertragsListe_Load(object sender, EventArgs e)
		{
			LoadSettings();
		}

		protected override void Dispose(bool disposing)
		{
			if (disposing && components != null)
			{
				components.Dispose();
			}
			base.Dispose(disposing);
		}

		private void InitializeComponent()
		{
			ComponentResourceManager resources = new ComponentResourceManager(typeof(ContractValidationDashboardPage));
			toolStrip1 = new ToolStrip();
			tsmiOpenContractManagementView = new ToolStripButton();
			tsbtnSetNextValidationStatus = new ToolStripButton();
			this.ctrlVertragsListe = new ctrlVertragsListe();
			toolStrip1.SuspendLayout();
			this.SuspendLayout();
			toolStrip1.GripStyle = ToolStripGripStyle.Hidden;
			toolStrip1.Items.AddRange(new ToolStripItem[]
			{
				tsmiOpenContractManagementView,
				tsbtnSetNextValidationStatus
			});
			resources.ApplyResources(toolStrip1, "toolStrip1");
			toolStrip1.Name = "toolStrip1";
			tsmiOpenContractManagementView.DisplayStyle = ToolStripItemDisplayStyle.Text;
			resources.ApplyResources(tsmiOpenContractManagementView, "tsmiOpenContractManagementView");
			tsmiOpenContractManagementView.Name = "tsmiOpenContractManagementView";
			tsmiOpenContractManagementView.Click += tsmiOpenContractManagementView_Click;
			tsbtnSetNextValidationStatus.DisplayStyle = ToolStripItemDisplayStyle.Text;
			resources.ApplyResources(tsbtnSetNextValidationStatus, "tsbtnSetNextValidationStatus");
			tsbtnSetNextValidationStatus.Name = "tsbtnSetNextValidationStatus";
			tsbtnSetNextValidationStatus.Click += tsbtnSetNextValidationStatus_Click;
			this.ctrlVertragsListe.AgencyVisibleDefault = false;
			this.ctrlVertragsListe.AllowDelete = false;
			this.ctrlVertragsListe.AttachmentVisibleDefault = false;
			this.ctrlVertragsListe.BudgetVisibleDefault = true;
			this.ctrlVertragsListe.FeesVisibleDefault = false;
			this.ctrlVertragsListe.ColumnSettingsInfo = null;
			this.ctrlVertragsListe.ContractDescriptionVisibleDefault = false;
			this.ctrlVertragsListe.ContractTypeFormat = "";
			this.ctrlVertragsListe.CostCenterVisibleDefault = true;
			this.ctrlVertragsListe.CostUnitVisibleDefault = true;
			this.ctrlVertragsListe.DepartmentVisibleDefault = true;
			resources.ApplyResources(this.ctrlVertragsListe, "ctrlVertragsListe");
			this.ctrlVertragsListe.ExternalContractNoVisibleDefault = false;
			this.ctrlVertragsListe.InformationVisibleDefault = false;
			this.ctrlVertragsListe.InternalIdVisibleDefault = true;
			this.ctrlVertragsListe.InternalNoteVisibleDefault = true;
			this.ctrlVertragsListe.IsCanceledVisibleDefault = false;
			this.ctrlVertragsListe.IsExportedVisibleDefault = false;
			this.ctrlVertragsListe.LoadColumnSettingsAutomatically = false;
			this.ctrlVertragsListe.ModuleGroupVisibleDefault = false;
			this.ctrlVertragsListe.Name = "ctrlVertragsListe";
			this.ctrlVertragsListe.NextStatusVisibleDefault = true;
			this.ctrlVertragsListe.PersonFormat = "";
			this.ctrlVertragsListe.ShowPrint = false;
			this.ctrlVertragsListe.WorkingTimeVisibleDefault = false;
			this.ctrlVertragsListe.Load += ctrlVertragsListe_Load;
			resources.ApplyResources(this, "$this");
			this.AutoScaleMode = AutoScaleMode.Font;
			this.Controls.Add(this.ctrlVertragsListe);
			this.Controls.Add(toolStrip1);
			this.Name = "ContractValidationDashboardPage";
			this.Load += ContractValidationDashboardPage_Load;
			toolStrip1.ResumeLayout(false);
			toolStrip1.PerformLayout();
			this.ResumeLayout(false);
			this.PerformLayout();
		}
	}

	[UsedImplicitly]
	public class ContractValidationDashboardViewProvider : IDashboardViewProvider
	{
		private readonly IUserService m_userService;

		public ContractValidationDashboardViewProvider(IUserService userService)
		{
			m_userService = userService;
		}

		public string Id => "jalbeno.dashboard.contracts";
		public string Name => Resources.ContractValidationDashboardViewProvider_Name_Contractvalidation;
		public Type DashBoardViewConfigurationType => null;
		/// <summary>
		/// Both flags ask the user service again on each read and need at least one editable type
		/// and status pair.
		/// </summary>
		public bool IsViewDisplayable => m_userService.GetContractTypesAndStatusToEdit().Count > 0;
		public int OrderIndex => 100;
		public bool IsVisibleByDefault => m_userService.GetContractTypesAndStatusToEdit().Count > 0;
		public IDashboardView CreateDashboardView(object dashboardViewConfiguration = null)
		{
			// Each call resolves a new page from the container and ignores the configuration
			// argument.
			return Dependency.Resolve<ContractValidationDashboardPage>();
		}

		public OperationResult ShowSettingsEditor(object dashboardViewConfiguration)
		{
			// This view has no configuration, so all three configuration members throw.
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
	}
}
