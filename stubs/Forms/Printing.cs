// Stand-in for the host's grid printing: instead of printing, the rows are written as tab separated text to
// %TEMP%/StubPrint and each job is recorded in GridPrinter.Jobs.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using Jalbeno.Framework.Forms;

namespace Jalbeno.Framework.Forms
{
    public enum OutputFunction
    {
        Print,
        Printout,
        Preview,
        Export
    }

    public class GridPrintOptions
    {
        public string DialogCaption { get; set; }
        public string DocumentCaption { get; set; }
        public bool DefaultPrintFormats { get; set; }
        public OutputFunction DefaultOutputFunction { get; set; }
    }

    public class GridPrintJob
    {
        public string FileName { get; set; }
        public string DocumentCaption { get; set; }
        public List<string> Columns { get; set; }
        public int RowCount { get; set; }
    }

    public static class GridPrinter
    {
        public static List<GridPrintJob> Jobs { get; } = new List<GridPrintJob>();

        /// <summary>Writes caption, header and rows to a new text file and records the job.</summary>
        public static GridPrintJob Print(GridPrintOptions options, IList<string> columns, IEnumerable<IEnumerable<string>> rows)
        {
            var folder = Path.Combine(Path.GetTempPath(), "StubPrint");
            Directory.CreateDirectory(folder);
            var lines = new List<string> { options?.DocumentCaption ?? string.Empty, string.Join("\t", columns) };
            lines.AddRange(rows.Select(r => string.Join("\t", r)));
            var job = new GridPrintJob
            {
                FileName = Path.Combine(folder, "print_" + DateTime.Now.ToString("yyyyMMdd_HHmmss_fff") + "_" + Jobs.Count + ".txt"),
                DocumentCaption = options?.DocumentCaption,
                Columns = columns.ToList(),
                RowCount = lines.Count - 2
            };
            File.WriteAllLines(job.FileName, lines);
            Jobs.Add(job);
            return job;
        }
    }
}

namespace Jalbeno.Core.Forms.Printing
{
    /// <summary>Asks for the page orientation and on OK "prints" the visible cells of the flex grid.</summary>
    public class frmGridPrintDialog : Form
    {
        private readonly FlexGridEx m_grid;
        private readonly GridPrintOptions m_options;
        private readonly CheckBox m_landscape = new CheckBox { Text = "Landscape", Left = 12, Top = 12, AutoSize = true };

        public frmGridPrintDialog(FlexGridEx grid, GridPrintOptions options)
        {
            m_grid = grid;
            m_options = options;
            Text = options?.DialogCaption ?? "Print";
            ClientSize = new System.Drawing.Size(260, 80);
            FormBorderStyle = FormBorderStyle.FixedDialog;
            StartPosition = FormStartPosition.CenterParent;
            var ok = new Button { Text = "OK", DialogResult = DialogResult.OK, Left = 90, Top = 45 };
            var cancel = new Button { Text = "Cancel", DialogResult = DialogResult.Cancel, Left = 172, Top = 45 };
            Controls.AddRange(new Control[] { m_landscape, ok, cancel });
            AcceptButton = ok;
            CancelButton = cancel;
        }

        public bool PrintLandscape { get => m_landscape.Checked; set => m_landscape.Checked = value; }

        protected override void OnFormClosed(FormClosedEventArgs e)
        {
            base.OnFormClosed(e);
            if (DialogResult == DialogResult.OK)
            {
                Print();
            }
        }

        public GridPrintJob Print()
        {
            var cols = m_grid.Cols.Where(c => c.Visible && c.Width != 0).Select(c => c.Index).ToList();
            var rows = m_grid.Rows.Where(r => r.Visible && r.Index >= m_grid.Rows.Fixed)
                .Select(r => cols.Select(c => m_grid.GetDataDisplay(r.Index, c)));
            return GridPrinter.Print(m_options, cols.Select(c => m_grid.Cols[c].Caption).ToList(), rows);
        }
    }
}
