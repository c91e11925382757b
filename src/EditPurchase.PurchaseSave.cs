/*
 * Writes an edited purchase back to the database and moves the vendor and stock ledgers by what
 * changed. Before overwriting anything it reads the stored vendor, grand total and
 * PurchaseLedgerID, and sums the stored quantity per item. It then updates the header, deletes
 * every stored line and inserts the grid's lines again. Comparing the old and new vendor and
 * totals decides the Contact_Ledger and Ledger moves, and the per-item new-minus-old quantity
 * decides the Inventory_Ledger and ILedger moves.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Windows.Forms;

namespace TalreFen
{
    public partial class EditPurchase : Form
    {
        /// <summary>
        /// Saves the edited purchase as EditInvoiceSale.button1_Click saves a sale: header updated,
        /// lines replaced, the vendor's ledger and the stock moved by the differences.
        /// </summary>
        private void button1_Click(object sender, EventArgs e)
        {
            try
            {
                // The flag is reset first so that a value left from an earlier check cannot let
                // this save through. With the password option on, saving goes on only if
                // checklogin is true once the dialog closes.
                Global.f.checklogin = false;
                if (Global.f.editenadispass)
                {
                    PasswordForm fr = new PasswordForm("1");
                    fr.ShowDialog();
                    if (!Global.f.checklogin) return;
                }
                // Because of the grid's trailing new-row, a count below two means no line was
                // entered.
                if (comboBox3.Text == "" || dataGridView4.Rows.Count < 2 || dataGridView4.Rows[0].Cells[0].FormattedValue.ToString() == "")
                {
                    MessageBox.Show("Please Enter Some Items.");
                    return;
                }
                // These are read before the update below overwrites them; oc and og are the old
                // vendor and grand total that the ledger moves are measured from.
                DataRow old = SqlParam.Select("select Vendor_Name,Grand_Total,PurchaseLedgerID from Invoice_Purchase where Invoice_ID = @p0 and Company_ID = @p1", Invoice_ID, Company_ID).Rows[0];
                long pl = Convert.ToInt64(old[2]);
                string oc = old[0].ToString(), ct = comboBox3.SelectedValue.ToString();
                double grand = Convert.ToDouble(PurchaseTotalGrand.Text.Replace(",", "")), og = Convert.ToDouble(old[1].ToString());
                Dictionary<string, double> dis = new Dictionary<string, double>(), dct = new Dictionary<string, double>();
                // dis holds the stored quantity per item key, summed when an item appears on
                // several lines, with a blank QUT counted as 0. Example: lines of 4 and 6 for one
                // item give 10.
                foreach (DataRow r in SqlParam.Select("select Item_Description,QUT from Invoice_Purchase_List where Invoice_ID = @p0 and Company_ID = @p1 and PurchaseLedgerID = @p2", Invoice_ID, Company_ID, pl).Rows)
                    dis[r[0].ToString()] = (dis.ContainsKey(r[0].ToString()) ? dis[r[0].ToString()] : 0) + (r[1].ToString().Trim() == "" ? 0 : Convert.ToDouble(r[1].ToString()));

                SqlParam.Execute("update Invoice_Purchase set Invoice_Date=@p0,Reference=@p1,Due_Date=@p2,Vendor_Name=@p3,Total=@p4,Terms=@p5,Grand_Total=@p6,Total_Discount=@p7,Total_Taxable=@p8,Total_IGST=@p9,Total_CGST=@p10,Total_SGST=@p11,Total_CESS=@p12,GSTIN=@p13 where Invoice_ID=@p14 and Company_ID=@p15 and PurchaseLedgerID=@p16",
                    dateTimePicker4.Value, PurchaseReference.Text, dateTimePicker3.Value, ct, PurchaseTotal.Text.Replace(",", ""), comboBox4.Text, PurchaseTotalGrand.Text.Replace(",", ""), PurchaseTotalDiscount.Text.Replace(",", ""), PurchaseTotalTaxable.Text.Replace(",", ""), PurchaseTotalIGST.Text.Replace(",", ""), PurchaseTotalCGST.Text.Replace(",", ""), PurchaseTotalSGST.Text.Replace(",", ""), PurchaseTotalCESS.Text.Replace(",", ""), PurchaseGST.Text, Invoice_ID, Company_ID, pl);
                // Lines are replaced rather than updated: every stored line is removed and each
                // grid line is inserted again in grid order.
                SqlParam.Execute("delete from Invoice_Purchase_List where Invoice_ID = @p0 and Company_ID = @p1 and PurchaseLedgerID = @p2", Invoice_ID, Company_ID, pl);
                bool error = false;
                for (int k = 0; k < dataGridView4.Rows.Count - 1; k++)
                {
                    DataGridViewRow row = dataGridView4.Rows[k];
                    if (row.Cells[0].FormattedValue.ToString() == "") continue;
                    string itemid = Convert.ToInt64(row.Cells[0].Value).ToString();
                    // dct sums the new quantities per item ID the same way dis sums the old ones.
                    // Both keys are plain text, so they match only when they print the same
                    // digits.
                    dct[itemid] = (dct.ContainsKey(itemid) ? dct[itemid] : 0) + (row.Cells[4].FormattedValue.ToString().Trim() == "" ? 0 : Convert.ToDouble(row.Cells[4].FormattedValue.ToString()));
                    string[] c = new string[19];
                    // Column 7, the discount amount, is collected but not stored; the constructor
                    // rebuilds it as QUT*Discount.
                    for (int j = 2; j < 19; j++) c[j] = row.Cells[j].FormattedValue.ToString().Replace(",", "");
                    // One failed insert marks the whole save as Fail, but the remaining lines are
                    // still inserted.
                    if (Database.AddInvoicePurchaseList(Invoice_ID, Convert.ToInt64(itemid), row.Cells[2].FormattedValue.ToString(), c[3], c[4], c[5], c[6], c[8], c[9], c[10], c[11], c[12], c[13], c[14], c[15], c[16], c[17], Company_ID.ToString(), row.Cells[18].FormattedValue.ToString(), pl) <= 0) error = true;
                }
                MessageBox.Show(error ? "Fail" : "Update Successfully");

                // This subquery finds this purchase's entry in the vendor Ledger. It reads @p1 and
                // @p2, so each call below passes PurchaseLedgerID and Company_ID in those
                // positions even when @p0 goes unused.
                string lid = "(select ID from Ledger where Type='Purchase' and PurchaseLedgerID = @p1 and MLedger_ID = @p2)";
                if (oc == ct)
                {
                    // With the same vendor, the vendor balance, the purchase's own entry and every
                    // later closing balance all move by the change. Example: og 1000 and grand
                    // 1200 add 200.
                    SqlParam.Execute("update Contact_Ledger set Balance = Balance + @p0 where Ledger_ID = @p2 and Contact_Ledger_ID = @p3", grand - og, pl, Company_ID, ct);
                    SqlParam.Execute("update Ledger set Closing_Balance = Closing_Balance + @p0 where ID >= " + lid + " and MLedger_ID = @p2 and Con_ID = @p3", grand - og, pl, Company_ID, ct);
                    SqlParam.Execute("update Ledger set Balance = @p0 where ID = " + lid, grand, pl, Company_ID);
                }
                else
                {
                    // With a changed vendor, the old vendor loses the whole old total, the entries
                    // after the purchase drop by it, and the purchase entry is deleted.
                    SqlParam.Execute("update Contact_Ledger set Balance = Balance - @p0 where Ledger_ID = @p2 and Contact_Ledger_ID = @p3", og, pl, Company_ID, oc);
                    SqlParam.Execute("update Ledger set Closing_Balance = Closing_Balance - @p0 where ID > " + lid + " and MLedger_ID = @p2 and Con_ID = @p3", og, pl, Company_ID, oc);
                    SqlParam.Execute("delete from Ledger where ID = " + lid, og, pl, Company_ID);
                    // The new vendor gains the full new total. A fresh Purchase entry is added
                    // only when that vendor's Contact_Ledger row exists, and its closing balance
                    // is the balance just updated.
                    if (SqlParam.Execute("update Contact_Ledger set Balance = Balance + @p0 where Ledger_ID = @p1 and Contact_Ledger_ID = @p2", grand, Company_ID, ct) > 0)
                        SqlParam.Execute("insert into Ledger (MLedger_ID,Type,Balance,Closing_Balance,Balance_Type,Con_ID,Date,Invoice_ID,PurchaseLedgerID) values(@p0,'Purchase',@p1,(select Balance from Contact_Ledger where Ledger_ID = @p0 and Contact_Ledger_ID = @p2),'CR',@p2,@p3,@p4,@p5)", Company_ID, grand, ct, DateTime.Now, Invoice_ID, pl);
                }

                HashSet<string> items = new HashSet<string>(dis.Keys);
                items.UnionWith(dct.Keys);
                // Stock follows the same pattern, with @p1 and @p2 again fixed to PurchaseLedgerID
                // and Company_ID and @p3 the item key.
                string iid = "(select ID from ILedger where Type='Purchase' and PurchaseILedgerID = @p1 and ILedger_ID = @p2 and Item_ID = @p3)";
                foreach (string k in items)
                {
                    // d is the new quantity minus the old. Example: 10 stored and 7 now give d =
                    // -3, lowering stock by 3.
                    double q = dct.ContainsKey(k) ? dct[k] : 0, d = q - (dis.ContainsKey(k) ? dis[k] : 0);
                    // Items without an Inventory_Ledger row for this company are skipped entirely.
                    if (SqlParam.Execute("update Inventory_Ledger set Balance = Balance + @p0 where Inventory_ID = @p2 and Inventory_Ledger_ID = @p3", d, pl, Company_ID, k) == 0) continue;
                    // For an item new to this purchase the subquery finds no entry, so this update
                    // touches no row.
                    SqlParam.Execute("update ILedger set Closing_Balance = Closing_Balance + @p0 where ID >= " + iid + " and ILedger_ID = @p2 and Item_ID = @p3", d, pl, Company_ID, k);
                    // An item no longer on the purchase loses its entry. Otherwise the entry is
                    // set to the new quantity, or, when none was updated, one is inserted as DR
                    // with the current stock balance and the item's unit.
                    if (!dct.ContainsKey(k)) SqlParam.Execute("delete from ILedger where ID = " + iid, q, pl, Company_ID, k);
                    else if (SqlParam.Execute("update ILedger set Balance = @p0 where ID = " + iid, q, pl, Company_ID, k) == 0)
                        SqlParam.Execute("insert into ILedger (ILedger_ID,Type,Balance,Closing_Balance,Balance_Type,Item_ID,Date,Invoice_ID,Unit,PurchaseILedgerID) values(@p2,'Purchase',@p0,(select Balance from Inventory_Ledger where Inventory_ID = @p2 and Inventory_Ledger_ID = @p3),'DR',@p3,@p4,@p5,(select Unit_Of_Measurement from ItemList where ID = @p3),@p1)", q, pl, Company_ID, k, DateTime.Now, Invoice_ID);
                }
                // Refreshes the company window; the four lists reload only while their toolbar
                // button reads Search.
                form.summaryPurchase();
                form.addPurchaseSearch();
                if (form.toolStripButton17.Text == "Search") form.selectData7();
                if (form.toolStripButton38.Text == "Search") form.selectData16();
                if (form.toolStripButton45.Text == "Search")
                {
                    form.selectData21();
                    form.selectdata23();
                }
            }
            catch (Exception ex)
            {
                System.IO.File.AppendAllText(file, Environment.NewLine + Environment.NewLine + DateTime.Now + "     " + ex.GetType() + Environment.NewLine + ex.Message.ToString() + ex.StackTrace.Substring(ex.StackTrace.LastIndexOf(' ')));
            }
        }
    }
}
