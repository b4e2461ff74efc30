/*
 * Keeps the contract export definitions as one global setting list, keyed by their name (ignoring
 * case), and runs an export: all contracts that are not canceled are written by the definition's
 * provider into the file of its settings. A test run writes a temporary file instead and opens it.
 * The providers are every IContractExport registered in the container.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Text;
using Jalbeno.Contract.Forms.Properties;
using Jalbeno.Core.Export;
using Jalbeno.Core.InversionOfControl;
using Jalbeno.Core.Settings;
using Jalbeno.DataClasses.Global;
using Jalbeno.DataClasses.Personal;
using Jalbeno.Framework.Tools;

namespace Jalbeno.Contract.Export
{
	public class ContractExportManager : IContractExportManager
	{
		private readonly ISettingsService m_settingsService;
		/// <summary>
		/// Providers are resolved on first use rather than in the constructor, and the list is kept
		/// from then on. Registrations made after that first call are not seen.
		/// </summary>
		private readonly Lazy<IList<IContractExport>> m_providers = new Lazy<IList<IContractExport>>(() => Dependency.ResolveAll<IContractExport>().ToList());

		public ContractExportManager(ISettingsService settingsService)
		{
			m_settingsService = settingsService;
		}

		public IList<IContractExport> GetProviders()
		{
			return m_providers.Value;
		}

		public IContractExport GetProvider(string id)
		{
			// Ids are compared case-sensitively, unlike definition names; an unknown id throws
			// with the formatted message.
			return GetProviders().FirstOrDefault(p => p.Id == id) ?? throw new InvalidOperationException(string.Format(Resources.ContractExportManager_UnknownExport, id));
		}

		public ExportInfo GetExportInfo(string id)
		{
			IContractExport provider = GetProvider(id);
			// HasSettingsPages is false when the names array is null, because the null-conditional
			// Length gives null and null > 0 is false; it is also false for an empty array.
			return new ExportInfo
			{
				Id = provider.Id,
				Name = provider.Name,
				HasSettingsPages = provider.SettingsPagesTypeNames?.Length > 0,
				SettingsPagesTypeNames = provider.SettingsPagesTypeNames
			};
		}

		public List<ContractExportDefinition> LoadContractExportDefinitions()
		{
			// The stored list is returned, or a new empty one when none is stored. Save and Delete
			// load the list, change it and write the whole list back.
			return m_settingsService.GetGlobalSettingOrNew<List<ContractExportDefinition>>();
		}

		public void SaveContractExportDefinition(ContractExportDefinition definition)
		{
			List<ContractExportDefinition> definitions = LoadContractExportDefinitions();
			// Names match ignoring case, so a definition named "Pay" replaces a stored "PAY" at
			// the same position.
			int index = definitions.FindIndex(d => SameName(d, definition));
			if (index < 0)
			{
				definitions.Add(definition);
			}
			else
			{
				definitions[index] = definition;
			}
			m_settingsService.SetGlobalSetting(definitions);
		}

		public void DeleteContractExportDefinition(ContractExportDefinition definition)
		{
			List<ContractExportDefinition> definitions = LoadContractExportDefinitions();
			definitions.RemoveAll(d => SameName(d, definition));
			m_settingsService.SetGlobalSetting(definitions);
		}

		public ContractExportDefinitionData GetContractExportDefinitionData(ContractExportDefinition definition)
		{
			Type settingsType = GetProvider(definition.ContractExportId).AdditionalSettingsType;
			return new ContractExportDefinitionData
			{
				ExportDefinition = definition,
				Settings = string.IsNullOrEmpty(definition.Settings) ? Activator.CreateInstance(settingsType) : ts_Serialization.DeserializeFromXmlString(settingsType, definition.Settings)
			};
		}

		public void Export(IExportDefinition exportDefinition, bool test)
		{
			var definition = (ContractExportDefinition)exportDefinition;
			IContractExport provider = GetProvider(definition.ContractExportId);
			// The cast requires the provider's settings type to derive from
			// ContractExportSettings.
			var settings = (ContractExportSettings)GetContractExportDefinitionData(definition).Settings;
			string fileName = settings.FileName;
			if (test)
			{
				string extension = Path.GetExtension(fileName ?? string.Empty);
				// The test file keeps the configured extension, or uses .txt when there is none.
				// Its name is the definition name with invalid file name characters dropped by
				// splitting and joining: "Pay/Run" becomes "PayRun".
				fileName = ts_FileTools.GetFileName(extension == string.Empty ? ".txt" : extension, "Export", string.Concat(definition.Name.Split(Path.GetInvalidFileNameChars())));
			}
			else if (string.IsNullOrEmpty(fileName))
			{
				// A real run without a file name fails before any contract is read.
				throw new InvalidOperationException(string.Format(Resources.ContractExportManager_NoFileName, definition.Name));
			}

			var contracts = new ts_DataContract_C(ts_evt.aktConnection, new ContractFilter { WithCanceled = false }, null);
			// The file is overwritten, not appended, as UTF-8. It is closed before the test run
			// opens it, so the viewer sees the complete output.
			using (var writer = new StreamWriter(fileName, false, Encoding.UTF8))
			{
				provider.Export(contracts, settings, writer);
			}
			if (test)
			{
				Jalbeno.Framework.Forms.Tools.ShowDocument(fileName);
			}
		}

		private static bool SameName(ContractExportDefinition a, ContractExportDefinition b)
		{
			return string.Equals(a.Name, b.Name, StringComparison.OrdinalIgnoreCase);
		}
	}
}
