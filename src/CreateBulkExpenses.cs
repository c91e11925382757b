using System;
using System.Data.SQLite;
using Excel = Microsoft.Office.Interop.Excel;

namespace TalreFen
{
    /// <summary>
    /// Bulk expenses, read and listed as UploadBulkReceipt does, one expense a row: 1 Business
    /// Name, 2 Date, 3 Main Category, 4 Sub Category, 5 Amount, 6 Payment Method, 7 My Bank (blank
    /// for none), 8 Client Bank, 9 Client Bank Detail, 10 Remark, 11 Billed. A main or sub category
    /// this company lacks is added. Numbered 'Expenses Prefix' + count + 1; the amount paid is
    /// taken off the contact's balance in an 'Expenses' Ledger row.
    /// </summary>
    public class CreateBulkExpenses : UploadBulkReceipt
    {
        public CreateBulkExpenses(long Company_ID) : base(Company_ID)
        {
            this.Text = "Create Bulk Expenses";
            this.label1.Text = "Columns: Business Name, Date, Main Category, Sub Category, Amount, Payment Method, My Bank, Client Bank, Client Bank Detail, Remark, Billed";
            this.dataGridView1.Columns[2].HeaderText = "Doc No.";
        }

        protected override string save(SQLiteConnection c, Excel.Range r, int j)
        {
            string T(int k) => r.Cells[j, k].text;
            object con = contact(c, T(1));
            DateTime date = day(T(2));
            if (T(3).Trim() == "" || T(4).Trim() == "")
            {
                throw new Exception("Category not found.");
            }
            object main = q(c, "select ID from MainCategory where Main_ID = @p0 and trim(lower(Main_Name)) = @p1", Company_ID, T(3).Trim().ToLower());
            if (main == null)
            {
                q(c, "insert into MainCategory (Main_ID,Main_Name) values (@p0,@p1)", Company_ID, T(3).Trim());
                main = q(c, "select last_insert_rowid()");
            }
            object sub = q(c, "select ID from SubCategory where Sub_ID = @p0 and SubMain_ID = @p1 and trim(lower(Sub_Name)) = @p2", Company_ID, main, T(4).Trim().ToLower());
            if (sub == null)
            {
                q(c, "insert into SubCategory (Sub_ID,SubMain_ID,Sub_Name) values (@p0,@p1,@p2)", Company_ID, main, T(4).Trim());
                sub = q(c, "select last_insert_rowid()");
            }
            double amount = money(T(5));
            object bank = DBNull.Value;
            if (T(7).Trim() != "")
            {
                bank = q(c, "select ID from Bank_Detail where Account_ID = @p0 and trim(lower(Bank_Name)) = @p1", Company_ID, T(7).Trim().ToLower());
                if (bank == null)
                {
                    throw new Exception("Bank not found.");
                }
            }
            object prefix = q(c, "select Parameter_Value from Company_Parameter where Parameter_ID = @p0 and Parameter_Name = 'Expenses Prefix'", Company_ID);
            if (prefix == null)
            {
                throw new Exception("Expenses Prefix not set.");
            }
            string print = prefix.ToString() + (Convert.ToInt64(q(c, "select count(*) from Expenses where Expenses = @p0", Company_ID)) + 1);
            q(c, "insert into Expenses (Expenses,Print_ID,Date,Sub_Category,Purchase_Invoice_ID,Customer_ID,Amount,Payment_Method,My_Bank,Client_Bank,Client_Bank_Detail,Remark,Billed,Purchase_On) values (@p0,@p1,@p2,@p3,'',@p4,@p5,@p6,@p7,@p8,@p9,@p10,@p11,'0')",
                Company_ID, print, date, sub, con, amount.ToString(), T(6), bank, T(8), T(9), T(10), T(11));
            post(c, con, -amount, "Expenses", print, date);
            return print;
        }
    }
}
