/*
 * Models an invoice as a tree: the root carries totals and dates, one seller block, one buyer
 * block and an array of line items. Every leaf value, amounts and percentages included, is a
 * string, so any arithmetic needs parsing first. Nothing here ties the line items to the root
 * totals, so no rule keeps item amounts summing to them.
 */
namespace TalreFen
{
    public class InvoiceJSONPOJOClass
    {
        public string invoice_number { get; set; }
        public string total_discount { get; set; }
        public string file_version { get; set; }
        public string reference { get; set; }
        public string invoice_date { get; set; }
        public string invoice_due_date { get; set; }
        public string total_cess { get; set; }
        public string total_sgst { get; set; }
        public string total_taxable { get; set; }
        public string total_cgst { get; set; }
        public string total_igst { get; set; }
        public string total { get; set; }
        /// <summary>
        /// Array of line items; it stays null until assigned, so readers must handle null as well
        /// as an empty array.
        /// </summary>
        public Data111[] item_data { get; set; }
        /// <summary>
        /// Seller details: a single address and no city, pincode, contact name or user id, unlike
        /// the buyer block.
        /// </summary>
        public FromBusiness frombusiness { get; set; }
        public ToBusiness tobusiness { get; set; }
    }

    public class FromBusiness
    {
        public string company_name { get; set; }
        public string company_address { get; set; }
        public string company_pan { get; set; }
        public string company_gstin { get; set; }
        public string company_email { get; set; }
        public string company_mobile { get; set; }
        public string company_state { get; set; }
    }

    /// <summary>
    /// Buyer details, with separate billing and shipping addresses plus user id, Aadhaar number,
    /// city, pincode and contact name fields that the seller block lacks.
    /// </summary>
    public class ToBusiness
    {
        public string company_name { get; set; }
        public string company_billing_address { get; set; }
        public string company_shipping_address { get; set; }
        public string company_pan { get; set; }
        public string company_gstin { get; set; }
        public string company_email { get; set; }
        public string company_mobile { get; set; }
        public string company_state { get; set; }
        public string user_id { get; set; }
        public string company_aadhar_number { get; set; }
        public string company_city { get; set; }
        public string company_pincode { get; set; }
        public string company_contact_name { get; set; }
    }

    /// <summary>
    /// One invoice line; tax is split into CGST, SGST, IGST and cess, each with a percentage field
    /// and an amount field, all held as strings like the quantity and rate.
    /// </summary>
    public class Data111
    {
        public string unit { get; set; }
        public string item_name { get; set; }
        public string item_qty { get; set; }
        public string item_hsn { get; set; }
        public string item_type { get; set; }
        public string item_note { get; set; }
        public string item_taxable { get; set; }
        public string item_cgst_per { get; set; }
        public string item_cgst_amt { get; set; }
        public string item_sgst_per { get; set; }
        public string item_sgst_amt { get; set; }
        public string item_igst_per { get; set; }
        public string item_igst_amt { get; set; }
        public string item_cess_per { get; set; }
        public string item_cess_amt { get; set; }
        public string my_discount_per_item { get; set; }
        public string my_discount_total { get; set; }
        public string item_rate { get; set; }
        public string last_total { get; set; }
    }
}
