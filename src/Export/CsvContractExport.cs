/*
 * Writes one line per contract with the common contract values, separated by the configured
 * separator and optionally preceded by a header line. Values holding the separator, quotes or line
 * breaks are quoted, with inner quotes doubled.
 */
using System.Collections.Generic;
using System.IO;
using System.Linq;
using Jalbeno.Contract.Forms.Properties;
using Jalbeno.DataClasses.Personal;

namespace Jalbeno.Contract.Export.Csv
{
	public class CsvContractExport : ContractExportBase<CsvContractExportSettings>
	{
		public override string Name => Resources.CsvContractExport_Name;

		protected override void Write(IEnumerable<ts_DataContract> contracts, CsvContractExportSettings settings, TextWriter writer)
		{
			string separator = string.IsNullOrEmpty(settings.Separator) ? ";" : settings.Separator;
			if (settings.WithHeader)
			{
				writer.WriteLine(string.Join(separator, Captions));
			}
			foreach (ts_DataContract contract in contracts)
			{
				writer.WriteLine(string.Join(separator, GetValues(contract).Select(v => Quote(v ?? string.Empty, separator))));
			}
		}

		private static string Quote(string value, string separator)
		{
			return value.Contains(separator) || value.IndexOfAny(new[] { '"', '\r', '\n' }) >= 0 ? "\"" + value.Replace("\"", "\"\"") + "\"" : value;
		}
	}

	public class CsvContractExportSettings : ContractExportSettings
	{
		public string Separator { get; set; } = ";";

		public bool WithHeader { get; set; } = true;
	}
}
