/*
 * Builds a receipt PDF for the clicked row of dataGridView8 and saves it under the Receipt folder
 * beside the executable, named after the row's cell 8 value. Type picks one of two layouts.
 * SAMPLE1 stacks four tables: a company header with an optional logo, a ruled title, label/value
 * rows read straight from grid cells, and a signature box. SAMPLE2 builds a single three-column
 * table that also queries the Receipt, ContactList, Invoice_Sales and Ledger tables and the
 * company print details. Any other Type returns before the document is opened. Both layouts read
 * the company through Company_ID and read grid cells by position, so reordering the grid's columns
 * changes what is printed; any exception closes the document, shows one failure message and
 * appends the error to the log path held in file.
 */
using System;
using System.Data;
using System.IO;
using System.Windows.Forms;
using iTextSharp.text;
using iTextSharp.text.pdf;
using iTextSharp.text.pdf.draw;

namespace TalreFen
{
    public partial class OpenCompany : Form
    {
        /// <summary>
        /// Only e.RowIndex is read from the event arguments; it selects the dataGridView8 row the
        /// receipt is built from. Type must be exactly "SAMPLE1" or "SAMPLE2", compared
        /// case-sensitively. If mess equals "regenerate", a confirmation box appears after a
        /// successful build; any other value finishes silently.
        /// </summary>
        public void Generate_Receipt(object sender, DataGridViewCellEventArgs e, string mess, string Type)
        {
            // The page is A4 width (595 points) but only 400 points tall. Margins are 10 points
            // left, right and bottom and 30 points on top. 595 minus the two 10-point side margins
            // leaves 575 points, so the 560-point tables used below fit inside the margins.
            Document document = new Document(new iTextSharp.text.Rectangle(PageSize.A4.Width, 400f), 10f, 10f, 30f, 10f);
            // Declared outside try so the finally block can dispose it. It stays null until a
            // layout creates the file, so the early return for an unknown Type leaves nothing to
            // dispose.
            FileStream receiptFile = null;
            try
            {
                if (Type == "SAMPLE1")
                {
                    MemoryStream memoryStream = new MemoryStream();
                    DataTable companyTable = new DataTable();
                    // The file name is the receipt number from cell 8 with \ : * / < > " ? and |
                    // removed, the characters Windows rejects in file names; for example "RC/12:7"
                    // becomes "RC127.pdf". FileMode.Create replaces any existing file of that
                    // name, which is how a regenerate overwrites the earlier receipt. Numbers that
                    // differ only in removed characters map to the same file. The Receipt folder
                    // must already exist, or creating the stream throws and the catch block
                    // reports failure.
                    string path = Application.StartupPath + "\\Receipt\\" + dataGridView8.Rows[e.RowIndex].Cells[8].FormattedValue.ToString().Replace("\\", "").Replace(":", "").Replace("*", "").Replace("/", "").Replace("<", "")
                        .Replace(">", "")
                        .Replace("\"", "")
                        .Replace("?", "")
                        .Replace("|", "") + ".pdf";
                    // Style value 1 is iTextSharp's bold flag, so every Verdana font in this
                    // layout is bold. Only the size separates them: 9 for the title, 8 for labels,
                    // and 7 for values and the signature.
                    iTextSharp.text.Font titleFont = FontFactory.GetFont("Verdana", 9f, 1, BaseColor.Black);
                    _ = FontFactory.GetFont("Verdana", 5f, 1, BaseColor.Black);
                    iTextSharp.text.Font signatureFont = FontFactory.GetFont("Verdana", 7f, 1, BaseColor.Black);
                    iTextSharp.text.Font labelFont = FontFactory.GetFont("Verdana", 8f, 1, BaseColor.Black);
                    iTextSharp.text.Font valueFont = FontFactory.GetFont("Verdana", 7f, 1, BaseColor.Black);
                    _ = FontFactory.GetFont("Verdana", 12f, 1, BaseColor.Black);
                    _ = FontFactory.GetFont("Verdana", 7f, 3, BaseColor.Black);
                    // The paid-amount cell prints a backtick in this font, which is loaded from
                    // Rupee_Foradian.ttf beside the executable. The glyph that appears is
                    // whichever one that font draws for that character.
                    iTextSharp.text.Font rupeeFont = FontFactory.GetFont(Application.StartupPath + "\\Rupee_Foradian.ttf", "Identity-H", Font.Bold, 7f);
                    // Both writers are attached to the same document before Open, and the document
                    // passes every element it receives to each of them. The file and the memory
                    // stream therefore get the same content.
                    PdfWriter.GetInstance(document, receiptFile = new FileStream(path, FileMode.Create));
                    PdfWriter.GetInstance(document, memoryStream);
                    document.Open();
                    // Header table: three columns in the ratio 1:6:2 over 560 points, about 62,
                    // 373 and 124 points wide. LockedWidth makes TotalWidth the actual width
                    // instead of a page percentage. Cells fill left to right and wrap after three,
                    // and the logo cell spans two rows. The five cells therefore lay out as two
                    // rows: logo, name, receipt number, then logo, address, date.
                    PdfPTable table = new PdfPTable(3);
                    table.TotalWidth = 560f;
                    table.SetWidths(new int[3]
                    {
                        1,
                        6,
                        2
                    });
                    table.LockedWidth = true;
                    table.SpacingAfter = 0f;
                    // From here on Rows[0] is read unguarded by the company name cell, so a
                    // Company_ID with no row throws there and ends in the catch block.
                    companyTable = Database.SelectSpecificCompany(Company_ID);
                    // The logo is added only when a company row exists and its Photos value is a
                    // non-empty path to an existing file. Otherwise an empty cell with the same
                    // span, borders and padding keeps the columns aligned.
                    if (companyTable.Rows.Count > 0 && companyTable.Rows[0]["Photos"].ToString() != "" && File.Exists(companyTable.Rows[0]["Photos"].ToString()))
                    {
                        Image logo = Image.GetInstance(companyTable.Rows[0]["Photos"].ToString());
                        // ScaleToFit keeps the aspect ratio while limiting the image to a 50 by 50
                        // point box; alignment 2 places it at the right of its cell.
                        logo.ScaleToFit(50f, 50f);
                        logo.Alignment = 2;
                        PdfPCell logoCell = new PdfPCell();
                        logoCell.Rowspan = 2;
                        logoCell.BorderWidth = 3f;
                        // Border is a bit mask: 1 top, 2 bottom, 4 left, 8 right. The value 5 is
                        // top plus left, so this cell draws the box's top-left corner, 3 points
                        // thick.
                        logoCell.Border = 5;
                        logoCell.HorizontalAlignment = 2;
                        logoCell.AddElement(logo);
                        logoCell.PaddingTop = 10f;
                        logoCell.PaddingLeft = 10f;
                        table.AddCell(logoCell);
                    }
                    else
                    {
                        PdfPCell emptyLogoCell = new PdfPCell();
                        emptyLogoCell.Rowspan = 2;
                        emptyLogoCell.BorderWidth = 3f;
                        emptyLogoCell.Border = 5;
                        emptyLogoCell.HorizontalAlignment = 2;
                        emptyLogoCell.PaddingTop = 10f;
                        emptyLogoCell.PaddingLeft = 10f;
                        table.AddCell(emptyLogoCell);
                    }
                    PdfPCell companyNameCell = new PdfPCell(new Phrase(companyTable.Rows[0]["Company_Name"].ToString(), labelFont));
                    companyNameCell.Rowspan = 1;
                    companyNameCell.PaddingTop = 10f;
                    companyNameCell.BorderWidth = 3f;
                    // Border 1 draws only the top edge above the name column; alignment 0 is left.
                    companyNameCell.Border = 1;
                    companyNameCell.HorizontalAlignment = 0;
                    table.AddCell(companyNameCell);
                    Phrase receiptNoPhrase = new Phrase();
                    Chunk receiptNoLabel = new Chunk("Receipt No : ", labelFont);
                    // The receipt number is printed as displayed, so the characters stripped from
                    // the file name still appear here.
                    Chunk receiptNoValue = new Chunk(dataGridView8.Rows[e.RowIndex].Cells[8].FormattedValue.ToString(), valueFont);
                    receiptNoPhrase.Add(receiptNoLabel);
                    receiptNoPhrase.Add(receiptNoValue);
                    PdfPCell receiptNoCell = new PdfPCell(receiptNoPhrase);
                    receiptNoCell.Rowspan = 1;
                    receiptNoCell.BorderWidth = 3f;
                    receiptNoCell.PaddingTop = 10f;
                    // Border 9 (top 1 plus right 8) closes the top-right corner of the header box.
                    receiptNoCell.Border = 9;
                    receiptNoCell.HorizontalAlignment = 0;
                    table.AddCell(receiptNoCell);
                    // Address, state, GSTIN and PAN are stacked on separate lines in the middle
                    // column. The cell has border 0 because it lies inside the box.
                    PdfPCell addressCell = new PdfPCell(new Phrase(1f, companyTable.Rows[0]["Company_Address"].ToString() + "\nState : " + companyTable.Rows[0]["Company_State"].ToString() + "\nGSTIN : " + companyTable.Rows[0]["GSTIN"].ToString() + "\nPAN No : " + companyTable.Rows[0]["PAN"].ToString(), valueFont));
                    addressCell.Rowspan = 1;
                    addressCell.BorderWidth = 3f;
                    addressCell.Border = 0;
                    addressCell.HorizontalAlignment = 0;
                    table.AddCell(addressCell);
                    Phrase receiptDatePhrase = new Phrase();
                    Chunk receiptDateLabel = new Chunk("Receipt Date : ", labelFont);
                    // Cell 3's displayed text is parsed with Convert.ToDateTime and reprinted as a
                    // short date, both using the current culture. Text that does not parse throws
                    // FormatException and ends in the catch block.
                    Chunk receiptDateValue = new Chunk(Convert.ToDateTime(dataGridView8.Rows[e.RowIndex].Cells[3].FormattedValue.ToString()).ToShortDateString(), valueFont);
                    receiptDatePhrase.Add(receiptDateLabel);
                    receiptDatePhrase.Add(receiptDateValue);
                    PdfPCell receiptDateCell = new PdfPCell(receiptDatePhrase);
                    receiptDateCell.Rowspan = 1;
                    receiptDateCell.BorderWidth = 3f;
                    // Border 8 carries the right edge of the box down beside the date.
                    receiptDateCell.Border = 8;
                    receiptDateCell.HorizontalAlignment = 0;
                    table.AddCell(receiptDateCell);
                    document.Add(table);
                    // Title row: a one-column table whose cell has left and right borders (4 + 8 =
                    // 12), continuing the sides of the box.
                    table = new PdfPTable(1);
                    table.TotalWidth = 560f;
                    table.LockedWidth = true;
                    Phrase titlePhrase = new Phrase();
                    // The two separator chunks draw 1.5-point black rules. iText shares a line's
                    // leftover width between its separator chunks, so the word Receipt sits
                    // between two rules of equal length.
                    Chunk leftLine = new Chunk(new LineSeparator(1.5f, 100f, BaseColor.Black, 0, 1f));
                    Chunk titleChunk = new Chunk("  Receipt   ", titleFont);
                    Chunk rightLine = new Chunk(new LineSeparator(1.5f, 100f, BaseColor.Black, 0, 1f));
                    titlePhrase.Add(leftLine);
                    titlePhrase.Add(titleChunk);
                    titlePhrase.Add(rightLine);
                    titlePhrase.Leading = 0f;
                    PdfPCell cell = new PdfPCell(titlePhrase);
                    cell.BorderWidth = 3f;
                    cell.Border = 12;
                    cell.HorizontalAlignment = 0;
                    cell.PaddingBottom = 5f;
                    cell.PaddingTop = 0f;
                    table.AddCell(cell);
                    document.Add(table);
                    // Detail table: two columns at 1:3 over 560 points, which gives 140 and 420
                    // points. Each row pairs a right-aligned label with left border 4 and a
                    // left-aligned value with right border 8. Together the rows draw only the
                    // outer sides of the box.
                    table = new PdfPTable(2);
                    table.TotalWidth = 560f;
                    table.SetWidths(new int[2]
                    {
                        1,
                        3
                    });
                    table.LockedWidth = true;
                    cell = new PdfPCell(new Phrase("Received From : ", labelFont));
                    cell.BorderWidth = 3f;
                    cell.Border = 4;
                    cell.HorizontalAlignment = 2;
                    table.AddCell(cell);
                    // Grid cells used by this layout: 2 payer, 3 date, 4 amount, 5 payment method,
                    // 6 account name, 7 card or account number, 8 receipt number, 9 transaction
                    // reference.
                    cell = new PdfPCell(new Phrase(dataGridView8.Rows[e.RowIndex].Cells[2].FormattedValue.ToString(), valueFont));
                    cell.BorderWidth = 3f;
                    cell.Border = 8;
                    cell.HorizontalAlignment = 0;
                    table.AddCell(cell);
                    cell = new PdfPCell(new Phrase("Payment Method : ", labelFont));
                    cell.BorderWidth = 3f;
                    cell.Border = 4;
                    cell.HorizontalAlignment = 2;
                    table.AddCell(cell);
                    cell = new PdfPCell(new Phrase(dataGridView8.Rows[e.RowIndex].Cells[5].FormattedValue.ToString(), valueFont));
                    cell.BorderWidth = 3f;
                    cell.Border = 8;
                    cell.HorizontalAlignment = 0;
                    table.AddCell(cell);
                    cell = new PdfPCell(new Phrase("Paid Amount : ", labelFont));
                    cell.BorderWidth = 3f;
                    cell.Border = 4;
                    cell.HorizontalAlignment = 2;
                    table.AddCell(cell);
                    Phrase amountPhrase = new Phrase();
                    // The symbol and the amount use different fonts, so they stay separate chunks
                    // inside one phrase.
                    Chunk rupeeSymbol = new Chunk("` ", rupeeFont);
                    Chunk amountValue = new Chunk(dataGridView8.Rows[e.RowIndex].Cells[4].FormattedValue.ToString(), valueFont);
                    amountPhrase.Add(rupeeSymbol);
                    amountPhrase.Add(amountValue);
                    cell = new PdfPCell(amountPhrase);
                    cell.BorderWidth = 3f;
                    cell.Border = 8;
                    cell.HorizontalAlignment = 0;
                    table.AddCell(cell);
                    cell = new PdfPCell(new Phrase("Account Name : ", labelFont));
                    cell.BorderWidth = 3f;
                    cell.Border = 4;
                    cell.HorizontalAlignment = 2;
                    table.AddCell(cell);
                    cell = new PdfPCell(new Phrase(dataGridView8.Rows[e.RowIndex].Cells[6].FormattedValue.ToString(), valueFont));
                    cell.BorderWidth = 3f;
                    cell.Border = 8;
                    cell.HorizontalAlignment = 0;
                    table.AddCell(cell);
                    cell = new PdfPCell(new Phrase("Card No/Account No : ", labelFont));
                    cell.BorderWidth = 3f;
                    cell.Border = 4;
                    cell.HorizontalAlignment = 2;
                    table.AddCell(cell);
                    cell = new PdfPCell(new Phrase(dataGridView8.Rows[e.RowIndex].Cells[7].FormattedValue.ToString(), valueFont));
                    cell.BorderWidth = 3f;
                    cell.Border = 8;
                    cell.HorizontalAlignment = 0;
                    table.AddCell(cell);
                    cell = new PdfPCell(new Phrase("Transaction Reference Number : ", labelFont));
                    cell.BorderWidth = 3f;
                    cell.Border = 4;
                    cell.HorizontalAlignment = 2;
                    table.AddCell(cell);
                    cell = new PdfPCell(new Phrase(dataGridView8.Rows[e.RowIndex].Cells[9].FormattedValue.ToString(), valueFont));
                    cell.BorderWidth = 3f;
                    cell.Border = 8;
                    cell.HorizontalAlignment = 0;
                    table.AddCell(cell);
                    cell = new PdfPCell(new Phrase("Paid Amount In Word : ", labelFont));
                    cell.BorderWidth = 3f;
                    cell.Border = 4;
                    cell.HorizontalAlignment = 2;
                    table.AddCell(cell);
                    // Cell 4's raw Value (not its formatted text) is trimmed and parsed as a
                    // double. Convert.ToInt32 then rounds it to the nearest whole number with ties
                    // to even: 1250.5 gives 1250, 1251.5 gives 1252, and 99.75 gives 100. The
                    // words from ConvertMyword pass through Comman.capitalization before printing.
                    // A null Value throws and ends in the catch block.
                    cell = new PdfPCell(new Phrase(Comman.capitalization(constNumtoLetter.ConvertMyword(Convert.ToInt32(Convert.ToDouble(dataGridView8.Rows[e.RowIndex].Cells[4].Value.ToString().Trim())))), valueFont));
                    cell.BorderWidth = 3f;
                    cell.Border = 8;
                    cell.HorizontalAlignment = 0;
                    table.AddCell(cell);
                    document.Add(table);
                    table = new PdfPTable(1);
                    table.TotalWidth = 560f;
                    table.LockedWidth = true;
                    // The dotted line plus 30 points of top padding leave room to sign. Border 14
                    // (bottom 2, left 4, right 8) closes the box begun in the header.
                    cell = new PdfPCell(new Phrase(".............................................\n Approved Signature ", signatureFont));
                    cell.BorderWidth = 3f;
                    cell.PaddingTop = 30f;
                    cell.PaddingBottom = 10f;
                    cell.PaddingRight = 10f;
                    cell.Border = 14;
                    cell.HorizontalAlignment = 2;
                    table.AddCell(cell);
                    document.Add(table);
                    // Close writes the remaining PDF structure to both writers. The message below
                    // appears only after it returns, so a confirmed regenerate means the file was
                    // completed.
                    document.Close();
                    if (mess.ToString() == "regenerate")
                    {
                        MessageBox.Show("Re-Generate Successfully");
                    }
                }
                else
                {
                    // The comparison is exact and case-sensitive, so "sample2" also returns here
                    // with nothing written.
                    if (Type != "SAMPLE2")
                    {
                        return;
                    }
                    MemoryStream pdfStream = new MemoryStream();
                    DataTable companyDetails = new DataTable();
                    // Same naming as the SAMPLE1 branch, so both layouts write to the same file
                    // for a given receipt and the later build replaces the earlier one.
                    string receiptPath = Application.StartupPath + "\\Receipt\\" + dataGridView8.Rows[e.RowIndex].Cells[8].FormattedValue.ToString().Replace("\\", "").Replace(":", "").Replace("*", "").Replace("/", "").Replace("<", "")
                        .Replace(">", "")
                        .Replace("\"", "")
                        .Replace("?", "")
                        .Replace("|", "") + ".pdf";
                    // Fonts are loaded from times.ttf beside the executable with Identity-H
                    // encoding. Style 1 is bold and 0 is regular. The layout uses bold 12 for the
                    // company name, regular 10 for the address block, bold or regular 9 for the
                    // body, and regular 8 for the terms and caption.
                    iTextSharp.text.Font companyNameFont = FontFactory.GetFont(Application.StartupPath + "\\times.ttf", "Identity-H", 12f, 1, BaseColor.Black);
                    _ = FontFactory.GetFont(Application.StartupPath + "\\times.ttf", "Identity-H", 12f, 0, BaseColor.Black);
                    _ = FontFactory.GetFont(Application.StartupPath + "\\times.ttf", "Identity-H", 10f, 1, BaseColor.Black);
                    iTextSharp.text.Font addressFont = FontFactory.GetFont(Application.StartupPath + "\\times.ttf", "Identity-H", 10f, 0, BaseColor.Black);
                    iTextSharp.text.Font boldFont = FontFactory.GetFont(Application.StartupPath + "\\times.ttf", "Identity-H", 9f, 1, BaseColor.Black);
                    iTextSharp.text.Font regularFont = FontFactory.GetFont(Application.StartupPath + "\\times.ttf", "Identity-H", 9f, 0, BaseColor.Black);
                    // Style 8 is iTextSharp's strikethrough flag, whatever the variable name says.
                    // The collection-type sentence sets the options that do not apply in this
                    // font, so they appear struck out.
                    iTextSharp.text.Font fontunderline = FontFactory.GetFont(Application.StartupPath + "\\times.ttf", 9f, 8, BaseColor.Black);
                    _ = FontFactory.GetFont(Application.StartupPath + "\\times.ttf", "Identity-H", 8f, 1, BaseColor.Black);
                    iTextSharp.text.Font smallFont = FontFactory.GetFont(Application.StartupPath + "\\times.ttf", "Identity-H", 8f, 0, BaseColor.Black);
                    _ = FontFactory.GetFont(Application.StartupPath + "\\times.ttf", "Identity-H", 7f, 1, BaseColor.Black);
                    // As in the other layout, the file writer and the memory-stream writer both
                    // listen to the same document and are attached before Open.
                    PdfWriter.GetInstance(document, receiptFile = new FileStream(receiptPath, FileMode.Create));
                    MemoryStream os = pdfStream;
                    _ = PdfWriter.GetInstance(document, os).PageSize;
                    document.Open();
                    _ = FontFactory.GetFont(Application.StartupPath + "\\Rupee_Foradian.ttf", "Identity-H", Font.Bold, 7f);
                    // The whole receipt is one table with three equal columns of about 186.67
                    // points. Cells fill left to right and wrap after three columns, so colspans
                    // and insertion order define the rows. In order they are: name (span 3),
                    // address block (3), voucher, Receipt and date, received-from (3), amount in
                    // words (3), and four three-cell summary rows. Then come the collection
                    // sentence (3), the terms block (2 columns by 2 rows) beside the For and
                    // signatory cells, and the footer (3).
                    PdfPTable receiptTable = new PdfPTable(3);
                    receiptTable.TotalWidth = 560f;
                    receiptTable.SetWidths(new int[3]
                    {
                        1,
                        1,
                        1
                    });
                    receiptTable.LockedWidth = true;
                    receiptTable.SpacingAfter = 0f;
                    companyDetails = Database.SelectSpecificCompany(Company_ID);
                    PdfPCell cell = new PdfPCell();
                    // Rows[0] is read without checking the row count, so a missing company row
                    // throws here and ends in the catch block. Border 13 (top 1, left 4, right 8)
                    // opens the outer box, and alignment 1 centres the name.
                    cell = new PdfPCell(new Phrase(companyDetails.Rows[0]["Company_Name"].ToString(), companyNameFont));
                    cell.Rowspan = 1;
                    cell.Colspan = 3;
                    cell.PaddingTop = 10f;
                    cell.Border = 13;
                    cell.HorizontalAlignment = 1;
                    receiptTable.AddCell(cell);
                    // Newlines inside the stored address become spaces, so the address fills the
                    // first line by itself. Mobile, state, GSTIN and PAN are each appended only
                    // when non-blank after trimming, and each is followed by two spaces. With only
                    // the state set, the text is the address, a line break, then "State : " plus
                    // the state and two spaces.
                    string companyInfo = companyDetails.Rows[0]["Company_Address"].ToString().Replace(Environment.NewLine, " ") + "\n";
                    if (companyDetails.Rows[0]["Mobile"].ToString().Trim() != "")
                    {
                        companyInfo = companyInfo + "Mo : " + companyDetails.Rows[0]["Mobile"].ToString() + "  ";
                    }
                    if (companyDetails.Rows[0]["Company_State"].ToString().Trim() != "")
                    {
                        companyInfo = companyInfo + "State : " + companyDetails.Rows[0]["Company_State"].ToString() + "  ";
                    }
                    if (companyDetails.Rows[0]["GSTIN"].ToString().Trim() != "")
                    {
                        companyInfo = companyInfo + "GSTIN : " + companyDetails.Rows[0]["GSTIN"].ToString() + "  ";
                    }
                    if (companyDetails.Rows[0]["PAN"].ToString().Trim() != "")
                    {
                        companyInfo = companyInfo + "PAN : " + companyDetails.Rows[0]["PAN"].ToString() + "  ";
                    }
                    cell = new PdfPCell(new Phrase(companyInfo, addressFont));
                    cell.Rowspan = 1;
                    cell.PaddingTop = 2.5f;
                    // Fixed 12-point leading with a zero multiplier, so the spacing of the address
                    // lines does not depend on the font size.
                    cell.SetLeading(12f, 0f);
                    cell.PaddingBottom = 2.5f;
                    cell.Colspan = 3;
                    // Border 14 (bottom, left, right) closes the header block beneath the centred
                    // text.
                    cell.Border = 14;
                    cell.HorizontalAlignment = 1;
                    receiptTable.AddCell(cell);
                    Phrase phrase = new Phrase();
                    Chunk label = new Chunk("Vou. No. ", regularFont);
                    // Line breaks are removed from the voucher number: Environment.NewLine first,
                    // then any bare \n. Both \r\n pairs and lone \n characters disappear, while a
                    // lone \r would remain.
                    Chunk value = new Chunk(dataGridView8.Rows[e.RowIndex].Cells[8].FormattedValue.ToString().Replace(Environment.NewLine, "").Replace("\n", ""), boldFont);
                    phrase.Add(label);
                    phrase.Add(value);
                    cell = new PdfPCell(phrase);
                    cell.Rowspan = 1;
                    cell.Colspan = 1;
                    cell.PaddingTop = 10f;
                    cell.PaddingBottom = 12f;
                    // Borders 6 (bottom plus left), 2 (bottom) and 10 (bottom plus right) draw one
                    // continuous line under the voucher row and keep the outer sides.
                    cell.Border = 6;
                    cell.HorizontalAlignment = 0;
                    receiptTable.AddCell(cell);
                    cell = new PdfPCell(new Phrase("Receipt", boldFont));
                    cell.Rowspan = 1;
                    cell.Colspan = 1;
                    cell.PaddingTop = 10f;
                    cell.PaddingBottom = 12f;
                    cell.Border = 2;
                    cell.HorizontalAlignment = 1;
                    receiptTable.AddCell(cell);
                    phrase = new Phrase();
                    label = new Chunk("Date : ", regularFont);
                    value = new Chunk(Convert.ToDateTime(dataGridView8.Rows[e.RowIndex].Cells[3].FormattedValue.ToString()).ToShortDateString(), boldFont);
                    phrase.Add(label);
                    phrase.Add(value);
                    cell = new PdfPCell(phrase);
                    cell.Rowspan = 1;
                    cell.Colspan = 1;
                    cell.PaddingBottom = 12f;
                    cell.PaddingTop = 10f;
                    cell.Border = 10;
                    cell.HorizontalAlignment = 2;
                    receiptTable.AddCell(cell);
                    DataTable receipt = new DataTable();
                    // Cell 1 is parsed with Convert.ToInt64 before it is placed in the SQL, so
                    // non-numeric text throws FormatException before the query runs. The inner
                    // join drops a receipt whose Received_From has no ContactList row; Rows[0] at
                    // the next read then throws. Later lookups use the aliases given here
                    // ("Business Name", "Receipt Number", "Invoice_Name", "Collection_Type",
                    // "Amount"), so renaming an alias breaks them.
                    receipt = Database.Select("select a.ID as 'ID',b.Business_Name as 'Business Name',a.Date as 'Date',a.Amount as 'Amount',a.Payment_Method as 'Payment Method',a.Account_Name as 'Account Name',a.Account_Number as 'Account Number',a.Receipt_Number as 'Receipt Number',a.Transcation_Reference_Number as 'Transaction Reference Number',a.Received_From,b.User_ID as 'User ID',b.GSTIN as 'GSTIN',b.Contact_Person as 'Contact Person',a.Invoice_Name as 'Invoice_Name',a.Collection_Type as 'Collection_Type' from Receipt a join ContactList b on a.Received_From = b.ID where a.ID = " + Convert.ToInt64(dataGridView8.Rows[e.RowIndex].Cells[1].FormattedValue.ToString()) + "");
                    phrase = new Phrase();
                    label = new Chunk("Received with thanks from M/s. ", regularFont);
                    value = new Chunk(receipt.Rows[0]["Business Name"].ToString(), boldFont);
                    phrase.Add(label);
                    phrase.Add(value);
                    cell = new PdfPCell(phrase);
                    cell.Rowspan = 1;
                    cell.Colspan = 3;
                    cell.PaddingTop = 10f;
                    cell.Border = 12;
                    cell.HorizontalAlignment = 0;
                    receiptTable.AddCell(cell);
                    // These defaults are printed when no invoice is found: bill amount "None" and
                    // an empty date.
                    bool invoiceFound = false;
                    string billAmount = "None";
                    string paidAmount = "0";
                    string _invD = "0";
                    string invoiceDate = "";
                    try
                    {
                        DataTable invoice = new DataTable();
                        // Single quotes in the invoice name are doubled so the value stays one SQL
                        // string literal. The first Invoice_Sales row with that Invoice_ID
                        // supplies Total and Invoice_Date.
                        invoice = Database.Select("Select * from Invoice_Sales where Invoice_ID = '" + receipt.Rows[0]["Invoice_Name"].ToString().Replace("'", "''") + "'");
                        if (invoice.Rows.Count > 0)
                        {
                            billAmount = invoice.Rows[0]["Total"].ToString();
                            // The invoice date is reprinted as day, abbreviated month and
                            // four-digit year separated by hyphens; the month abbreviation follows
                            // the current culture.
                            invoiceDate = Convert.ToDateTime(invoice.Rows[0]["Invoice_Date"].ToString()).ToString("dd-MMM-yyyy");
                            invoiceFound = true;
                        }
                    }
                    catch
                    {
                        invoiceFound = false;
                    }
                    // This reset matters when Total was read but the date conversion then threw.
                    // Without it, billAmount would still hold the total while the date stayed
                    // empty.
                    if (!invoiceFound)
                    {
                        billAmount = "None";
                        invoiceDate = "";
                    }
                    paidAmount = Convert.ToDouble(receipt.Rows[0]["Amount"].ToString()).ToString("N" + 2);
                    try
                    {
                        DataTable ledger = new DataTable();
                        // The ledger row is found by the receipt number (matched against
                        // Invoice_ID) and the company id. _invD is its Closing_Balance minus the
                        // paid amount: a balance of 5,000.00 and a payment of 1,200.00 give
                        // "3,800.00". If there is no row, or any exception occurs, _invD stays at
                        // "0".
                        ledger = Database.Select("select Closing_Balance from Ledger where Invoice_ID = '" + receipt.Rows[0]["Receipt Number"].ToString().Replace("'", "''") + "' and MLedger_ID = " + Company_ID + " ");
                        if (ledger.Rows.Count > 0)
                        {
                            _invD = (Convert.ToDouble(ledger.Rows[0]["Closing_Balance"].ToString()) - Convert.ToDouble(paidAmount)).ToString("N" + 2);
                        }
                        else
                        {
                            _invD = "0";
                        }
                    }
                    catch
                    {
                        _invD = "0";
                    }
                    phrase = new Phrase();
                    label = new Chunk("The sum of Ruppes ", regularFont);
                    // Paise are the fractional part times 100, so 1200.75 gives 75. For 1200.10,
                    // binary doubles give just under 10, and Convert.ToInt32 rounds this to 10
                    // rather than truncating. Math.Floor plus Convert.ToInt32 on the rupee part
                    // throws OverflowException above Int32.MaxValue, which ends in the catch
                    // block.
                    double paise = (Convert.ToDouble(paidAmount) - Math.Floor(Convert.ToDouble(paidAmount))) * 100.0;
                    // A whole-rupee amount ends with "Zero Paise Only /-", and any other amount
                    // ends with "Paise Only /-". Both branches still convert the paise value to
                    // words and insert it after " And ".
                    if (paise == 0.0)
                    {
                        value = new Chunk(Comman.capitalization(Comman.capitalization(constNumtoLetter.ConvertMyword1(Convert.ToInt32(Math.Floor(Convert.ToDouble(paidAmount)))))) + " And " + Comman.capitalization(constNumtoLetter.ConvertMyword1(Convert.ToInt32(paise))) + " Zero Paise Only /-", regularFont);
                    }
                    else
                    {
                        value = new Chunk(Comman.capitalization(Comman.capitalization(constNumtoLetter.ConvertMyword1(Convert.ToInt32(Math.Floor(Convert.ToDouble(paidAmount)))))) + " And " + Comman.capitalization(constNumtoLetter.ConvertMyword1(Convert.ToInt32(paise))) + " Paise Only /-", regularFont);
                    }
                    phrase.Add(label);
                    phrase.Add(value);
                    cell = new PdfPCell(phrase);
                    cell.Rowspan = 1;
                    cell.Colspan = 3;
                    cell.PaddingTop = 10f;
                    cell.Border = 12;
                    cell.HorizontalAlignment = 0;
                    receiptTable.AddCell(cell);
                    // Summary block: four rows of three cells. The left cell has only a left
                    // border (4) and the middle label has no border (0) with right-aligned text.
                    // The value cell has a right border (8), so the sides of the outer box run
                    // unbroken through the block.
                    phrase = new Phrase();
                    label = new Chunk(" Ruppes : ", regularFont);
                    value = new Chunk(Convert.ToDouble(paidAmount).ToString("N" + 2) + " /-", boldFont);
                    phrase.Add(label);
                    phrase.Add(value);
                    cell = new PdfPCell(phrase);
                    cell.Rowspan = 1;
                    cell.Colspan = 1;
                    cell.PaddingTop = 10f;
                    cell.Border = 4;
                    cell.HorizontalAlignment = 0;
                    receiptTable.AddCell(cell);
                    phrase = new Phrase();
                    label = new Chunk(" Total Outstanding Amount  ", regularFont);
                    phrase.Add(label);
                    cell = new PdfPCell(phrase);
                    cell.Rowspan = 1;
                    cell.Colspan = 1;
                    cell.PaddingTop = 10f;
                    cell.PaddingRight = 20f;
                    cell.Border = 0;
                    cell.HorizontalAlignment = 2;
                    receiptTable.AddCell(cell);
                    phrase = new Phrase();
                    // Total Outstanding shows _invD, the ledger closing balance minus this
                    // payment, or 0.00 when no ledger row was found.
                    label = new Chunk(Convert.ToDouble(_invD).ToString("N" + 2), boldFont);
                    phrase.Add(label);
                    cell = new PdfPCell(phrase);
                    cell.Rowspan = 1;
                    cell.Colspan = 1;
                    cell.PaddingTop = 10f;
                    cell.PaddingLeft = 20f;
                    cell.Border = 8;
                    cell.HorizontalAlignment = 0;
                    receiptTable.AddCell(cell);
                    // Spacer row: blank left and right cells around a right-aligned " + " in the
                    // middle column, placed between the outstanding figure and the paid amount.
                    phrase = new Phrase();
                    label = new Chunk("", regularFont);
                    phrase.Add(label);
                    cell = new PdfPCell(phrase);
                    cell.Rowspan = 1;
                    cell.Colspan = 1;
                    cell.Border = 4;
                    cell.HorizontalAlignment = 0;
                    receiptTable.AddCell(cell);
                    phrase = new Phrase();
                    label = new Chunk(" + ", boldFont);
                    phrase.Add(label);
                    cell = new PdfPCell(phrase);
                    cell.Rowspan = 1;
                    cell.Colspan = 1;
                    cell.PaddingLeft = 20f;
                    cell.Border = 0;
                    cell.HorizontalAlignment = 2;
                    receiptTable.AddCell(cell);
                    phrase = new Phrase();
                    label = new Chunk("", boldFont);
                    phrase.Add(label);
                    cell = new PdfPCell(phrase);
                    cell.Rowspan = 1;
                    cell.Colspan = 1;
                    cell.PaddingLeft = 20f;
                    cell.Border = 8;
                    cell.HorizontalAlignment = 0;
                    receiptTable.AddCell(cell);
                    phrase = new Phrase();
                    label = new Chunk(" ", regularFont);
                    phrase.Add(label);
                    cell = new PdfPCell(phrase);
                    cell.Rowspan = 1;
                    cell.Colspan = 1;
                    cell.Border = 4;
                    cell.HorizontalAlignment = 0;
                    receiptTable.AddCell(cell);
                    phrase = new Phrase();
                    label = new Chunk(" Paid Amount  ", regularFont);
                    phrase.Add(label);
                    cell = new PdfPCell(phrase);
                    cell.Rowspan = 1;
                    cell.Colspan = 1;
                    cell.PaddingRight = 20f;
                    cell.Border = 0;
                    cell.HorizontalAlignment = 2;
                    receiptTable.AddCell(cell);
                    phrase = new Phrase();
                    label = new Chunk(Convert.ToDouble(paidAmount).ToString("N" + 2), boldFont);
                    phrase.Add(label);
                    cell = new PdfPCell(phrase);
                    cell.Rowspan = 1;
                    cell.Colspan = 1;
                    cell.PaddingLeft = 20f;
                    cell.Border = 8;
                    cell.HorizontalAlignment = 0;
                    receiptTable.AddCell(cell);
                    phrase = new Phrase();
                    label = new Chunk(" ", regularFont);
                    phrase.Add(label);
                    cell = new PdfPCell(phrase);
                    cell.Rowspan = 1;
                    cell.Colspan = 1;
                    cell.Border = 4;
                    cell.HorizontalAlignment = 0;
                    receiptTable.AddCell(cell);
                    phrase = new Phrase();
                    label = new Chunk(" Pending Amount  ", regularFont);
                    phrase.Add(label);
                    cell = new PdfPCell(phrase);
                    cell.Rowspan = 1;
                    cell.Colspan = 1;
                    cell.PaddingRight = 20f;
                    cell.Border = 0;
                    cell.HorizontalAlignment = 2;
                    receiptTable.AddCell(cell);
                    phrase = new Phrase();
                    // Pending Amount adds the payment back onto _invD. With the 3,800.00 and
                    // 1,200.00 of the earlier example it prints 5,000.00, the ledger closing
                    // balance. When no ledger row was found _invD is 0, so Pending equals the paid
                    // amount.
                    label = new Chunk((Convert.ToDouble(_invD) + Convert.ToDouble(paidAmount)).ToString("N" + 2), boldFont);
                    phrase.Add(label);
                    cell = new PdfPCell(phrase);
                    cell.Rowspan = 1;
                    cell.Colspan = 1;
                    cell.PaddingLeft = 20f;
                    cell.Border = 8;
                    cell.HorizontalAlignment = 0;
                    receiptTable.AddCell(cell);
                    phrase = new Phrase();
                    // Collection_Type is compared after lower-casing and trimming, so " PART "
                    // selects the Part branch. A value matching none of Advance, Full or Part
                    // leaves the phrase empty, and the row prints as a blank bordered cell.
                    if (receipt.Rows[0]["Collection_Type"].ToString().ToLower().Trim() == "Advance".ToLower())
                    {
                        // Advance: "full" and "part" use the strikethrough font, leaving "advance"
                        // as the unmarked option. The bill number comes from the receipt's
                        // Invoice_Name. The date and bill amount come from the invoice lookup or
                        // its defaults.
                        Chunk byCash = new Chunk("By case against ", regularFont);
                        Chunk advanceText = new Chunk("advance / ", regularFont);
                        Chunk fullText = new Chunk("full ", fontunderline);
                        Chunk slashText = new Chunk("/ ", regularFont);
                        Chunk partText = new Chunk("part ", fontunderline);
                        Chunk paymentText = new Chunk(" payment of our Bill No. ", regularFont);
                        Chunk billNo = new Chunk(receipt.Rows[0]["Invoice_Name"].ToString(), boldFont);
                        Chunk dateLabel = new Chunk(" Dt. ", regularFont);
                        Chunk dateValue = new Chunk(invoiceDate, boldFont);
                        Chunk billAmountLabel = new Chunk(" Bill Amount. ", regularFont);
                        Chunk billAmountValue = new Chunk(billAmount, boldFont);
                        phrase.Add(byCash);
                        phrase.Add(advanceText);
                        phrase.Add(fullText);
                        phrase.Add(slashText);
                        phrase.Add(partText);
                        phrase.Add(paymentText);
                        phrase.Add(billNo);
                        phrase.Add(dateLabel);
                        phrase.Add(dateValue);
                        phrase.Add(billAmountLabel);
                        phrase.Add(billAmountValue);
                    }
                    else if (receipt.Rows[0]["Collection_Type"].ToString().ToLower().Trim() == "Full".ToLower())
                    {
                        // Full: "advance" and "part" are struck through and "full" is left plain.
                        Chunk byCash = new Chunk("By case against ", regularFont);
                        Chunk advanceText = new Chunk("advance", fontunderline);
                        Chunk firstSlash = new Chunk(" / ", regularFont);
                        Chunk fullText = new Chunk("full ", regularFont);
                        Chunk secondSlash = new Chunk("/ ", regularFont);
                        Chunk partText = new Chunk("part ", fontunderline);
                        Chunk paymentText = new Chunk(" payment of our Bill No. ", regularFont);
                        Chunk billNo = new Chunk(receipt.Rows[0]["Invoice_Name"].ToString(), boldFont);
                        Chunk dateLabel = new Chunk(" Dt. ", regularFont);
                        Chunk dateValue = new Chunk(invoiceDate, boldFont);
                        Chunk billAmountLabel = new Chunk(" Bill Amount. ", regularFont);
                        Chunk billAmountValue = new Chunk(billAmount, boldFont);
                        phrase.Add(byCash);
                        phrase.Add(advanceText);
                        phrase.Add(firstSlash);
                        phrase.Add(fullText);
                        phrase.Add(secondSlash);
                        phrase.Add(partText);
                        phrase.Add(paymentText);
                        phrase.Add(billNo);
                        phrase.Add(dateLabel);
                        phrase.Add(dateValue);
                        phrase.Add(billAmountLabel);
                        phrase.Add(billAmountValue);
                    }
                    else if (receipt.Rows[0]["Collection_Type"].ToString().ToLower().Trim() == "Part".ToLower())
                    {
                        // Part: "advance" and "full" are struck through and "part" is left plain.
                        Chunk byCash = new Chunk("By case against ", regularFont);
                        Chunk advanceText = new Chunk("advance", fontunderline);
                        Chunk firstSlash = new Chunk(" / ", regularFont);
                        Chunk fullText = new Chunk("full ", fontunderline);
                        Chunk secondSlash = new Chunk("/ ", regularFont);
                        Chunk partText = new Chunk("part ", regularFont);
                        Chunk paymentText = new Chunk(" payment of our Bill No. ", regularFont);
                        Chunk billNo = new Chunk(receipt.Rows[0]["Invoice_Name"].ToString(), boldFont);
                        Chunk dateLabel = new Chunk(" Dt. ", regularFont);
                        Chunk dateValue = new Chunk(invoiceDate, boldFont);
                        Chunk billAmountLabel = new Chunk(" Bill Amount. ", regularFont);
                        Chunk billAmountValue = new Chunk(billAmount, boldFont);
                        phrase.Add(byCash);
                        phrase.Add(advanceText);
                        phrase.Add(firstSlash);
                        phrase.Add(fullText);
                        phrase.Add(secondSlash);
                        phrase.Add(partText);
                        phrase.Add(paymentText);
                        phrase.Add(billNo);
                        phrase.Add(dateLabel);
                        phrase.Add(dateValue);
                        phrase.Add(billAmountLabel);
                        phrase.Add(billAmountValue);
                    }
                    // A 20-point left padding indents the sentence. Border 14 draws the line
                    // separating the body from the terms block.
                    cell = new PdfPCell(phrase);
                    cell.Rowspan = 1;
                    cell.Colspan = 3;
                    cell.PaddingLeft = 20f;
                    cell.PaddingBottom = 12f;
                    cell.Border = 14;
                    cell.HorizontalAlignment = 0;
                    receiptTable.AddCell(cell);
                    // Columns of the company print details are read by position: column 1 is
                    // printed as the terms text, column 4 after "For, ", and column 3 in the
                    // centred footer. Reordering that query's columns changes what appears.
                    // Rows[0] is read without a row check.
                    DataTable termsAndConditions = Database.SelectSpecificCompanyDetailForPrint(Company_ID);
                    phrase = new Phrase();
                    label = new Chunk("Terms & Condition : \n", boldFont);
                    value = new Chunk(termsAndConditions.Rows[0][1].ToString(), smallFont);
                    phrase.Add(label);
                    phrase.Add(value);
                    cell = new PdfPCell(phrase);
                    // The terms cell spans two columns and two rows with a fixed 70-point height.
                    // The third column of those two rows is filled by the next two 35-point cells,
                    // and 35 + 35 matches the 70. Text that exceeds a fixed height is cut off.
                    cell.Rowspan = 2;
                    cell.Colspan = 2;
                    cell.FixedHeight = 70f;
                    cell.PaddingLeft = 5f;
                    cell.PaddingTop = 5f;
                    cell.Border = 4;
                    cell.HorizontalAlignment = 0;
                    receiptTable.AddCell(cell);
                    phrase = new Phrase();
                    label = new Chunk("For, " + termsAndConditions.Rows[0][4].ToString() + "\n\n\n", boldFont);
                    phrase.Add(label);
                    cell = new PdfPCell(phrase);
                    cell.Rowspan = 1;
                    cell.Colspan = 1;
                    cell.FixedHeight = 35f;
                    cell.PaddingRight = 5f;
                    cell.PaddingTop = 5f;
                    cell.Border = 8;
                    cell.HorizontalAlignment = 2;
                    receiptTable.AddCell(cell);
                    phrase = new Phrase();
                    label = new Chunk("( Authorised Signatory )", smallFont);
                    phrase.Add(label);
                    cell = new PdfPCell(phrase);
                    cell.Rowspan = 1;
                    cell.Colspan = 1;
                    cell.FixedHeight = 35f;
                    cell.PaddingRight = 5f;
                    // A top padding of 25 inside the 35-point cell pushes the signatory caption
                    // down to the bottom edge, below the space left for a signature.
                    cell.PaddingTop = 25f;
                    cell.Border = 8;
                    cell.HorizontalAlignment = 2;
                    receiptTable.AddCell(cell);
                    phrase = new Phrase();
                    value = new Chunk(termsAndConditions.Rows[0][3].ToString(), boldFont);
                    phrase.Add(value);
                    cell = new PdfPCell(phrase);
                    cell.Rowspan = 1;
                    cell.Colspan = 3;
                    cell.PaddingBottom = 12f;
                    // Centred footer spanning all three columns; border 14 draws the bottom of the
                    // outer box.
                    cell.FixedHeight = 15f;
                    cell.Border = 14;
                    cell.HorizontalAlignment = 1;
                    receiptTable.AddCell(cell);
                    document.Add(receiptTable);
                    document.Close();
                    // As in the other layout, confirmation appears only for "regenerate" and only
                    // after Close has completed the file.
                    if (mess.ToString() == "regenerate")
                    {
                        MessageBox.Show("Re-Generate Successfully");
                    }
                }
            }
            catch (Exception ex)
            {
                // The file may be left incomplete or empty; finally releases its handle.
                document.Close();
                // The same message appears whatever the exception, whether it comes from a missing
                // company row, an unparsable grid cell or a file that cannot be created.
                MessageBox.Show("Generate Fail please Check Company Logo.Or set Company Logo.");
                // The log entry is two line breaks, the current time, the exception type, the
                // message, and only the stack trace from its last space onward, which is its final
                // word. If the last frame ends in "DataGridViewCellEventArgs e)", just " e)" is
                // kept.
                File.AppendAllText(file, Environment.NewLine + Environment.NewLine + DateTime.Now + "     " + ex.GetType() + Environment.NewLine + ex.Message.ToString() + ex.StackTrace.Substring(ex.StackTrace.LastIndexOf(' ')));
            }
            finally { receiptFile?.Dispose(); }
        }
    }
}
