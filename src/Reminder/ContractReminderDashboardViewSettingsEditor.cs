/*
 * Modal dialog that edits a ContractReminderDashboardViewSettings object in place. The filter tab
 * edits FilterString. The columns tab splits columns into a hidden source list and a shown target
 * list. Settings must be assigned before the form loads. OK writes both parts back into the same
 * Settings object and closes with DialogResult.OK, while Cancel closes without writing anything.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Forms;
using Jalbeno.Contract.Forms.Properties;
using Jalbeno.Contract.Reminder;
using Jalbeno.Core.Forms.FilterControls;
using Jalbeno.Core.Forms.Grid;
using Jalbeno.Framework.Extensions;
using Jalbeno.Framework.Forms;

namespace Jalbeno.Contract.Forms.Reminder
{
	public partial class ContractReminderDashboardViewSettingsEditor : Form
	{
		public ContractReminderDashboardViewSettingsEditor()
		{
			InitializeComponent();
		}

		public ContractReminderDashboardViewSettings Settings { get; set; }

		private void ContractReminderDashboardViewSettingsEditor_Load(object sender, EventArgs e)
		{
			ContractReminderDashboardController controller = new ContractReminderDashboardController();

			InitializeFilterControl(controller);
			InitializeColumnSelector(controller);
		}

		private void InitializeColumnSelector(ContractReminderDashboardController controller)
		{
			var listColumn = controller.GetGridColumns().ToList();
			// ToDictionary throws if two saved settings share a name.
			var settingDict = Settings.ColumnSettings.ToDictionary(c => c.Name);
			List<ColumnData> list = new List<ColumnData>(listColumn.Count);
			foreach (var column in listColumn)
			{
				var settings = settingDict.GetOrDefault(column.ColumnName);
				if (settings == null)
				{
					// A column with no saved entry gets a fresh default entry, so newly added
					// columns still appear in the source list.
					settings = new FlexGridColumnSettings { Name = column.ColumnName, Index = -1, Width = 120 };
				}
				list.Add(new ColumnData() { Caption = column.Caption, Settings = settings });
			}

			// Both lists are sorted by the stored Index, with ties broken by Name.
			var target = list.Where(s => s.Settings.Visible).OrderBy(s => s.Settings.Index).ThenBy(s=>s.Settings.Name);
			var source = list.Where(s => s.Settings.Visible == false).OrderBy(s => s.Settings.Index).ThenBy(s => s.Settings.Name);

			ctrlDoubleList1.SetSourceItems(source, c => c.Caption);
			ctrlDoubleList1.SetTargetItems(target, c => c.Caption);
		}

		private void InitializeFilterControl(IFilterColumnProvider provider)
		{
			filterControl1.InitializeFilterColumns(provider);

			filterControl1.SetFilterString(Settings.FilterString);
		}

		private void btnCancel_Click(object sender, EventArgs e)
		{
			DialogResult = DialogResult.Cancel;
			Close();
		}

		private void btnOk_Click(object sender, EventArgs e)
		{
			Settings.ColumnSettings = GetColumnSettings();
			Settings.FilterString = filterControl1.GetFilterString();
			DialogResult = DialogResult.OK;
			Close();
		}

		/// <summary>
		/// This changes the FlexGridColumnSettings objects taken from Settings, and it runs only
		/// from OK. Hidden columns get index 0, and shown columns are numbered from 1 in
		/// target-list order, so three shown columns get 1, 2 and 3.
		/// </summary>
		private List<FlexGridColumnSettings> GetColumnSettings()
		{
			List<FlexGridColumnSettings> list = new List<FlexGridColumnSettings>();
			var notSelected = ctrlDoubleList1.GetSourceItems<ColumnData>();
			foreach (var column in notSelected)
			{
				var settings = column.Settings;
				settings.Visible = false;
				settings.Index = 0;
				list.Add(settings);
			}

			var selected = ctrlDoubleList1.GetTargetItems<ColumnData>().ToList();
			for(int i=0; i<selected.Count;i++)
			{
				var column = selected[i];
				var settings = column.Settings;
				settings.Visible = true;
				settings.Index = i+1;
				list.Add(settings);
			}
			return list;
		}

		/// <summary>
		/// Although the struct is copied, Settings is a shared reference, so changes made through
		/// it reach the original settings objects.
		/// </summary>
		private struct ColumnData
		{
			public string Caption;
			public FlexGridColumnSettings Settings;
		}
	}
}
