/*
 * A settings page of a contract export profile; the edit controller hands every page the same
 * profile data before the dialog shows.
 */
using Jalbeno.Core.Forms.Export;

namespace Jalbeno.Contract.Export
{
	public interface IContractExportProfileSettingsPage : IExportProfileSettingsPage
	{
		ContractExportDefinitionData ProfileData { set; }
	}
}
