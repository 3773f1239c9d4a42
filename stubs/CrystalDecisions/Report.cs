// Stand-in for the Crystal Reports runtime, which cannot be had here (placeholder: the members the
// code calls, to be given their plain-text behaviour by the report forms' issue).
using System;
using System.Data;
using System.Windows.Forms;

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
        public void Load(string filename) { }
        public void SetDataSource(DataTable dataTable) { }
        public void SetParameterValue(string name, object value) { }
        public void ExportToDisk(ExportFormatType formatType, string fileName) { }
        public void Close() { }
        public void Dispose() { }
    }
}

namespace CrystalDecisions.Windows.Forms
{
    public class CrystalReportViewer : Control
    {
        public object ReportSource { get; set; }
    }
}
