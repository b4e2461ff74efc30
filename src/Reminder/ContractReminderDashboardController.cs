/*
 * Builds the column definitions that both the dashboard grid and the settings editor use, starting
 * from the contract reminder filter columns. Each filter column becomes a grid column: those whose
 * field name starts with cft_ take their value from the contract's matching contract field, and
 * the others bind by field name. Four fixed columns always follow them. The class also supplies
 * default column settings and acts as the filter-column provider for the editor's filter control.
 */
using System.Collections.Generic;
using System.Linq;
using Jalbeno.Contract.Forms.Properties;
using Jalbeno.Contract.Reminder;
using Jalbeno.Core.Forms.FilterControls;
using Jalbeno.Core.Forms.Grid;
using Jalbeno.DataClasses;
using Jalbeno.DataClasses.Personal;
using Jalbeno.Framework.Annotations;
using Jalbeno.Framework.Forms;
using Jalbeno.Framework.Tools;

namespace Jalbeno.Contract.Forms.Reminder
{
	public class ContractReminderDashboardController : IFilterColumnProvider 
	{
		private readonly ContractReminderFilterColumnProvider m_filterColumnProvider; 

		public ContractReminderDashboardController()
		{
			m_filterColumnProvider = new ContractReminderFilterColumnProvider();
		}

		public FlexGridColumnSettings GetDefaultSettings(IGridColumn column)
		{
			// Unlike the list overload below, this overload leaves Visible unset.
			return new FlexGridColumnSettings { Name = column.ColumnName, Index = -1, Width = 120 };
		}
		public List<FlexGridColumnSettings> GetDefaultSettings(IEnumerable<IGridColumn> gridColumns)
		{
			List<FlexGridColumnSettings> list = new List<FlexGridColumnSettings>();
			foreach (var column in gridColumns)
			{
				var settings = new FlexGridColumnSettings { Name = column.ColumnName, Index = -1, Visible = false, Width = 120 };
				list.Add(settings);
			}
			return list;
		}

		public IEnumerable<IFilterColumn> GetFilterColumns()
		{
			return m_filterColumnProvider.GetColumns();
		}

		public IEnumerable<IGridColumn> GetGridColumns()
		{
			foreach (IFilterColumn column in GetFilterColumns())
			{
				// For example, the field name "cft_42" gives the type id "42", which is compared
				// with ContractFieldTypeId.ToString().
				if (column.FieldName.StartsWith("cft_"))
				{
					string fieldTypeId = column.FieldName.Substring(4);
					// fieldTypeId is declared inside the loop, so each lambda keeps its own id and
					// not the last one.
					GridColumn gridColumn = new GridColumn(column.FieldName, column.Caption, column.DataType, d => GetContractFieldData(fieldTypeId, (ts_DataContract)d));
					yield return gridColumn;
				}
				else
				{
					yield return new GridColumn(column.FieldName, column.Caption, column.DataType);
				}
			}

			// These fixed columns are appended after the filter columns in every enumeration, so
			// they appear in both the grid and the editor.
			yield return new GridColumn("Period", Resources.ContractReminderDashboardController_PeriodColumnCaption, typeof(Zeitraum)) { Format="PrittyPrint"};
			yield return new GridColumn("ContractDescription", Resources.ContractReminderDashboardController_ContractDescriptionColumnCaption, typeof(string));
			yield return new GridColumn("ContractId", "Id", typeof(int));
			yield return new GridColumn("Person", Resources.ContractReminderDashboardController_PersonColumnCaption, typeof(ts_DataPerson)) { AllowEditing = false };
		}

		[CanBeNull]
		private static object GetContractFieldData(string fieldName, ts_DataContract contract)
		{
			// The first matching field wins. A missing field and a null value both give null.
			var contractField = contract.ContractFields.FirstOrDefault(f => f.ContractFieldTypeId.ToString() == fieldName);
			if (contractField == null || contractField.DataValue == null)
			{
				return null;
			}
			return contractField.DataValue;
		}

        public IEnumerable<IFilterColumn> GetColumns()
        {
            return GetFilterColumns();
        }
    }
}
