namespace Subiekt_excel_import.ObiektySGT {
    /// <summary>
    /// An active currency; comboBoxWaluta binds to its properties by name.
    /// </summary>
    public class Waluta {
        public int Id { get; set; }
        public string Symbol { get; set; }
        public string Nazwa { get; set; }
    }
}
