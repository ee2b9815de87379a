using System.Collections.Generic;

namespace Subiekt_excel_import.ObiektySGT {
    /// <summary>
    /// The VAT transaction kinds of sales and of purchase documents. VatEnum is the value written
    /// to the document's TransakcjaRodzajOperacjiVat.
    /// </summary>
    public static class SlownikRodzajowTransVat {
        public class RodzajTransakcji {
            public string Nazwa { get; set; }
            public int VatEnum { get; set; }
            // True for sales kinds, false for purchase kinds.
            public bool Rodzaj { get; set; }
        }

        /// <summary>
        /// True for a sales type, false for a purchase type, null for a type without VAT
        /// transaction kinds (warehouse documents, stocktaking). The text is "(XX) Name".
        /// </summary>
        public static bool? DokType(string typ) {
            switch (typ.Substring(1, 2)) {
                case "FS":
                case "PA":
                case "ZK":
                    return true;
                case "FZ":
                case "ZD":
                    return false;
                default:
                    return null;
            }
        }

        public static List<RodzajTransakcji> GetList() {
            return new List<RodzajTransakcji> {
                new RodzajTransakcji { Nazwa = "Sprzedaż krajowa", VatEnum = 0, Rodzaj = true },
                new RodzajTransakcji { Nazwa = "Wewnątrzwspólnotowa dostawa towarów", VatEnum = 1, Rodzaj = true },
                new RodzajTransakcji { Nazwa = "Eksport towarów", VatEnum = 2, Rodzaj = true },
                new RodzajTransakcji { Nazwa = "Świadczenie usług poza terytorium kraju", VatEnum = 3, Rodzaj = true },
                new RodzajTransakcji { Nazwa = "Zakup krajowy", VatEnum = 0, Rodzaj = false },
                new RodzajTransakcji { Nazwa = "Wewnątrzwspólnotowe nabycie towarów", VatEnum = 1, Rodzaj = false },
                new RodzajTransakcji { Nazwa = "Import towarów", VatEnum = 2, Rodzaj = false },
                new RodzajTransakcji { Nazwa = "Import usług", VatEnum = 3, Rodzaj = false },
            };
        }
    }
}
