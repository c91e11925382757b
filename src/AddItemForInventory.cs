/*
 * Adds an item to a company's inventory ledger, or adjusts the quantity of an item already there,
 * depending on the type string passed to the constructor. The caller passes in its own grid, data
 * adapter, dataset, paging values, toolstrip label and textbox, and these are refreshed once a
 * save goes through. In add mode, Load fills the combo with items that have no Inventory_Ledger
 * row yet; Add inserts that row with a signed balance and then an 'Opening' row in ILedger. In
 * "Edit" mode, Load reads the current balance and Adjust writes the new total plus an 'Adjust'
 * row, then the form closes.
 */
using System;
using System.ComponentModel;
using System.Data;
using System.Linq;
using System.Windows.Forms;

using System.Data.SQLite;


using System.IO;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;

namespace TalreFen
{
    public partial class AddItemForInventory : Form
    {
        /// <summary>
        /// Builds the SQLite path under the application's startup folder; selectData19 is the only
        /// method here that opens a connection with it, while the other queries go through the
        /// Database helpers.
        /// </summary>
        public static string connectionString = "Data Source=" + Application.StartupPath + "\\DATA\\GST.sqlite;Version=3;datetimeformat=CurrentCulture;";

        /// <summary>
        /// Every catch block in this form appends the exception type, message and the last part of
        /// the stack trace to this file.
        /// </summary>
        string file = Application.StartupPath + "\\Setting\\log.txt";

        long Company_ID;
        DataGridView dataGrid;
        DataSet ILedger;
        string buttonvalue;

