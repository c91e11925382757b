using System;
using System.Data;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;
namespace TalreFen
{
    partial class OpenCompany
    {
        public void Generate_Expenses(object sender, DataGridViewCellEventArgs e, string mess)
        {
            iTextSharp.text.Document doc = new iTextSharp.text.Document(new iTextSharp.text.Rectangle(iTextSharp.text.PageSize.A4.Width, 500), 5f + 5f, 5f + 5f, 30f, 5f + 5f);
            System.IO.FileStream voucherFile = null;
            try
            {
                DataTable dtb = new DataTable();

                DataTable dtc = new DataTable();
                DataTable dtd = new DataTable();

                long expenseId = Convert.ToInt64(dataGridView15.Rows[e.RowIndex].Cells[1].Value);
                dtb = Database.Select("Select a.Business_Name,a.Address from ContactList a join Expenses b on b.Customer_ID = a.ID where a.Contact_ID = " + Company_ID + " and b.ID = " + expenseId + " and b.Expenses = " + Company_ID);
                dtc = Database.SelectSpecificCompany(Company_ID);
                dtd = Database.Select("Select * from Expenses where ID = " + expenseId);
                System.IO.MemoryStream memoryStream = new System.IO.MemoryStream();
                DataTable t = new DataTable();
                string filename = Application.StartupPath + "\\Expenses\\" + dataGridView15.Rows[e.RowIndex].Cells[2].FormattedValue.ToString().Replace(@"\", "").Replace(":", "").Replace("*", "").Replace(@"/", "").Replace(@"<", "").Replace(@">", "").Replace("\"", "").Replace("?", "").Replace("|", "") + ".pdf";
                iTextSharp.text.Font fonth = iTextSharp.text.FontFactory.GetFont("Verdana", 9f, iTextSharp.text.Font.BOLD, iTextSharp.text.BaseColor.Black);
                iTextSharp.text.Font fonth1 = iTextSharp.text.FontFactory.GetFont("Verdana", 5f, iTextSharp.text.Font.BOLD, iTextSharp.text.BaseColor.Black);
                iTextSharp.text.Font fonth2 = iTextSharp.text.FontFactory.GetFont("Verdana", 7f, iTextSharp.text.Font.BOLD, iTextSharp.text.BaseColor.Black);
                iTextSharp.text.Font Times_New_Roman = iTextSharp.text.FontFactory.GetFont("Verdana", 8f, iTextSharp.text.Font.NORMAL, iTextSharp.text.BaseColor.Black);
                iTextSharp.text.Font Times_New_Roman_Bold = iTextSharp.text.FontFactory.GetFont("Verdana", 8f, iTextSharp.text.Font.BOLD, iTextSharp.text.BaseColor.Black);
                iTextSharp.text.Font companyname = iTextSharp.text.FontFactory.GetFont("Verdana", 12f, iTextSharp.text.Font.BOLD, iTextSharp.text.BaseColor.Black);
                iTextSharp.text.Font Times_New_Roman_Italic = iTextSharp.text.FontFactory.GetFont("Verdana", 7f, iTextSharp.text.Font.BOLDITALIC, iTextSharp.text.BaseColor.Black);

                iTextSharp.text.Font Rupee_Foradian = iTextSharp.text.FontFactory.GetFont(Application.StartupPath + "\\Rupee_Foradian.ttf", "Identity-H", this.Font.Bold, 7);

                iTextSharp.text.pdf.PdfWriter wri = iTextSharp.text.pdf.PdfWriter.GetInstance(doc, voucherFile = new System.IO.FileStream(@filename, System.IO.FileMode.Create));
                iTextSharp.text.pdf.PdfWriter writer = iTextSharp.text.pdf.PdfWriter.GetInstance(doc, memoryStream);
                doc.Open();

                iTextSharp.text.pdf.PdfPCell cell = new iTextSharp.text.pdf.PdfPCell();

                iTextSharp.text.pdf.PdfPTable tableh1 = new iTextSharp.text.pdf.PdfPTable(2);

                tableh1.SetWidths(new float[] { 0.3f, 1 });
                tableh1.TotalWidth = 560;
                tableh1.LockedWidth = true;
                tableh1.SpacingAfter = 0;

                if (dtc.Rows.Count > 0 && dtc.Rows[0]["Photos"].ToString() != "" && System.IO.File.Exists(dtc.Rows[0]["Photos"].ToString()))
                {
                    tableh1 = new iTextSharp.text.pdf.PdfPTable(2);

                    tableh1.SetWidths(new float[] { 0.3f, 1 });
                    tableh1.TotalWidth = 560;
                    tableh1.LockedWidth = true;
                    tableh1.SpacingAfter = 0;
                    iTextSharp.text.Image jpgd = iTextSharp.text.Image.GetInstance(dtc.Rows[0]["Photos"].ToString());
                    jpgd.ScaleToFit(50f, 50f);
                    jpgd.Alignment = iTextSharp.text.Image.ALIGN_RIGHT;
                    cell = new iTextSharp.text.pdf.PdfPCell();
                    cell.Rowspan = 2;
                    cell.Border = 0;
                    cell.HorizontalAlignment = iTextSharp.text.pdf.PdfPCell.ALIGN_RIGHT;
                    cell.AddElement(jpgd);
                    cell.PaddingTop = 10;
                    cell.PaddingLeft = 10;
                    tableh1.AddCell(cell);

                    cell = new iTextSharp.text.pdf.PdfPCell(new iTextSharp.text.Phrase(dtc.Rows[0]["Company_Name"].ToString(), companyname));
                    cell.Border = 0;
                    cell.HorizontalAlignment = iTextSharp.text.pdf.PdfPCell.ALIGN_LEFT;
                    tableh1.AddCell(cell);

                    cell = new iTextSharp.text.pdf.PdfPCell(new iTextSharp.text.Phrase(dtc.Rows[0]["Company_Address"].ToString(), Times_New_Roman));
                    cell.Border = 0;
                    cell.HorizontalAlignment = iTextSharp.text.pdf.PdfPCell.ALIGN_LEFT;
                    tableh1.AddCell(cell);

                    doc.Add(tableh1);
                }
                else
                {
                    tableh1 = new iTextSharp.text.pdf.PdfPTable(1);

                    tableh1.TotalWidth = 560;
                    tableh1.LockedWidth = true;
                    tableh1.SpacingAfter = 0;
                    cell = new iTextSharp.text.pdf.PdfPCell(new iTextSharp.text.Phrase(dtc.Rows[0]["Company_Name"].ToString(), companyname));
                    cell.Border = 0;
                    cell.HorizontalAlignment = iTextSharp.text.pdf.PdfPCell.ALIGN_LEFT;
                    tableh1.AddCell(cell);

                    cell = new iTextSharp.text.pdf.PdfPCell(new iTextSharp.text.Phrase(dtc.Rows[0]["Company_Address"].ToString(), Times_New_Roman));
                    cell.Border = 0;
                    cell.HorizontalAlignment = iTextSharp.text.pdf.PdfPCell.ALIGN_LEFT;
                    tableh1.AddCell(cell);

                    doc.Add(tableh1);
                }

                tableh1 = new iTextSharp.text.pdf.PdfPTable(3);
                tableh1.SetWidths(new float[] { 0.1f, 1f, 0.3f });
                tableh1.TotalWidth = 560;
                tableh1.LockedWidth = true;
                tableh1.SpacingAfter = 0;
                cell = new iTextSharp.text.pdf.PdfPCell(new iTextSharp.text.Phrase("\n"));
                cell.Border = 0;
                cell.Colspan = 3;
                cell.HorizontalAlignment = iTextSharp.text.pdf.PdfPCell.ALIGN_LEFT;
                tableh1.AddCell(cell);
                cell = new iTextSharp.text.pdf.PdfPCell(new iTextSharp.text.Phrase(new iTextSharp.text.Phrase("To,", Times_New_Roman)));
                cell.Border = 0;
                cell.HorizontalAlignment = iTextSharp.text.pdf.PdfPCell.ALIGN_LEFT;
                tableh1.AddCell(cell);
                cell = new iTextSharp.text.pdf.PdfPCell(new iTextSharp.text.Phrase(new iTextSharp.text.Phrase(dtb.Rows[0][0].ToString() + "\n" + dtb.Rows[0][1].ToString(), Times_New_Roman)));
                cell.Border = 0;
                cell.HorizontalAlignment = iTextSharp.text.pdf.PdfPCell.ALIGN_LEFT;
                tableh1.AddCell(cell);
                cell = new iTextSharp.text.pdf.PdfPCell(new iTextSharp.text.Phrase(new iTextSharp.text.Phrase("Date: " + Convert.ToDateTime(dtd.Rows[0]["Date"]).ToShortDateString(), Times_New_Roman)));
                cell.Border = 0;
                cell.HorizontalAlignment = iTextSharp.text.pdf.PdfPCell.ALIGN_LEFT;
                tableh1.AddCell(cell);

                doc.Add(tableh1);
                tableh1 = new iTextSharp.text.pdf.PdfPTable(1);
                tableh1.TotalWidth = 560;
                tableh1.LockedWidth = true;
                tableh1.SpacingAfter = 0;
                cell = new iTextSharp.text.pdf.PdfPCell(new iTextSharp.text.Phrase("\n"));
                cell.Border = 0;
                cell.HorizontalAlignment = iTextSharp.text.pdf.PdfPCell.ALIGN_LEFT;
                tableh1.AddCell(cell);
                cell = new iTextSharp.text.pdf.PdfPCell(new iTextSharp.text.Phrase(new iTextSharp.text.Phrase("Dear Sir,", Times_New_Roman)));
                cell.Border = 0;
                cell.HorizontalAlignment = iTextSharp.text.pdf.PdfPCell.ALIGN_LEFT;
                tableh1.AddCell(cell);
                cell = new iTextSharp.text.pdf.PdfPCell(new iTextSharp.text.Phrase(new iTextSharp.text.Phrase("We are Pleased to enclose as per detail below towards settlement of your bills. ", Times_New_Roman)));
                cell.Border = 0;
                cell.HorizontalAlignment = iTextSharp.text.pdf.PdfPCell.ALIGN_LEFT;
                tableh1.AddCell(cell);
                cell = new iTextSharp.text.pdf.PdfPCell(new iTextSharp.text.Phrase("\n"));
                cell.Border = 0;
                cell.HorizontalAlignment = iTextSharp.text.pdf.PdfPCell.ALIGN_LEFT;
                tableh1.AddCell(cell);
                if (dtd.Rows[0]["Client_Bank_Detail"].ToString() != "" && dtd.Rows[0]["Client_Bank_Detail"].ToString() != null)
                {
                    cell = new iTextSharp.text.pdf.PdfPCell(new iTextSharp.text.Phrase(new iTextSharp.text.Phrase(dtd.Rows[0]["Client_Bank_Detail"].ToString(), Times_New_Roman)));
                    cell.Border = 0;
                    cell.HorizontalAlignment = iTextSharp.text.pdf.PdfPCell.ALIGN_LEFT;
                    tableh1.AddCell(cell);
                }

                doc.Add(tableh1);
                tableh1 = new iTextSharp.text.pdf.PdfPTable(2);

                tableh1.SetWidths(new float[] { 0.2f, 1f });
                tableh1.TotalWidth = 560;
                tableh1.LockedWidth = true;
                tableh1.SpacingAfter = 0;
                cell = new iTextSharp.text.pdf.PdfPCell(new iTextSharp.text.Phrase(new iTextSharp.text.Phrase("Payment Method", Times_New_Roman)));
                cell.Border = 0;
                cell.HorizontalAlignment = iTextSharp.text.pdf.PdfPCell.ALIGN_LEFT;
                tableh1.AddCell(cell);
                cell = new iTextSharp.text.pdf.PdfPCell(new iTextSharp.text.Phrase(new iTextSharp.text.Phrase(dtd.Rows[0]["Payment_Method"].ToString(), Times_New_Roman)));
                cell.Border = 0;
                cell.HorizontalAlignment = iTextSharp.text.pdf.PdfPCell.ALIGN_LEFT;
                tableh1.AddCell(cell);
                cell = new iTextSharp.text.pdf.PdfPCell(new iTextSharp.text.Phrase(new iTextSharp.text.Phrase("Amount", Times_New_Roman)));
                cell.Border = 0;
                cell.HorizontalAlignment = iTextSharp.text.pdf.PdfPCell.ALIGN_LEFT;
                tableh1.AddCell(cell);
                cell = new iTextSharp.text.pdf.PdfPCell(new iTextSharp.text.Phrase(new iTextSharp.text.Phrase(dtd.Rows[0]["Amount"].ToString(), Times_New_Roman)));
                cell.Border = 0;
                cell.HorizontalAlignment = iTextSharp.text.pdf.PdfPCell.ALIGN_LEFT;
                tableh1.AddCell(cell);
                double gt = Convert.ToDouble(dtd.Rows[0]["Amount"].ToString());
                cell = new iTextSharp.text.pdf.PdfPCell(new iTextSharp.text.Phrase(new iTextSharp.text.Phrase("Amount Words", Times_New_Roman)));
                cell.Border = 0;
                cell.HorizontalAlignment = iTextSharp.text.pdf.PdfPCell.ALIGN_LEFT;
                tableh1.AddCell(cell);
                cell = new iTextSharp.text.pdf.PdfPCell(new iTextSharp.text.Phrase(new iTextSharp.text.Phrase(Comman.capitalization(constNumtoLetter.ConvertMyword(Convert.ToInt32(gt)).ToString().ToUpper()), Times_New_Roman)));
                cell.Border = 0;
                cell.HorizontalAlignment = iTextSharp.text.pdf.PdfPCell.ALIGN_LEFT;
                tableh1.AddCell(cell);

                cell = new iTextSharp.text.pdf.PdfPCell(new iTextSharp.text.Phrase(new iTextSharp.text.Phrase("Ref No.", Times_New_Roman)));
                cell.Border = 0;
                cell.HorizontalAlignment = iTextSharp.text.pdf.PdfPCell.ALIGN_LEFT;
                tableh1.AddCell(cell);
                cell = new iTextSharp.text.pdf.PdfPCell(new iTextSharp.text.Phrase("", Times_New_Roman));
                cell.Border = 0;
                cell.HorizontalAlignment = iTextSharp.text.pdf.PdfPCell.ALIGN_LEFT;
                tableh1.AddCell(cell);
                cell = new iTextSharp.text.pdf.PdfPCell(new iTextSharp.text.Phrase(new iTextSharp.text.Phrase("Bank", Times_New_Roman)));
                cell.Border = 0;
                cell.HorizontalAlignment = iTextSharp.text.pdf.PdfPCell.ALIGN_LEFT;
                tableh1.AddCell(cell);
                cell = new iTextSharp.text.pdf.PdfPCell(new iTextSharp.text.Phrase(new iTextSharp.text.Phrase(dtd.Rows[0]["Client_Bank"].ToString(), Times_New_Roman)));
                cell.Border = 0;
                cell.HorizontalAlignment = iTextSharp.text.pdf.PdfPCell.ALIGN_LEFT;
                tableh1.AddCell(cell);

                cell = new iTextSharp.text.pdf.PdfPCell(new iTextSharp.text.Phrase(new iTextSharp.text.Phrase("Details of Bills:", Times_New_Roman_Bold)));
                cell.Border = 0;
                cell.HorizontalAlignment = iTextSharp.text.pdf.PdfPCell.ALIGN_LEFT;
                tableh1.AddCell(cell);
                cell = new iTextSharp.text.pdf.PdfPCell(new iTextSharp.text.Phrase("\n"));
                cell.Border = 0;
                cell.HorizontalAlignment = iTextSharp.text.pdf.PdfPCell.ALIGN_LEFT;
                tableh1.AddCell(cell);
                doc.Add(tableh1);

                if (dtd.Rows[0]["Purchase_On"].ToString() == "1")
                {
                    DataTable dta = new DataTable();
                    long purchaseInvoiceId = Convert.ToInt64(dtd.Rows[0]["Purchase_Invoice_ID"].ToString());
                    DataTable dtanew = Database.Select("select Invoice_Date as 'Date',Total_Taxable,Total(Total_IGST + Total_CGST +Total_CGST+Total_CESS),Total from Invoice_Purchase where Invoice_ID = " + purchaseInvoiceId + " and Company_ID = " + Company_ID + "");


                    tableh1 = new iTextSharp.text.pdf.PdfPTable(6);
                    tableh1.TotalWidth = 560;
                    tableh1.LockedWidth = true;
                    tableh1.SpacingAfter = 0;
                    cell = new iTextSharp.text.pdf.PdfPCell(new iTextSharp.text.Phrase(new iTextSharp.text.Phrase("Document No.", Times_New_Roman_Bold)));
                    cell.Border = 0;
                    cell.HorizontalAlignment = iTextSharp.text.pdf.PdfPCell.ALIGN_LEFT;
                    tableh1.AddCell(cell);
                    cell = new iTextSharp.text.pdf.PdfPCell(new iTextSharp.text.Phrase(new iTextSharp.text.Phrase("Bill Date", Times_New_Roman_Bold)));
                    cell.Border = 0;
                    cell.HorizontalAlignment = iTextSharp.text.pdf.PdfPCell.ALIGN_LEFT;
                    tableh1.AddCell(cell);
                    cell = new iTextSharp.text.pdf.PdfPCell(new iTextSharp.text.Phrase(new iTextSharp.text.Phrase("Bill No.", Times_New_Roman_Bold)));
                    cell.Border = 0;
                    cell.HorizontalAlignment = iTextSharp.text.pdf.PdfPCell.ALIGN_LEFT;
                    tableh1.AddCell(cell);
                    cell = new iTextSharp.text.pdf.PdfPCell(new iTextSharp.text.Phrase(new iTextSharp.text.Phrase("Taxable Value", Times_New_Roman_Bold)));
                    cell.Border = 0;
                    cell.HorizontalAlignment = iTextSharp.text.pdf.PdfPCell.ALIGN_LEFT;
                    tableh1.AddCell(cell);
                    cell = new iTextSharp.text.pdf.PdfPCell(new iTextSharp.text.Phrase(new iTextSharp.text.Phrase("Total Tax", Times_New_Roman_Bold)));
                    cell.Border = 0;
                    cell.HorizontalAlignment = iTextSharp.text.pdf.PdfPCell.ALIGN_LEFT;
                    tableh1.AddCell(cell);
                    cell = new iTextSharp.text.pdf.PdfPCell(new iTextSharp.text.Phrase(new iTextSharp.text.Phrase("Total", Times_New_Roman_Bold)));
                    cell.Border = 0;
                    cell.HorizontalAlignment = iTextSharp.text.pdf.PdfPCell.ALIGN_LEFT;
                    tableh1.AddCell(cell);

                    cell = new iTextSharp.text.pdf.PdfPCell(new iTextSharp.text.Phrase(new iTextSharp.text.Phrase(dtd.Rows[0]["Print_ID"].ToString(), Times_New_Roman)));
                    cell.Border = 0;
                    cell.HorizontalAlignment = iTextSharp.text.pdf.PdfPCell.ALIGN_LEFT;
                    tableh1.AddCell(cell);
                    cell = new iTextSharp.text.pdf.PdfPCell(new iTextSharp.text.Phrase(new iTextSharp.text.Phrase(Convert.ToDateTime(dtanew.Rows[0]["Date"]).ToShortDateString(), Times_New_Roman)));
                    cell.Border = 0;
                    cell.HorizontalAlignment = iTextSharp.text.pdf.PdfPCell.ALIGN_LEFT;
                    tableh1.AddCell(cell);
                    cell = new iTextSharp.text.pdf.PdfPCell(new iTextSharp.text.Phrase(new iTextSharp.text.Phrase(dtd.Rows[0]["Purchase_Invoice_ID"].ToString(), Times_New_Roman)));
                    cell.Border = 0;
                    cell.HorizontalAlignment = iTextSharp.text.pdf.PdfPCell.ALIGN_LEFT;
                    tableh1.AddCell(cell);
                    cell = new iTextSharp.text.pdf.PdfPCell(new iTextSharp.text.Phrase(new iTextSharp.text.Phrase(Convert.ToDouble(dtanew.Rows[0][1].ToString()).ToString("N" + 2), Times_New_Roman)));
                    cell.Border = 0;
                    cell.HorizontalAlignment = iTextSharp.text.pdf.PdfPCell.ALIGN_LEFT;
                    tableh1.AddCell(cell);
                    cell = new iTextSharp.text.pdf.PdfPCell(new iTextSharp.text.Phrase(new iTextSharp.text.Phrase(Convert.ToDouble(dtanew.Rows[0][2].ToString()).ToString("N" + 2), Times_New_Roman)));
                    cell.Border = 0;
                    cell.HorizontalAlignment = iTextSharp.text.pdf.PdfPCell.ALIGN_LEFT;
                    tableh1.AddCell(cell);
                    cell = new iTextSharp.text.pdf.PdfPCell(new iTextSharp.text.Phrase(new iTextSharp.text.Phrase(Convert.ToDouble(dtanew.Rows[0][3].ToString()).ToString("N" + 2), Times_New_Roman)));
                    cell.Border = 0;
                    cell.HorizontalAlignment = iTextSharp.text.pdf.PdfPCell.ALIGN_LEFT;
                    tableh1.AddCell(cell);
                    cell = new iTextSharp.text.pdf.PdfPCell();
                    cell.Colspan = 6;
                    cell.Border = 0;
                    cell.HorizontalAlignment = iTextSharp.text.pdf.PdfPCell.ALIGN_LEFT;
                    tableh1.AddCell(cell);
                    cell = new iTextSharp.text.pdf.PdfPCell();
                    cell.Colspan = 6;
                    cell.Border = 0;
                    cell.HorizontalAlignment = iTextSharp.text.pdf.PdfPCell.ALIGN_LEFT;
                    tableh1.AddCell(cell);
                    doc.Add(tableh1);
                }

                tableh1 = new iTextSharp.text.pdf.PdfPTable(1);
                tableh1.TotalWidth = 560;
                tableh1.LockedWidth = true;
                tableh1.SpacingAfter = 0;
                cell = new iTextSharp.text.pdf.PdfPCell(new iTextSharp.text.Phrase("\n"));
                cell.Border = 0;
                cell.HorizontalAlignment = iTextSharp.text.pdf.PdfPCell.ALIGN_LEFT;
                tableh1.AddCell(cell);
                cell = new iTextSharp.text.pdf.PdfPCell(new iTextSharp.text.Phrase(new iTextSharp.text.Phrase("Remarks : " + dtd.Rows[0]["Remark"].ToString(), Times_New_Roman)));
                cell.Border = 0;
                cell.HorizontalAlignment = iTextSharp.text.pdf.PdfPCell.ALIGN_LEFT;
                tableh1.AddCell(cell);
                cell = new iTextSharp.text.pdf.PdfPCell(new iTextSharp.text.Phrase("\n"));
                cell.Border = 0;
                cell.HorizontalAlignment = iTextSharp.text.pdf.PdfPCell.ALIGN_LEFT;
                tableh1.AddCell(cell);
                cell = new iTextSharp.text.pdf.PdfPCell(new iTextSharp.text.Phrase("\n"));
                cell.Border = 0;
                cell.HorizontalAlignment = iTextSharp.text.pdf.PdfPCell.ALIGN_LEFT;
                tableh1.AddCell(cell);
                cell = new iTextSharp.text.pdf.PdfPCell(new iTextSharp.text.Phrase("Authorized Signatory", Times_New_Roman));
                cell.Border = 0;
                cell.HorizontalAlignment = iTextSharp.text.pdf.PdfPCell.ALIGN_LEFT;
                tableh1.AddCell(cell);
                doc.Add(tableh1);
                doc.Close();
                if (mess.ToString() == "regenerate")
                {

                    MessageBox.Show("Re-Generate Successfully");
                }
            }
            catch (Exception eee)
            {
                doc.Close();
                MessageBox.Show("Generate Fail please Check Company Logo.Or set Company Logo.");
                System.IO.File.AppendAllText(@file, Environment.NewLine + Environment.NewLine + DateTime.Now + "     " + eee.GetType() + Environment.NewLine + eee.Message.ToString() + eee.StackTrace.Substring(eee.StackTrace.LastIndexOf(' ')));
            }
            finally { voucherFile?.Dispose(); }
        }
        private void deleteAllBankManagementToolStripMenuItem_Click(object sender, EventArgs e)
        {
            try
            {
                if (deleteOperationToolStripMenuItem.CheckState == CheckState.Checked)
                {
                    if (MessageBox.Show("Are you sure to delete this from Bank Account And  Account Ledger?", "Confirm", MessageBoxButtons.YesNo, MessageBoxIcon.Question) == DialogResult.Yes)
                    {
                        bool boo1 = false;
                        bool boo2 = false;
                        if (Convert.ToInt64(Database.selectCount(@"select Count(*) from BLedger Where BLedger_ID = " + Company_ID + " ").ToString()) > 0)
                        {
                            if (Convert.ToInt64(Database.Delete(@"delete from BLedger Where BLedger_ID = " + Company_ID + " ")) > 0)
                            {
                                boo1 = true;
                            }
                        }
                        else
                        {
                            boo1 = true;
                        }
                        if (Convert.ToInt64(Database.selectCount(@"select Count(*) from Bank_Ledger Where Bank_ID = " + Company_ID + "  ").ToString()) > 0)
                        {
                            if (Convert.ToInt64(Database.Delete(@"delete from Bank_Ledger Where Bank_ID = " + Company_ID + " ")) > 0)
                            {
                                boo2 = true;
                            }
                        }
                        else
                        {
                            boo2 = true;
                        }
                        if (boo2 && boo1 != false)
                        {
                            MessageBox.Show("Successfully Delete  Balance and Ledger For this Bank.");
                        }
                        else
                        {
                            MessageBox.Show("Fail Delete Balance and Ledger For this Bank.");
                        }
                        selectData36();
                        addBankLedger();
                    }
                }
                else
                {
                    MessageBox.Show("Delete Operation has fail because Delete Operation is disable.");
                }
            }
            catch (Exception ea)
            {
                MessageBox.Show(ea.GetType() + " ||  " + ea.Message.ToString());
            }
        }
        private void toolStripComboBox10_SelectedIndexChanged(object sender, EventArgs e)
        {
            try
            {
                if (toolStripComboBox10.Text.ToString() != "")
                {
                    pagecounnterItem8 = 0;
                    pagerecordItem8 = Convert.ToInt32(toolStripComboBox10.Text.ToString());
                    selectData38();

                }
            }
            catch (Exception ea)
            {
                System.IO.File.AppendAllText(@file, Environment.NewLine + Environment.NewLine + DateTime.Now + "     " + ea.GetType() + Environment.NewLine + ea.Message.ToString() + ea.StackTrace.Substring(ea.StackTrace.LastIndexOf(' ')));
            }
        }

