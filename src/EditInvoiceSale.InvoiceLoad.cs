/*
 * Opens an existing sales invoice for editing. The constructor reads the saved header into the
 * customer list, dates, addresses and total boxes, loads the saved lines into the item grid, and
 * loads any extra print fields into a separate grid object. Calcinvoice and summarySale are called
 * only after the grid and dis are filled. The helpers at the end pass refresh requests on to the
 * OpenCompany form that opened this one.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Data.SQLite;
using System.Globalization;
using System.Windows.Forms;

namespace TalreFen
{
    public partial class EditInvoiceSale : Form
    {
        string file = Application.StartupPath + "\\Setting\\log.txt";
        OpenCompany form;
        string Company_ID;
        string Invoice_ID;
        long ContactID;
        double GrandTotalForLedger;
        /// <summary>
        /// Maps each item ID on the saved lines to its total quantity when the form opened. An item
        /// on two lines with quantities 2 and 3 gives dis["7"] = 5 for item 7.
        /// </summary>
        Dictionary<string, double> dis = new Dictionary<string, double>();
        /// <summary>
        /// flage is true when the first row from CheckState for this contact has two equal columns
        /// after trimming. It is false when CheckState returns no row.
        /// </summary>
        bool flage;
        string buttonvalue, buttonvalue1, buttonvalue2;
        int rowIndex1, salesX, salesY;
        DataGridView.HitTestInfo hittestinfo;
        DataGridView extraData;

        /// <summary>
        /// The buttonvalue strings are the Text of the opener's ledger search button and its two
        /// sales list search buttons ("Search" when no filter is on).
        /// </summary>
        public EditInvoiceSale(OpenCompany form, string Company_ID, string Invoice_ID, string buttonvalue, string buttonvalue1, string buttonvalue2)
        {
            this.form = form;
            this.Company_ID = Company_ID;
            this.Invoice_ID = Invoice_ID;
            this.buttonvalue = buttonvalue;
            this.buttonvalue1 = buttonvalue1;
            this.buttonvalue2 = buttonvalue2;
            InitializeComponent();
            DataTable dt = SqlParam.Select("select * from Invoice_Sales where Invoice_ID = @p0 and Company_ID = @p1", Invoice_ID, Company_ID);
            // If the invoice is missing, the constructor stops here. The controls keep their
            // designer values, ContactID stays 0 and extraData stays null.
            if (dt.Rows.Count == 0) return;
            DataRow r = dt.Rows[0];
            ContactID = Convert.ToInt64(r["Customer_Name"]);
            // GrandTotalForLedger holds the total as saved, before any edit on this form changes
            // the total boxes.
            GrandTotalForLedger = Convert.ToDouble(r["Grand_Total"].ToString());
            comboBox1.DataSource = Database.SelectContactList(Convert.ToInt64(Company_ID));
            comboBox1.DisplayMember = "Business_Name";
            comboBox1.ValueMember = "ID";
            // SelectedValue is set after DataSource and ValueMember, so the combo box selects the
            // saved customer's row by ID.
            comboBox1.SelectedValue = ContactID;
            Invoice_IDtxt.Text = Invoice_ID;
            dateTimePicker1.Value = Convert.ToDateTime(r["Invoice_Date"]);
            dateTimePicker2.Value = Convert.ToDateTime(r["Due_Date"]);
            Referencetxt.Text = r["Reference"].ToString();
            Billingtxt.Text = r["Billing_Address"].ToString();
            Shippingtxt.Text = r["Shipping_Address"].ToString();
            comboBox2.Text = r["Terms"].ToString();
            TotalInvoce.Text = r["Total"].ToString();
            TotalGrand.Text = r["Grand_Total"].ToString();
            TotalDiscount.Text = r["Total_Discount"].ToString();
            TotalTaxable.Text = r["Total_Taxable"].ToString();
            TotalIGST.Text = r["Total_IGST"].ToString();
            TotalCGST.Text = r["Total_CGST"].ToString();
            TotalSGST.Text = r["Total_SGST"].ToString();
            TotalCESS.Text = r["Total_CESS"].ToString();
            EOGSTIN.Text = r["EO_GSTIN"].ToString();
            EMID.Text = r["EM_ID"].ToString();
            GSTIN.Text = r["GSTIN"].ToString();
            B2B.Text = r["B2B"].ToString();
            DataTable st = Database.CheckState(ContactID.ToString());
            flage = st.Rows.Count > 0 && st.Rows[0][0].ToString().Trim() == st.Rows[0][1].ToString().Trim();

            DataGridViewComboBoxColumn c0 = (DataGridViewComboBoxColumn)dataGridView3.Columns[0];
            c0.DataSource = Database.SelectItemList(Convert.ToInt64(Company_ID));
            c0.DisplayMember = "Item_Description";
            c0.ValueMember = "ID";
            // The column order must match dataGridView3's columns because each row is added from
            // ItemArray. The literal 'Add' fills the second column, and the eighth column is
            // QUT*Discount.
            foreach (DataRow l in SqlParam.Select("select Item_Description,'Add',Item_Type,HSN,QUT,Rate_Item,Discount,QUT*Discount,Taxable_Value,CGST_Per,CGST_Amt,SGST_Per,SGST_Amt,IGST_Per,IGST_Amt,CESS_Per,CESS_Amt,Total,Item_Notes from Invoice_Sales_List where Invoice_ID = @p0 and Company_ID = @p1 order by ID", Invoice_ID, Company_ID).Rows)
            {
                dataGridView3.Rows.Add(l.ItemArray);
                string k = l[0].ToString();
                // A blank quantity is counted as 0 instead of failing the conversion.
                double q = Convert.ToDouble(l[4].ToString() == "" ? "0" : l[4].ToString());
                dis[k] = dis.ContainsKey(k) ? dis[k] + q : q;
            }
            Calcinvoice();
            summarySale();

            DataTable ex = SqlParam.Select("select TallyFormatExTerms_of_Delivery,TallyFormatExMode_Terms_of_Payment,TallyFormatExSuppliers_Ref,TallyFormatExOther_Reference,TallyFormatExPurchase_Order_No,TallyFormatExDated,TallyLRFormatSuppliers_Ref,TallyLRFormatMode_Terms_of_Payment,TallyLRFormatDelivery_Challan,TallyLRFormatDelivery_Date,TallyLRFormatPurchase_Order_No,TallyLRFormatPurchase_Order_Date,TallyLRFormatTransportation_Mode,TallyLRFormatTransport_Company,TallyLRFormatVehicle_No,TallyLRFormatDespatch_Date,TallyLRFormatL_R_No,Tally_FormatDelivery_Note,Tally_FormatMode_Terms_of_Payment,Tally_FormatSuppliers_Ref,Tally_FormatOther_Reference,Tally_FormatBuyer_Order_No,Tally_FormatDated,Tally_FormatDespatch_Document_No,Tally_FormatDelivery_Note_Date,Tally_FormatDespatched_Through,Tally_FormatTerms_of_Delivery,WithoutGSTPayment_Terms,Payment_Due_Date,MultiChallan_No,MultiChallan_Date,MultiOrder_No,MultiOrder_Date,MultiDespatched_Through,Consignee_Name,Consignee_Address,State_Name,GSTIN,Contact_Person,Contact_Num,Email from ExtraData where Invoice_ID = @p0 and EXTRA_ID = @p1", Invoice_ID, Company_ID);
            if (ex.Rows.Count > 0)
            {
                // Row n of extraData carries column n in Cells[2], the layout button1_Click saves from.
                extraData = new DataGridView();
                extraData.Columns.Add("Name", "Name");
                extraData.Columns.Add("Type", "Type");
                extraData.Columns.Add("Value", "Value");
                foreach (DataColumn c in ex.Columns)
                {
                    // The save parses the date rows as MM-dd-yyyy; a date stored in another form is turned back into it.
                    string v = ex.Rows[0][c].ToString();
                    DateTime d;
                    // Dates already in MM-dd-yyyy are kept as they are. Others that the current
                    // culture can parse, such as a yyyy-MM-dd value, are rewritten as MM-dd-yyyy.
                    // An empty or unparseable value is kept unchanged.
                    if (c.ColumnName.Contains("Date") && !DateTime.TryParseExact(v, "MM-dd-yyyy", CultureInfo.InvariantCulture, DateTimeStyles.None, out d) && DateTime.TryParse(v, out d)) v = d.ToString("MM-dd-yyyy", CultureInfo.InvariantCulture);
                    extraData.Rows.Add(c.ColumnName, "", v);
                }
            }
        }

        /// <summary>
        /// These forward to the opener so its lists can be reloaded from this form.
        /// </summary>
        void selectData9() { form.selectData9(); }
        void selectData12() { form.selectData12(); }
        void addSalesSearch() { form.addSalesSearch(); }
    }
}