        /// <summary>
        /// Balance read for the edited item in Load; Adjust adds the signed quantity to it. It
        /// stays 0 when no ledger row was found.
        /// </summary>
        double lastbalance = 0;
        long itemcount4;
        long pagecounnterItem6;
        /// <summary>
        /// Replaced by the caller's page size in both full constructors.
        /// </summary>
        int pagerecordItem6 = 2;
        ToolStripTextBox toolStripTextBox7;
        ToolStripLabel toolStripLabel13;
        SQLiteDataAdapter sda6;
        string Contact_ID;
        string type;
        OpenCompany form;
        public AddItemForInventory()
        {
            InitializeComponent();
        }
        /// <summary>
        /// Used for add mode. Contact_ID stays null here, so SafeContactID yields "0". button1 only
        /// acts when type is "" or "Edit".
        /// </summary>
        public AddItemForInventory(long Company_ID, DataGridView datagrid, SQLiteDataAdapter sda, DataSet item, int pagerecordItem, long pagecounnterItem, ToolStripLabel toolStripLabel1, long itemcount, string s9, ToolStripTextBox toolStripTextBox1, OpenCompany form,string type)
        {
            this.type = type;
            this.form = form;
            this.toolStripTextBox7 = toolStripTextBox1;
            this.buttonvalue = s9;
            this.toolStripLabel13 = toolStripLabel1;
            this.sda6 = sda;
            this.ILedger = item;

            this.itemcount4 = itemcount;
            this.pagecounnterItem6 = pagecounnterItem;
            this.pagerecordItem6 = pagerecordItem;
            this.dataGrid = datagrid;
            this.Company_ID = Company_ID;
            InitializeComponent();
        }
        /// <summary>
        /// The last argument is stored in Contact_ID and is used as the item's Inventory_Ledger_ID
        /// in every Edit-mode query.
        /// </summary>
        public AddItemForInventory(long Company_ID, DataGridView datagrid, SQLiteDataAdapter sda, DataSet item, int pagerecordItem, long pagecounnterItem, ToolStripLabel toolStripLabel1, long itemcount, string s9, ToolStripTextBox toolStripTextBox1, OpenCompany form,string type,String Contact_Name)
        {
            this.Contact_ID = Contact_Name;
            this.type = type;
            this.form = form;
            this.toolStripTextBox7 = toolStripTextBox1;
            this.buttonvalue = s9;
            this.toolStripLabel13 = toolStripLabel1;
            this.sda6 = sda;
            this.ILedger = item;

            this.itemcount4 = itemcount;
            this.pagecounnterItem6 = pagecounnterItem;
            this.pagerecordItem6 = pagerecordItem;
            this.dataGrid = datagrid;
            this.Company_ID = Company_ID;
            InitializeComponent();
        }
        /// <summary>
        /// Keeps only numeric text in the item id that is spliced into SQL: "15" gives "15", while
        /// null or "abc" gives "0".
        /// </summary>
        private string SafeContactID()
        {
            long id;
            return long.TryParse(Contact_ID, out id) ? id.ToString() : "0";
        }
        /// <summary>
        /// Reloads the caller's current grid page. Fill reads up to pagerecordItem6 rows starting
        /// at record pagecounnterItem6 into table "Table". It then recounts the ledger rows for
        /// Company_ID and stores the count on the parent form, so the page label there stays
        /// current.
        /// </summary>
        public void selectData19()
        {
            SQLiteConnection con = new SQLiteConnection(connectionString);
            try
            {
                con.Open();

                // Clearing first keeps the refilled page from being appended to the rows already
                // in the dataset.
                ILedger.Clear();

                sda6.Fill(ILedger, Convert.ToInt32(pagecounnterItem6), pagerecordItem6, "Table");



                form.itemcount6 = Convert.ToInt64(Database.selectCount("select count(*) from Inventory_Ledger where Inventory_ID = " + Company_ID + "").ToString());

                dataGrid.DataSource = ILedger.Tables[0];

                DataGridViewCellStyle style = new DataGridViewCellStyle();
                style.Alignment = DataGridViewContentAlignment.MiddleRight;

                // Only column 0 stays editable. The indexes below assume the result has at least
                // five columns, and column 4 is hidden.
                for (int i = 1; i < ILedger.Tables[0].Columns.Count; i++)
                {
                    dataGrid.Columns[i].ReadOnly = true;
                }

                dataGrid.Columns[0].ReadOnly = false;
                dataGrid.Columns[4].Visible = false;
                dataGrid.Columns[2].DefaultCellStyle = style;
                dataGrid.Columns[3].DefaultCellStyle = style;


                // An empty page shows the raw start offset; otherwise the start is shown 1-based.
                // For example, offset 10 with 25 rows gives "11 To 25", and an empty first page
                // with no rows gives "0 To 0".
                if (ILedger.Tables[0].Rows.Count == 0)
                {
                    toolStripLabel13.Text = pagecounnterItem6.ToString() + " To " + form.itemcount6.ToString();
                }
                else
                {
                    toolStripLabel13.Text = (pagecounnterItem6 + 1).ToString() + " To " + form.itemcount6.ToString();
                }

                con.Close();
            }
            catch (Exception ex)
            {
                con.Close();
                File.AppendAllText(file, Environment.NewLine + Environment.NewLine + DateTime.Now + "     " + ex.GetType().ToString() + Environment.NewLine + ex.Message.ToString() + ex.StackTrace.Substring(ex.StackTrace.LastIndexOf(' ')));
            }
            finally
            {
                con.Close();
            }

        }
        /// <summary>
        /// Rebuilds the caller's search autocomplete from the distinct descriptions of the items
        /// that now have an Inventory_Ledger row for Company_ID, so a newly added item becomes
        /// searchable.
        /// </summary>
        public void addInventoryLedger()
        {
            try
            {
                // The old source is detached before the new collection is built, so if the query
                // throws, the textbox is left with no suggestions.
                toolStripTextBox7.AutoCompleteCustomSource = null;
                DataTable ac = new DataTable();
                ac = Database.Select("select distinct Item_Description from ItemList where ID in (select Inventory_Ledger_ID from Inventory_Ledger where Inventory_ID = " + this.Company_ID + ")");
                AutoCompleteStringCollection col = new AutoCompleteStringCollection();
                for (int i = 0; i < ac.Rows.Count; i++)
                {
                    col.Add(ac.Rows[i][0].ToString());
                }
                toolStripTextBox7.AutoCompleteCustomSource = col;

            }
            catch (Exception ex)
            {
                File.AppendAllText(file, Environment.NewLine + Environment.NewLine + DateTime.Now + "     " + ex.GetType().ToString() + Environment.NewLine + ex.Message.ToString() + ex.StackTrace.Substring(ex.StackTrace.LastIndexOf(' ')));
            }
        }
        /// <summary>
        /// Prepares the combo for the mode chosen in the constructor; it runs once, when the form
        /// loads.
        /// </summary>
        private void AddItemForInventory_Load(object sender, EventArgs e)
        {
            try
            {
                if (type == "Edit")
                {
                    DataTable dt = new DataTable();
                    // Column 0 is Balance and "Name" is the item description, both for the single
                    // item given by SafeContactID within this Company_ID.
                    dt = Database.Select("Select a.Balance,b.Item_Description as 'Name' from Inventory_Ledger a join ItemList b on b.ID = a.Inventory_Ledger_ID Where a.Inventory_Ledger_ID = " + SafeContactID() + "  and a.Inventory_ID = " + Company_ID + "");
                    if (dt.Rows.Count > 0)
                    {
                        // The combo holds just this one item and is locked, so the user can only
                        // change the quantity.
                        comboBox1.Items.Add(dt.Rows[0]["Name"].ToString());
                        comboBox1.SelectedIndex = 0;
                        comboBox1.Enabled = false;
                        lastbalance = Convert.ToDouble(dt.Rows[0][0].ToString());
                    }
                    else
                    {
                        // With no matching row there is nothing to adjust, so the action button is
                        // disabled, although the title and caption below still change.
                        button1.Enabled = false;
                    }
                    this.Text = "Adjust Item QTY";
                    button1.Text = "Adjust";
                }
                else
                {
                    DataTable dt11 = new DataTable();
                    // The left join with "is null" keeps only items with Item_ID equal to
                    // Company_ID that have no Inventory_Ledger row yet, so an item cannot be added
                    // twice.
                    dt11 = Database.Select("select b.Item_description as 'Item',b.ID as 'ID' from ItemList b left join Inventory_Ledger a on b.ID = a.Inventory_Ledger_ID  where a.Inventory_Ledger_ID is null and b.Item_ID = " + this.Company_ID + "");

                    comboBox1.DataSource = dt11;
                    comboBox1.DisplayMember = "Item";
                    comboBox1.ValueMember = "ID";
                }


            }
            catch (Exception ex)
            {
                File.AppendAllText(file, Environment.NewLine + Environment.NewLine + DateTime.Now + "     " + ex.GetType().ToString() + Environment.NewLine + ex.Message.ToString() + ex.StackTrace.Substring(ex.StackTrace.LastIndexOf(' ')));
            }

        }

