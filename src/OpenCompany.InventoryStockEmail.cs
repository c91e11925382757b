/*
 * Builds a PDF stock report of the current company's inventory and opens a mail dialog with that
 * file attached, and also filters keystrokes in a decimal text box. SendInventoryEmail runs only
 * when an SMTP row exists for Company_ID. It fills a table from the form's sda6 adapter, writes a
 * centred company header, a ruled title and a six-column item table to a randomly named file under
 * temp, then hands that path to SendMail. textBox11_KeyPress accepts only digits, control keys and
 * a single decimal point, allows at most six digits after that point, and appends any exception to
 * the log path held in file.
 */
using System;
using System.IO;
using System.Data;
using System.Data.SQLite;
using System.Windows.Forms;
using System.Drawing;
using iTextSharp.text;
using iTextSharp.text.pdf;
using iTextSharp.text.pdf.draw;

namespace TalreFen
{
    public partial class OpenCompany : Form
    {
        /// <summary>
        /// If the content fails to build, the inner catch handles it and the mail dialog still
        /// opens with whatever file was written. An exception from the SMTP lookup, the adapter
        /// fill or file creation goes past the finally block to the empty outer catch, so the
        /// method ends silently.
        /// </summary>
        public void SendInventoryEmail()
        {
            try
            {
                DataTable dtSMTP = new DataTable();
                // The query compares SMTP_ID with Company_ID. When it returns zero rows, no PDF is
                // built and no dialog is shown.
                if (Database.Select("select * from SMTP where SMTP_ID = " + Company_ID + " ").Rows.Count > 0)
                {
                    // A4 is 595 points wide. With 10-point margins on both sides, 575 points
                    // remain, so the 560-point tables below fit inside the margins.
                    Document doc = new Document(PageSize.A4, 10f, 10f, 10f, 10f);

                    // This starting name is replaced by the loop below before any file is created.
                    string pathPDF = Application.StartupPath + @"\temp\te.pdf";
                    // Declared outside the inner try so that the finally block can release it. The
                    // null-conditional dispose covers the case where the stream was never created.
                    FileStream stockFile = null;

                    try
                    {
                        DataTable dt9 = new DataTable();
                        // The row loop reads the columns Item Name, Item (+), Item (-), Cost, Unit
                        // Of Measurement and Notes from this table, so the adapter's query must
                        // supply those exact names.
                        sda6.Fill(dt9);

                        MemoryStream output = new MemoryStream();
                        // Sizes are in points: 12 for the title, 9 for the company name, 8 for
                        // address lines and column headers, and 7 for item rows.
                        iTextSharp.text.Font fontForHeader = iTextSharp.text.FontFactory.GetFont("Verdana", 9, iTextSharp.text.Font.BOLD, BaseColor.Black); //header
                        iTextSharp.text.Font fontForCompany = iTextSharp.text.FontFactory.GetFont("Verdana", 9, iTextSharp.text.Font.BOLD, BaseColor.Black); //normal
                        iTextSharp.text.Font fontForCompanyA = iTextSharp.text.FontFactory.GetFont("Verdana", 7, iTextSharp.text.Font.BOLD, BaseColor.Black); //normal
                        iTextSharp.text.Font fontForCompanyB = iTextSharp.text.FontFactory.GetFont("Verdana", 8, iTextSharp.text.Font.BOLD, BaseColor.Black); //normal
                        iTextSharp.text.Font fontForCompanySmall = iTextSharp.text.FontFactory.GetFont("Verdana", 7, iTextSharp.text.Font.BOLD, BaseColor.Black); //normal
                        iTextSharp.text.Font fontForHeading = iTextSharp.text.FontFactory.GetFont("Verdana", 12, iTextSharp.text.Font.BOLD, BaseColor.Black); //normal
                        iTextSharp.text.Font fontForContentSmall = iTextSharp.text.FontFactory.GetFont("Verdana", 7, iTextSharp.text.Font.BOLDITALIC, BaseColor.Black); //bold italic
                        iTextSharp.text.Font fontForContentRupee = iTextSharp.text.FontFactory.GetFont(Application.StartupPath + "\\" + "Rupee_Foradian.ttf", BaseFont.IDENTITY_H, Font.Bold, 7); //Rupee Font


                        // Random.Next excludes its upper bound, so names run from te1.pdf to
                        // te49999999.pdf. The loop draws again whenever a file with that name
                        // already exists in temp.
                        Random random = new Random();
                        try
                        {
                            do
                            {
                                long myRandomNo = random.Next(1, 50000000);
                                string name = "te" + myRandomNo + ".pdf";
                                pathPDF = Application.StartupPath + @"\temp\" + name;

                            } while (File.Exists(pathPDF));

                            // FileMode.Create creates or truncates the file, and the assignment
                            // inside the call records the stream in stockFile for the finally
                            // block. The temp folder must already exist or the constructor throws.
                            PdfWriter writer = PdfWriter.GetInstance(doc, stockFile = new FileStream(pathPDF, FileMode.Create));
                            // A second writer is attached to the same document, so the content is
                            // also written into the memory stream.
                            PdfWriter.GetInstance(doc, output);
                            // Open has to come after both writers are attached and before the
                            // first Add, because content added to an unopened document throws.
                            doc.Open();
                            /**Create Table 0*/

                            PdfPTable tab3 = new PdfPTable(1);
                            // LockedWidth makes the table use the fixed 560-point TotalWidth
                            // instead of a percentage of the page width.
                            tab3.TotalWidth = 560f;
                            tab3.LockedWidth = true;
                            DataTable dt = new DataTable();
                            // Only the first row is read. If the company lookup returns no rows,
                            // Rows[0] throws, and the inner catch closes the document, leaving a
                            // file without content.
                            dt = Database.SelectSpecificCompany(Company_ID);
                            PdfPCell cell4 = new PdfPCell(new Phrase(dt.Rows[0]["Company_Name"].ToString(), fontForCompany));
                            cell4.Rowspan = 1;
                            cell4.Border = 0;
                            // Border 0 draws no cell edges, and alignment 1 is the centred value.
                            // Together they make the header read as plain centred lines.
                            cell4.HorizontalAlignment = 1;
                            tab3.AddCell(cell4);
                            PdfPCell cell42 = new PdfPCell(new Phrase(dt.Rows[0]["Company_Address"].ToString(), fontForCompanyB));
                            cell42.Rowspan = 1;
                            cell42.Border = 0;
                            cell42.HorizontalAlignment = 1;
                            tab3.AddCell(cell42);
                            PdfPCell cell43 = new PdfPCell(new Phrase("GSTIN :-" + dt.Rows[0]["GSTIN"].ToString(), fontForCompanyB));
                            cell43.Rowspan = 1;
                            cell43.Border = 0;
                            cell43.HorizontalAlignment = 1;
                            tab3.AddCell(cell43);
                            // ToShortDateString uses the current culture, so the printed date
                            // format follows the machine's regional settings.
                            PdfPCell cell44 = new PdfPCell(new Phrase("Date :-" + DateTime.Now.ToShortDateString(), fontForCompanyB));
                            cell44.Rowspan = 1;
                            cell44.Border = 0;
                            cell44.HorizontalAlignment = 1;
                            tab3.AddCell(cell44);

                            doc.Add(tab3);

                            tab3 = new PdfPTable(1);
                            tab3.TotalWidth = 560f;
                            tab3.LockedWidth = true;

                            // Two separate separator chunks wrap the title text inside one cell,
                            // producing rule, title, rule. The arguments are a 1.5-point line over
                            // 100 percent of the width with an offset of 1.
                            Chunk c = new Chunk(new LineSeparator(1.5f, 100f, BaseColor.Black, Element.ALIGN_LEFT, 1));
                            Chunk c2 = new Chunk(new LineSeparator(1.5f, 100f, BaseColor.Black, Element.ALIGN_LEFT, 1));
                            Chunk c3 = new Chunk("  Item Inventory   ", fontForHeading);

                            Phrase pr = new Phrase();
                            pr.Add(c);
                            pr.Add(c3);
                            pr.Add(c2);
                            PdfPCell cell8 = new PdfPCell(pr);
                            cell8.Rowspan = 1;
                            cell8.Border = 0;
                            cell8.HorizontalAlignment = 1;
                            tab3.AddCell(cell8);

                            doc.Add(tab3);
                            // Six equal columns share 560 points, so each column is about 93.3
                            // points wide.
                            tab3 = new PdfPTable(6);
                            tab3.TotalWidth = 560f;
                            tab3.LockedWidth = true;

                            PdfPCell cell = new PdfPCell(new Phrase("Item Name", fontForCompanyB));
                            cell.Rowspan = 1;
                            // Border 3 is the bitmask top (1) plus bottom (2), so only horizontal
                            // rules separate rows. Alignment 0 is left.
                            cell.Border = 3;
                            cell.HorizontalAlignment = 0;
                            tab3.AddCell(cell);
                            PdfPCell cell2 = new PdfPCell(new Phrase("Item (+)", fontForCompanyB));
                            cell2.Rowspan = 1;
                            cell2.Border = 3;
                            cell2.HorizontalAlignment = 0;
                            tab3.AddCell(cell2);
                            PdfPCell cell3 = new PdfPCell(new Phrase("Item (-)", fontForCompanyB));
                            cell3.Rowspan = 1;
                            cell3.Border = 3;
                            cell3.HorizontalAlignment = 0;
                            tab3.AddCell(cell3);
                            PdfPCell cell5 = new PdfPCell(new Phrase("Cost", fontForCompanyB));
                            cell5.Rowspan = 1;
                            cell5.Border = 3;
                            cell5.HorizontalAlignment = 0;
                            tab3.AddCell(cell5);
                            PdfPCell cell6 = new PdfPCell(new Phrase("Unit", fontForCompanyB));
                            cell6.Rowspan = 1;
                            cell6.Border = 3;
                            cell6.HorizontalAlignment = 0;
                            tab3.AddCell(cell6);

                            PdfPCell cell7 = new PdfPCell(new Phrase("Notes", fontForCompanyB));
                            cell7.Rowspan = 1;
                            cell7.Border = 3;
                            cell7.HorizontalAlignment = 0;
                            tab3.AddCell(cell7);

                            // One pass per fetched row. Each pass adds exactly six cells, which
                            // completes one table row and keeps later rows aligned to the headers.
                            for (int i = 0; i < dt9.Rows.Count; i++)
                            {
                                
                                // A row is drawn plain when its Notes value trims to empty, so "
                                // " counts as no note, or when toolStripButton50 is checked.
                                // Otherwise every cell of the row gets a pale yellow background,
                                // which picks out the items that have notes.
                                if (dt9.Rows[i]["Notes"].ToString().Trim() == "" || toolStripButton50.CheckState == CheckState.Checked)
                                {
                                    cell = new PdfPCell(new Phrase(dt9.Rows[i]["Item Name"].ToString(), fontForCompanySmall));
                                    cell.Rowspan = 1;
                                    cell.Border = 3;
                                    cell.HorizontalAlignment = 0;
                                    tab3.AddCell(cell);
                                    cell2 = new PdfPCell(new Phrase(dt9.Rows[i]["Item (+)"].ToString(), fontForCompanySmall));
                                    cell2.Rowspan = 1;
                                    cell2.Border = 3;
                                    cell2.HorizontalAlignment = 0;
                                    tab3.AddCell(cell2);
                                    cell3 = new PdfPCell(new Phrase(dt9.Rows[i]["Item (-)"].ToString(), fontForCompanySmall));
                                    cell3.Rowspan = 1;
                                    cell3.Border = 3;
                                    cell3.HorizontalAlignment = 0;
                                    tab3.AddCell(cell3);
                                    cell5 = new PdfPCell(new Phrase(dt9.Rows[i]["Cost"].ToString(), fontForCompanySmall));
                                    cell5.Rowspan = 1;
                                    cell5.Border = 3;
                                    cell5.HorizontalAlignment = 0;
                                    tab3.AddCell(cell5);
                                    cell6 = new PdfPCell(new Phrase(dt9.Rows[i]["Unit Of Measurement"].ToString(), fontForCompanySmall));
                                    cell6.Rowspan = 1;
                                    cell6.Border = 3;
                                    cell6.HorizontalAlignment = 0;
                                    tab3.AddCell(cell6);
                                    cell7 = new PdfPCell(new Phrase(dt9.Rows[i]["Notes"].ToString(), fontForCompanySmall));
                                    cell7.Rowspan = 1;
                                    cell7.Border = 3;
                                    cell7.HorizontalAlignment = 0;
                                    tab3.AddCell(cell7);
                                }
                                else
                                {
                                    cell = new PdfPCell(new Phrase(dt9.Rows[i]["Item Name"].ToString(), fontForCompanySmall));
                                    cell.Rowspan = 1;
                                    cell.Border = 3;
                                    cell.HorizontalAlignment = 0;
                                    // The same RGB 255, 250, 195 is set on all six cells so that
                                    // the whole row is shaded, not just one cell.
                                    cell.BackgroundColor = new BaseColor(255, 250, 195);
                                    tab3.AddCell(cell);
                                    cell2 = new PdfPCell(new Phrase(dt9.Rows[i]["Item (+)"].ToString(), fontForCompanySmall));
                                    cell2.Rowspan = 1;
                                    cell2.Border = 3;
                                    cell2.HorizontalAlignment = 0;
                                    cell2.BackgroundColor = new BaseColor(255, 250, 195);
                                    tab3.AddCell(cell2);
                                    cell3 = new PdfPCell(new Phrase(dt9.Rows[i]["Item (-)"].ToString(), fontForCompanySmall));
                                    cell3.Rowspan = 1;
                                    cell3.Border = 3;
                                    cell3.HorizontalAlignment = 0;
                                    cell3.BackgroundColor = new BaseColor(255, 250, 195);
                                    tab3.AddCell(cell3);
                                    cell5 = new PdfPCell(new Phrase(dt9.Rows[i]["Cost"].ToString(), fontForCompanySmall));
                                    cell5.Rowspan = 1;
                                    cell5.Border = 3;
                                    cell5.HorizontalAlignment = 0;
                                    cell5.BackgroundColor = new BaseColor(255, 250, 195);
                                    tab3.AddCell(cell5);
                                    cell6 = new PdfPCell(new Phrase(dt9.Rows[i]["Unit Of Measurement"].ToString(), fontForCompanySmall));
                                    cell6.Rowspan = 1;
                                    cell6.Border = 3;
                                    cell6.HorizontalAlignment = 0;
                                    cell6.BackgroundColor = new BaseColor(255, 250, 195);
                                    tab3.AddCell(cell6);
                                    cell7 = new PdfPCell(new Phrase(dt9.Rows[i]["Notes"].ToString(), fontForCompanySmall));
                                    cell7.Rowspan = 1;
                                    cell7.Border = 3;
                                    cell7.HorizontalAlignment = 0;
                                    cell7.BackgroundColor = new BaseColor(255, 250, 195);
                                    tab3.AddCell(cell7);
                                }
                            }

                            // The table is added only after all its rows exist. A PdfPTable taller
                            // than one page continues onto the following pages.
                            doc.Add(tab3);

                            // Closing finishes the PDF. Document.Close does nothing once the
                            // document is already closed, so the later calls in catch and finally
                            // add nothing.
                            doc.Close();
                        }
                        catch
                        {
                            // After a build error, closing here finishes whatever was already
                            // added. Control then passes through finally and on to the mail
                            // dialog.
                            doc.Close();
                        }
                    }
                    finally
                    {
                        doc.Close();
                        // Releases the file handle before SendMail receives the path.
                        stockFile?.Dispose();
                    }

                    // ShowDialog blocks until the mail window closes. This method never deletes
                    // the generated PDF, so each call leaves a new file in temp.
                    SendMail sm = new SendMail(Company_ID, "General", pathPDF, "","");
                    sm.ShowDialog();
                }
            }
            catch
            {
            }
        }
    
