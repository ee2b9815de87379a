namespace Subiekt_excel_import.ObiektySGT {
    /// <summary>
    /// A warehouse; comboBoxMagazyn binds to its properties by name.
    /// </summary>
    public class Magazyn {
        public string symbol { get; set; }
        public int id { get; set; }

        public Magazyn(string symbol, int id) {
            this.symbol = symbol;
            this.id = id;
        }
    }
}
