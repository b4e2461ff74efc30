/*
 * Shows the contracts that match a saved filter string in a data-class grid, and lets the user
 * open one or move one of its date fields on. Configure must be called with settings before the
 * Load event. Load adds the grid columns once, then ReloadData parses the filter, loads contracts
 * with their persons and contract fields, and applies the column settings. SaveSettings copies the
 * grid's current column layout into the same settings object and raises SaveConfiguration. The
 * context menu is rebuilt from the current row's date fields each time it opens.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;
using System.Windows.Forms;
using Common.Logging;
using DevExpress.Data.Filtering;
using Jalbeno.Contract.Forms.Properties;
using Jalbeno.Contract.Reminder;
using Jalbeno.Core;
using Jalbeno.Core.Commands;
using Jalbeno.Core.Forms.Dashboard;
using Jalbeno.Core.Forms.Grid;
using Jalbeno.Core.Interfaces;
using Jalbeno.DataClasses;
using Jalbeno.DataClasses.Global;
using Jalbeno.DataClasses.Personal;
using Jalbeno.Framework.Annotations;
using Jalbeno.Framework.Forms;

namespace Jalbeno.Contract.Forms.Reminder
{
    public partial class ContractReminderDashboardControl : DevExpress.XtraEditors.XtraUserControl,IDashboardView, IConfigurable<ContractReminderDashboardViewSettings>
	{
		/// <summary>
		/// The control adds this link column itself, so it is left out of saved settings and added
		/// again at index 0 on each reload.
		/// </summary>
		private const string OpenDetailsColumnName = "#OPEN#";
		private readonly IContractViewService m_contractViewService;
		private readonly ILog m_log;
		private ContractReminderDashboardViewSettings m_configuration;
		private readonly ContractReminderDashboardController m_controller = new ContractReminderDashboardController();


		public ContractReminderDashboardControl(IContractViewService contractViewService, ILog log)
		{
			m_contractViewService = contractViewService;
			m_log = log;
			InitializeComponent();
		}



		public void ReloadData()
		{
			// If loading fails, the null result is bound as it is, and the column settings are
			// still applied.
			dcgContracts.DataSource = LoadContracts(); 
			SetColumnSettings();
		}

		[CanBeNull]
		private IList<ts_DataContract> LoadContracts()
		{
			try
			{
				// A malformed filter string makes Parse throw, and unset settings throw
				// NullReferenceException. The catch below logs both and returns null.
				CriteriaOperator filter = CriteriaOperator.Parse(m_configuration.FilterString);
				ts_DataContract_C contracts = new ts_DataContract_C(ts_evt.aktConnection, filter);
				// Persons and contract fields are loaded here so that the Person column and the
				// cft_ columns have values to show.
				contracts.LoadPersonen();
				contracts.LoadContractFields();
				return contracts;
			}
			catch (Exception ex)
			{
				m_log.Error(m => m("Loading contracts failed."), ex);
				return null;
			}
		}

		public void SaveSettings()
		{
			// The link column is removed so that it is not stored twice and re-added with saved
			// values.
			List<FlexGridColumnSettings> list = dcgContracts.GetColumnSettings().Where(s=>s.Name != OpenDetailsColumnName)
				.ToList();
			m_configuration.ColumnSettings = list;
			OnSaveConfiguration(new ConfigurationEventArgs(m_configuration));
		}

		/// <summary>
		/// The add and remove accessors are empty, so handlers attached to EditConfiguration are
		/// never stored or called.
		/// </summary>
		public event EventHandler<ConfigurationEventArgs> EditConfiguration { add { }  remove {}}
		public event EventHandler<ConfigurationEventArgs> SaveConfiguration;

		private void SetColumnSettings()
		{
			// ToList makes a copy, so adding the link column below does not change the saved
			// configuration.
			var columnSettings = m_configuration.ColumnSettings.ToList();
			if (columnSettings.Count == 0)
			{
				// The defaults mark every column as hidden, so with no saved settings only the
				// link column is shown.
				columnSettings = m_controller.GetDefaultSettings(m_controller.GetGridColumns());

			}
			columnSettings.Add(new FlexGridColumnSettings { Visible = true, Index = 0, Name = OpenDetailsColumnName, Width = 50 });
			dcgContracts.ApplyColumnSettings(columnSettings);

			// The group panel is switched on only when a visible column has a GroupIndex of 0 or
			// more. This method never switches it off.
			if (columnSettings.Any(s => s.Visible && s.GroupIndex != null && s.GroupIndex.Value >= 0))
			{
				dcgContracts.ShowGroupPanel = true;
			}  
		}

		private void InitializeGrid()
		{
			IEnumerable<IGridColumn> columns = m_controller.GetGridColumns();
			// The link column is added first. Its click handler, OpenContractDetails, casts its
			// argument to ts_DataContract.
			dcgContracts.Columns.Add(new LinkGridColumn(OpenDetailsColumnName, Resources.ContractReminderDashboardControl_ShowDetailsColumnCaption, typeof(string), 50, OpenContractDetails, Resources.ContractReminderDashboardControl_ShowDetailsText));
			foreach (IGridColumn column in columns)
			{
				dcgContracts.Columns.Add(column);
			}

			dcgContracts.DataContextMenu = contextMenu;
		}

		private void OpenContractDetails(object contract)
		{
			m_contractViewService.ShowContract((ts_DataContract)contract);
		}

		public void Configure(ContractReminderDashboardViewSettings configuration)
		{
			m_configuration = configuration;
		}

		private void ContractReminderDashboardControl_Load(object sender, EventArgs e)
		{
			// Skips grid setup and data loading when the control is shown in the designer.
			if (DesignUtilities.InDesignMode)
			{
				return;
			}
			// Columns are added before ReloadData so that the settings it applies have columns to
			// match by name.
			InitializeGrid();
			ReloadData();
		}

		protected virtual void OnSaveConfiguration(ConfigurationEventArgs e)
		{
			EventHandler<ConfigurationEventArgs> handler = SaveConfiguration;
			if (handler != null) handler(this, e);
		}

		private void contextMenu_Opening(object sender, CancelEventArgs e)
		{
			// The menu is cleared first so that items from earlier openings do not pile up.
			contextMenu.Items.Clear();
			dcgContracts.AddDeleteToContextMenu();
            ts_DataContract currentContract = (ts_DataContract)dcgContracts.Current;
            
			// Only date fields qualify. A field also needs date settings, a nonzero IntervalCount
			// and a stored value, and each such field gives one menu item.
			foreach (var contractField in currentContract.ContractFields)
			{
				if (contractField.ContractFieldType.DataType == FieldDataType.Date)
				{
					var settings = contractField.ContractFieldType.FieldSettings as ContractFieldDateTypeSettings;
					if (settings == null)
					{
						continue;
					}
					if (settings.IntervalCount == 0)
					{
						continue;
					}
					if (contractField.DataValue == null)
					{
						continue;
					}

					// The date is captured when the menu opens, so a click advances from that
					// value even if the field changed since then.
					var currentDate = (DateTime)contractField.DataValue;
					ToolStripItem item = contextMenu.Items.Add(settings.GetNextIntervalDisplayTextEff(currentDate));
					item.Click += (o, e2) =>
					{
						// The new date is saved to storage before the row is refreshed, so the
						// grid shows the stored value.
						contractField.DataValue = settings.GetNextDate(currentDate);
						contractField.Save();
						dcgContracts.RefreshCurrentRow();
					};

				}
			}
		}
	}
}