        /// <summary>
        /// Runs before a character reaches the box. Setting e.Handled to true drops the character.
        /// </summary>
        private void textBox11_KeyPress(object sender, KeyPressEventArgs e)
        {
            try
            {
                //allowed character are only number, control characters and one decimal
                if ((e.KeyChar < 48 || e.KeyChar > 57) && e.KeyChar != 8 && e.KeyChar != '.' && !Char.IsControl(e.KeyChar))
                {
                    // For example, 'a' (97) lies outside 48 to 57 and is not '.', so it is dropped
                    // here. Code 8 is backspace, which is also a control character and is kept.
                    e.Handled = true;
                    return;
                }

                //checks to make sure only 1 decimal is allowed
                if (e.KeyChar == '.' && (sender as TextBox).Text.IndexOf(e.KeyChar) != -1)
                {
                    //The TextBox already contains a '.' and the user is trying to add another ... not good ;)
                    e.Handled = true;
                }

                // The duplicate-dot check above has no return, so a second '.' also reaches this
                // point. Handled stays true for it because nothing below sets it back to false.
                if (!char.IsControl(e.KeyChar))
                {

                    TextBox textBox = (TextBox)sender;
                    //this stops the user from typing more than 6 decimal places while still allowing delete to work (delete is a control character).
                    int indexOfDot = textBox.Text.IndexOf('.');

                    // Worked case: for text "12.345678" the dot is at index 2, and Substring(2) is
                    // ".345678", whose length is 7. A digit typed after the dot is therefore
                    // refused. With the caret at index 1, before the dot, digits still go into the
                    // whole-number part. When there is no dot, IndexOf returns -1 and the second
                    // test stops the check.
                    if (textBox.SelectionStart > indexOfDot && textBox.Text.IndexOf('.') > -1 && textBox.Text.Substring(textBox.Text.IndexOf('.')).Length >= 7)
                    {
                        textBox.Text = textBox.Text;
                        e.Handled = true;
                    }

                }
            }
            catch (Exception ex)
            {
                // Each entry starts after a blank line and records the time, the exception type,
                // the message, and the stack trace text from its last space onward, which is the
                // trace's final word.
                File.AppendAllText(file, Environment.NewLine + Environment.NewLine + DateTime.Now + "     " + ex.GetType() + Environment.NewLine + ex.Message.ToString() + ex.StackTrace.Substring(ex.StackTrace.LastIndexOf(' ')));
            }
        }
    }
}
