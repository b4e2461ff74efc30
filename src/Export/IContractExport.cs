/*
 * A contract export format. The export manager finds every implementation through the container,
 * creates its settings object from AdditionalSettingsType and lets it write the contracts into the
 * file named by the settings. SettingsPagesTypeNames are the assembly-qualified names of the pages
 * the edit profile dialog shows for it.
 */
using System;
using System.Collections.Generic;
using System.IO;
using Jalbeno.Core.Export;
using Jalbeno.DataClasses.Personal;

namespace Jalbeno.Contract.Export
{
	public interface IContractExport : IExportProvider
	{
		/// <summary>XML-serializable settings type, derived from ContractExportSettings.</summary>
		Type AdditionalSettingsType { get; }

		string[] SettingsPagesTypeNames { get; }

		void Export(IEnumerable<ts_DataContract> contracts, object settings, TextWriter writer);
	}
}
