/*
 * Keeps the contract export profiles (definitions) and runs them with their export provider.
 */
using System.Collections.Generic;
using Jalbeno.Core.Export;

namespace Jalbeno.Contract.Export
{
	public interface IContractExportManager : IExportManager<IContractExport>
	{
		List<ContractExportDefinition> LoadContractExportDefinitions();

		/// <summary>Adds the definition or replaces the stored one of the same name.</summary>
		void SaveContractExportDefinition(ContractExportDefinition definition);

		void DeleteContractExportDefinition(ContractExportDefinition definition);

		ContractExportDefinitionData GetContractExportDefinitionData(ContractExportDefinition definition);
	}
}
