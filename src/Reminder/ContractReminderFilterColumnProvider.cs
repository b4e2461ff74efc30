/*
 * The columns a contract reminder filter can use: some contract properties and one column per
 * contract field type, named "cft_" plus the field type's id, typed after its data type. The
 * description is left out: the dashboard controller appends it as a fixed column, and no column
 * name may come twice.
 */
using System;
using System.Collections.Generic;
using Jalbeno.Contract.Forms.Properties;
using Jalbeno.Core.Forms.FilterControls;
using Jalbeno.DataClasses;
using Jalbeno.DataClasses.Global;
using Jalbeno.DataClasses.Personal;

namespace Jalbeno.Contract.Reminder
{
	public class ContractReminderFilterColumnProvider : IFilterColumnProvider
	{
		public IEnumerable<IFilterColumn> GetColumns()
		{
			yield return new FilterColumn("ContractType", Resources.ContractTrackingView_ColumnContracttypeCaption, typeof(ts_DataContractType));
			yield return new FilterColumn("ContractApprovalStatus", Resources.ContractTrackingView_ColumnContractStatus, typeof(ts_DataContractApprovalStatus));
			yield return new FilterColumn("StartDate", Resources.ContractReminderFilterColumnProvider_StartDate, typeof(DateTime));
			yield return new FilterColumn("EndDate", Resources.ContractReminderFilterColumnProvider_EndDate, typeof(DateTime));
			yield return new FilterColumn("PersonName", Resources.ContractReminderDashboardController_PersonColumnCaption, typeof(string));
			foreach (ts_DataContractFieldType fieldType in ts_evt.DataCache.GetMasterDataList<ts_DataContractFieldType_C, ts_DataContractFieldType>())
			{
				yield return new FilterColumn("cft_" + fieldType.ContractFieldTypeId, fieldType.Name, ToType(fieldType.DataType));
			}
		}

		private static Type ToType(FieldDataType dataType)
		{
			switch (dataType)
			{
				case FieldDataType.Int:
					return typeof(int);
				case FieldDataType.Decimal:
					return typeof(decimal);
				case FieldDataType.Date:
					return typeof(DateTime);
				case FieldDataType.Bool:
					return typeof(bool);
				default:
					return typeof(string);
			}
		}

		private sealed class FilterColumn : IFilterColumn
		{
			public FilterColumn(string fieldName, string caption, Type dataType)
			{
				FieldName = fieldName;
				Caption = caption;
				DataType = dataType;
			}

			public string FieldName { get; }
			public string Caption { get; }
			public Type DataType { get; }
		}
	}
}
