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

                iTextSharp.text.pdf.PdfWriter wri = iTextSharp.text.pdf.PdfWriter.GetInstance(doc, new System.IO.FileStream(@filename, System.IO.FileMode.Create));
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
    }
}
