/*
 * Configuration of one contract reminder dashboard tile: the filter that selects its contracts and
 * the layout of its grid columns. ColumnSettings is never null.
 */
using System.Collections.Generic;
using Jalbeno.Framework.Forms;

namespace Jalbeno.Contract.Reminder
{
	public class ContractReminderDashboardViewSettings
	{
		private List<FlexGridColumnSettings> m_columnSettings = new List<FlexGridColumnSettings>();

		/// <summary>Filter in the filter control's syntax; empty means all contracts.</summary>
		public string FilterString { get; set; }

		public List<FlexGridColumnSettings> ColumnSettings
		{
			get { return m_columnSettings; }
			set { m_columnSettings = value ?? new List<FlexGridColumnSettings>(); }
		}
	}
}
