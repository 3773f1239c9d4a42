using System;
using System.Data;
using System.Data.SqlClient;
using System.Windows.Forms;

namespace ESTIMATE_SOFTWARE
{
	public partial class PROCESSESTIMATE : System.Windows.Forms.Form
	{
		private void EDELETE()
		{
			try
			{


				string sqlPRINTBILL = "delete from PCSNP_PRINTBILL where BillNo=@BillNo and Session=@Session";
				cmd = new SqlCommand(sqlPRINTBILL, con);
				cmd.Parameters.AddWithValue("@BillNo", (txtORDERNO.Text.Trim()));
				cmd.Parameters.AddWithValue("@Session", session);
				con.Open();
				cmd.ExecuteNonQuery();
				con.Close();


				string sqlPRINTBILLPRINT = "delete from PCSNP_PRINTBILLPRINT where BillNo=@BillNo and Session=@Session";
				cmd = new SqlCommand(sqlPRINTBILLPRINT, con);
				cmd.Parameters.AddWithValue("@BillNo", (txtORDERNO.Text.Trim()));
				cmd.Parameters.AddWithValue("@Session", session);
				con.Open();
				cmd.ExecuteNonQuery();
				con.Close();


			}
			catch (System.Data.SqlClient.SqlException ex)
			{
				MessageBox.Show(ex.Message.ToString());
			}
			catch (System.Exception exce)
			{
				MessageBox.Show(exce.Message.ToString());
			}
			finally
			{
				con.Close();
			}
		}

		private void txtCUSTNAME_TextChanged(object sender, System.EventArgs e)
		{
			try
			{
				string sqlCUSTMER = "select Address from PCSNP_CUSTOMER where CustomerName=@CustomerName";
				da = new SqlDataAdapter(sqlCUSTMER, con);
				da.SelectCommand.Parameters.AddWithValue("@CustomerName", txtCUSTNAME.Text.Trim());
				dsCUST = new System.Data.DataSet();
				da.Fill(this.dsCUST, "PCSNP_CUSTOMER");
				// With no matching customer the address is cleared. With several matches the first
				// row is used.
				if (dsCUST.Tables["PCSNP_CUSTOMER"].Rows.Count > 0)
				{
					txtADDRESS.Text = dsCUST.Tables["PCSNP_CUSTOMER"].Rows[0]["Address"].ToString();
				}
				else
				{
					txtADDRESS.Text = "";
				}
			}
			catch (SqlException ex)
			{
				MessageBox.Show(ex.Message.ToString());
				return;
			}
			catch (Exception exce)
			{
				MessageBox.Show(exce.Message.ToString());
				return;
			}
			finally
			{
				con.Close();
			}
		}

		private void btnDELETE_Click(object sender, System.EventArgs e)
		{
			try
			{
				// Nothing is deleted unless rbtnEORDER is checked.
				if (rbtnEORDER.Checked == true)
				{
					if (string.IsNullOrEmpty(txtORDERNO.Text.Trim()))
					{
						MessageBox.Show("BILL NO. SHOULDN'T EMPTY");
					}
					else
					{
						// Only 'WOP' records of the current session are removed. The order number
						// is matched as BillNo here, as Narration in the day book and as
						// AR_ReceiptNo in settlements.
						// One transaction for the four deletes: when one fails, closing the connection
						// rolls back the others, so no part of the estimate is left behind.
						con.Open();
						SqlTransaction tran = con.BeginTransaction();
						string sqlBILL = "delete from PCSNP_BILL where BillNo=@BillNo and SettType='WOP' and Session=@Session";
						cmd = new SqlCommand(sqlBILL, con, tran);
						cmd.Parameters.AddWithValue("@BillNo", (txtORDERNO.Text.Trim()));
						cmd.Parameters.AddWithValue("@Session", session);
						cmd.ExecuteNonQuery();

						string sqlBILLPRINT = "delete from PCSNP_BILLPRINT where BillNo=@BillNo and SettType='WOP' and Session=@Session";
						cmd = new SqlCommand(sqlBILLPRINT, con, tran);
						cmd.Parameters.AddWithValue("@BillNo", (txtORDERNO.Text.Trim()));
						cmd.Parameters.AddWithValue("@Session", session);
						cmd.ExecuteNonQuery();

						string sqlDAYBOOK = "delete from PCSNP_DAYBOOK_MANAGEMENT where Narration=@Narration and DayBook_Head=@DayBook_Head and Session=@Session";
						cmd = new SqlCommand(sqlDAYBOOK, con, tran);
						cmd.Parameters.AddWithValue("@Narration", (txtORDERNO.Text.Trim()));
						cmd.Parameters.AddWithValue("@DayBook_Head", "WOP");
						cmd.Parameters.AddWithValue("@Session", session);
						cmd.ExecuteNonQuery();

						string sqlAR_CUSTSETT = "delete from PCSNP_AR_CUSTSETTLEMENT where AR_ReceiptNo=@AR_ReceiptNo and Type=@Type and Session=@Session";
						cmd = new SqlCommand(sqlAR_CUSTSETT, con, tran);
						cmd.Parameters.AddWithValue("@AR_ReceiptNo", (txtORDERNO.Text.Trim()));
						cmd.Parameters.AddWithValue("@Type", "WOP");
						cmd.Parameters.AddWithValue("@Session", session);
						cmd.ExecuteNonQuery();

						tran.Commit();
						con.Close();
						MessageBox.Show("ESTIMATE DELETED SUCCESSFULLY");
						GETRESET();
					}
				}
			}
			catch (SqlException exsql)
			{
				MessageBox.Show(exsql.Message.ToString());
				return;
			}
			catch (Exception exc)
			{
				MessageBox.Show(exc.Message.ToString());
				return;
			}
			finally
			{
				// The connection is closed even when an exception is thrown, which also rolls back
				// deletes that were not committed.
				con.Close();
			}
		}

