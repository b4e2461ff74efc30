/*
 * Writes the contracts as semicolon records for the import of the ARNO HR payroll program: person
 * number, name, first name, start, end, contract type and status, one record per contract. Dates use
 * the configured format; semicolons and line breaks inside values become commas and blanks.
 */
using System.Collections.Generic;
using System.IO;
using System.Linq;
using Jalbeno.Contract.Forms.Properties;
using Jalbeno.DataClasses.Personal;

namespace Jalbeno.Contract.Export
{
	public class ArnoHrContractExport : ContractExportBase<ArnoHrContractExportSettings>
	{
		public override string Name => Resources.ArnoHrContractExport_Name;

		protected override void Write(IEnumerable<ts_DataContract> contracts, ArnoHrContractExportSettings settings, TextWriter writer)
		{
			if (settings.WithHeader)
			{
				writer.WriteLine("PERSNR;NAME;VORNAME;EINTRITT;AUSTRITT;VERTRAGSART;STATUS");
			}
			foreach (ts_DataContract contract in contracts)
			{
				// The common values without the contract number and the description.
				IEnumerable<string> values = GetValues(contract, settings.DateFormat).Skip(1).Take(7);
				writer.WriteLine(string.Join(";", values.Select(v => OneLine(v).Replace(';', ','))));
			}
		}
	}

	public class ArnoHrContractExportSettings : ContractExportSettings
	{
		public string DateFormat { get; set; } = "dd.MM.yyyy";

		public bool WithHeader { get; set; }
	}
}