        private void expensesReportWithGroupByCategoryDateWiseToolStripMenuItem_Click(object sender, EventArgs e)
        {
            try
            {
                CatagoryReport frms = new CatagoryReport(Company_ID);
                frms.ShowDialog();
            }
            catch (Exception ea)
            {
                MessageBox.Show(ea.GetType() + "\n" + ea.Message.ToString());
            }
        }
        private void invoiceToolStripMenuItem_Click(object sender, EventArgs e)
        {
            ResetPrefixLastInvoice fr = new ResetPrefixLastInvoice("Invoice", Company_ID);
            fr.ShowDialog();
            setprifix();
        }

        private void receiptToolStripMenuItem_Click(object sender, EventArgs e)
        {
            ResetPrefixLastInvoice fr = new ResetPrefixLastInvoice("Receipt", Company_ID);
            fr.ShowDialog();
        }
        private void expensesToolStripMenuItem_Click(object sender, EventArgs e)
        {
            ResetPrefixLastInvoice fr = new ResetPrefixLastInvoice("Expenses", Company_ID);
            fr.ShowDialog();
        }

        private void dataGridView9_Resize(object sender, EventArgs e)
        {
            if (dataGridView9.ColumnCount >= 4)
            {
                label129.Location = new Point(dataGridView9.GetColumnDisplayRectangle(1, true).Location.X + 10, label129.Location.Y);
                label130.Location = new Point(dataGridView9.GetColumnDisplayRectangle(2, true).Location.X + 10, label130.Location.Y);
                label131.Location = new Point(dataGridView9.GetColumnDisplayRectangle(3, true).Location.X + 10, label131.Location.Y);
            }
        }

