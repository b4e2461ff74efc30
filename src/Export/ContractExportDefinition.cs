/*
 * A saved contract export profile: its name, the Id of the export provider and the provider's
 * settings as XML. ContractExportDefinitionData pairs a definition with its deserialized settings
 * object for the settings pages.
 */
using System;
using Jalbeno.Core.Export;

namespace Jalbeno.Contract.Export
{
	public class ContractExportDefinition : IExportDefinition
	{
		public string Name { get; set; }

		public string ContractExportId { get; set; }

		/// <summary>The provider's AdditionalSettingsType object serialized as XML; null until first saved.</summary>
		public string Settings { get; set; }

		public Type ManagerType => typeof(IContractExportManager);

		public override string ToString() => Name;
	}

	public class ContractExportDefinitionData
	{
		public ContractExportDefinition ExportDefinition { get; set; }

		public object Settings { get; set; }
	}
}
