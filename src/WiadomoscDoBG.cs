namespace Subiekt_excel_import {
    /// <summary>
    /// One row's report line of an import, shown in CheckListForm.
    /// </summary>
    public class WiadomoscDoBG {
        // False when the row's item was not found in the catalogue.
        public bool typ;
        public string nazwaTw;
        public string wiadomosc;
        public bool sukces;
        public int nr;
    }
}