        private void dataGridView9_ColumnWidthChanged(object sender, DataGridViewColumnEventArgs e)
        {
            if (dataGridView9.ColumnCount >= 4)
            {
                label129.Location = new Point(dataGridView9.GetColumnDisplayRectangle(1, true).Location.X + 10, label129.Location.Y);
                label130.Location = new Point(dataGridView9.GetColumnDisplayRectangle(2, true).Location.X + 10, label130.Location.Y);
                label131.Location = new Point(dataGridView9.GetColumnDisplayRectangle(3, true).Location.X + 10, label131.Location.Y);
            }
        }

        private void toolStripButton72_Click(object sender, EventArgs e)
        {
            WidrawDepositTransfer fr = new WidrawDepositTransfer(Company_ID, "Widraw");
            fr.ShowDialog();
        }
        private void toolStripButton73_Click(object sender, EventArgs e)
        {
            WidrawDepositTransfer fr = new WidrawDepositTransfer(Company_ID, "Deposit");
            fr.ShowDialog();
        }
        private void toolStripButton74_Click(object sender, EventArgs e)
        {
            WidrawDepositTransfer fr = new WidrawDepositTransfer(Company_ID, "");
            fr.ShowDialog();
        }

        private void button26_Click(object sender, EventArgs e)
        {

            extraData = new DataGridView();
            FillExtraData fr = new FillExtraData(extraData, Company_ID, this, "Add");
            fr.ShowDialog();
        }


        private void button27_Click(object sender, EventArgs e)
        {
            try
            {
                extraData = null;
            }
            catch { }
        }

