// Stand-in for the ERP's COM API (InsERT): not the real library; a plain replacement that runs the
// program against the replacement MariaDB database. See README.md.
// Item cards (tw__Towar) and contractors (kh__Kontrahent).
using System;
using System.Collections.Generic;
using System.Windows.Forms;

namespace InsERT {
    /// <summary>
    /// Reads, creates and saves item cards in tw__Towar, and looks up contractors in kh__Kontrahent
    /// by their symbol. When an item is looked up by string, a symbol match wins over a barcode
    /// match, and equal matches go to the lowest id. Zapisz inserts a card whose Identyfikator is 0
    /// and updates any other card. When the symbol is empty and tw_Parametr allows automatic
    /// symbols, Zapisz then sets the symbol to the card's id.
    /// </summary>
    public enum OznaczenieTowJpkVatEnum {
        Brak = 0, GTU_01, GTU_02, GTU_03, GTU_04, GTU_05, GTU_06, GTU_07,
        GTU_08, GTU_09, GTU_10, GTU_11, GTU_12, GTU_13
    }

    public class KodyKreskowe {
        public string Podstawowy { get; set; }
    }

    public class TowaryManager {
        readonly Subiekt sub;
        internal TowaryManager(Subiekt sub) { this.sub = sub; }

        // An int is tw_Id; a string is tw_Symbol, else tw_PodstKodKresk.
        int? Znajdz(object klucz) => klucz is string s
            ? (string.IsNullOrWhiteSpace(s) ? null : (int?)sub.Db.Scalar("SELECT tw_Id FROM tw__Towar WHERE tw_Symbol = @k " +
                "OR tw_PodstKodKresk = @k ORDER BY tw_Symbol = @k DESC, tw_Id LIMIT 1", "@k", s))
            : (int?)sub.Db.Scalar("SELECT tw_Id FROM tw__Towar WHERE tw_Id = @k", "@k", Sql.Int(klucz));

        public bool Istnieje(object symbol) => Znajdz(symbol) != null;

        public Towar Wczytaj(object klucz) {
            int id = Znajdz(klucz) ?? throw new Exception("Nie znaleziono towaru: " + klucz);
            var r = sub.Db.Row("SELECT tw_Symbol, tw_Nazwa, tw_DostSymbol, tw_PodstKodKresk, tw_JednMiary, tw_IdVatSp, " +
                "tw_CenaKartotekowa, tw_PLU, tw_JpkVat, tw_Akcyza, tw_KwotaAkcyzy FROM tw__Towar WHERE tw_Id = @id", "@id", id);
            var t = new Towar(sub) {
                Identyfikator = id, Symbol = (string)r[0], Nazwa = (string)r[1], SymbolUDostawcy = (string)r[2],
                SprzedazJm = (string)r[4], SprzedazVatId = r[5], CenaKartotekowa = Sql.Dbl(r[6]), PLU = r[7],
                OznaczenieJpkVat = (OznaczenieTowJpkVatEnum)(int)r[8], Akcyza = (bool)r[9], KwotaAkcyzy = (decimal)r[10]
            };
            t.KodyKreskowe.Podstawowy = (string)r[3];
            return t;
        }

        public Towar DodajTowar() => new Towar(sub);
    }

    public class Towar {
        readonly Subiekt sub;
        internal bool Akcyza;
        internal decimal KwotaAkcyzy;

        internal Towar(Subiekt sub) { this.sub = sub; }

        public int Identyfikator { get; internal set; }
        public string Symbol { get; set; }
        public string Nazwa { get; set; }
        public string SymbolUDostawcy { get; set; }
        public string SprzedazJm { get; set; }
        public object SprzedazVatId { get; set; }
        public object CenaKartotekowa { get; set; }
        public object PLU { get; set; }
        public KodyKreskowe KodyKreskowe { get; } = new KodyKreskowe();
        public OznaczenieTowJpkVatEnum OznaczenieJpkVat { get; set; }

        public void Zapisz() {
            var db = sub.Db;
            if (string.IsNullOrWhiteSpace(Nazwa)) throw new Exception("Nazwa towaru jest wymagana");
            bool auto = string.IsNullOrWhiteSpace(Symbol);
            if (auto && !Convert.ToBoolean(db.Scalar("SELECT twp_SymbolAuto FROM tw_Parametr ORDER BY twp_Id LIMIT 1") ?? false))
                throw new Exception("Symbol towaru jest wymagany");
            var cv = new List<object> {
                "tw_Symbol", auto ? "" : Symbol, "tw_Nazwa", Nazwa, "tw_DostSymbol", SymbolUDostawcy ?? "",
                "tw_PodstKodKresk", KodyKreskowe.Podstawowy ?? "", "tw_PLU", Sql.Int(PLU), "tw_IdVatSp", Sql.Int(SprzedazVatId),
                "tw_CenaKartotekowa", Sql.Dbl(CenaKartotekowa), "tw_JpkVat", (int)OznaczenieJpkVat
            };
            if (!string.IsNullOrEmpty(SprzedazJm)) cv.AddRange(new object[] { "tw_JednMiary", SprzedazJm });
            if (Identyfikator == 0) Identyfikator = db.Insert("tw__Towar", cv.ToArray());
            else db.Update("tw__Towar", "tw_Id", Identyfikator, cv.ToArray());
            if (auto) db.Update("tw__Towar", "tw_Id", Identyfikator, "tw_Symbol", Symbol = Identyfikator.ToString());
        }

        // Plain window in place of the ERP's card: OK on a new card saves it.
        public void Wyswietl(bool modalnie) {
            string text = $"{Symbol}\n{Nazwa}\nSymbol u dostawcy: {SymbolUDostawcy}\nKod: {KodyKreskowe.Podstawowy}\n" +
                $"Jm: {SprzedazJm}, VAT: {SprzedazVatId}, cena: {CenaKartotekowa}, PLU: {PLU}, {OznaczenieJpkVat}";
            if (Identyfikator != 0) {
                MessageBox.Show(text, "Kartoteka towaru", MessageBoxButtons.OK);
            } else if (MessageBox.Show("Nowy towar\n\n" + text + "\n\nZapisać?", "Kartoteka towaru",
                    MessageBoxButtons.OKCancel) == DialogResult.OK) {
                Zapisz();
            }
        }

        // Nothing is held open; the object stays usable.
        public void Zamknij() { }
    }

    public class KontrahenciManager {
        readonly Subiekt sub;
        internal KontrahenciManager(Subiekt sub) { this.sub = sub; }

        object[] Znajdz(object symbol) =>
            sub.Db.Row("SELECT kh_Id, kh_Symbol, kh_Nazwa FROM kh__Kontrahent WHERE kh_Symbol = @s ORDER BY kh_Id LIMIT 1",
                "@s", Convert.ToString(symbol));

        public bool Istnieje(object symbol) => Znajdz(symbol) != null;

        public Kontrahent Wczytaj(object symbol) {
            var r = Znajdz(symbol) ?? throw new Exception("Nie znaleziono kontrahenta: " + symbol);
            return new Kontrahent { Identyfikator = (int)r[0], Symbol = (string)r[1], Nazwa = (string)r[2] };
        }
    }

    public class Kontrahent {
        public int Identyfikator { get; internal set; }
        public string Symbol { get; internal set; }
        public string Nazwa { get; internal set; }
        public void Zamknij() { }
    }
}
