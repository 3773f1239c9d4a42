// Stand-in for the Crystal Reports runtime's viewer control, which cannot be had here. It shows
// the text lines of the ReportDocument given as ReportSource (see Report.cs) in a read-only
// multiline TextBox docked inside it; Text holds what is shown.
using System;
using System.Drawing;
using System.Windows.Forms;
using CrystalDecisions.CrystalReports.Engine;

namespace CrystalDecisions.Windows.Forms
{
    public class CrystalReportViewer : Control
    {
        readonly TextBox page = new TextBox
        {
            Multiline = true,
            ReadOnly = true,
            WordWrap = false,
            ScrollBars = ScrollBars.Both,
            Dock = DockStyle.Fill,
            Font = new Font(FontFamily.GenericMonospace, 9F),
        };
        object source;

        public CrystalReportViewer()
        {
            Controls.Add(page);
        }

        /// <summary>The report shown; setting a ReportDocument lays it out at once.</summary>
        public object ReportSource
        {
            get { return source; }
            set
            {
                source = value;
                var rd = value as ReportDocument;
                Text = page.Text = rd == null ? "" : string.Join(Environment.NewLine, rd.TextLines());
            }
        }
    }
}
