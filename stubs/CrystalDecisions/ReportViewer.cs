// Stand-in for the Crystal Reports runtime's viewer control, which cannot be had here. It shows
// the text lines of the ReportDocument given as ReportSource (see Report.cs) in a read-only
// multiline TextBox docked inside it; Lines and Text hold what is shown.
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
                Lines = rd == null ? new string[0] : rd.TextLines();
                Text = string.Join(Environment.NewLine, Lines);
            }
        }

        /// <summary>The report's text lines as shown.</summary>
        public string[] Lines { get; private set; } = new string[0];

        protected override void OnTextChanged(EventArgs e)
        {
            page.Text = Text;
            base.OnTextChanged(e);
        }
    }
}