		private void cmbBILLTYPE_KeyDown(object sender, System.Windows.Forms.KeyEventArgs e)
		{
			// Delete raises no KeyPress, so it must be stopped here. Together with the KeyPress
			// handler this leaves the combo box select-only.
			if ((e.KeyCode == Keys.Delete) || (e.KeyCode == Keys.Back))
			{
				e.Handled = true;
			}
		}

		private void cmbBILLTYPE_KeyPress(object sender, System.Windows.Forms.KeyPressEventArgs e)
		{
			e.Handled = true;
		}

		private void cmbBILLTYPE_TextChanged(object sender, System.EventArgs e)
		{
			// The reference number is regenerated only while rbtnCRORDER is checked.
			if (rbtnCRORDER.Checked == true)
			{
				REFERENCENO();
			}
		}

		private void txtMISCELLANEOUS_KeyPress(object sender, System.Windows.Forms.KeyPressEventArgs e)
		{
			// A second decimal point is rejected. Control characters such as Backspace pass, so
			// the text can still be edited.
			if (e.KeyChar == '.')
			{
				if (txtMISCELLANEOUS.Text.Contains("."))
				{
					e.Handled = true;
				}
			}
			else
			{
				if (!(char.IsControl(e.KeyChar)) && !(char.IsDigit(e.KeyChar)) && e.KeyChar != '.')
				{
					e.Handled = true;
				}
			}
		}

		private void txtMISCELLANEOUS_Leave(object sender, System.EventArgs e)
		{
			if (string.IsNullOrEmpty(txtMISCELLANEOUS.Text.Trim()) || txtMISCELLANEOUS.Text.Trim() == ".")
			{
				// An empty field, or a lone point, becomes 0.00 so the conversions below always get
				// a number.
				txtMISCELLANEOUS.Text = "0.00";
			}
			else
			{
				txtMISCELLANEOUS.Text = Convert.ToDouble(txtMISCELLANEOUS.Text.Trim()).ToString("0.00");
			}

			// The overall discount ovadisc is a percentage taken off packing charge, GST and
			// miscellaneous each on its own. With ovadisc 10, a packing charge of 50.00 becomes
			// 45.00. A box that still shows what the last leave wrote is already discounted, so
			// leaving the field again does not take the discount twice.
			if (txtPCKCHARGE.Text != discpck) txtPCKCHARGE.Text = (Convert.ToDouble(txtPCKCHARGE.Text.Trim()) - ((Convert.ToDouble(txtPCKCHARGE.Text.Trim()) * ovadisc) / 100)).ToString("0.00");
			if (txtGST.Text != discgst) txtGST.Text = (Convert.ToDouble(txtGST.Text.Trim()) - ((Convert.ToDouble(txtGST.Text.Trim()) * ovadisc) / 100)).ToString("0.00");
			if (txtMISCELLANEOUS.Text != discmisc) txtMISCELLANEOUS.Text = (Convert.ToDouble(txtMISCELLANEOUS.Text.Trim()) - ((Convert.ToDouble(txtMISCELLANEOUS.Text.Trim()) * ovadisc) / 100)).ToString("0.00");
			discpck = txtPCKCHARGE.Text;
			discgst = txtGST.Text;
			discmisc = txtMISCELLANEOUS.Text;
			// Miscellaneous is subtracted, not added. With tax amount 1000.00, packing 45.00, GST
			// 90.00 and miscellaneous 9.00, gross is 1126.00.
			txtGROSSAMT.Text = ((Convert.ToDouble(txtTAXAMT.Text.Trim()) + Convert.ToDouble(txtPCKCHARGE.Text.Trim()) + Convert.ToDouble(txtGST.Text.Trim())) - Convert.ToDouble(txtMISCELLANEOUS.Text.Trim())).ToString("0.00");
		}

		/// <summary>
		/// Clean up any resources being used.
		/// </summary>
		protected override void Dispose(bool disposing)
		{
			if(disposing)
			{
				if(components != null)
				{
					components.Dispose();
				}
			}
			base.Dispose(disposing);
		}


	}
}
