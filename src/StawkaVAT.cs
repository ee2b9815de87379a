namespace Subiekt_excel_import {
    /// <summary>
    /// A VAT rate of the ERP's database (sl_StawkaVAT). An empty one (ID 0) stands for an unknown
    /// rate.
    /// </summary>
    public class StawkaVAT {
        public int ID;
        public string Symbol;
    }
}