        /// <summary>
        /// Saves in add or edit mode. Each mode writes Inventory_Ledger first and then an ILedger
        /// history row, and only writes the second when the first returns a positive result.
        /// </summary>
        private void button1_Click(object sender, EventArgs e)
        {
            try
            {
                if (type == "")
                {
                    // SelectedValue is null when the combo has no items left to add.
                    if (comboBox1.SelectedValue != null)
                    {
                        int result = 0;
                        if (textBox1.Text.ToString().Trim() != "")
                        {
                            // Credit stores the quantity as entered; Debit stores it negated, so a
                            // Debit of 5 gives Balance -5.
                            if (radioButton1.Checked == true)
                            {
                                result = Database.Select1("insert into Inventory_Ledger (Inventory_Ledger_ID,Inventory_ID,Balance) values(" + Convert.ToInt64(comboBox1.SelectedValue.ToString()) + "," + this.Company_ID + "," + Convert.ToDouble(textBox1.Text.ToString().Trim()) + ")");

                            }
                            else if (radioButton2.Checked == true)
                            {
                                result = Database.Select1("insert into Inventory_Ledger (Inventory_Ledger_ID,Inventory_ID,Balance) values(" + Convert.ToInt64(comboBox1.SelectedValue.ToString()) + "," + Company_ID + "," + (-1 * Convert.ToDouble(textBox1.Text.ToString().Trim()) + ")"));
                            }
                        }
                        else
                        {
                            // An empty quantity still creates the ledger row, with a zero balance.
                            result = Database.Select1("insert into Inventory_Ledger (Inventory_Ledger_ID,Inventory_ID,Balance) values(" + Convert.ToInt64(comboBox1.SelectedValue.ToString()) + "," + Company_ID + ",0.00)");
                        }

                        if (result > 0)
                        {
                            int result2 = 0;
                            if (textBox1.Text.ToString().Trim() != "")
                            {
                                if (radioButton2.Checked == true)
                                {
                                    // Opening row for a Debit: Balance and Closing_Balance are
                                    // both the negated quantity, marked 'DB'. The unit is copied
                                    // from ItemList by subquery, and DateTime.Now is passed with
                                    // the @date placeholder.
                                    result2 = Database.Select2("insert into ILedger (ILedger_ID,Type,Balance,Closing_Balance,Balance_Type,Item_ID,Date,Unit) values(" + Company_ID + ",'Opening'," + (-1 * Convert.ToDouble(textBox1.Text.ToString()) + "," + -1 * Convert.ToDouble(textBox1.Text.ToString()) + ",'DB'," + Convert.ToInt64(comboBox1.SelectedValue.ToString()) + ",@date,(select Unit_Of_Measurement from ItemList where ID = " + Convert.ToInt64(comboBox1.SelectedValue.ToString()) + "))"), DateTime.Now);
                                }
                                else if (radioButton1.Checked == true)
                                {
                                    result2 = Database.Select2("insert into ILedger (ILedger_ID,Type,Balance,Closing_Balance,Balance_Type,Item_ID,Date,Unit) values(" + Company_ID + ",'Opening'," + Convert.ToDouble(textBox1.Text.ToString()) + "," + Convert.ToDouble(textBox1.Text.ToString()) + ",'CR'," + Convert.ToInt64(comboBox1.SelectedValue.ToString()) + ",@date,(select Unit_Of_Measurement from ItemList where ID = " + Convert.ToInt64(comboBox1.SelectedValue.ToString()) + "))", DateTime.Now);

                                }
                            }
                            else
                            {
                                // An empty quantity is recorded as a zero 'CR' opening entry,
                                // matching the zero balance inserted above.
                                result2 = Database.Select2("insert into ILedger (ILedger_ID,Type,Balance,Closing_Balance,Balance_Type,Item_ID,Date,Unit) values(" + Company_ID + ",'Opening',0.00,0.00,'CR'," + Convert.ToInt64(comboBox1.SelectedValue.ToString()) + ",@date,(select Unit_Of_Measurement from ItemList where ID = " + Convert.ToInt64(comboBox1.SelectedValue.ToString()) + "))", DateTime.Now);

                            }

                            if (result2 > 0)
                            {
                                MessageBox.Show("Save Success");
                            }
                            else
                            {
                                MessageBox.Show("Fail");
                            }
                            // The refresh runs after both the success and the failure message,
                            // because the Inventory_Ledger row already exists at this point.
                            addInventoryLedger();
                            if (buttonvalue == "Search")
                            {
                                selectData19();

                            }

                            // The combo is unbound before the same query runs again, so the item
                            // just added drops out and the form stays open for the next one.
                            comboBox1.DataSource = null;
                            DataTable dt11 = new DataTable();
                            dt11 = Database.Select("select b.Item_description as 'Item',b.ID as 'ID' from ItemList b left join Inventory_Ledger a on b.ID = a.Inventory_Ledger_ID  where a.Inventory_Ledger_ID is null and b.Item_ID = " + this.Company_ID + "");

                            comboBox1.DataSource = dt11;
                            comboBox1.DisplayMember = "Item";
                            comboBox1.ValueMember = "ID";

                        }
                        else
                        {
                            MessageBox.Show("Fail");
                        }

                    }
                    else
                    {
                        MessageBox.Show("Select Business Name.");
                    }
                }
                else if(type == "Edit") 
                {
                    // The inner catch shows the error to the user and closes the form, so failures
                    // here are not written to the log file.
                    try
                    {
                        int result = 0;
                        if (textBox1.Text.ToString().Trim() != "")
                        {
                            if (radioButton2.Checked == true)
                            {
                                // New total = lastbalance minus the quantity; with lastbalance 20,
                                // a Debit of 5 stores 15 and a Credit of 5 stores 25.
                                result = Database.Select1("update Inventory_Ledger set Balance =  " + (lastbalance + (-1 * Convert.ToDouble(textBox1.Text.ToString()))) + " where Inventory_Ledger_ID = " + SafeContactID() + " and Inventory_ID = " + Company_ID + "" + "");


                            }
                            else if (radioButton1.Checked == true)
                            {
                                result = Database.Select1("update Inventory_Ledger set Balance =  " + (lastbalance + (Convert.ToDouble(textBox1.Text.ToString().Trim()))) + " where Inventory_Ledger_ID = " + SafeContactID() + " and Inventory_ID = " + Company_ID + "" + "");
                            }
                        }
                        else
                        {
                            // An empty quantity writes nothing, but result is forced to 1 so the
                            // flow still reports success.
                            result = 1;
                        }

                        if (result > 0)
                        {
                            int result2 = 0;
                            if (textBox1.Text.ToString().Trim() != "")
                            {
                                if (radioButton2.Checked == true)
                                {
                                    // 'Adjust' row: Balance holds the signed change,
                                    // Closing_Balance holds the new total written above, and
                                    // Item_ID is the edited item.
                                    result2 = Database.Select2("insert into ILedger (ILedger_ID,Type,Balance,Closing_Balance,Balance_Type,Item_ID,Date,Unit) values(" + Company_ID + ",'Adjust'," + (-1 * Convert.ToDouble(textBox1.Text.ToString()) + "," + (lastbalance + (-1 * Convert.ToDouble(textBox1.Text.ToString())))) + ",'DB'," + SafeContactID() + ",@date,(select Unit_Of_Measurement from ItemList where ID = " + SafeContactID() + "))", DateTime.Now);
                                }
                                else if (radioButton1.Checked == true)
                                {
                                    result2 = Database.Select2("insert into ILedger (ILedger_ID,Type,Balance,Closing_Balance,Balance_Type,Item_ID,Date,Unit) values(" + Company_ID + ",'Adjust'," + Convert.ToDouble(textBox1.Text.ToString()) + "," + (lastbalance + (Convert.ToDouble(textBox1.Text.ToString().Trim()))) + ",'CR'," + SafeContactID() + ",@date,(select Unit_Of_Measurement from ItemList where ID = " + SafeContactID() + "))", DateTime.Now);

                                }
                            }
                            else
                            {
                                result2 = 1;

                            }

                            if (result2 > 0)
                            {
                                MessageBox.Show("Adjust Success");
                            }
                            else
                            {
                                MessageBox.Show("Fail");
                            }
                            addInventoryLedger();
                            if (buttonvalue == "Search")
                            {
                                selectData19();

                            }
                        }
                        else
                        {
                            MessageBox.Show("Fail");
                        }
                        // Edit mode closes the form whatever the outcome, unlike add mode.
                        this.Close();
                    }
                    catch (Exception ex1)
                    {
                        MessageBox.Show(ex1.GetType() + "\n" + ex1.Message.ToString());
                        this.Close();
                    }
                }
            }
            catch (Exception ex1)
            {
                // The outer catch only logs; the user sees no message for errors raised in add
                // mode.
                File.AppendAllText(file, Environment.NewLine + Environment.NewLine + DateTime.Now + "     " + ex1.GetType().ToString() + Environment.NewLine + ex1.Message.ToString() + ex1.StackTrace.Substring(ex1.StackTrace.LastIndexOf(' ')));
            }
        }

