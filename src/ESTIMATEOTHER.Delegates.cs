/*
 * Declares callback delegate types that carry a bill number and three strings; this part of the
 * form class adds no members.
 */
#region Using Directives
using System.Data.OleDb;
using System.Data.SqlClient;
using System.Windows.Forms;
#endregion


namespace ESTIMATE_SOFTWARE
{
    // 부모 폼에 넘겨줄 delegate
    public delegate void delPASSBILL(TextBox billNo, string etype, string ssn, string fm);
    /// <summary>
    /// Unlike delPASSBILL, this passes the bill number as a plain string instead of a TextBox.
    /// </summary>
    public delegate void delPASSDGVBILL(string billNo, string etype, string ssn, string fm);
	public partial class ESTIMATEOTHER : System.Windows.Forms.Form
	{
    }
}
