// Stand-in for the Crystal Reports runtime, which cannot be had here. It offers only the members
// the program calls. A report's .rpt layout is not read: the report is laid out as plain text
// lines (the parameter values, then the data table's column names and one line per row), shown
// as text in CrystalReportViewer (ReportViewer.cs) and exported as a simple one-font PDF.
using System;
using System.Collections.Generic;
using System.Data;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Text;

namespace CrystalDecisions { class Placeholder { } }
namespace CrystalDecisions.ReportSource { class Placeholder { } }

namespace CrystalDecisions.Shared
{
    public enum ExportFormatType { PortableDocFormat }
}

namespace CrystalDecisions.CrystalReports.Engine
{
    using CrystalDecisions.Shared;

    public class ReportDocument : IDisposable
    {
        readonly List<KeyValuePair<string, object>> parameters = new List<KeyValuePair<string, object>>();
        DataTable data;

        /// <summary>The report file given to Load; it is recorded, never read.</summary>
        public string FileName { get; private set; }

        public void Load(string filename) { FileName = filename; }

        public void SetDataSource(DataTable dataTable) { data = dataTable; }

        public void SetParameterValue(string name, object value)
        {
            parameters.RemoveAll(p => p.Key == name);
            parameters.Add(new KeyValuePair<string, object>(name, value));
        }

        public void ExportToDisk(ExportFormatType formatType, string fileName)
        {
            File.WriteAllBytes(fileName, Pdf(TextLines()));
        }

        public void Close() { data = null; parameters.Clear(); }

        public void Dispose() { Close(); }

        /// <summary>
        /// The report as text: "Name: value" for each parameter in the order set (a value's further
        /// lines follow as they are), then the column names and one line per data row, each cell
        /// padded to its column's width and the cells parted by two spaces.
        /// </summary>
        internal string[] TextLines()
        {
            var lines = parameters.SelectMany(p => (p.Key + ": " + Convert.ToString(p.Value, CultureInfo.InvariantCulture)).Replace("\r\n", "\n").Split('\n')).ToList();
            if (data != null)
            {
                var cols = data.Columns.Cast<DataColumn>().ToList();
                var rows = data.Rows.Cast<DataRow>().Where(r => r.RowState != DataRowState.Deleted)
                    .Select(r => cols.Select(c => Cell(r[c])).ToArray()).ToList();
                var width = cols.Select((c, i) => rows.Select(r => r[i].Length).Concat(new[] { c.ColumnName.Length }).Max()).ToArray();
                Func<IEnumerable<string>, string> line = cells => string.Join("  ", cells.Select((s, i) => s.PadRight(width[i]))).TrimEnd();
                lines.Add(line(cols.Select(c => c.ColumnName)));
                lines.AddRange(rows.Select(r => line(r)));
            }
            return lines.ToArray();
        }

        // Numbers show two decimals and dates "dd MMMM yyyy", as the report's fields would.
        static string Cell(object value)
        {
            string s;
            if (value is DateTime) s = ((DateTime)value).ToString("dd MMMM yyyy", CultureInfo.InvariantCulture);
            else if (value is double || value is float || value is decimal) s = Convert.ToDecimal(value).ToString("0.00", CultureInfo.InvariantCulture);
            else s = Convert.ToString(value, CultureInfo.InvariantCulture) ?? "";
            return s.Replace("\r\n", " ").Replace('\n', ' ').Replace('\r', ' ');
        }

        const int PerPage = 76, Wrap = 100;

        // A4 pages of Helvetica 8 pt text, uncompressed, lines wrapped at spaces near 100 characters.
        static byte[] Pdf(string[] text)
        {
            var lines = new List<string>();
            foreach (var t in text)
            {
                var rest = t;
                while (rest.Length > Wrap)
                {
                    int cut = rest.LastIndexOf(' ', Wrap);
                    if (cut <= 0) cut = Wrap;
                    lines.Add(rest.Substring(0, cut).TrimEnd());
                    rest = rest.Substring(cut).TrimStart();
                }
                lines.Add(rest);
            }
            int pages = Math.Max(1, (lines.Count + PerPage - 1) / PerPage);
            var objs = new List<string>
            {
                "<< /Type /Catalog /Pages 2 0 R >>",
                "<< /Type /Pages /Kids [" + string.Join(" ", Enumerable.Range(0, pages).Select(p => (4 + 2 * p) + " 0 R")) + "] /Count " + pages + " >>",
                "<< /Type /Font /Subtype /Type1 /BaseFont /Helvetica /Encoding /WinAnsiEncoding >>",
            };
            for (int p = 0; p < pages; p++)
            {
                var sb = new StringBuilder("BT /F1 8 Tf 10 TL 30 802 Td\n");
                foreach (var l in lines.Skip(p * PerPage).Take(PerPage))
                    sb.Append('(').Append(l.Replace("\\", "\\\\").Replace("(", "\\(").Replace(")", "\\)")).Append(") Tj T*\n");
                sb.Append("ET");
                objs.Add("<< /Type /Page /Parent 2 0 R /MediaBox [0 0 595 842] /Resources << /Font << /F1 3 0 R >> >> /Contents " + (5 + 2 * p) + " 0 R >>");
                objs.Add("<< /Length " + Latin1(sb.ToString()).Length + " >>\nstream\n" + sb + "\nendstream");
            }
            var pdf = new MemoryStream();
            var offsets = new List<long>();
            Action<string> put = s => { var b = Latin1(s); pdf.Write(b, 0, b.Length); };
            put("%PDF-1.4\n");
            for (int i = 0; i < objs.Count; i++)
            {
                offsets.Add(pdf.Position);
                put((i + 1) + " 0 obj\n" + objs[i] + "\nendobj\n");
            }
            long xref = pdf.Position;
            put("xref\n0 " + (objs.Count + 1) + "\n0000000000 65535 f \n");
            foreach (var o in offsets) put(o.ToString("D10") + " 00000 n \n");
            put("trailer\n<< /Size " + (objs.Count + 1) + " /Root 1 0 R >>\nstartxref\n" + xref + "\n%%EOF\n");
            return pdf.ToArray();
        }

        // One byte a character; what Helvetica's encoding cannot show becomes '?'.
        static byte[] Latin1(string s)
        {
            return s.Select(c => c < 256 ? (byte)c : (byte)'?').ToArray();
        }
    }
}