        /// <summary>
        /// Lets digits, the decimal point and control keys such as backspace through, allows a
        /// single '.', and caps the text at six digits after the point.
        /// </summary>
        private void textBox1_KeyPress(object sender, KeyPressEventArgs e)
        {
            try
            {
                if ((e.KeyChar < 48 || e.KeyChar > 57))
                {
                    if (e.KeyChar != 8 && e.KeyChar != 46 && !Char.IsControl(e.KeyChar))
                    {
                        e.Handled = true;
                        return;
                    }
                }
                // allow only one decimal point
                if (e.KeyChar == 46 && (sender as TextBox).Text.IndexOf(e.KeyChar) != -1)
                {
                    e.Handled = true;
                }

                // Typing after the point is refused once six digits follow it: in "3.141592",
                // ".141592" has length 7, so a further digit there is rejected, while digits
                // before the point are still accepted.
                if (!char.IsControl(e.KeyChar))
                {
                    TextBox tb = (TextBox)sender;
                    int dotIndex = tb.Text.IndexOf('.');
                    if (tb.SelectionStart > dotIndex
                        && tb.Text.IndexOf('.') > -1 && tb.Text.Substring(tb.Text.IndexOf('.')).Length >= 7)
                    {
                        tb.Text = tb.Text;
                        e.Handled = true;
                    }
                }
            }
            catch (Exception ex)
            {
                File.AppendAllText(file, Environment.NewLine + Environment.NewLine + DateTime.Now + "     " + ex.GetType().ToString() + Environment.NewLine + ex.Message.ToString() + ex.StackTrace.Substring(ex.StackTrace.LastIndexOf(' ')));
            }
        }

        /// <summary>
        /// Closes without writing anything and without refreshing the caller's grid.
        /// </summary>
        private void button2_Click(object sender, EventArgs e)
        {
            Close();
        }
    }
}
