/*
 * Settings of a date contract field type: the interval by which the reminder dashboard moves a date
 * on, e.g. 3 months. An IntervalCount of 0 means the field has no interval.
 */
using System;
using Jalbeno.Contract.Forms.Properties;

namespace Jalbeno.Contract.Reminder
{
	public class ContractFieldDateTypeSettings
	{
		public enum Unit
		{
			Days,
			Weeks,
			Months,
			Years
		}

		public int IntervalCount { get; set; }

		public Unit IntervalUnit { get; set; }

		public DateTime GetNextDate(DateTime date)
		{
			switch (IntervalUnit)
			{
				case Unit.Weeks:
					return date.AddDays(7 * IntervalCount);
				case Unit.Months:
					return date.AddMonths(IntervalCount);
				case Unit.Years:
					return date.AddYears(IntervalCount);
				default:
					return date.AddDays(IntervalCount);
			}
		}

		/// <summary>Menu text for moving the date on, e.g. "Weiter auf 01.02.2027".</summary>
		public string GetNextIntervalDisplayTextEff(DateTime date)
		{
			return string.Format(Resources.ContractFieldDateTypeSettings_NextDateText, GetNextDate(date));
		}
	}
}
