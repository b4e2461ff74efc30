/*
 * Writes one line per contract in which every common contract value takes exactly the width set
 * for its position: shorter values are padded with blanks, longer ones cut. A width of 0 (or a
 * missing one) leaves the value out. The optional header line uses the same widths.
 */
using System.Collections.Generic;
using System.IO;
using System.Linq;
using Jalbeno.Contract.Forms.Properties;
using Jalbeno.DataClasses.Personal;

namespace Jalbeno.Contract.Export.FixedFieldLength
{
	public class FixedFieldLengthContractExport : ContractExportBase<FixedFieldLengthContractExportSettings>
	{
		public override string Name => Resources.FixedFieldLengthContractExport_Name;

		protected override void Write(IEnumerable<ts_DataContract> contracts, FixedFieldLengthContractExportSettings settings, TextWriter writer)
		{
			int[] widths = settings.FieldWidths ?? new int[0];
			if (settings.WithHeader)
			{
				writer.WriteLine(Line(Captions, widths));
			}
			foreach (ts_DataContract contract in contracts)
			{
				writer.WriteLine(Line(GetValues(contract), widths));
			}
		}

		private static string Line(string[] values, int[] widths)
		{
			return string.Concat(values.Select((v, i) => i < widths.Length && widths[i] > 0 ? OneLine(v).PadRight(widths[i]).Substring(0, widths[i]) : string.Empty));
		}
	}

	public class FixedFieldLengthContractExportSettings : ContractExportSettings
	{
		/// <summary>One width per value: contract no, person no, name, first name, start, end, type, status, description.</summary>
		public int[] FieldWidths { get; set; } = { 10, 10, 30, 30, 10, 10, 30, 30, 60 };

		public bool WithHeader { get; set; }
	}
}
