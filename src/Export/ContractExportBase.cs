/*
 * Common part of the module's contract exports: the Id is the class name (the name the module
 * registers it under), the settings page is the shared property grid page, and GetValues gives
 * the contract values in the order of Captions that the CSV and fixed length formats write.
 */
using System;
using System.Collections.Generic;
using System.IO;
using Jalbeno.Contract.Forms.Export;
using Jalbeno.DataClasses.Personal;

namespace Jalbeno.Contract.Export
{
	public abstract class ContractExportBase<TSettings> : IContractExport where TSettings : ContractExportSettings, new()
	{
		protected static readonly string[] Captions = { "VertragsNr", "PersonalNr", "Name", "Vorname", "Beginn", "Ende", "Vertragsart", "Status", "Beschreibung" };

		public string Id => GetType().Name;

		public abstract string Name { get; }

		public Type AdditionalSettingsType => typeof(TSettings);

		public string[] SettingsPagesTypeNames => new[] { typeof(ContractExportSettingsPage).AssemblyQualifiedName };

		public void Export(IEnumerable<ts_DataContract> contracts, object settings, TextWriter writer)
		{
			Write(contracts, settings as TSettings ?? new TSettings(), writer);
		}

		protected abstract void Write(IEnumerable<ts_DataContract> contracts, TSettings settings, TextWriter writer);

		/// <summary>The value on one line: null gives an empty text, line breaks become blanks.</summary>
		protected static string OneLine(string value)
		{
			return (value ?? string.Empty).Replace('\r', ' ').Replace('\n', ' ');
		}

		protected static string[] GetValues(ts_DataContract contract, string dateFormat = "dd.MM.yyyy")
		{
			return new[]
			{
				contract.ContractId.ToString(), contract.Person?.Id.ToString(), contract.Person?.Name, contract.Person?.FirstName,
				contract.StartDate?.ToString(dateFormat), contract.EndDate?.ToString(dateFormat), contract.ContractType?.Name,
				contract.ContractApprovalStatus?.Name, contract.ContractDescription
			};
		}
	}

	/// <summary>Settings every contract export has: the file it writes.</summary>
	public abstract class ContractExportSettings
	{
		public string FileName { get; set; }
	}
}
