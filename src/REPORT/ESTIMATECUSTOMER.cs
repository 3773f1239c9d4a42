using System.Windows.Forms;

namespace ESTIMATE_SOFTWARE.REPORT
{
    // placeholder until the report forms' issue fills it
    public partial class ESTIMATECUSTOMER : Form
    {
        public void BILLDATA(TextBox billNo, string etype, string ssn, string fm)
        {
        }
    }
}
