/*
 * Registers the contract reminder panel with the dashboard, giving it a fixed id, a localized
 * name, its settings type, order index 999 and a hidden-by-default state. Creating or updating a
 * view passes the settings to a control obtained through dependency resolution. The settings
 * editor edits the passed object in place and reports success only when it closes with OK.
 */
using System;
using System.Windows.Forms;
using Jalbeno.Contract.Forms.Properties;
using Jalbeno.Contract.Reminder;
using Jalbeno.Core.Forms.Dashboard;
using Jalbeno.Core.InversionOfControl;
using Jalbeno.Framework;
using Jalbeno.Framework.Annotations;

namespace Jalbeno.Contract.Forms.Reminder
{
	public class ContractReminderDashboardViewProvider : IDashboardViewProvider
	{
		public string Id
		{
			get { return "jalbeno.dashboard.contractreminder"; }
		}

		public string Name
		{
			get { return Resources.ContractReminderDashboardViewProvider_Name; }
		}

		public Type DashBoardViewConfigurationType
		{
			get { return typeof(ContractReminderDashboardViewSettings); }
		}

		public bool IsViewDisplayable
		{
			get { return true; }
		}

		public int OrderIndex
		{
			get { return 999; }
		}

		public bool IsVisibleByDefault
		{
			get { return false; }
		}

		public IDashboardView CreateDashboardView(object dashboardViewConfiguration = null)
		{
			ContractReminderDashboardControl view = Dependency.Resolve<ContractReminderDashboardControl>();
			// A null configuration casts to null, and an object of another type throws
			// InvalidCastException.
			var settings = (ContractReminderDashboardViewSettings)dashboardViewConfiguration;
			view.Configure(settings);
			return view;
		}

		public OperationResult ShowSettingsEditor(object dashboardViewConfiguration)
		{
			var settings = (ContractReminderDashboardViewSettings)dashboardViewConfiguration;
			using (ContractReminderDashboardViewSettingsEditor editor = new ContractReminderDashboardViewSettingsEditor { Settings = settings })
			{
				// The settings are written only on OK, so Canceled means the passed object is left as
				// it was.
				if (DialogResult.OK == editor.ShowDialog())
				{
					return OperationResult.Succeeded();
				}
			}
			return OperationResult.Canceled();
		}

		[CanBeNull]
		public object GetDefaultConfiguration()
		{
			return new ContractReminderDashboardViewSettings();
		}

		public void UpdateConfiguration(IDashboardView view, object dashboardViewConfiguration)
		{
			// This only replaces the control's settings. The grid is not reloaded here.
			var settings = (ContractReminderDashboardViewSettings)dashboardViewConfiguration;
			((ContractReminderDashboardControl)view).Configure(settings);
		}
	}
}
