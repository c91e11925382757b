/*
 * Builds and fills the company workspace form when it opens, and supplies its sales and purchase
 * summaries and a helper that stacks images. The load handler runs in a fixed order: seed and read
 * per-company switches, add toolstrip controls created in code, reset paging and header-checkbox
 * state, call the grid loaders, then rebind combos and recompute the summary labels and the
 * month-by-month grid. Most steps have their own try/catch, but a failure outside them stops every
 * later step, and the error is only appended to the log file held in `file`. The summary methods
 * share the TT/TS/TC/TI/TCE/TV/TTA labels for sales and the P-prefixed set for purchases, and each
 * new call overwrites what the last one wrote.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Drawing;
using System.Threading.Tasks;
using System.Windows.Forms;
using System.IO;
using System.Data.SQLite;
using Newtonsoft.Json;
using System.Security.Cryptography;
using iTextSharp.text;
using iTextSharp.text.pdf;
using System.Diagnostics;
using System.Drawing.Printing;
using Microsoft.VisualBasic.ApplicationServices;
using System.Web;

namespace TalreFen
{
    public partial class OpenCompany : Form
    {
        /// <summary>
        /// Stacks the image files top to bottom into one new bitmap. The result is as wide as the
        /// widest image and as tall as all of them together, so 100x50 and 80x30 give 100x80, with
        /// the second image drawn at y = 50 and the strip from x = 80 to 100 left black. The caller
        /// owns and must dispose the returned bitmap. The source bitmaps are disposed in every
        /// case.
        /// </summary>
        public static Bitmap CombineVertically(string[] files)
        {
            // Holds every opened source bitmap so the finally block can dispose each one,
            // including those opened before a failing file.
            List<Bitmap> listOfImgs = new List<Bitmap>();
            Bitmap merged = null;

            try
            {
                int width = 0, height = 0;

                // First pass: open each file and measure it. A missing or unreadable file throws
                // here, and the catch below rethrows it.
                foreach (string file in files)
                {
                    Bitmap img = new Bitmap(file);
                    if (img.Width > width)
                    { width = img.Width; }
                    height += img.Height;
                    listOfImgs.Add(img);
                }

                // An empty array leaves width and height at 0, and the Bitmap constructor rejects
                // a zero size, so that case ends in the catch as well.
                merged = new Bitmap(width, height);





                using (Graphics g = Graphics.FromImage(merged))
                {
                    // Black fill shows through wherever a narrower image does not reach the full
                    // width.
                    g.Clear(System.Drawing.Color.Black);

                    // Running y position. Each image starts where the one above it ended, and all
                    // images are left-aligned at x = 0.
                    int offset = 0;
                    foreach (Bitmap img in listOfImgs)
                    {
                        g.DrawImage(img, new System.Drawing.Rectangle(0, offset, img.Width, img.Height));
                        offset += img.Height;
                    }
                }
                return merged;
            }
            catch (Exception ex)
            {
                // Only the half-built result is released here. The source images are released in
                // the finally block.
                if (merged != null)
                    merged.Dispose();

                throw ex;
            }
            finally
            {
                foreach (Bitmap bmp in listOfImgs)
                    bmp.Dispose();
            }
        }
        /// <summary>
        /// Form load. Any exception that escapes the inner try blocks skips every remaining step,
        /// so controls further down (date pickers, progress bar, grids) stay unset, and the only
        /// trace is a line appended to `file`.
        /// </summary>
        private void OpenCompany_Load(object sender, EventArgs e)
        {
            try
            {


                // Price-setting switch for this company. If the row exists, a Parameter_Name of
                // "1" shows the menu item as "Enable" with a checkmark, and any other value shows
                // "Disable". If no row exists, one is inserted with 0 so the next open finds it.
                // Errors here are swallowed and the item keeps its designer text.
                try
                {


                    // The count comes back as an object and is parsed through its string form.
                    // Anything above zero means a setting row already exists.
                    if (Convert.ToInt32(Database.selectCount("select count(*) from Item_Price_Setting where Price_ID = " + Company_ID + "").ToString()) > 0)
                    {
                        DataTable R_Dt1 = new DataTable();
                        R_Dt1 = Database.Select("select * from Item_Price_Setting where Price_ID = " + Company_ID + "");
                        if (R_Dt1.Rows.Count > 0)
                        {
                            if (R_Dt1.Rows[0]["Parameter_Name"].ToString().Trim() == "1")
                            {
                                enableDisableToolStripMenuItem.Text = "Enable";
                                enableDisableToolStripMenuItem.Image = TalreFen.Properties.Resources.icons8_Checkmark_32;
                            }
                            else
                            {
                                enableDisableToolStripMenuItem.Text = "Disable";
                                enableDisableToolStripMenuItem.Image = TalreFen.Properties.Resources.icons8_Delete_32;
                            }
                        }
                        else
                        {
                            enableDisableToolStripMenuItem.Text = "Disable";
                            enableDisableToolStripMenuItem.Image = TalreFen.Properties.Resources.icons8_Delete_32;
                        }
                    }
                    else
                    {
                        // First open for this company: seeds the switch as 0, which matches the
                        // "Disable" state shown next.
                        Database.Select1("insert into Item_Price_Setting (Price_ID,Parameter_Name) values(" + Company_ID + ",0)");
                        enableDisableToolStripMenuItem.Text = "Disable";
                        enableDisableToolStripMenuItem.Image = TalreFen.Properties.Resources.icons8_Delete_32;
                    }


                }
                catch (Exception ex)
                {

                }

                try
                {
                    // Five-column table (name, contact person, GSTIN, mobile, user id). It is
                    // built before fillMethodForBulkSMS runs further down.
                    SMSBulkDataTable = new DataTable();
                    SMSBulkDataTable.Columns.Add("Business_Name", typeof(String));
                    SMSBulkDataTable.Columns.Add("Contact_Person", typeof(String));
                    SMSBulkDataTable.Columns.Add("GSTIN", typeof(String));
                    SMSBulkDataTable.Columns.Add("MobileNO", typeof(String));
                    SMSBulkDataTable.Columns.Add("UserID", typeof(String));
                }
                catch
                {

                }

                // Same pattern as the price switch, applied to Json_Setting and
                // disableToolStripMenuItem. A stored "1" shows "Enable", and a missing row is
                // seeded with 0 and shown as "Disable".
                try
                {


                    if (Convert.ToInt32(Database.selectCount("select count(*) from Json_Setting where Json_ID = " + Company_ID + "").ToString()) > 0)
                    {
                        DataTable R_Dt1 = new DataTable();
                        R_Dt1 = Database.Select("select * from Json_Setting where Json_ID = " + Company_ID + "");
                        if (R_Dt1.Rows.Count > 0)
                        {
                            if (R_Dt1.Rows[0]["Parameter_Name"].ToString().Trim() == "1")
                            {
                                disableToolStripMenuItem.Text = "Enable";
                                disableToolStripMenuItem.Image = TalreFen.Properties.Resources.icons8_Checkmark_32;
                            }
                            else
                            {
                                disableToolStripMenuItem.Text = "Disable";
                                disableToolStripMenuItem.Image = TalreFen.Properties.Resources.icons8_Delete_32;
                            }
                        }
                        else
                        {
                            disableToolStripMenuItem.Text = "Disable";
                            disableToolStripMenuItem.Image = TalreFen.Properties.Resources.icons8_Delete_32;
                        }
                    }
                    else
                    {
                        Database.Select1("insert into Json_Setting (Json_ID,Parameter_Name) values(" + Company_ID + ",0)");
                        disableToolStripMenuItem.Text = "Disable";
                        disableToolStripMenuItem.Image = TalreFen.Properties.Resources.icons8_Delete_32;
                    }


                }
                catch (Exception ex)
                {

                }

                try
                {
                    // The cash memo switch ('allow case memo') likewise: the first open stores 'false'.
                    DataTable memo = SqlParam.Select("select Parameter_Value from Company_Parameter where Parameter_ID = @p0 and Parameter_Name = 'allow case memo'", Company_ID);
                    // The row count is taken before this insert, so on first open the next line
                    // passes false, matching the value just stored.
                    if (memo.Rows.Count == 0) { SqlParam.Execute("insert into Company_Parameter (Parameter_ID,Parameter_Name,Parameter_Value) values (@p0,'allow case memo','false')", Company_ID); }
                    // Only a stored value of "true", ignoring case and surrounding spaces, turns
                    // the switch on. A missing row or any other text passes false.
                    cashMemo(memo.Rows.Count > 0 && memo.Rows[0][0].ToString().Trim().ToLower() == "true");
                }
                catch { }

                DataTable Expenses_R, Receipt_E;
                try
                {
                    Expenses_R = new DataTable();
                    Receipt_E = new DataTable();
                    {

                        Receipt_E = Database.Select("Select Parameter_Value from Company_Parameter where Parameter_Name = 'Expenses Prefix' AND Parameter_ID = " + Company_ID + "");
                        Expenses_R = Database.Select("select Parameter_Value from Company_Parameter where Parameter_Name = 'Receipt_Prifix' AND Parameter_ID = " + Company_ID + "");
                        // If either prefix row is missing for this company, the SetPrefix dialog
                        // opens modally, and loading waits until the user closes it.
                        if (Receipt_E.Rows.Count <= 0 || Expenses_R.Rows.Count <= 0)
                        {
                            SetPrefix setting = new SetPrefix(Company_ID);
                            setting.ShowDialog();
                        }
                        else
                        {
                            string R, EE;
                            R = "";
                            EE = "";
                            if (Expenses_R.Rows.Count > 0)
                            {
                                if (Expenses_R.Rows[0][0].ToString().Trim() == "")
                                {
                                    R = Expenses_R.Rows[0][0].ToString().Trim();
                                }
                                else
                                {
                                    R = "as";
                                }
                            }
                            if (Receipt_E.Rows.Count > 0)
                            {
                                if (Receipt_E.Rows[0][0].ToString().Trim() == "")
                                {
                                    EE = Receipt_E.Rows[0][0].ToString().Trim();
                                }
                                else
                                {
                                    EE = "as";
                                }
                            }
                            if (R.Trim() == "" || EE.Trim() == "")
                            {
                                SetPrefix setting = new SetPrefix(Company_ID);
                                setting.ShowDialog();
                            }
                        }
                    }
                }
                catch (Exception excep)
                {
                    // Unlike the outer catch, a failure while reading prefixes is shown to the
                    // user, and loading then continues.
                    MessageBox.Show(excep.GetType() + "\n" + excep.Message);
                }

                // Checkbox hosted in toolStrip2 at position 17. Insert throws if the strip has
                // fewer than 17 items, and that would end the whole load through the outer catch.
                sendBulkSMS = new CheckBox();
                sendBulkSMS.Text = "All";
                sendBulkSMS.Checked = false;
                ToolStripControlHost controlslash = new ToolStripControlHost(sendBulkSMS);
                toolStrip2.Items.Insert(17, controlslash);
                fillMethodForBulkSMS();

                panel7.Visible = false;
                panel9.Visible = false;
                panel8.Visible = false;

                // Status-strip label inserted at index 2. It has to go in before the progress bar
                // below, so that index 3 places the bar right after it.
                ProccessingLabel = new Label();
                ProccessingLabel.Font = new System.Drawing.Font("Lucida Fax", 9.75f);
                ProccessingLabel.Text = "BackGround Task...";
                ProccessingLabel.AutoSize = true;
                ProccessingLabel.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
                ToolStripControlHost control = new ToolStripControlHost(ProccessingLabel);
                statusStrip1.Items.Insert(2, control);

                loadTemplate();



                toolStripStatusLabel2.Text = string.Empty;
                // The first toolstrip gets two date pickers and two filter checkboxes. Each Insert
                // shifts later items, so positions 1 and 3 put one existing designer item between
                // the pickers, and 6 and 7 assume the strip already has enough items once the
                // pickers are in.
                dateT = new DateTimePicker();
                dateT1 = new DateTimePicker();
                InvoiceCheckBox = new CheckBox();
                InvoiceCheckBox.Text = "Invoice";

                BusinessNameCheckBox = new CheckBox();
                BusinessNameCheckBox.Text = "Business Name";
                ToolStripControlHost control1 = new ToolStripControlHost(dateT);
                toolStrip8.Items.Insert(1, control1);

                ToolStripControlHost control2 = new ToolStripControlHost(dateT1);
                toolStrip8.Items.Insert(3, control2);

                ToolStripControlHost control3 = new ToolStripControlHost(InvoiceCheckBox);
                toolStrip8.Items.Insert(6, control3);

                ToolStripControlHost control4 = new ToolStripControlHost(BusinessNameCheckBox);
                toolStrip8.Items.Insert(7, control4);




                // Same layout for toolStrip11. Here the second-created picker, dateT2, takes
                // position 1 and dateT3 takes position 3.
                dateT3 = new DateTimePicker();
                dateT2 = new DateTimePicker();
                InvoiceCheckBox1 = new CheckBox();
                InvoiceCheckBox1.Text = "Invoice";

                BusinessNameCheckBox1 = new CheckBox();
                BusinessNameCheckBox1.Text = "Business Name";
                ToolStripControlHost control5 = new ToolStripControlHost(dateT2);
                toolStrip11.Items.Insert(1, control5);

                ToolStripControlHost control6 = new ToolStripControlHost(dateT3);
                toolStrip11.Items.Insert(3, control6);

                ToolStripControlHost control7 = new ToolStripControlHost(InvoiceCheckBox1);
                toolStrip11.Items.Insert(6, control7);
                ToolStripControlHost control8 = new ToolStripControlHost(BusinessNameCheckBox1);
                toolStrip11.Items.Insert(7, control8);

                // Same layout for toolStrip12, where the first checkbox filters by receipt number
                // instead of invoice.
                dateT4 = new DateTimePicker();
                dateT5 = new DateTimePicker();
                InvoiceCheckBox2 = new CheckBox();
                InvoiceCheckBox2.Text = "Receipt No";

                BusinessNameCheckBox2 = new CheckBox();
                BusinessNameCheckBox2.Text = "Business Name";
                ToolStripControlHost control9 = new ToolStripControlHost(dateT4);
                toolStrip12.Items.Insert(1, control9);

                ToolStripControlHost control10 = new ToolStripControlHost(dateT5);
                toolStrip12.Items.Insert(3, control10);

                ToolStripControlHost control11 = new ToolStripControlHost(InvoiceCheckBox2);
                toolStrip12.Items.Insert(6, control11);
                ToolStripControlHost control12 = new ToolStripControlHost(BusinessNameCheckBox2);
                toolStrip12.Items.Insert(7, control12);

                // 100x15 progress bar, stored in `p` for later steps to drive.
                p = new ProgressBar();
                p.Size = new System.Drawing.Size(100, 15);
                ToolStripControlHost control111 = new ToolStripControlHost(p);
                statusStrip1.Items.Insert(3, control111);

                Invoice_ID123 = "";
                checkcontactstate = false;
                panel5.Visible = false;
                // NullValue is the text shown in a cell of these columns while it holds no value.
                Column1.DefaultCellStyle.NullValue = "Click Here";
                Column3.DefaultCellStyle.NullValue = "Click Here";
                Column2.DefaultCellStyle.NullValue = "Click Here";

                Column4.DefaultCellStyle.NullValue = "Select Action";
                Column15.DefaultCellStyle.NullValue = "Select Action";
                Column16.DefaultCellStyle.NullValue = "Select Action";
                Column17.DefaultCellStyle.NullValue = "Select Action";

                #region TotalCheckBoxes = 0;
                // Header-checkbox counters and references are reset for both party-wise grids.
                // HeaderCheckBox is set to null here, so AddHeaderCheckBox must assign it before
                // its events are wired below.
                TotalCheckBoxes = 0;
                TotalCheckedCheckBoxes = 0;
                HeaderCheckBox = null;
                IsHeaderCheckBoxClicked = false;


                TotalCheckBoxes1 = 0;
                TotalCheckedCheckBoxes1 = 0;
                HeaderCheckBox1 = null;
                IsHeaderCheckBoxClicked1 = false;

                #endregion



                #region Sales Party Wise  H3

                // Handlers are attached only after AddHeaderCheckBox has created HeaderCheckBox.
                // Otherwise the += on its events would throw a NullReferenceException.
                AddHeaderCheckBox();
                HeaderCheckBox.KeyUp += new KeyEventHandler(HeaderCheckBox_KeyUp);
                HeaderCheckBox.MouseClick += new MouseEventHandler(HeaderCheckBox_MouseClick);
                dataGridView6.CellValueChanged += new DataGridViewCellEventHandler(dataGridView6_CellValueChanged);
                dataGridView6.CurrentCellDirtyStateChanged += new EventHandler(dataGridView6_CurrentCellDirtyStateChanged);
                dataGridView6.CellPainting += new DataGridViewCellPaintingEventHandler(dataGridView6_CellPainting);

                #endregion

                #region Purchase Party Wise H6

                // Same wiring for the second header checkbox on dataGridView5. AddHeaderCheckBox1
                // must create HeaderCheckBox1 first.
                AddHeaderCheckBox1();
                HeaderCheckBox1.KeyUp += new KeyEventHandler(HeaderCheckBox1_KeyUp);
                HeaderCheckBox1.MouseClick += new MouseEventHandler(HeaderCheckBox1_MouseClick);
                dataGridView5.CellValueChanged += new DataGridViewCellEventHandler(dataGridView5_CellValueChanged);
                dataGridView5.CurrentCellDirtyStateChanged += new EventHandler(dataGridView5_CurrentCellDirtyStateChanged);
                dataGridView5.CellPainting += new DataGridViewCellPaintingEventHandler(dataGridView5_CellPainting);

                #endregion



                #region  Invoice Sales
                {
                    // Nine paging states, each starting on page 0 with 25 rows per page and a
                    // count of 0. They are set before the loaders below run.
                    pagerecordItem = 25;
                    pagecounnterItem = 0;
                    itemcount = 0;


                    pagerecordItem1 = 25;
                    pagecounnterItem1 = 0;
                    itemcount1 = 0;


                    pagerecordItem2 = 25;
                    pagecounnterItem2 = 0;
                    itemcount2 = 0;


                    pagerecordItem3 = 25;
                    pagecounnterItem3 = 0;
                    itemcount3 = 0;


                    pagerecordItem4 = 25;
                    pagecounnterItem4 = 0;
                    itemcount4 = 0;

                    pagerecordItem5 = 25;
                    pagecounnterItem5 = 0;
                    itemcount5 = 0;

                    pagerecordItem6 = 25;
                    pagecounnterItem6 = 0;
                    itemcount6 = 0;

                    pagerecordItem7 = 25;
                    pagecounnterItem7 = 0;
                    itemcount7 = 0;
                    pagerecordItem8 = 25;
                    pagecounnterItem8 = 0;
                    itemcount8 = 0;
                }
                {
                    // Grid loaders and search-box builders run in this order after the paging
                    // fields are reset.
                    selectData38();
                    selectData36();
                    selectData19();
                    selectdata23();
                    selectData();
                    selectData2();
                    selectData5();
                    selectData9();
                    selectData12();
                    selectData14();
                    addItem();
                    addReceipt();
                    addExpensesSearch();
                    addContact();
                    addBankLedger();
                    addContactLedger();
                    addInventoryLedger();
                    addPurchaseSearch();
                    addSalesSearch();
                }
                #endregion

                #region MyRegion
                // Clears grid 7 and unbinds grids 3 and 4 and Combo1/Combo2. Monthly and
                // ItemRefresh below refill grid 7 and rebind the combos.
                dataGridView7.Rows.Clear();
                dataGridView3.DataSource = null;
                dataGridView4.DataSource = null;
                Combo1.DataSource = null;
                Combo2.DataSource = null;

                comboBox4.SelectedIndex = -1;
                comboBox2.SelectedIndex = -1;
                DataTable dt6 = new DataTable();
                // The company name label falls back to empty text when no Company row matches.
                dt6 = Database.Select("select Company_Name from Company where Company_ID = " + Company_ID + "");
                if (dt6.Rows.Count > 0)
                {
                    label33.Text = dt6.Rows[0][0].ToString();

                }
                else
                {
                    label33.Text = "";

                }
                ItemRefresh();
                ContactRefresh();
                TCS1.Visible = false;
                TCS2.Visible = false;
                EOGSTIN.Visible = false;
                EMID.Visible = false;
                // The summary labels are filled from the whole company's invoices here.
                // summarySale1 narrows the sales set later on demand.
                setprifix();
                summarySale();
                summaryPurchase();
                Monthly();
                selectData65();

                // Aligns the three labels 10 pixels right of the left edges of columns 1 to 3 of
                // dataGridView9. The guard ensures column 3 exists before it is asked for. A
                // column scrolled out of view returns an empty rectangle, which puts its label at
                // x = 10.
                if (dataGridView9.ColumnCount >= 4)
                {
                    label129.Location = new Point((dataGridView9.GetColumnDisplayRectangle(1, true).Location.X) + 10, label129.Location.Y);
                    label130.Location = new Point((dataGridView9.GetColumnDisplayRectangle(2, true).Location.X) + 10, label130.Location.Y);
                    label131.Location = new Point((dataGridView9.GetColumnDisplayRectangle(3, true).Location.X) + 10, label131.Location.Y);
                }

                #endregion

            }
            catch (Exception ex)
            {
                // Log entry: a blank line, the timestamp, the exception type, the message, and
                // then only the stack-trace text from its last space onward.
                File.AppendAllText(file, Environment.NewLine + Environment.NewLine + DateTime.Now +
                     "     " + ex.GetType() + Environment.NewLine + ex.Message.ToString() + ex.StackTrace.Substring(ex.StackTrace.LastIndexOf(' ')));
            }
        }

        #region Contact And ItemName

        /// <summary>
        /// Binds six contact combos. Each one is given its own freshly loaded table, because combos
        /// sharing one DataTable through the form's binding context would move their selections
        /// together.
        /// </summary>
        private void ContactRefresh()
        {
            #region MyRegion
            DataTable dt8 = new DataTable();
            dt8 = Database.SelectContactList(Company_ID);
            comboBox1.DataSource = dt8;
            comboBox1.DisplayMember = "Business_Name";
            comboBox1.ValueMember = "ID";

            DataTable dt14 = new DataTable();
            dt14 = Database.SelectContactList(Company_ID);
            comboBox3.DataSource = dt14;
            comboBox3.DisplayMember = "Business_Name";
            comboBox3.ValueMember = "ID";

            DataTable dt1113 = new DataTable();
            dt1113 = Database.SelectContactList(Company_ID);
            comboBox5.DataSource = dt1113;
            comboBox5.DisplayMember = "Business_Name";
            comboBox5.ValueMember = "ID";

            DataTable dt18111 = new DataTable();
            dt18111 = Database.SelectContactList(Company_ID);
            comboBox8.DataSource = dt18111;
            comboBox8.DisplayMember = "Business_Name";
            comboBox8.ValueMember = "ID";


            DataTable dt1311 = new DataTable();
            dt1311 = Database.SelectContactList(Company_ID);
            comboBox9.DataSource = dt1311;
            comboBox9.DisplayMember = "Business_Name";
            comboBox9.ValueMember = "ID";


            DataTable dt131 = new DataTable();
            dt131 = Database.SelectContactList(Company_ID);
            comboBox11.DataSource = dt131;
            comboBox11.DisplayMember = "Business_Name";
            comboBox11.ValueMember = "ID";
            // SelectedIndex -1 leaves every contact combo blank after binding, so none starts with
            // the first contact chosen.
            comboBox11.SelectedIndex = -1;
            comboBox8.SelectedIndex = -1;
            comboBox5.SelectedIndex = -1;
            comboBox1.SelectedIndex = -1;
            comboBox3.SelectedIndex = -1;

            comboBox9.SelectedIndex = -1;
            #endregion

        }

        public void ItemRefresh()
        {
            DataTable dtq2 = new DataTable();

            DataTable dt1 = new DataTable();
            // Combo1 and Combo2 get separate tables from SelectItemList1, shown through column "a"
            // with value column "i", so their selections stay independent.
            dt1 = Database.SelectItemList1(Company_ID);


            DataTable dt2 = new DataTable();
            dt2 = Database.SelectItemList1(Company_ID);

            Combo1.DataSource = dt1;
            Combo1.DisplayMember = "a";
            Combo1.ValueMember = "i";
            Combo2.DataSource = dt2;
            Combo2.DisplayMember = "a";
            Combo2.ValueMember = "i";


            #region Reg

            DataTable dt = new DataTable();
            // The remaining item combos each bind a separate SelectItemList table on
            // Item_Description and ID.
            dt = Database.SelectItemList(Company_ID);
            comboBox6.DataSource = dt;
            comboBox6.DisplayMember = "Item_Description";
            comboBox6.ValueMember = "ID";

            DataTable dt14 = new DataTable();
            dt14 = Database.SelectItemList(Company_ID);
            comboBox7.DataSource = dt14;
            comboBox7.DisplayMember = "Item_Description";
            comboBox7.ValueMember = "ID";

            DataTable dt15 = new DataTable();
            dt15 = Database.SelectItemList(Company_ID);
            comboBox10.DataSource = dt15;
            comboBox10.DisplayMember = "Item_Description";
            comboBox10.ValueMember = "ID";

            DataTable dt17 = new DataTable();
            dt17 = Database.SelectItemList(Company_ID);
            comboBox12.DataSource = dt17;
            comboBox12.DisplayMember = "Item_Description";
            comboBox12.ValueMember = "ID";

            // All item combos are cleared to no selection after binding. comboBox13 is cleared
            // once it is bound further down.
            comboBox12.SelectedIndex = -1;
            comboBox6.SelectedIndex = -1;
            comboBox7.SelectedIndex = -1;

            comboBox10.SelectedIndex = -1;

            DataTable dt18 = new DataTable();
            dt18 = Database.SelectItemList(Company_ID);
            comboBox13.DataSource = dt18;
            comboBox13.DisplayMember = "Item_Description";
            comboBox13.ValueMember = "ID";


            comboBox13.SelectedIndex = -1;


            #endregion End
        }
        #endregion

        #region Monthly
        /// <summary>
        /// Fills dataGridView7 with one row per month, keyed as "%m-%Y" text. Sales months come
        /// first, newest year then newest month, and each is paired with the purchase month of the
        /// same key. Purchase-only months are appended afterwards with zeros on the sales side. The
        /// last cell is sales total tax minus purchase total tax: a month with sales tax 180 and
        /// purchase tax 50 gets 130.
        /// </summary>
        private void Monthly()
        {


            dataGridView7.Rows.Clear();
            DataTable dt14 = new DataTable();
            DataTable dt19 = new DataTable();

            // Per month: invoice count, grand total, IGST, CGST, SGST, CESS, and their sum. SQLite
            // total() gives 0.0 rather than NULL for empty groups, so the tax sums stay numeric.
            dt14 = Database.Select("select strftime(\"%m-%Y\", a.Invoice_Date) as 'Month',count(*) as 'Total Sales Invoice',total(a.Grand_Total) as 'Sales Total',total(a.Total_IGST)as 'Sales IGST',total(a.Total_CGST)as 'Sales CGST',total(a.Total_SGST)as 'Sales SGST',total(a.Total_CESS)as 'Sales CESS',total(a.Total_IGST) + total(a.Total_CGST) + total(a.Total_SGST) + total(a.Total_CESS) as 'Sales Total Tax'   from Invoice_Sales a where Company_ID = " + Company_ID + "  group by strftime(\"%m-%Y\", a.Invoice_Date) order by strftime(\"%Y\", a.Invoice_Date) desc,strftime(\"%m\", a.Invoice_Date) desc ");
            // Same columns for purchases, with no ORDER BY. Row order here only affects where
            // purchase-only months land at the end of the grid.
            dt19 = Database.Select("select strftime(\"%m-%Y\", a.Invoice_Date) as 'Month',count(*) as 'Total Sales Invoice',total(a.Grand_Total) as 'Sales Total',total(a.Total_IGST)as 'Sales IGST',total(a.Total_CGST)as 'Sales CGST',total(a.Total_SGST)as 'Sales SGST',total(a.Total_CESS)as 'Sales CESS',total(a.Total_IGST) + total(a.Total_CGST) + total(a.Total_SGST) + total(a.Total_CESS) as 'Sales Total Tax'   from Invoice_Purchase a where Company_ID = " + Company_ID + "  group by strftime(\"%m-%Y\", a.Invoice_Date) ");

            // Each sales month searches every purchase month, so the cost grows with the product
            // of the two row counts. Keys are compared as trimmed text.
            for (int a = 0; a < dt14.Rows.Count; a++)
            {
                bool flag = false;
                if (dt19.Rows.Count > 0)
                {
                    for (int q = 0; q < dt19.Rows.Count; q++)
                    {
                        if (dt14.Rows[a][0].ToString().Trim() == dt19.Rows[q][0].ToString().Trim())
                        {
                            flag = true;
                            // Cells: an action placeholder, the month, the seven sales values
                            // (index 1 to 7), the seven purchase values, then the net tax
                            // difference.
                            dataGridView7.Rows.Add("Select Option", dt14.Rows[a][0].ToString(), dt14.Rows[a][1].ToString(), dt14.Rows[a][2].ToString(), dt14.Rows[a][3].ToString(), dt14.Rows[a][4].ToString(), dt14.Rows[a][5].ToString(), dt14.Rows[a][6].ToString(), dt14.Rows[a][7].ToString(), dt19.Rows[q][1].ToString(), dt19.Rows[q][2].ToString(), dt19.Rows[q][3].ToString(), dt19.Rows[q][4].ToString(), dt19.Rows[q][5].ToString(), dt19.Rows[q][6].ToString(), dt19.Rows[q][7].ToString(), Convert.ToDouble(dt14.Rows[a][7].ToString()) - Convert.ToDouble(dt19.Rows[q][7].ToString()));
                            break;
                        }
                    }
                    if (!flag)
                    {
                        // No purchases in this month, so the purchase cells are "0" and the net
                        // equals the sales tax.
                        dataGridView7.Rows.Add("Select Option", dt14.Rows[a][0].ToString(), dt14.Rows[a][1].ToString(), dt14.Rows[a][2].ToString(), dt14.Rows[a][3].ToString(), dt14.Rows[a][4].ToString(), dt14.Rows[a][5].ToString(), dt14.Rows[a][6].ToString(), dt14.Rows[a][7].ToString(), "0", "0", "0", "0", "0", "0", "0", Convert.ToDouble(dt14.Rows[a][7].ToString()) - 0);
                    }
                }
                else
                {
                    dataGridView7.Rows.Add("Select Option", dt14.Rows[a][0].ToString(), dt14.Rows[a][1].ToString(), dt14.Rows[a][2].ToString(), dt14.Rows[a][3].ToString(), dt14.Rows[a][4].ToString(), dt14.Rows[a][5].ToString(), dt14.Rows[a][6].ToString(), dt14.Rows[a][7].ToString(), "0", "0", "0", "0", "0", "0", "0", Convert.ToDouble(dt14.Rows[a][7].ToString()) - 0);
                }
            }

            // Second pass: adds only the purchase months with no sales match, because matched
            // months were already written in the first pass.
            for (int a = 0; a < dt19.Rows.Count; a++)
            {
                bool flag = false;
                if (dt14.Rows.Count > 0)
                {
                    for (int i = 0; i < dt14.Rows.Count; i++)
                    {
                        if (dt19.Rows[a][0].ToString().Trim() == dt14.Rows[i][0].ToString().Trim())
                        {
                            flag = true;

                            break;
                        }
                    }
                    if (!flag)
                    {
                        // Sales cells are "0" and the net is the negated purchase tax, so 50 of
                        // purchase tax gives -50.
                        dataGridView7.Rows.Add("Select Option", dt19.Rows[a][0].ToString(), "0", "0", "0", "0", "0", "0", "0", dt19.Rows[a][1].ToString(), dt19.Rows[a][2].ToString(), dt19.Rows[a][3].ToString(), dt19.Rows[a][4].ToString(), dt19.Rows[a][5].ToString(), dt19.Rows[a][6].ToString(), dt19.Rows[a][7].ToString(), 0 - Convert.ToDouble(dt19.Rows[a][7].ToString()));
                    }
                }
                else
                {
                    dataGridView7.Rows.Add("Select Option", dt19.Rows[a][0].ToString(), "0", "0", "0", "0", "0", "0", "0", dt19.Rows[a][1].ToString(), dt19.Rows[a][2].ToString(), dt19.Rows[a][3].ToString(), dt19.Rows[a][4].ToString(), dt19.Rows[a][5].ToString(), dt19.Rows[a][6].ToString(), dt19.Rows[a][7].ToString(), 0 - Convert.ToDouble(dt19.Rows[a][7].ToString()));
                }
            }
        }

        #endregion

        private void floaty_Docking(object sender, EventArgs e)
        {

        }
        #region Summary

        /// <summary>
        /// Writes the company's all-time sales count and tax totals into the TT group of labels.
        /// count(*) with aggregates always returns one row, even with no invoices, so the labels
        /// show 0.00 values rather than staying stale.
        /// </summary>
        public void summarySale()
        {

            try
            {
                DataTable dt = new DataTable();
                dt = Database.Select("select count(*),Total(Total_SGST),Total(Total_CGST),Total(Total_IGST),Total(Total_CESS),Total(Grand_Total) from Invoice_Sales where Company_ID = " + Company_ID + "");
                if (dt.Rows.Count > 0)
                {
                    // The invoice count is also formatted with "F", so 12 invoices display as
                    // "12.00".
                    TT.Text = Convert.ToDouble(dt.Rows[0][0].ToString()).ToString("F");
                    TS.Text = Convert.ToDouble(dt.Rows[0][1].ToString()).ToString("F");
                    TC.Text = Convert.ToDouble(dt.Rows[0][2].ToString()).ToString("F");
                    TI.Text = Convert.ToDouble(dt.Rows[0][3].ToString()).ToString("F");
                    TCE.Text = Convert.ToDouble(dt.Rows[0][4].ToString()).ToString("F");
                    TV.Text = Convert.ToDouble(dt.Rows[0][5].ToString()).ToString("F");
                    try
                    {
                        // Total tax is rebuilt from the label texts, not the query. With SGST 90,
                        // CGST 90, IGST 0 and CESS 5 it shows 185.00. Formatting and parsing both
                        // use the current culture, so the round trip holds.
                        TTA.Text = (Convert.ToDouble(TS.Text) + Convert.ToDouble(TCE.Text) + Convert.ToDouble(TC.Text) + Convert.ToDouble(TI.Text)).ToString("F");
                    }
                    catch
                    {
                        TTA.Text = "0.0";
                    }
                }
            }
            catch (Exception ex)
            {
                File.AppendAllText(file, Environment.NewLine + Environment.NewLine + DateTime.Now +
                    "     " + ex.GetType() + Environment.NewLine + ex.Message.ToString() + ex.StackTrace.Substring(ex.StackTrace.LastIndexOf(' ')));
            }



        }

        /// <summary>
        /// Same sales summary, limited to invoices whose trimmed, lower-cased Invoice_ID equals s1,
        /// or whose Customer_Name holds the ID of a contact whose Business_Name matches s1 in the
        /// same way. Both tests run in one OR, so a term matching both still counts each invoice
        /// once.
        /// </summary>
        public void summarySale1(string s1)
        {
            try
            {
                DataTable dt = new DataTable();
                // Single quotes in s1 are doubled so the term stays inside its SQL string literal.
                // The subquery limits contacts to this company through Contact_ID.
                dt = Database.Select("select count(*),Total(Total_SGST),Total(Total_CGST),Total(Total_IGST),Total(Total_CESS),Total(Grand_Total) from Invoice_Sales where Company_ID = " + Company_ID + " and (trim(Lower(Invoice_ID)) = '" + s1.ToString().ToLower().Trim().Replace("'", "''") + "' or Customer_Name IN (select ID from ContactList where trim(Lower(Business_Name)) = '" + s1.ToString().ToLower().Trim().Replace("'", "''") + "' And Contact_ID = " + Company_ID + "))");
                if (dt.Rows.Count > 0)
                {
                    TT.Text = Convert.ToDouble(dt.Rows[0][0].ToString()).ToString("F");
                    TS.Text = Convert.ToDouble(dt.Rows[0][1].ToString()).ToString("F");
                    TC.Text = Convert.ToDouble(dt.Rows[0][2].ToString()).ToString("F");
                    TI.Text = Convert.ToDouble(dt.Rows[0][3].ToString()).ToString("F");
                    TCE.Text = Convert.ToDouble(dt.Rows[0][4].ToString()).ToString("F");
                    TV.Text = Convert.ToDouble(dt.Rows[0][5].ToString()).ToString("F");
                    try
                    {
                        TTA.Text = (Convert.ToDouble(TS.Text) + Convert.ToDouble(TCE.Text) + Convert.ToDouble(TC.Text) + Convert.ToDouble(TI.Text)).ToString("F");
                    }
                    catch
                    {
                        TTA.Text = "0.0";
                    }
                }
            }
            catch (Exception ex)
            {
                File.AppendAllText(file, Environment.NewLine + Environment.NewLine + DateTime.Now +
                    "     " + ex.GetType() + Environment.NewLine + ex.Message.ToString() + ex.StackTrace.Substring(ex.StackTrace.LastIndexOf(' ')));
            }
        }


        /// <summary>
        /// Purchase counterpart of summarySale, reading Invoice_Purchase and writing the
        /// PTT/PTS/PTC/PTI/PTCE/PTV labels. PTTA is again the sum of the four tax labels re-parsed
        /// from their text.
        /// </summary>
        public void summaryPurchase()
        {
            try
            {
                DataTable dt = new DataTable();
                dt = Database.Select("select count(*),Total(Total_SGST),Total(Total_CGST),Total(Total_IGST),Total(Total_CESS),Total(Grand_Total) from Invoice_Purchase where Company_ID = " + Company_ID + "");
                if (dt.Rows.Count > 0)
                {
                    PTT.Text = Convert.ToDouble(dt.Rows[0][0].ToString()).ToString("F");
                    PTS.Text = Convert.ToDouble(dt.Rows[0][1].ToString()).ToString("F");
                    PTC.Text = Convert.ToDouble(dt.Rows[0][2].ToString()).ToString("F");
                    PTI.Text = Convert.ToDouble(dt.Rows[0][3].ToString()).ToString("F");
                    PTCE.Text = Convert.ToDouble(dt.Rows[0][4].ToString()).ToString("F");
                    PTV.Text = Convert.ToDouble(dt.Rows[0][5].ToString()).ToString("F");
                    try
                    {
                        PTTA.Text = (Convert.ToDouble(PTS.Text) + Convert.ToDouble(PTCE.Text) + Convert.ToDouble(PTC.Text) + Convert.ToDouble(PTI.Text)).ToString("F");
                    }
                    catch (Exception ex)
                    {
                        // Falls back to "0.0" if any tax label text fails to parse, while the
                        // other labels keep their values.
                        PTTA.Text = "0.0";
                    }
                }
            }
            catch (Exception ex)
            {
                File.AppendAllText(file, Environment.NewLine + Environment.NewLine + DateTime.Now +
                    "     " + ex.GetType() + Environment.NewLine + ex.Message.ToString() + ex.StackTrace.Substring(ex.StackTrace.LastIndexOf(' ')));
            }
        }


        #endregion
    }
}
