/*
 * Shape of the GSTR-1 return JSON. A root with the filer's GSTIN, period and turnover holds B2B
 * invoices grouped by recipient GSTIN, B2CL invoices grouped by place of supply, B2CS summary rows
 * and the HSN summary. Invoices nest items, and each item carries its taxable value, rate and tax
 * amounts.
 */
namespace TalreFen
{
    /// <summary>
    /// GSTR-1 return as filled by Comman.GetJson; the lower-case names are the JSON keys.
    /// </summary>
    public class CommamJSONClass
    {
        public string gstin { get; set; }
        public string fp { get; set; }
        public double gt { get; set; }
        public double cur_gt { get; set; }
        public string version { get; set; }
        public string hash { get; set; }
        public B2b[] b2b { get; set; }
        public B2cl[] b2cl { get; set; }
        public B2cs[] b2cs { get; set; }
        public Hsn hsn { get; set; }
    }

    public class B2b
    {
        /// <summary>
        /// GSTIN of the recipient the invoices were issued to.
        /// </summary>
        public string ctin { get; set; }
        public Inv[] inv { get; set; }
    }

    public class Inv
    {
        public string inum { get; set; }
        public string idt { get; set; }
        public double val { get; set; }
        /// <summary>
        /// pos is a state code; rchrg is Y or N for reverse charge.
        /// </summary>
        public string pos { get; set; }
        public string rchrg { get; set; }
        public string inv_typ { get; set; }
        public Itm[] itms { get; set; }
    }

    public class Itm
    {
        /// <summary>
        /// Serial number of the item within its invoice.
        /// </summary>
        public int num { get; set; }
        public Itm_Det itm_det { get; set; }
    }

    public class Itm_Det
    {
        public double txval { get; set; }
        public double rt { get; set; }
        /// <summary>
        /// iamt is integrated tax, camt central, samt state and csamt cess; txval is the value they
        /// are charged on at rate rt.
        /// </summary>
        public double iamt { get; set; }
        public double camt { get; set; }
        public double samt { get; set; }
        public double csamt { get; set; }
    }

    public class B2cl
    {
        public string pos { get; set; }
        public Inv1[] inv { get; set; }
    }

    public class Inv1
    {
        public string inum { get; set; }
        public string idt { get; set; }
        public double val { get; set; }
        public Itm1[] itms { get; set; }
    }

    public class Itm1
    {
        public int num { get; set; }
        public Itm_Det1 itm_det { get; set; }
    }

    /// <summary>
    /// Has no camt or samt, as B2CL invoices are inter-state and carry only integrated tax and
    /// cess.
    /// </summary>
    public class Itm_Det1
    {
        public double txval { get; set; }
        public double rt { get; set; }
        public double iamt { get; set; }
        public double csamt { get; set; }
    }

    public class B2cs
    {
        /// <summary>
        /// sply_ty tells inter-state from intra-state supply, which decides whether iamt or camt
        /// and samt are filled.
        /// </summary>
        public string sply_ty { get; set; }
        public string typ { get; set; }
        public string pos { get; set; }
        public double txval { get; set; }
        public double rt { get; set; }
        public double iamt { get; set; }
        public double camt { get; set; }
        public double samt { get; set; }
        public double csamt { get; set; }
    }

    public class Hsn
    {
        public Datum[] data { get; set; }
    }

    public class Datum
    {
        public int num { get; set; }
        public string hsn_sc { get; set; }
        public string desc { get; set; }
        /// <summary>
        /// Unit quantity code for qty.
        /// </summary>
        public string uqc { get; set; }
        public double qty { get; set; }
        public double val { get; set; }
        public double txval { get; set; }
        public double iamt { get; set; }
        public double camt { get; set; }
        public double samt { get; set; }
        public double csamt { get; set; }
    }
}
