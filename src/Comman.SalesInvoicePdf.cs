/*
 * Renders one saved sales invoice as an A4 PDF with iTextSharp and returns the file path. The page
 * has a two-column header table with company, invoice and bill-to details, then a twelve-column
 * item table that ends with the invoice totals, the amount in words and a signature block.
 * Company, invoice, item lines and contact are all read before the file is opened. The cell helper
 * gives every cell the same padding and takes its column span, border mask and alignment from the
 * caller.
 */
using System;
using System.Data;
using System.Data.SQLite;
using System.IO;
using System.Windows.Forms;
using iTextSharp.text;
using iTextSharp.text.pdf;

namespace TalreFen
{
    internal partial class Comman
    {
        /// <summary>
        /// Writes the saved sales invoice to PDF\&lt;Invoice_ID&gt;_&lt;business name&gt;.pdf (the
        /// characters Windows forbids are stripped, as the callers do) and returns that path, or the
        /// exception type and message when it fails. Customer_ID is the ContactList ID.
        /// </summary>
        public string generateInvoicePdf1(string Invoice_ID, string Business_Name, string Invoice_Date, string Reference, long Company_ID, string Customer_ID)
        {
            Document document = new Document(PageSize.A4, 10f, 10f, 30f, 10f);
            FileStream pdfFile = null;
            try
            {
                // Removes each character Windows forbids in file names, so an Invoice_ID of INV/7
                // becomes INV7 in the path.
                Func<string, string> clean = s => s.Replace("\\", "").Replace(":", "").Replace("*", "").Replace("/", "").Replace("<", "").Replace(">", "").Replace("\"", "").Replace("?", "").Replace("|", "");
                string path = Application.StartupPath + "\\PDF\\" + clean(Invoice_ID) + "_" + clean(Business_Name.Trim()) + ".pdf";
                DataTable company = Database.SelectSpecificCompany(Company_ID);
                DataTable invoice = SqlParam.Select("Select * from Invoice_Sales where Invoice_ID = @p0 and Company_ID = @p1", Invoice_ID, Company_ID);
                // The inner join keeps only lines whose item exists in ItemList under this
                // company's Item_ID. BItem and BUnit come from ItemList, not from the line itself.
                DataTable items = SqlParam.Select("Select a.*,b.Item_Description as 'BItem',b.Unit_Of_Measurement as 'BUnit' from Invoice_Sales_List a join ItemList b on a.Item_Description = b.ID where b.Item_ID = @p1 and a.Invoice_ID = @p0 and a.Company_ID = @p1", Invoice_ID, Company_ID);
                DataTable contact = SqlParam.Select("Select * from ContactList where ID = @p0", Customer_ID);
                // Both rows are read before the file is created, so a missing invoice leaves no PDF.
                DataRow c = company.Rows[0];
                DataRow h = invoice.Rows[0];
                // Fonts named beside the program fall back to the standard font when the file is missing.
                Font bold = FontFactory.GetFont(Application.StartupPath + "\\times.ttf", "Identity-H", 9f, 1, BaseColor.Black);
                Font regular = FontFactory.GetFont(Application.StartupPath + "\\times.ttf", "Identity-H", 8f, 0, BaseColor.Black);
                Font big = FontFactory.GetFont(Application.StartupPath + "\\times.ttf", "Identity-H", 12f, 1, BaseColor.Black);
                Font rupee = FontFactory.GetFont(Application.StartupPath + "\\Rupee_Foradian.ttf", "Identity-H", 8f, 1, BaseColor.Black);
                // The file is created here, after all the queries. FileMode.Create overwrites any
                // earlier PDF of the same invoice and customer.
                PdfWriter.GetInstance(document, pdfFile = new FileStream(path, FileMode.Create));
                document.Open();
                // Border is iTextSharp's side mask (1 top, 2 bottom, 4 left, 8 right), and
                // alignment is 0 left, 1 center, 2 right.
                Func<Phrase, int, int, int, PdfPCell> cell = (p, colspan, border, align) => new PdfPCell(p) { Colspan = colspan, Border = border, HorizontalAlignment = align, Padding = 3f };
                PdfPTable table = new PdfPTable(2) { TotalWidth = 570f, LockedWidth = true };
                // Mask 13 leaves the bottom edge open and the next cell's 14 leaves the top open,
                // so the company name and address print as one box.
                table.AddCell(cell(new Phrase(c["Company_Name"].ToString(), big), 2, 13, 1));
                table.AddCell(cell(new Phrase(c["Company_Address"].ToString() + "\nMo : " + c["Mobile"] + "  State : " + c["Company_State"] + "  GSTIN : " + c["GSTIN"] + "  PAN : " + c["PAN"], regular), 2, 14, 1));
                table.AddCell(cell(new Phrase("Tax Invoice", big), 2, 15, 1));
                // Invoice_Date and the stored Due_Date must parse as dates. Otherwise a
                // FormatException stops the PDF and the error text is returned.
                table.AddCell(cell(new Phrase("Invoice No : " + Invoice_ID + "\nInvoice Date : " + Convert.ToDateTime(Invoice_Date).ToShortDateString() + "\nDue Date : " + Convert.ToDateTime(h["Due_Date"].ToString()).ToShortDateString() + "\nReference : " + Reference, bold), 1, 15, 0));
                string to = "Bill To : " + Business_Name;
                if (contact.Rows.Count > 0)
                {
                    to = to + "\n" + contact.Rows[0]["Address"] + "\nState : " + contact.Rows[0]["State"] + "\nGSTIN : " + contact.Rows[0]["GSTIN"] + "  Mo : " + contact.Rows[0]["Mobile_No"];
                }
                table.AddCell(cell(new Phrase(to, bold), 1, 15, 0));
                document.Add(table);
                string[] heads = { "#", "Item", "HSN", "QTY", "Rate", "Discount", "Taxable", "CGST", "SGST", "IGST", "CESS", "Total" };
                string[] cols = { "BItem", "HSN", "QUT", "Rate_Item", "Discount", "Taxable_Value", "CGST_Amt", "SGST_Amt", "IGST_Amt", "CESS_Amt", "Total" };
                // The twelve headings are "#" plus the eleven cols. The table wraps every twelve
                // cells, so each item line fills exactly one row.
                table = new PdfPTable(heads.Length) { TotalWidth = 570f, LockedWidth = true };
                table.SetWidths(new float[] { 0.4f, 3f, 1f, 0.8f, 1f, 1f, 1.2f, 1f, 1f, 1f, 1f, 1.2f });
                foreach (string s in heads) { table.AddCell(cell(new Phrase(s, bold), 1, 15, 1)); }
                for (int i = 0; i < items.Rows.Count; i++)
                {
                    table.AddCell(cell(new Phrase((i + 1).ToString(), regular), 1, 15, 1));
                    // The item name is left-aligned and the numbers are right-aligned. The
                    // quantity cell also shows the item's unit from ItemList.
                    foreach (string s in cols) { table.AddCell(cell(new Phrase(items.Rows[i][s].ToString() + (s == "QUT" ? " " + items.Rows[i]["BUnit"] : ""), regular), 1, 15, s == "BItem" ? 0 : 2)); }
                }
                string[] totals = { "Total_Taxable", "Total_Discount", "Total_IGST", "Total_CGST", "Total_SGST", "Total_CESS", "Grand_Total" };
                foreach (string s in totals)
                {
                    // A 10-column label plus a 2-column amount makes 12 cells, so each total takes
                    // one full row. The label is the column name with underscores turned into
                    // spaces.
                    table.AddCell(cell(new Phrase(s.Replace("_", " "), bold), 10, 15, 2));
                    Phrase amount = new Phrase();
                    amount.Add(new Chunk("` ", rupee));
                    amount.Add(new Chunk(h[s].ToString(), bold));
                    table.AddCell(cell(amount, 2, 15, 2));
                }
                // Convert.ToInt32 rounds to the nearest whole number, with halves going to the
                // even number. A Grand_Total of 1499.75 is worded as 1500, and 1234.5 as 1234.
                table.AddCell(cell(new Phrase("Amount In Word : " + capitalization(constNumtoLetter.ConvertMyword(Convert.ToInt32(Convert.ToDouble(h["Grand_Total"].ToString())))), bold), heads.Length, 15, 0));
                table.AddCell(cell(new Phrase("For, " + c["Company_Name"] + "\n\n\n.............................................\n Authorised Signatory ", regular), heads.Length, 15, 2));
                document.Add(table);
                document.Close();
                return path;
            }
            catch (Exception ex)
            {
                // Closing an open document on failure ends the page output. The finally block then
                // disposes the stream whether the method succeeded or failed.
                if (document.IsOpen()) { document.Close(); }
                return ex.GetType() + "\n" + ex.Message;
            }
            finally { pdfFile?.Dispose(); }
        }
    }
}