        private void InitializeComponent()
        {
            DataGridViewTextBoxColumn C(string h) => new DataGridViewTextBoxColumn { HeaderText = h };
            DataGridView G(bool add, params DataGridViewColumn[] cs) { var g = new DataGridView { Dock = DockStyle.Fill, AllowUserToAddRows = add }; g.Columns.AddRange(cs); return g; }
            Label L(string t) => new Label { Text = t, AutoSize = true, Margin = new Padding(3, 6, 0, 0) };
            FlowLayoutPanel F(DockStyle d, params Control[] cs) { var f = new FlowLayoutPanel { Dock = d, AutoSize = true }; f.Controls.AddRange(cs); return f; }
            TabPage T(string t, params Control[] cs) { var tp = new TabPage(t); tp.Controls.AddRange(cs); return tp; }
            ToolStripButton B(string t, EventHandler h = null) => new ToolStripButton(t, null, h);
            ToolStrip S(params ToolStripItem[] items) { foreach (var b in items.OfType<ToolStripTextBox>()) b.TextBox.MinimumSize = new Size(150, 0); var ts = new ToolStrip(); ts.Items.AddRange(items); return ts; }
            DataGridViewComboBoxColumn A(string h, string n) => new DataGridViewComboBoxColumn { HeaderText = h, Name = n };
            this.toolStripStatusLabel1 = new ToolStripStatusLabel();
            this.toolStripStatusLabel2 = new ToolStripStatusLabel();
            this.toolStripStatusLabel2.LocationChanged += this.toolStripStatusLabel2_LocationChanged;
            this.clearToolStripMenuItem = new ToolStripMenuItem("Clear", null, this.clearToolStripMenuItem_Click);
            this.seeReportToolStripMenuItem = new ToolStripMenuItem("See Report", null, this.seeReportToolStripMenuItem_Click);
            this.downloadCurrentStatusIntoExcelToolStripMenuItem = new ToolStripMenuItem("Download Current Status Into Excel", null, this.downloadCurrentStatusIntoExcelToolStripMenuItem_Click);
            this.statusStrip1 = new StatusStrip();
            this.statusStrip1.Items.AddRange(new ToolStripItem[] { this.toolStripStatusLabel1, this.toolStripStatusLabel2, new ToolStripDropDownButton("Task") });
            ((ToolStripDropDownButton)this.statusStrip1.Items[2]).DropDownItems.AddRange(new ToolStripItem[] { this.clearToolStripMenuItem, this.seeReportToolStripMenuItem, new ToolStripMenuItem("See SMS Report", null, this.seeSMSReportToolStripMenuItem_Click), this.downloadCurrentStatusIntoExcelToolStripMenuItem });
            this.statusStrip1.SizeChanged += this.statusStrip1_SizeChanged;
            // menus
            this.enableDisableToolStripMenuItem = new ToolStripMenuItem("Disable");
            this.disableToolStripMenuItem = new ToolStripMenuItem("Disable");
            this.cashMemoToolStripMenuItem = new ToolStripMenuItem("Disable", null, this.cashMemoToolStripMenuItem_Click);
            this.deleteOperationToolStripMenuItem = new ToolStripMenuItem("Delete Operation", null, this.deleteOperationToolStripMenuItem_Click);
            this.invoiceToolStripMenuItem = new ToolStripMenuItem("Invoice", null, this.invoiceToolStripMenuItem_Click);
            this.receiptToolStripMenuItem = new ToolStripMenuItem("Receipt", null, this.receiptToolStripMenuItem_Click);
            this.expensesToolStripMenuItem = new ToolStripMenuItem("Expenses", null, this.expensesToolStripMenuItem_Click);
            this.deleteSalesInvoiceToolStripMenuItem = new ToolStripMenuItem("Delete Sales Invoice", null, this.deleteSalesInvoiceToolStripMenuItem_Click);
            this.deletePurchaseInvoiceToolStripMenuItem = new ToolStripMenuItem("Delete Purchase Invoice", null, this.deletePurchaseInvoiceToolStripMenuItem_Click);
            this.deleteEmailTemplateToolStripMenuItem = new ToolStripMenuItem("Delete Email Template", null, this.deleteEmailTemplateToolStripMenuItem_Click);
            this.deleteSMSTemplateToolStripMenuItem = new ToolStripMenuItem("Delete SMS Template", null, this.deleteSMSTemplateToolStripMenuItem_Click);
            this.deleteAccountBalanceToolStripMenuItem = new ToolStripMenuItem("Delete Account Balance", null, this.deleteAccountBalanceToolStripMenuItem_Click);
            this.deleteInventoryManagementToolStripMenuItem = new ToolStripMenuItem("Delete Inventory Management", null, this.deleteInventoryManagementToolStripMenuItem_Click);
            this.deleteBankAccountToolStripMenuItem = new ToolStripMenuItem("Delete Bank Account", null, this.deleteBankAccountToolStripMenuItem_Click);
            this.deleteAllBankManagementToolStripMenuItem = new ToolStripMenuItem("Delete All Bank Management", null, this.deleteAllBankManagementToolStripMenuItem_Click);
            this.deleteSMTPSettingToolStripMenuItem = new ToolStripMenuItem("Delete SMTP Setting", null, this.deleteSMTPSettingToolStripMenuItem_Click);
            this.deleteAllSMSURLAPISettingToolStripMenuItem = new ToolStripMenuItem("Delete All SMS URL API Setting", null, this.deleteAllSMSURLAPISettingToolStripMenuItem_Click);
            this.deleteAllContactToolStripMenuItem = new ToolStripMenuItem("Delete All Contact", null, this.deleteAllContactToolStripMenuItem_Click);
            this.deleteAllItemToolStripMenuItem = new ToolStripMenuItem("Delete All Item", null, this.deleteAllItemToolStripMenuItem_Click);
            this.deleteAllReceiptToolStripMenuItem = new ToolStripMenuItem("Delete All Receipt", null, this.deleteAllReceiptToolStripMenuItem_Click);
            this.deleteAllToolStripMenuItem = new ToolStripMenuItem("Delete All", null, this.deleteAllToolStripMenuItem_Click);
            this.deleteOperationToolStripMenuItem1 = new ToolStripMenuItem("Delete", null, this.deleteSalesInvoiceToolStripMenuItem, this.deletePurchaseInvoiceToolStripMenuItem, this.deleteEmailTemplateToolStripMenuItem, this.deleteSMSTemplateToolStripMenuItem,
                this.deleteAccountBalanceToolStripMenuItem, this.deleteInventoryManagementToolStripMenuItem, this.deleteBankAccountToolStripMenuItem, this.deleteAllBankManagementToolStripMenuItem,
                this.deleteSMTPSettingToolStripMenuItem, this.deleteAllSMSURLAPISettingToolStripMenuItem, this.deleteAllContactToolStripMenuItem, this.deleteAllItemToolStripMenuItem, this.deleteAllReceiptToolStripMenuItem, this.deleteAllToolStripMenuItem) { Visible = false };
            this.createBulkSalesInvoiceWithMultipleItemToolStripMenuItem = new ToolStripMenuItem("Create Bulk Sales Invoice With Multiple Item", null, this.createBulkSalesInvoiceWithMultipleItemToolStripMenuItem_Click);
            this.createBulkPurchaseInvoiceWithMultipleItemToolStripMenuItem = new ToolStripMenuItem("Create Bulk Purchase Invoice With Multiple Item", null, this.createBulkPurchaseInvoiceWithMultipleItemToolStripMenuItem_Click);
            this.createBulkExpensesToolStripMenuItem = new ToolStripMenuItem("Create Bulk Expenses", null, this.createBulkExpensesToolStripMenuItem_Click);
            this.createBulkReceiptToolStripMenuItem = new ToolStripMenuItem("Create Bulk Receipt", null, this.createBulkReceiptToolStripMenuItem_Click);
            this.uploadBulkItemsToolStripMenuItem = new ToolStripMenuItem("Upload Bulk Items", null, this.uploadBulkItemsToolStripMenuItem_Click);
            this.activeToolStripMenuItem = new ToolStripMenuItem("Active", null, this.activeToolStripMenuItem_Click);
            this.editToolStripMenuItem3 = new ToolStripMenuItem("Edit", null, this.editToolStripMenuItem3_Click);
            this.addToolStripMenuItem4 = new ToolStripMenuItem("Add", null, this.addToolStripMenuItem4_Click);
            this.expensesReportWithGroupByCategoryDateWiseToolStripMenuItem = new ToolStripMenuItem("Expenses Report With Group By Category Date Wise", null, this.expensesReportWithGroupByCategoryDateWiseToolStripMenuItem_Click);
            this.menuStrip1 = new MenuStrip();
            this.menuStrip1.Items.AddRange(new ToolStripItem[] {
                new ToolStripMenuItem("Setting", null, new ToolStripMenuItem("Item Price List", null, this.enableDisableToolStripMenuItem), new ToolStripMenuItem("JSON", null, this.disableToolStripMenuItem), new ToolStripMenuItem("Cash Memo", null, this.cashMemoToolStripMenuItem), this.deleteOperationToolStripMenuItem, new ToolStripMenuItem("Email Template", null, this.emailTemplateToolStripMenuItem_Click),
                    new ToolStripMenuItem("SMS Template", null, this.sMSTemplateToolStripMenuItem_Click), new ToolStripMenuItem("SMTP Setting", null, this.sMTPSettingToolStripMenuItem_Click), new ToolStripMenuItem("SMS URL API Setting", null, this.sMSURLAPISettingToolStripMenuItem_Click), new ToolStripMenuItem("WhatsApp Setting", null, this.whatsAppSettingToolStripMenuItem_Click), new ToolStripMenuItem("Reset Prefix", null, this.invoiceToolStripMenuItem, this.receiptToolStripMenuItem, this.expensesToolStripMenuItem)),
                new ToolStripMenuItem("Bulk", null, this.createBulkSalesInvoiceWithMultipleItemToolStripMenuItem, this.createBulkPurchaseInvoiceWithMultipleItemToolStripMenuItem, this.createBulkExpensesToolStripMenuItem, this.createBulkReceiptToolStripMenuItem, this.uploadBulkItemsToolStripMenuItem),
                new ToolStripMenuItem("Bank Format", null, this.activeToolStripMenuItem, this.editToolStripMenuItem3, this.addToolStripMenuItem4),
                new ToolStripMenuItem("Report", null, this.expensesReportWithGroupByCategoryDateWiseToolStripMenuItem, new ToolStripMenuItem("Find Customer Who Never Purchase From You", null, this.findCustomerToolStripMenuItem_Click), new ToolStripMenuItem("Production Report", null, this.productionReportToolStripMenuItem_Click)),
                new ToolStripMenuItem("Quotation", null, this.quotationToolStripMenuItem_Click), this.deleteOperationToolStripMenuItem1 });
            // main toolbar; OpenCompany_Load inserts the bulk SMS "All" box at index 17
            this.toolStripButton72 = B("Withdraw", this.toolStripButton72_Click);
            this.toolStripButton73 = B("Deposit", this.toolStripButton73_Click);
            this.toolStripButton74 = B("Transfer", this.toolStripButton74_Click);
            this.toolStripButton76 = B("Export Purchase", this.toolStripButton76_Click);
            this.toolStripButton77 = B("Export Purchase CSV", this.toolStripButton77_Click);
            this.toolStripButton78 = B("Export Sales CSV", this.toolStripButton78_Click);
            this.toolStripButton79 = B("PDF Backup", this.toolStripButton79_Click);
            this.toolStripButton45 = B("Search", this.toolStripButton45_Click);
            this.toolStripButton50 = new ToolStripButton("Inventory Notes") { CheckOnClick = true };
            this.toolStripComboBox8 = new ToolStripComboBox();
            this.toolStripButton57 = B("Send Bulk Email", this.toolStripButton57_Click);
            this.toolStripComboBox9 = new ToolStripComboBox();
            this.toolStripComboBox9.DropDown += this.toolStripComboBox9_DropDown;
            this.toolStripButton93 = B("Send Bulk SMS", this.toolStripButton93_Click);
            this.toolStrip2 = S(this.toolStripButton72, this.toolStripButton73, this.toolStripButton74, new ToolStripSeparator(), this.toolStripButton76, this.toolStripButton77, this.toolStripButton78,
                new ToolStripSeparator(), this.toolStripButton79, new ToolStripLabel("Inventory"), this.toolStripButton45, this.toolStripButton50, new ToolStripSeparator(), new ToolStripLabel("Email Template"), this.toolStripComboBox8, this.toolStripButton57, new ToolStripLabel("SMS"), this.toolStripComboBox9, this.toolStripButton93);
            // items
            this.toolStripTextBox1 = new ToolStripTextBox();
            this.toolStripButton5 = B("Search", this.toolStripButton5_Click);
            this.toolStripLabel1 = new ToolStripLabel("0 To 0");
            this.textBox2 = new TextBox();
            this.textBox3 = new TextBox();
            this.Column15 = A("Action", "Column15");
            this.dataGridView5 = G(false, new DataGridViewCheckBoxColumn { HeaderText = "" }, this.Column15);
            // contacts
            this.toolStripTextBox2 = new ToolStripTextBox();
            this.toolStripButton9 = B("Search", this.toolStripButton9_Click);
            this.toolStripButton92 = B("Upload Bulk Contact", this.toolStripButton92_Click);
            this.toolStripLabel3 = new ToolStripLabel("0 To 0");
            this.Column16 = A("Action", "Column16");
            this.dataGridView6 = G(false, new DataGridViewCheckBoxColumn { HeaderText = "" }, this.Column16);
            // sales invoice
            this.comboBox1 = new ComboBox { Width = 200 };
            this.Invoice_IDtxt = new TextBox();
            this.dateTimePicker1 = new DateTimePicker();
            this.Referencetxt = new TextBox();
            this.dateTimePicker2 = new DateTimePicker();
            this.comboBox2 = new ComboBox();
            this.Billingtxt = new TextBox();
            this.Shippingtxt = new TextBox();
            this.GSTIN = new TextBox();
            this.B2B = new TextBox();
            this.TCS1 = new Label { Text = "TCS", AutoSize = true };
            this.TCS2 = new TextBox();
            this.EOGSTIN = new TextBox();
            this.EMID = new TextBox();
            this.linkLabel2 = new LinkLabel { Text = "Add Contact", AutoSize = true };
            this.linkLabel2.LinkClicked += this.linkLabel2_LinkClicked;
            this.linkLabel4 = new LinkLabel { Text = "Refresh", AutoSize = true };
            this.linkLabel4.LinkClicked += this.linkLabel4_LinkClicked;
            this.button26 = new Button { Text = "Extra Data" };
            this.button26.Click += this.button26_Click;
            this.button27 = new Button { Text = "Clear Extra" };
            this.button27.Click += this.button27_Click;
            this.TotalInvoce = new TextBox();
            this.TotalDiscount = new TextBox();
            this.TotalTaxable = new TextBox();
            this.TotalIGST = new TextBox();
            this.TotalCGST = new TextBox();
            this.TotalSGST = new TextBox();
            this.TotalCESS = new TextBox();
            this.TotalGrand = new TextBox();
            this.button1 = new Button { Text = "Save" };
            this.button1.Click += this.button1_Click;
            this.Combo1 = A("Item", "Combo1");
            this.dataGridView3 = G(true, this.Combo1, C("Notes"), C("Type"), C("HSN/SAC"), C("QTY"), C("Rate"), C("Discount"), C("Total Discount"), C("Taxable Value"), C("CGST %"), C("CGST"), C("SGST %"), C("SGST"), C("IGST %"), C("IGST"), C("CESS %"), C("CESS"), C("Total"), C("Item Notes"));
            this.dataGridView3.MouseClick += this.dataGridView3_MouseClick;
            this.dataGridView3.CellValueChanged += this.dataGridView3_CellValueChanged;
            Comman.ComboCells(this.dataGridView3);
            this.dataGridView3.Columns[1].Visible = false;
            this.textBox1 = new TextBox { Location = new Point(11, 8) };
            this.label56 = new Label { Text = "0", Location = new Point(11, 32), AutoSize = true };
            this.button5 = new Button { Location = new Point(11, 54), Width = 150 };
            this.button5.Click += this.button5_Click;
            this.panel1 = new Panel { Size = new Size(180, 110), BorderStyle = BorderStyle.FixedSingle, Visible = false };
            this.panel1.Controls.AddRange(new Control[] { this.textBox1, this.label56, this.button5 });
            this.panel5 = new Panel { Size = new Size(180, 90), Visible = false };
            // purchase invoice
            this.comboBox3 = new ComboBox { Width = 200 };
            this.PurchaseInvoiceID = new TextBox();
            this.dateTimePicker4 = new DateTimePicker();
            this.PurchaseReference = new TextBox();
            this.dateTimePicker3 = new DateTimePicker();
            this.comboBox4 = new ComboBox();
            this.linkLabel1 = new LinkLabel { Text = "Add Contact", AutoSize = true };
            this.linkLabel1.LinkClicked += this.linkLabel1_LinkClicked;
            this.linkLabel3 = new LinkLabel { Text = "Refresh", AutoSize = true };
            this.linkLabel3.LinkClicked += this.linkLabel3_LinkClicked;
            this.PurchaseTotal = new Label { AutoSize = true };
            this.PurchaseTotalDiscount = new Label { AutoSize = true };
            this.PurchaseGST = new Label { AutoSize = true };
            this.PurchaseTotalTaxable = new TextBox();
            this.PurchaseTotalIGST = new TextBox();
            this.PurchaseTotalCGST = new TextBox();
            this.PurchaseTotalSGST = new TextBox();
            this.PurchaseTotalCESS = new TextBox();
            this.PurchaseTotalGrand = new TextBox();
            this.button4 = new Button { Text = "Save" };
            this.button4.Click += this.button4_Click;
            this.Combo2 = A("Item", "Combo2");
            this.Discount = C("Discount");
            this.CGST = C("CGST %");
            this.SGST = C("SGST %");
            this.IGST = C("IGST %");
            this.CESS = C("CESS %");
            this.dataGridView4 = G(true, this.Combo2, C("Notes"), C("Type"), C("HSN/SAC"), C("QTY"), C("Rate"), this.Discount, C("Total Discount"), C("Taxable Value"), this.CGST, C("CGST"), this.SGST, C("SGST"), this.IGST, C("IGST"), this.CESS, C("CESS"), C("Total"), C("Item Notes"));
            this.dataGridView4.Columns[1].Visible = false;
            this.dataGridView4.CellValueChanged += this.dataGridView4_CellValueChanged;
            Comman.ComboCells(this.dataGridView4);
            this.dataGridView4.MouseClick += this.dataGridView4_MouseClick;
            // line adjust panels shown over the purchase grid (placed in form coordinates)
            this.textBox20 = new TextBox { Location = new Point(11, 28) };
            this.label109 = new Label { Text = "0", Location = new Point(120, 31), AutoSize = true };
            this.label110 = new Label { Text = "Total", Location = new Point(120, 8), AutoSize = true };
            this.label111 = new Label { Location = new Point(11, 8), AutoSize = true };
            this.label112 = new Label { Text = "X", Location = new Point(190, 4), AutoSize = true };
            this.label112.Click += this.label112_Click;
            this.button23 = new Button { Location = new Point(11, 77), Width = 150 };
            this.button23.Click += this.button23_Click;
            this.panel7 = new Panel { Size = new Size(210, 110), BorderStyle = BorderStyle.FixedSingle, Visible = false };
            this.panel7.Controls.AddRange(new Control[] { this.textBox20, this.label109, this.label110, this.label111, this.label112, this.button23 });
            this.textBox22 = new TextBox { Location = new Point(11, 20) };
            this.textBox21 = new TextBox { Location = new Point(11, 46) };
            this.textBox23 = new TextBox { Location = new Point(11, 72) };
            this.textBox21.Leave += this.textBox21_Leave;
            this.textBox22.Leave += this.textBox21_Leave;
            this.label114 = new Label { Text = "0", Location = new Point(130, 46), AutoSize = true };
            this.label116 = new Label { Text = "0", Location = new Point(130, 72), AutoSize = true };
            this.label119 = new Label { Text = "X", Location = new Point(195, 2), AutoSize = true };
            this.label119.Click += this.label119_Click;
            this.button24 = new Button { Text = "Reverse With QTY 1", Location = new Point(11, 100), Width = 150 };
            this.button24.Click += this.button24_Click;
            this.panel8 = new Panel { Size = new Size(218, 139), BorderStyle = BorderStyle.FixedSingle, Visible = false };
            this.panel8.Controls.AddRange(new Control[] { this.label119, this.textBox22, this.textBox21, this.textBox23, this.label114, this.label116, this.button24 });
            this.textBox24 = new TextBox { Location = new Point(11, 20) };
            this.textBox25 = new TextBox { Location = new Point(11, 46) };
            this.label123 = new Label { Text = "X", Location = new Point(195, 2), AutoSize = true };
            this.label123.Click += this.label119_Click;
            this.button25 = new Button { Location = new Point(11, 77), Width = 150 };
            this.button25.Click += this.button25_Click;
            this.panel9 = new Panel { Size = new Size(218, 139), BorderStyle = BorderStyle.FixedSingle, Visible = false };
            this.panel9.Controls.AddRange(new Control[] { this.label123, this.textBox24, this.textBox25, this.button25 });
            // sales list
            this.toolStripTextBox8 = new ToolStripTextBox();
            this.toolStripTextBox8.Click += this.toolStripTextBox8_Click;
            this.toolStripButton52 = new ToolStripButton("Search", null, this.toolStripButton52_Click) { CheckOnClick = true };
            this.toolStrip8 = S(new ToolStripLabel("From"), new ToolStripLabel("To"), this.toolStripTextBox8, this.toolStripButton52);
            this.toolStripTextBox4 = new ToolStripTextBox();
            this.toolStripButton24 = B("Search", this.toolStripButton24_Click);
            this.toolStripButton25 = B("First", this.salesPager_Click);
            this.toolStripButton26 = B("Previous", this.salesPager_Click);
            this.toolStripLabel7 = new ToolStripLabel("0 To 0");
            this.toolStripButton27 = B("Next", this.salesPager_Click);
            this.toolStripButton28 = B("Last", this.salesPager_Click);
            this.toolStripButton53 = new ToolStripButton("First", null, this.toolStripButton53_Click) { Enabled = false };
            this.toolStripButton54 = new ToolStripButton("Previous", null, this.toolStripButton54_Click) { Enabled = false };
            this.toolStripLabel19 = new ToolStripLabel("0 To 0");
            this.toolStripButton55 = new ToolStripButton("Next", null, this.toolStripButton55_Click) { Enabled = false };
            this.toolStripButton56 = new ToolStripButton("Last", null, this.toolStripButton56_Click) { Enabled = false };
            this.toolStrip4 = S(this.toolStripTextBox4, this.toolStripButton24, new ToolStripSeparator(), this.toolStripButton25, this.toolStripButton26, this.toolStripLabel7, this.toolStripButton27, this.toolStripButton28, new ToolStripSeparator(), this.toolStripButton53, this.toolStripButton54, this.toolStripLabel19, this.toolStripButton55, this.toolStripButton56);
            this.toolStrip4.ItemClicked += this.toolStrip4_ItemClicked;
            this.TT = new TextBox(); this.TS = new TextBox(); this.TC = new TextBox(); this.TI = new TextBox(); this.TCE = new TextBox(); this.TTA = new TextBox(); this.TV = new TextBox();
            this.Column1 = A("Action", "Column1");
            this.Column1.Items.AddRange(new object[] { "Click Here", "PDF", "Edit", "JSON" });
            this.dataGridView2 = G(false, this.Column1);
            this.dataGridView2.CellValueChanged += this.dataGridView2_CellValueChanged;
            this.dataGridView2.CurrentCellDirtyStateChanged += this.dataGridView2_CurrentCellDirtyStateChanged;
            Comman.ComboCells(this.dataGridView2);
            // purchase list
            this.toolStripTextBox11 = new ToolStripTextBox();
            this.toolStripButton80 = new ToolStripButton("Search", null, this.toolStripButton80_Click) { CheckOnClick = true };
            this.toolStrip11 = S(new ToolStripLabel("From"), new ToolStripLabel("To"), this.toolStripTextBox11, this.toolStripButton80);
            this.toolStripTextBox3 = new ToolStripTextBox();
            this.toolStripButton17 = B("Search", this.toolStripButton17_Click);
            this.toolStripButton18 = B("First", this.purchasePager_Click);
            this.toolStripButton19 = B("Previous", this.purchasePager_Click);
            this.toolStripLabel5 = new ToolStripLabel("0 To 0");
            this.toolStripButton20 = B("Next", this.purchasePager_Click);
            this.toolStripButton21 = B("Last", this.purchasePager_Click);
            this.toolStripButton81 = new ToolStripButton("First", null, this.toolStripButton81_Click) { Enabled = false };
            this.toolStripButton82 = new ToolStripButton("Previous", null, this.toolStripButton82_Click) { Enabled = false };
            this.toolStripLabel26 = new ToolStripLabel("0 To 0");
            this.toolStripButton83 = new ToolStripButton("Next", null, this.toolStripButton83_Click) { Enabled = false };
            this.toolStripButton84 = new ToolStripButton("Last", null, this.toolStripButton84_Click) { Enabled = false };
            this.PTT = new TextBox(); this.PTS = new TextBox(); this.PTC = new TextBox(); this.PTI = new TextBox(); this.PTCE = new TextBox(); this.PTTA = new TextBox(); this.PTV = new TextBox();
            this.Column2 = A("Action", "Column2");
            this.Column2.Items.AddRange(new object[] { "Click Here", "Edit" });
            this.dataGridView1 = G(false, this.Column2);
            this.dataGridView1.CellValueChanged += this.dataGridView1_CellValueChanged;
            this.dataGridView1.CurrentCellDirtyStateChanged += this.dataGridView1_CurrentCellDirtyStateChanged;
            Comman.ComboCells(this.dataGridView1);
            // receipts
            this.toolStripTextBox12 = new ToolStripTextBox();
            this.toolStripButton85 = new ToolStripButton("Search", null, this.toolStripButton85_Click) { CheckOnClick = true };
            this.toolStrip12 = S(new ToolStripLabel("From"), new ToolStripLabel("To"), this.toolStripTextBox12, this.toolStripButton85);
            this.toolStripTextBox5 = new ToolStripTextBox();
            this.toolStripButton31 = B("Search", this.toolStripButton31_Click);
            this.toolStripButton32 = B("First", this.toolStripButton32_Click);
            this.toolStripButton33 = B("Previous", this.toolStripButton33_Click);
            this.toolStripLabel9 = new ToolStripLabel("0 To 0");
            this.toolStripButton34 = B("Next", this.toolStripButton34_Click);
            this.toolStripButton35 = B("Last", this.toolStripButton35_Click);
            this.toolStripButton86 = new ToolStripButton("First", null, this.toolStripButton86_Click) { Enabled = false };
            this.toolStripButton87 = new ToolStripButton("Previous", null, this.toolStripButton87_Click) { Enabled = false };
            this.toolStripLabel29 = new ToolStripLabel("0 To 0");
            this.toolStripButton88 = new ToolStripButton("Next", null, this.toolStripButton88_Click) { Enabled = false };
            this.toolStripButton89 = new ToolStripButton("Last", null, this.toolStripButton89_Click) { Enabled = false };
            this.Column3 = A("Action", "Column3");
            this.Column3.Items.AddRange(new object[] { "Open SAMPLE1", "Open SAMPLE2", "Re-Generate SAMPLE1", "Re-Generate SAMPLE2", "Delete" });
            this.dataGridView8 = G(false, this.Column3);
            this.dataGridView8.CellValueChanged += this.dataGridView8_CellValueChanged;
            this.dataGridView8.CurrentCellDirtyStateChanged += this.dataGridView8_CurrentCellDirtyStateChanged;
            Comman.ComboCells(this.dataGridView8);
            // expenses
            this.toolStripLabel22 = new ToolStripLabel("0 To 0");
            this.toolStripComboBox10 = new ToolStripComboBox();
            this.toolStripComboBox10.Items.AddRange(new object[] { "25", "50", "100", "500" });
            this.toolStripComboBox10.SelectedIndexChanged += this.toolStripComboBox10_SelectedIndexChanged;
            this.Column17 = A("Action", "Column17");
            this.Column17.Items.AddRange(new object[] { "Open PDF", "Re-Generate PDF", "Delete" });
            this.dataGridView15 = G(false, this.Column17);
            this.dataGridView15.CellValueChanged += this.dataGridView15_CellValueChanged;
            this.dataGridView15.CurrentCellDirtyStateChanged += this.dataGridView15_CurrentCellDirtyStateChanged;
            Comman.ComboCells(this.dataGridView15);
            // account balances
            this.toolStripTextBox6 = new ToolStripTextBox();
            this.toolStripButton38 = B("Search", this.toolStripButton38_Click);
            this.toolStripLabel11 = new ToolStripLabel("0 To 0");
            this.label33 = new Label { AutoSize = true };
            this.label129 = new Label { Location = new Point(0, 4), AutoSize = true };
            this.label130 = new Label { Location = new Point(0, 4), AutoSize = true };
            this.label131 = new Label { Location = new Point(0, 4), AutoSize = true };
            var panelTotals = new Panel { Dock = DockStyle.Bottom, Height = 24 };
            panelTotals.Controls.AddRange(new Control[] { this.label129, this.label130, this.label131 });
            this.Column4 = A("Action", "Column4");
            this.Column4.Items.AddRange(new object[] { "Click Here", "Show Ledger", "Adjust Balance", "Send SMS", "Send Whatsapp" });
            this.dataGridView9 = G(false, this.Column4);
            this.dataGridView9.CellValueChanged += this.dataGridView9_CellValueChanged;
            this.dataGridView9.CurrentCellDirtyStateChanged += this.dataGridView9_CurrentCellDirtyStateChanged;
            Comman.ComboCells(this.dataGridView9);
            this.dataGridView9.Resize += this.dataGridView9_Resize;
            this.dataGridView9.ColumnWidthChanged += this.dataGridView9_ColumnWidthChanged;
            // stock, stock ledger and bank accounts
            this.toolStripTextBox7 = new ToolStripTextBox();
            this.toolStripLabel13 = new ToolStripLabel("0 To 0");
            this.toolStripButton90 = B("Add Opening Stock", this.toolStripButton90_Click);
            this.toolStripButton91 = B("Email Stock", this.toolStripButton91_Click);
            this.Column5 = A("Action", "Column5");
            this.Column5.Items.AddRange(new object[] { "Click Here", "Adjust QTY" });
            this.dataGridView10 = G(false, this.Column5);
            this.dataGridView10.CellValueChanged += this.dataGridView10_CellValueChanged;
            this.dataGridView10.CurrentCellDirtyStateChanged += this.dataGridView10_CurrentCellDirtyStateChanged;
            Comman.ComboCells(this.dataGridView10);
            this.toolStripLabel15 = new ToolStripLabel("0 To 0");
            this.dataGridView14 = G(false);
            this.toolStripTextBox9 = new ToolStripTextBox();
            this.toolStripButton94 = B("Add Bank", this.toolStripButton94_Click);
            this.dataGridView16 = G(false);
            this.toolStripTextBox10 = new ToolStripTextBox();
            // quick invoice (dataGridView11 holds 28 fixed rows: name, value)
            this.comboBox5 = new ComboBox { Width = 200 }; this.comboBox6 = new ComboBox { Width = 200 }; this.dateTimePicker5 = new DateTimePicker(); this.textBox11 = new TextBox();
            this.textBox11.KeyPress += this.textBox11_KeyPress;
            this.button9 = new Button { Text = "By QTY" };
            this.button9.Click += this.button9_Click;
            this.comboBox8 = new ComboBox { Width = 200 }; this.comboBox7 = new ComboBox { Width = 200 }; this.dateTimePicker6 = new DateTimePicker(); this.textBox12 = new TextBox(); this.textBox13 = new TextBox();
            this.button16 = new Button { Text = "QTY + Total" };
            this.button16.Click += this.button16_Click;
            this.comboBox9 = new ComboBox { Width = 200 }; this.comboBox10 = new ComboBox { Width = 200 }; this.dateTimePicker7 = new DateTimePicker(); this.textBox14 = new TextBox(); this.textBox15 = new TextBox();
            this.button17 = new Button { Text = "Total + QTY" };
            this.button17.Click += this.button17_Click;
            this.comboBox11 = new ComboBox { Width = 200 }; this.comboBox12 = new ComboBox { Width = 200 }; this.dateTimePicker8 = new DateTimePicker(); this.textBox16 = new TextBox(); this.textBox17 = new TextBox();
            this.button18 = new Button { Text = "Rate + Billing" };
            this.button18.Click += this.button18_Click;
            this.button10 = new Button { Text = "Save" };
            this.button10.Click += this.button10_Click;
            this.dataGridView11 = G(false, C("Name"), C("Value"));
            // bulk invoices
            this.radioButton1 = new RadioButton { Text = "QTY", AutoSize = true };
            this.radioButton1.CheckedChanged += this.radioButton1_CheckedChanged;
            this.radioButton2 = new RadioButton { Text = "QTY + Billing Price", AutoSize = true };
            this.radioButton2.CheckedChanged += this.radioButton2_CheckedChanged;
            this.radioButton3 = new RadioButton { Text = "QTY + Billing Price (2)", AutoSize = true };
            this.radioButton3.CheckedChanged += this.radioButton3_CheckedChanged;
            this.radioButton4 = new RadioButton { Text = "Rate + Billing Price", AutoSize = true };
            this.radioButton4.CheckedChanged += this.radioButton4_CheckedChanged;
            this.comboBox13 = new ComboBox { Width = 200 };
            this.textBox19 = new TextBox();
            this.BrowseFile = new OpenFileDialog { Filter = "Excel|*.xls;*.xlsx" };
            this.button20 = new Button { Text = "Read" };
            this.button20.Click += this.button20_Click;
            this.button21 = new Button { Text = "Create", Enabled = false };
            this.button21.Click += this.button21_Click;
            this.button22 = new Button { Text = "Clear" };
            this.button22.Click += this.button22_Click;
            this.linkLabel9 = new LinkLabel { Text = "Browse", AutoSize = true };
            this.linkLabel9.LinkClicked += this.linkLabel9_LinkClicked;
            this.linkLabel10 = new LinkLabel { Text = "Sample Reverse", AutoSize = true };
            this.linkLabel10.LinkClicked += this.linkLabel10_LinkClicked;
            this.linkLabel11 = new LinkLabel { Text = "Sample Rate", AutoSize = true };
            this.linkLabel11.LinkClicked += this.linkLabel11_LinkClicked;
            this.linkLabel12 = new LinkLabel { Text = "Sample QTY", AutoSize = true };
            this.linkLabel12.LinkClicked += this.linkLabel12_LinkClicked;
            this.linkLabel13 = new LinkLabel { Text = "Export Success", AutoSize = true };
            this.linkLabel13.LinkClicked += this.linkLabel13_LinkClicked;
            this.linkLabel13.MouseHover += this.linkLabel13_MouseHover;
            this.linkLabel13.MouseLeave += this.linkLabel13_MouseLeave_1;
            this.linkLabel14 = new LinkLabel { Text = "Export Fail", AutoSize = true };
            this.linkLabel14.LinkClicked += this.linkLabel14_LinkClicked;
            this.linkLabel14.MouseHover += this.linkLabel14_MouseHover;
            this.linkLabel14.MouseLeave += this.linkLabel14_MouseLeave;
            this.label103 = new Label { Text = "0", AutoSize = true }; this.label104 = new Label { Text = "0", AutoSize = true }; this.label105 = new Label { Text = "0", AutoSize = true }; this.label106 = new Label { Text = "0", AutoSize = true }; this.label108 = new Label { Text = "0", AutoSize = true };
            this.dataGridView12 = G(false, C("Invoice"), C("Business Name"), C("User ID"), C("QTY"), C("Billing Price"), C("Company"));
            this.dataGridView13 = G(false, C("Invoice"), C("Business Name"), C("User ID"), C("QTY"), C("Billing Price"), C("Company"));
            this.dataGridView13.Dock = DockStyle.Bottom;
            this.dataGridView13.Height = 200;
            // monthly GST
            this.Column6 = A("Option", "Column6");
            this.Column6.Items.AddRange(new object[] { "Select Option", "GSTR-1 CSV", "GSTR-1 JSON", "GSTR-3B Excel", "GSTR-1 CSV Between Two Months", "GSTR-1 JSON Between Two Months" });
            this.dataGridView7 = G(false, this.Column6, C("Month"), C("Total Sales Invoice"), C("Sales Total"), C("Sales IGST"), C("Sales CGST"), C("Sales SGST"), C("Sales CESS"), C("Sales Total Tax"), C("Total Purchase Invoice"), C("Purchase Total"), C("Purchase IGST"), C("Purchase CGST"), C("Purchase SGST"), C("Purchase CESS"), C("Purchase Total Tax"), C("Difference"));
            this.dataGridView7.CellValueChanged += this.dataGridView7_CellValueChanged;
            this.dataGridView7.CurrentCellDirtyStateChanged += this.dataGridView7_CurrentCellDirtyStateChanged;
            Comman.ComboCells(this.dataGridView7);
            // tabs
            this.tabControl1 = new TabControl { Dock = DockStyle.Fill };
            this.tabControl1.TabPages.AddRange(new TabPage[] {
                T("Items", this.dataGridView5, F(DockStyle.Top, this.textBox2, this.textBox3), S(this.toolStripTextBox1, this.toolStripButton5, B("First", this.itemsPager_Click), B("Previous", this.itemsPager_Click), this.toolStripLabel1, B("Next", this.itemsPager_Click), B("Last", this.itemsPager_Click))),
                T("Contacts", this.dataGridView6, S(this.toolStripTextBox2, this.toolStripButton9, B("First", this.contactsPager_Click), B("Previous", this.contactsPager_Click), this.toolStripLabel3, B("Next", this.contactsPager_Click), B("Last", this.contactsPager_Click), this.toolStripButton92)),
                T("Sales Invoice", this.panel5, this.dataGridView3, F(DockStyle.Bottom, L("Total"), this.TotalInvoce, L("Discount"), this.TotalDiscount, L("Taxable"), this.TotalTaxable, L("IGST"), this.TotalIGST, L("CGST"), this.TotalCGST, L("SGST"), this.TotalSGST, L("CESS"), this.TotalCESS, L("Grand Total"), this.TotalGrand, this.button1),
                    F(DockStyle.Top, L("Customer"), this.comboBox1, this.linkLabel2, this.linkLabel4, L("Invoice No"), this.Invoice_IDtxt, L("Date"), this.dateTimePicker1, L("Reference"), this.Referencetxt, L("Due Date"), this.dateTimePicker2, L("Terms"), this.comboBox2, L("Billing"), this.Billingtxt, L("Shipping"), this.Shippingtxt, L("GSTIN"), this.GSTIN, L("B2B/B2C"), this.B2B, this.TCS1, this.TCS2, this.EOGSTIN, this.EMID, this.button26, this.button27)),
                T("Sales List", this.dataGridView2, F(DockStyle.Bottom, L("Invoices"), this.TT, L("SGST"), this.TS, L("CGST"), this.TC, L("IGST"), this.TI, L("CESS"), this.TCE, L("Total Tax"), this.TTA, L("Total"), this.TV), this.toolStrip4, this.toolStrip8),
                T("Purchase Invoice", this.dataGridView4, F(DockStyle.Bottom, L("Total"), this.PurchaseTotal, L("Discount"), this.PurchaseTotalDiscount, L("Taxable"), this.PurchaseTotalTaxable, L("IGST"), this.PurchaseTotalIGST, L("CGST"), this.PurchaseTotalCGST, L("SGST"), this.PurchaseTotalSGST, L("CESS"), this.PurchaseTotalCESS, L("GST"), this.PurchaseGST, L("Grand Total"), this.PurchaseTotalGrand, this.button4),
                    F(DockStyle.Top, L("Vendor"), this.comboBox3, this.linkLabel1, this.linkLabel3, L("Invoice No"), this.PurchaseInvoiceID, L("Date"), this.dateTimePicker4, L("Reference"), this.PurchaseReference, L("Due Date"), this.dateTimePicker3, L("Terms"), this.comboBox4)),
                T("Purchase List", this.dataGridView1, F(DockStyle.Bottom, L("Invoices"), this.PTT, L("SGST"), this.PTS, L("CGST"), this.PTC, L("IGST"), this.PTI, L("CESS"), this.PTCE, L("Total Tax"), this.PTTA, L("Total"), this.PTV),
                    S(this.toolStripTextBox3, this.toolStripButton17, new ToolStripSeparator(), this.toolStripButton18, this.toolStripButton19, this.toolStripLabel5, this.toolStripButton20, this.toolStripButton21, new ToolStripSeparator(), this.toolStripButton81, this.toolStripButton82, this.toolStripLabel26, this.toolStripButton83, this.toolStripButton84), this.toolStrip11),
                T("Receipts", this.dataGridView8, S(this.toolStripTextBox5, this.toolStripButton31, new ToolStripSeparator(), this.toolStripButton32, this.toolStripButton33, this.toolStripLabel9, this.toolStripButton34, this.toolStripButton35, new ToolStripSeparator(), this.toolStripButton86, this.toolStripButton87, this.toolStripLabel29, this.toolStripButton88, this.toolStripButton89), this.toolStrip12),
                T("Expenses", this.dataGridView15, S(this.toolStripTextBox10, B("Search", (s, e) => { pagecounnterItem8 = 0; if (toolStripTextBox10.Text.Trim() == "") selectData38(); else selectData39(toolStripTextBox10.Text.Trim()); }), this.toolStripLabel22, new ToolStripLabel("Rows"), this.toolStripComboBox10)),
                T("Stock", this.dataGridView10, S(this.toolStripTextBox7, B("First", this.stockPager_Click), B("Previous", this.stockPager_Click), this.toolStripLabel13, B("Next", this.stockPager_Click), B("Last", this.stockPager_Click), this.toolStripButton90, this.toolStripButton91)),
                T("Stock Ledger", this.dataGridView14, S(B("First", this.stockLedgerPager_Click), B("Previous", this.stockLedgerPager_Click), this.toolStripLabel15, B("Next", this.stockLedgerPager_Click), B("Last", this.stockLedgerPager_Click))),
                T("Bank Accounts", this.dataGridView16, S(this.toolStripTextBox9, this.toolStripButton94)),
                T("Account Balance", this.dataGridView9, panelTotals, F(DockStyle.Top, this.label33), S(this.toolStripTextBox6, this.toolStripButton38, B("First", this.balancePager_Click), B("Previous", this.balancePager_Click), this.toolStripLabel11, B("Next", this.balancePager_Click), B("Last", this.balancePager_Click))),
                T("Quick Invoice", this.dataGridView11, F(DockStyle.Top, this.button10),
                    F(DockStyle.Top, L("Customer"), this.comboBox11, L("Item"), this.comboBox12, this.dateTimePicker8, L("Rate"), this.textBox16, L("Billing Price"), this.textBox17, this.button18),
                    F(DockStyle.Top, L("Customer"), this.comboBox9, L("Item"), this.comboBox10, this.dateTimePicker7, L("Total"), this.textBox14, L("QTY"), this.textBox15, this.button17),
                    F(DockStyle.Top, L("Customer"), this.comboBox8, L("Item"), this.comboBox7, this.dateTimePicker6, L("QTY"), this.textBox12, L("Total"), this.textBox13, this.button16),
                    F(DockStyle.Top, L("Customer"), this.comboBox5, L("Item"), this.comboBox6, this.dateTimePicker5, L("QTY"), this.textBox11, this.button9)),
                T("Bulk Invoice", this.dataGridView12, this.dataGridView13, F(DockStyle.Top, this.label103, this.label104, this.label105, this.label106, this.label108, this.linkLabel13, this.linkLabel14),
                    F(DockStyle.Top, this.radioButton1, this.radioButton2, this.radioButton3, this.radioButton4, L("Item"), this.comboBox13, this.textBox19, this.linkLabel9, this.button20, this.button21, this.button22, this.linkLabel10, this.linkLabel11, this.linkLabel12)),
                T("Monthly GST", this.dataGridView7) });
            // form
            this.Controls.AddRange(new Control[] { this.panel1, this.panel7, this.panel8, this.panel9, this.tabControl1, this.toolStrip2, this.menuStrip1, this.statusStrip1 });
            this.MainMenuStrip = this.menuStrip1;
            this.ClientSize = new Size(1200, 700);
            this.Name = "OpenCompany";
            this.Text = "OpenCompany";
            this.WindowState = FormWindowState.Maximized;
            this.Load += this.OpenCompany_Load;
            this.FormClosing += this.OpenCompany_FormClosing;
        }
        private ToolStripStatusLabel toolStripStatusLabel2;
        private ToolStripMenuItem clearToolStripMenuItem, seeReportToolStripMenuItem, downloadCurrentStatusIntoExcelToolStripMenuItem, enableDisableToolStripMenuItem, disableToolStripMenuItem, deleteOperationToolStripMenuItem, invoiceToolStripMenuItem, receiptToolStripMenuItem;
        private ToolStripMenuItem expensesToolStripMenuItem, deleteSalesInvoiceToolStripMenuItem, deletePurchaseInvoiceToolStripMenuItem, deleteEmailTemplateToolStripMenuItem, deleteSMSTemplateToolStripMenuItem, deleteAccountBalanceToolStripMenuItem, deleteInventoryManagementToolStripMenuItem, deleteBankAccountToolStripMenuItem;
        private ToolStripMenuItem deleteAllBankManagementToolStripMenuItem, deleteSMTPSettingToolStripMenuItem, deleteAllSMSURLAPISettingToolStripMenuItem, deleteAllContactToolStripMenuItem, deleteAllItemToolStripMenuItem, deleteAllReceiptToolStripMenuItem, deleteAllToolStripMenuItem, deleteOperationToolStripMenuItem1;
        private ToolStripMenuItem createBulkSalesInvoiceWithMultipleItemToolStripMenuItem, createBulkPurchaseInvoiceWithMultipleItemToolStripMenuItem, createBulkExpensesToolStripMenuItem, createBulkReceiptToolStripMenuItem, uploadBulkItemsToolStripMenuItem, activeToolStripMenuItem, editToolStripMenuItem3, addToolStripMenuItem4;
        private ToolStripMenuItem expensesReportWithGroupByCategoryDateWiseToolStripMenuItem, cashMemoToolStripMenuItem;
        private StatusStrip statusStrip1;
        private MenuStrip menuStrip1;
        private ToolStripButton toolStripButton72, toolStripButton73, toolStripButton74, toolStripButton76, toolStripButton77, toolStripButton78, toolStripButton79, toolStripButton50;
        private ToolStripButton toolStripButton92, toolStripButton93, toolStripButton94;
        private ToolStripButton toolStripButton57, toolStripButton5, toolStripButton52, toolStripButton24, toolStripButton25, toolStripButton26, toolStripButton27, toolStripButton28;
        private ToolStripButton toolStripButton53, toolStripButton54, toolStripButton55, toolStripButton56, toolStripButton80, toolStripButton18, toolStripButton19, toolStripButton20;
        private ToolStripButton toolStripButton21, toolStripButton81, toolStripButton82, toolStripButton83, toolStripButton84, toolStripButton85, toolStripButton31, toolStripButton32;
        private ToolStripButton toolStripButton33, toolStripButton34, toolStripButton35, toolStripButton86, toolStripButton87, toolStripButton88, toolStripButton89;
        private ToolStripComboBox toolStripComboBox8, toolStripComboBox9, toolStripComboBox10;
        private ToolStrip toolStrip2, toolStrip8, toolStrip4, toolStrip11, toolStrip12;
        private ToolStripTextBox toolStripTextBox1, toolStripTextBox8, toolStripTextBox4, toolStripTextBox11, toolStripTextBox3, toolStripTextBox12, toolStripTextBox5, toolStripTextBox6;
        private ToolStripLabel toolStripLabel1, toolStripLabel7, toolStripLabel19, toolStripLabel5, toolStripLabel26, toolStripLabel9, toolStripLabel29, toolStripLabel22;
        private ToolStripLabel toolStripLabel11;
        private TextBox textBox2, textBox3, Invoice_IDtxt, Referencetxt, Billingtxt, Shippingtxt, GSTIN, B2B;
        private TextBox TCS2, EOGSTIN, EMID, TotalInvoce, TotalDiscount, TotalTaxable, TotalIGST, TotalCGST;
        private TextBox TotalSGST, TotalCESS, TotalGrand, textBox1, textBox20, TT, TS, TC;
        private TextBox TI, TCE, TTA, TV, PTT, PTS, PTC, PTI;
        private TextBox PTCE, PTTA, PTV, textBox11, textBox12, textBox13, textBox14, textBox15;
        private TextBox textBox16, textBox17, textBox19;
        private DataGridViewComboBoxColumn Column15, Column16, Combo1, Column1, Column2, Column3, Column17, Column4;
        private DataGridView dataGridView5, dataGridView3, dataGridView2, dataGridView1, dataGridView8, dataGridView15, dataGridView9, dataGridView11;
        private DataGridView dataGridView12, dataGridView13, dataGridView7, extraData;
        private DateTimePicker dateTimePicker1, dateTimePicker2, dateTimePicker5, dateTimePicker6, dateTimePicker7, dateTimePicker8, dateT, dateT1;
        private DateTimePicker dateT2, dateT3, dateT4, dateT5;
        private ComboBox comboBox2, comboBox6, comboBox7, comboBox10, comboBox12, comboBox13;
        private Label TCS1, label56, label109, label110, label111, label112, label33, label129;
        private Label label130, label131, label103, label104, label105, label106, label108, ProccessingLabel;
        private LinkLabel linkLabel2, linkLabel4, linkLabel1, linkLabel3, linkLabel9, linkLabel10, linkLabel11, linkLabel12;
        private LinkLabel linkLabel13, linkLabel14;
        private Button button26, button27, button1, button5, button4, button23, button25, button9;
        private Button button16, button17, button18, button10, button20, button21, button22;
        private Panel panel1, panel5, panel7, panel8, panel9;
        private RadioButton radioButton1, radioButton2, radioButton3, radioButton4;
        private OpenFileDialog BrowseFile;
        private TabControl tabControl1;
        private CheckBox sendBulkSMS, HeaderCheckBox, HeaderCheckBox1, InvoiceCheckBox, InvoiceCheckBox1, InvoiceCheckBox2, BusinessNameCheckBox, BusinessNameCheckBox1;
        private CheckBox BusinessNameCheckBox2;
        private ProgressBar p;
        private DataGridView dataGridView10, dataGridView14, dataGridView16;
        private DataGridViewComboBoxColumn Column5, Column6;
        private ToolStripButton toolStripButton90, toolStripButton91;
        private ToolStripLabel toolStripLabel13, toolStripLabel15;
        private ToolStripTextBox toolStripTextBox7, toolStripTextBox9, toolStripTextBox10;
    }
}
