/*
 * Reads an Excel sheet into string rows, resolves contacts, and builds a 28-slot string array per
 * invoice line with its tax split and totals. It then saves those lines as a sales or purchase
 * invoice along with ledger and stock movements. SaveSales and SavePurchase sum the lines column
 * by column through Sum, insert the header and item rows, then call Ledger and Stock. Lines must
 * come from Line, which fills slot 26 with the item ID and slot 10 with the QTY. Numbers travel as
 * formatted strings and are parsed back with D after commas are removed.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Linq;
using Excel = Microsoft.Office.Interop.Excel;

namespace TalreFen
{
    // Shared by the bulk jobs: reads a sheet, prices an invoice line as the quick invoice does, and saves
    // sales and purchase invoices with the SQL of OpenCompany's button10/button1 and button4 saves.
    static class BulkSheet
    {
        // Rows 2 to n of the first sheet, as UploadBulkContact reads them; item 0 is the sheet row number,
        // items 1 to columns the cells as shown. Blank rows are left out.
        public static List<string[]> Read(string file, int columns)
        {
            List<string[]> rows = new List<string[]>();
            // Starts an Excel instance through COM interop. It is closed in the finally block
            // below.
            Excel.Application application = new Excel.Application();
            Excel.Workbook workbook = application.Workbooks.Open(file);
            try
            {
                Excel.Range usedRange = ((Excel.Worksheet)workbook.Worksheets[1]).UsedRange;
                int count = usedRange.Rows.Count;
                // Starting at 2 skips the header row. The count comes from the sheet's used range.
                for (int j = 2; j <= count; j++)
                {
                    string[] row = new string[columns + 1];
                    row[0] = j.ToString();
                    // .text gives the cell's displayed text, so numbers can arrive with formatting
                    // such as thousands separators, which D strips.
                    for (int c = 1; c <= columns; c++) row[c] = ((string)usedRange.Cells[j, c].text ?? "").Trim();
                    if (row.Skip(1).Any(v => v != "")) rows.Add(row);
                }
            }
            finally
            {
                // Runs even when reading throws, so the workbook is closed and Excel is told to
                // quit in every case.
                workbook.Close();
                application.Quit();
            }
            return rows;
        }

        public static double D(object v)
        {
            // Blank text becomes 0, and commas are dropped before parsing, so "1,250.50" gives
            // 1250.5. Any other non-numeric text throws.
            return v.ToString().Trim() == "" ? 0 : Convert.ToDouble(v.ToString().Replace(",", ""));
        }

        static string P(object v)
        {
            // Blank becomes "0". Any other text is returned unchanged, not reformatted.
            return v.ToString().Trim() == "" ? "0" : v.ToString();
        }

        // The ContactList ID of the one contact of the company with this business name and/or user ID,
        // matched as ReadExcel1 matches them; null when none or several match.
        public static string Contact(long Company_ID, string business, string user)
        {
            // A blank key makes its "@p = ''" test true, so either key alone can match. When both
            // are given, both must match, compared trimmed and lower-cased.
            DataTable dt = SqlParam.Select("select ID from ContactList where Contact_ID = @p0 and (@p1 = '' or trim(Lower(Business_Name)) = @p1) and (@p2 = '' or trim(Lower(User_ID)) = @p2)", Company_ID, business.ToLower().Trim(), user.ToLower().Trim());
            // Both keys blank would match every contact, so that case returns null before the row
            // count is checked.
            return (business.Trim() != "" || user.Trim() != "") && dt.Rows.Count == 1 ? dt.Rows[0][0].ToString() : null;
        }

        // One line in the rows of the quick invoice grid dataGridView11 (3 GSTIN, 4 B2B, 5/6 address, 8 HSN,
        // 9 type, 10 QTY, 11 rate, 12 discount, 13 taxable, 14-17 IGST/CGST/SGST/CESS %, 18-21 amounts,
        // 22 tax, 23 total, 24 notes, 25 contact, 26 item, 27 total discount). mode: "1" QTY a (button9),
        // "2" QTY a for billing price b (button16), "3" the same at the item's rate (button17), "4" rate a,
        // billing price b for QTY 1 (button18). rate/discount, when given, replace the item's in mode "1".
        public static string[] Line(long Company_ID, string contactID, string itemName, string mode, double a, double b, string rate, string discount, bool purchase)
        {
            // Slots 0, 1, 2 and 7 are never set and stay null.
            string[] v = new string[28];
            DataTable item = Database.GetSellingPrice(itemName, Company_ID), per = Database.GetPer(itemName, Company_ID), state = Database.CheckState(contactID), dt = Database.CheckB2B(contactID);
            // A missing item, GST rate or contact aborts the line with a message that callers show
            // as the row's result.
            if (item.Rows.Count == 0) throw new Exception("Item '" + itemName + "' not found");
            if (per.Rows.Count == 0) throw new Exception("No GST rate for HSN/SAC '" + item.Rows[0]["HSN_SAC_Code"] + "'");
            if (state.Rows.Count == 0) throw new Exception("Contact not found");
            DataRow it = item.Rows[0], p = per.Rows[0];
            v[3] = dt.Rows[0][0].ToString().Trim();
            v[4] = v[3] == "" ? "B2C" : "B2B";
            v[5] = v[6] = Database.GetContactAddress(contactID).Rows[0][0].ToString();
            v[8] = it["HSN_SAC_Code"].ToString();
            v[9] = it["Item_Type"].ToString();
            v[24] = it["Item_Notes"].ToString();
            v[25] = contactID;
            v[26] = it["ID"].ToString();
            // When the two columns returned by CheckState differ, the line is inter-state and
            // carries IGST only. Otherwise it carries CGST and SGST. CESS applies in both cases.
            bool inter = state.Rows[0][0].ToString().Trim() != state.Rows[0][1].ToString().Trim();
            v[14] = inter ? P(p["IGST"]) : "0";
            v[15] = inter ? "0" : P(p["CGST"]);
            v[16] = inter ? "0" : P(p["SGST"]);
            v[17] = P(p["CESS"]);
            // Mode "4" fixes QTY at 1. A non-blank discount argument replaces the item's discount.
            // Purchases start from the purchase price.
            double price = D(purchase ? it["Purchase_Price"] : it["Selling_Price"]), qty = mode == "4" ? 1 : a, dis = D(discount != "" ? discount : it["Discount"]);
            if (!purchase)
            {
                DataTable dtr = SqlParam.Select("select * from Item_Price_Setting where Price_ID = @p0", Company_ID);
                // For sales with the price setting "1", a customer-specific price from
                // Item_Price_List replaces the item's selling price when one exists.
                if (dtr.Rows.Count > 0 && dtr.Rows[0]["Parameter_Name"].ToString().Trim() == "1")
                {
                    DataTable dt123 = SqlParam.Select("select Selling_Price from Item_Price_List where Price_List_ID = @p0 and Item_List_ID = @p1 and Customer_List_ID = @p2", Company_ID, it["ID"], contactID);
                    if (dt123.Rows.Count > 0) price = D(dt123.Rows[0][0]);
                }
            }
            // An explicit rate wins over both the item price and the customer price, but only in
            // mode "1".
            if (mode == "1" && rate != "") price = D(rate);
            // Removes tax from the tax-inclusive billing price. For example, b = 1180 with 18%
            // IGST gives 1180 / 1.18 = 1000. In mode "1" b is 0, and this value is not used.
            double taxable = b / (1 + (D(v[14]) + D(v[15]) + D(v[16]) + D(v[17])) / 100);
            v[10] = qty.ToString();
            v[11] = price.ToString();
            v[12] = dis.ToString();
            // Default taxable amount, used as is in mode "1": price 100, discount 5 and QTY 3 give
            // 285.00.
            v[13] = ((price * qty) - (dis * qty)).ToString("F");
            // Back-computes the rate so that rate × QTY − discount × QTY equals the taxable
            // amount. Taxable 1000, QTY 4 and discount 5 give (20 + 1000) / 4 = 255.00.
            if (mode == "2") { v[11] = ((dis * qty + taxable) / qty).ToString("F"); v[13] = taxable.ToString("F"); }
            // Keeps the item rate and lets the per-unit discount absorb the gap. QTY 4, price 300
            // and taxable 1000 give (1200 − 1000) / 4 = 50.000000.
            if (mode == "3") { v[13] = taxable.ToString("F"); v[12] = ((qty * price - taxable) / qty).ToString("N6"); }
            // Rate a for QTY 1, with the discount equal to rate minus taxable. a = 1500 with
            // taxable 1000 gives a discount of 500.
            if (mode == "4") { v[13] = taxable.ToString("F"); v[11] = a.ToString("F"); v[12] = (D(v[11]) - D(v[13])).ToString(); }
            // Each tax amount is computed from the rounded taxable text, so the slots add up
            // exactly as displayed.
            double t = D(v[13]);
            v[18] = inter ? (t * D(v[14]) / 100).ToString("F") : "0";
            v[19] = inter ? "0" : (t * D(v[15]) / 100).ToString("F");
            v[20] = inter ? "0" : (t * D(v[16]) / 100).ToString("F");
            v[21] = (t * D(v[17]) / 100).ToString("F");
            v[22] = (D(v[18]) + D(v[19]) + D(v[20]) + D(v[21])).ToString("F");
            v[23] = (t + D(v[22])).ToString("F");
            // "N2" can insert group separators, as in "1,200.00", which is why Sum and the savers
            // strip commas.
            v[27] = (qty * D(v[12])).ToString("N2");
            return v;
        }

        static Func<int, string> Sum(List<string[]> lines)
        {
            // A single line keeps its own text, minus commas. Several lines are summed
            // numerically, so totals 118.00 and 236.00 give "354.00".
            return r => lines.Count == 1 ? lines[0][r].Replace(",", "") : lines.Sum(l => D(l[r])).ToString("F");
        }

        // The next sales invoice number, as setprifix shows it: prefix and Last_Invoice + 1.
        public static string NextInvoice(long Company_ID)
        {
            DataTable dt = SqlParam.Select("select * from Company where Company_ID = @p0", Company_ID);
            // The optional Prefix column is added in front of Last_Invoice + 1. Prepending "0"
            // makes an empty value parse as 0, so the first number is 1. Prefix "INV" with 41
            // gives "INV42". A Company row must exist.
            return (dt.Columns.Contains("Prefix") ? dt.Rows[0]["Prefix"].ToString() : "") + (Convert.ToInt64("0" + dt.Rows[0]["Last_Invoice"]) + 1);
        }

        // Saves one sales invoice; discountRow is the line row summed into Total_Discount (12 as button10, 27 as button1).
        public static string SaveSales(long Company_ID, string contactID, DateTime date, List<string[]> lines, int discountRow)
        {
            string Invoice_ID = NextInvoice(Company_ID);
            Func<int, string> sum = Sum(lines);
            string[] h = lines[0];
            // A failed header insert throws before anything else is written.
            if (Database.AddInvoiceSales(Invoice_ID, Company_ID, date, "", date, contactID, h[5], h[6], sum(23), "", sum(23), sum(discountRow), sum(13), sum(18), sum(19), sum(20), sum(21), "", "", h[3], h[4], "0") <= 0) throw new Exception("Invoice not saved");
            try
            {
                // One empty string is inserted per listed column. The placeholder count comes from
                // splitting this list, so it stays matched when columns are added or removed.
                string columns = "TallyFormatExTerms_of_Delivery,TallyFormatExMode_Terms_of_Payment,TallyFormatExSuppliers_Ref,TallyFormatExOther_Reference,TallyFormatExPurchase_Order_No,TallyFormatExDated,TallyLRFormatSuppliers_Ref,TallyLRFormatMode_Terms_of_Payment,TallyLRFormatDelivery_Challan,TallyLRFormatDelivery_Date,TallyLRFormatPurchase_Order_No,TallyLRFormatPurchase_Order_Date,TallyLRFormatTransportation_Mode,TallyLRFormatTransport_Company,TallyLRFormatVehicle_No,TallyLRFormatDespatch_Date,TallyLRFormatL_R_No,Tally_FormatDelivery_Note,Tally_FormatMode_Terms_of_Payment,Tally_FormatSuppliers_Ref,Tally_FormatOther_Reference,Tally_FormatBuyer_Order_No,Tally_FormatDated,Tally_FormatDespatch_Document_No,Tally_FormatDelivery_Note_Date,Tally_FormatDespatched_Through,Tally_FormatTerms_of_Delivery,WithoutGSTPayment_Terms,Payment_Due_Date,MultiChallan_No,MultiChallan_Date,MultiOrder_No,MultiOrder_Date,MultiDespatched_Through,Consignee_Name,Consignee_Address,State_Name,GSTIN,Contact_Person,Contact_Num,Email";
                // A failure here is swallowed, so the invoice goes on without its ExtraData row.
                SqlParam.Execute("Insert into ExtraData(Invoice_ID,EXTRA_ID," + columns + ") values(@p0,@p1" + string.Concat(Enumerable.Repeat(",''", columns.Split(',').Length)) + ")", Invoice_ID, Company_ID);
            }
            catch
            {
            }
            List<int> lhj = new List<int>();
            // Item rows are inserted only when UpdateLength returns more than 0. Otherwise lhj
            // stays empty and the check below throws.
            if (Database.UpdateLength(Company_ID) > 0)
            {
                foreach (string[] l in lines)
                {
                    lhj.Add(Database.AddInvoiceList(Invoice_ID, Convert.ToInt64(l[26]), l[9], l[8].Replace(",", ""), l[10].Replace(",", ""), l[11].Replace(",", ""), l[12].Replace(",", ""), l[13].Replace(",", ""), l[15].Replace(",", ""), l[19].Replace(",", ""), l[16].Replace(",", ""), l[20].Replace(",", ""), l[14].Replace(",", ""), l[18].Replace(",", ""), l[17].Replace(",", ""), l[21].Replace(",", ""), l[23].Replace(",", ""), Company_ID.ToString(), l[24]));
                }
            }
            // Ledger and stock are posted before the item check, so a partial save still moves
            // balances. The exception then names the saved invoice number.
            Ledger(Company_ID, contactID, Invoice_ID, D(sum(23)), null);
            Stock(Company_ID, lines, Invoice_ID, null);
            if (lhj.Count < lines.Count || lhj.Any(r => r <= 0)) throw new Exception("Invoice " + Invoice_ID + " saved without all its items");
            return Invoice_ID;
        }

        // Saves one purchase invoice as button4_Click does.
        public static string SavePurchase(long Company_ID, string Invoice_ID, string vendorID, DateTime date, List<string[]> lines)
        {
            // Purchase key taken as the highest Invoice_Purchase ID + 1 before this insert. If the
            // query fails, the key stays 0.
            long PurchaseLedgerID = 0;
            try
            {
                PurchaseLedgerID = Convert.ToInt64(Database.selectCount("Select Max(ID) from Invoice_Purchase")) + 1;
            }
            catch
            {
            }
            Func<int, string> sum = Sum(lines);
            // Purchases store the summed per-line total discount (slot 27) and the first line's
            // GSTIN.
            if (Database.AddInvoicePurchase(Invoice_ID, Company_ID, date, "", date, vendorID, sum(23), "", sum(23), sum(27), sum(13), sum(18), sum(19), sum(20), sum(21), lines[0][3], PurchaseLedgerID) <= 0) throw new Exception("Invoice not saved");
            List<int> i = new List<int>();
            foreach (string[] l in lines)
            {
                i.Add(Database.AddInvoicePurchaseList(Invoice_ID, Convert.ToInt64(l[26]), l[9], l[8].Replace(",", ""), l[10].Replace(",", ""), l[11].Replace(",", ""), l[12].Replace(",", ""), l[13].Replace(",", ""), l[15].Replace(",", ""), l[19].Replace(",", ""), l[16].Replace(",", ""), l[20].Replace(",", ""), l[14].Replace(",", ""), l[18].Replace(",", ""), l[17].Replace(",", ""), l[21].Replace(",", ""), l[23].Replace(",", ""), Company_ID.ToString(), l[24], PurchaseLedgerID));
            }
            // A boxed 0 is still non-null, so Ledger and Stock treat this as a purchase even when
            // the key lookup failed.
            Ledger(Company_ID, vendorID, Invoice_ID, D(sum(23)), PurchaseLedgerID);
            Stock(Company_ID, lines, Invoice_ID, PurchaseLedgerID);
            if (i.Any(r => r <= 0)) throw new Exception("Invoice " + Invoice_ID + " saved without all its items");
            return Invoice_ID;
        }

        // Contact_Ledger balance and Ledger entry: a sale (PurchaseLedgerID null) lowers the balance and, with
        // 'allow case memo' on, opens a missing account first; a purchase raises it.
        static void Ledger(long Company_ID, string contactID, string Invoice_ID, double total, object PurchaseLedgerID)
        {
            bool sale = PurchaseLedgerID == null;
            string q = "select Balance,ID From Contact_Ledger where Ledger_ID = @p0 And Contact_Ledger_ID = @p1";
            DataTable dt1 = SqlParam.Select(q, Company_ID, contactID);
            // A missing account is created only for sales, and only when 'allow case memo' reads
            // "true" in any letter case. Otherwise nothing is posted.
            if (dt1.Rows.Count == 0 && sale)
            {
                DataTable allowCase = SqlParam.Select("Select Parameter_Value from Company_Parameter where Parameter_ID = @p0 and Parameter_Name = 'allow case memo'", Company_ID);
                if (allowCase.Rows.Count == 0 || allowCase.Rows[0][0].ToString().ToLower() != "true") return;
                SqlParam.Execute("insert into Contact_Ledger (Contact_Ledger_ID,Ledger_ID,Balance) values(@p0,@p1,0.00)", contactID, Company_ID);
                SqlParam.Execute("insert into Ledger (MLedger_ID,Type,Account_Name,Balance,Closing_Balance,Balance_Type,Con_ID,Date) values(@p0,'Opening','',0.00,0.00,'CR',@p1,@p2)", Company_ID, contactID, DateTime.Now);
                dt1 = SqlParam.Select(q, Company_ID, contactID);
            }
            // A purchase from a contact with no account is not posted either.
            if (dt1.Rows.Count == 0) return;
            // A sale lowers the balance: 500 − 1180 = −680. A purchase adds to it.
            double val = D(dt1.Rows[0][0]) + (sale ? -total : total);
            // A sale also stores the new balance as the invoice's Total_outstanding.
            if (sale) SqlParam.Execute("update Invoice_Sales set Total_outstanding = @p0 where Invoice_ID = @p1", val.ToString(), Invoice_ID);
            SqlParam.Execute("update Contact_Ledger set Balance = @p0 where ID = @p1", val, dt1.Rows[0][1]);
            // The entry carries the signed amount and the new closing balance, always with
            // Balance_Type 'CR'.
            SqlParam.Execute("insert into Ledger (MLedger_ID,Type,Balance,Closing_Balance,Balance_Type,Con_ID,Date,Invoice_ID,PurchaseLedgerID) values(@p0,@p1,@p2,@p3,'CR',@p4,@p5,@p6,@p7)", Company_ID, sale ? "Sales" : "Purchase", sale ? -total : total, val, contactID, DateTime.Now, Invoice_ID, PurchaseLedgerID);
        }

        // Stock of each item with an Inventory_Ledger row moves by its summed QTY, with an ILedger entry.
        static void Stock(long Company_ID, List<string[]> lines, string Invoice_ID, object PurchaseLedgerID)
        {
            bool sale = PurchaseLedgerID == null;
            // Grouping by item ID posts each item once, with the QTY of all its lines summed.
            foreach (var g in lines.GroupBy(l => l[26]))
            {
                double qty = g.Sum(l => D(l[10]));
                DataTable dt2 = SqlParam.Select("select Balance,ID From Inventory_Ledger where Inventory_ID = @p0 And Inventory_Ledger_ID = @p1", Company_ID, g.Key);
                // Items with no Inventory_Ledger row get no stock movement and no ILedger entry.
                if (dt2.Rows.Count > 0)
                {
                    double val = D(dt2.Rows[0][0]) + (sale ? -qty : qty);
                    SqlParam.Execute("update Inventory_Ledger set Balance = @p0 where ID = @p1", val, dt2.Rows[0][1]);
                    // Sales are recorded as CR with a negative QTY, and purchases as DR with a
                    // positive QTY. The unit is looked up by reusing @p5, the item ID.
                    SqlParam.Execute("insert into ILedger (ILedger_ID,Type,Balance,Closing_Balance,Balance_Type,Item_ID,Date,Invoice_ID,Unit,PurchaseILedgerID) values(@p0,@p1,@p2,@p3,@p4,@p5,@p6,@p7,(select Unit_Of_Measurement from ItemList where ID = @p5),@p8)", Company_ID, sale ? "Sales" : "Purchase", sale ? -qty : qty, val, sale ? "CR" : "DR", Convert.ToInt64(g.Key), DateTime.Now, Invoice_ID, PurchaseLedgerID);
                }
            }
        }
    }
}
