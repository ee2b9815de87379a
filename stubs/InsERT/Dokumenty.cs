// Stand-in for the ERP's COM API (InsERT): not the real library; a plain replacement that runs the
// program against the replacement MariaDB database. See README.md.
// Documents (dok__Dokument), positions (dok_Pozycja), deliveries (dw_Dostawa) and stocktaking (IW).
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using System.Windows.Forms;

namespace InsERT {
    /// <summary>
    /// Builds documents in memory and writes them to the replacement database only on Zapisz.
    /// SuDokumentyManager and InwentaryzacjaManager create SuDokument objects, and positions are
    /// added through SuPozycje. Przelicz fills only the values a position lacks, and Dysponuj
    /// checks a delivery's remaining quantity before tying it to the position. Zapisz works in one
    /// transaction: the number is one more than the count of that type already issued in the year
    /// (with two FS documents dated 2024, the next is "FS 3/2024"). It then inserts the header and
    /// the positions and reduces each chosen delivery. If a delivery no longer holds enough, it
    /// throws before Commit, so the transaction is rolled back when it is disposed. The IWc classes
    /// forward to an "IW" SuDokument whose positions start at quantity 0.
    /// </summary>
    public class SuDokumentyManager {
        readonly Subiekt sub;
        internal SuDokumentyManager(Subiekt sub) { this.sub = sub; }

        public SuDokument Dodaj(string typ) => new SuDokument(sub, typ);
    }

    public class SuDokument {
        internal readonly Subiekt Sub;
        readonly string typ;
        internal readonly int MagId;
        internal string Tytul;
        string liczonyOd;
        decimal? kurs;
        int id;

        internal SuDokument(Subiekt sub, string typ) {
            if (typ?.Length != 2) throw new Exception("Nieznany typ dokumentu: " + typ);
            Sub = sub;
            this.typ = typ.ToUpperInvariant();
            MagId = sub.Magazyn();
            Pozycje = new SuPozycje(this);
        }

        public bool AutoPrzeliczanie { get; set; } = true;
        public bool PominAsortymentPowiazany { get; set; }
        public object LiczonyOdCenNetto {
            get => liczonyOd == "netto";
            set => liczonyOd = Convert.ToBoolean(value) ? "netto" : "brutto";
        }
        public object LiczonyOdCenBrutto {
            get => liczonyOd == "brutto";
            set => liczonyOd = Convert.ToBoolean(value) ? "brutto" : "netto";
        }
        public object KontrahentId { get; set; }
        public object OdbiorcaId { get; set; }
        public object DataWystawienia { get; set; } = DateTime.Today;
        public object DataOtrzymania { get; set; }
        public object DataMagazynowa { get; set; }
        public object DataSprzedazy { get; set; }
        public object DataZakonczeniaDostawy { get; set; }
        public string NumerOryginalny { get; set; }
        public object StatusDokumentu { get; set; } = true;
        public object TransakcjaRodzajOperacjiVat { get; set; }
        public string WalutaSymbol { get; set; }
        public SuPozycje Pozycje { get; }
        public string NumerPelny { get; private set; } = "";

        public void PobierzKursWalutyWgParametrow() {
            kurs = (decimal?)Sub.Db.Scalar("SELECT wl_Kurs FROM sl_Waluta WHERE wl_Symbol = @s", "@s", WalutaSymbol)
                ?? throw new Exception("Brak kursu waluty " + WalutaSymbol);
        }

        public void Przelicz() {
            foreach (var p in Pozycje.Lista) p.Przelicz();
        }

        // Plain window in place of the ERP's document window; it does not save.
        public void Wyswietl(bool modalnie) {
            if (AutoPrzeliczanie) Przelicz();
            var sb = new StringBuilder($"{typ} {NumerPelny} {Tytul}\nMagazyn: {MagId}, kontrahent: {KontrahentId}, " +
                $"data: {DataWystawienia:d}, waluta: {WalutaSymbol} {kurs}\n\n");
            int lp = 0;
            foreach (var p in Pozycje.Lista)
                sb.Append($"{++lp}. {p.Nazwa}: {p.IloscJm} {p.Jm} x {p.CenaNettoPrzedRabatem} / {p.CenaBruttoPrzedRabatem} " +
                    $"-{p.RabatProcent}% = {p.WartoscNettoPoRabacie} / {p.WartoscBruttoPoRabacie} {p.KodDostawy}\n");
            MessageBox.Show(sb.ToString(), "Dokument " + typ, MessageBoxButtons.OK);
        }

        public void Zapisz() {
            if (id != 0) throw new Exception("Dokument jest już zapisany: " + NumerPelny);
            if (Pozycje.Lista.Count == 0) throw new Exception("Dokument nie zawiera pozycji");
            var data = Sql.Date(DataWystawienia) ?? throw new Exception("Brak daty wystawienia");
            if (AutoPrzeliczanie) Przelicz();
            using (var tx = Sub.Conn.BeginTransaction()) {
                var db = new Sql(Sub.Conn, tx);
                int nr = 1 + Convert.ToInt32(db.Scalar("SELECT COUNT(*) FROM dok__Dokument WHERE dok_Typ = @t " +
                    "AND YEAR(dok_DataWyst) = @r", "@t", typ, "@r", data.Year));
                string pelny = $"{typ} {nr}/{data.Year}";
                int dokId = db.Insert("dok__Dokument", "dok_Typ", typ, "dok_Nr", nr, "dok_NrPelny", pelny, "dok_MagId", MagId,
                    "dok_KontrahentId", Sql.Int(KontrahentId), "dok_OdbiorcaId", Sql.Int(OdbiorcaId), "dok_DataWyst", data,
                    "dok_DataOtrzymania", Sql.Date(DataOtrzymania), "dok_DataMag", Sql.Date(DataMagazynowa),
                    "dok_DataSprzedazy", Sql.Date(DataSprzedazy), "dok_DataZakonczeniaDostawy", Sql.Date(DataZakonczeniaDostawy),
                    "dok_NrOryginalny", NumerOryginalny, "dok_Status", Convert.ToBoolean(StatusDokumentu ?? true),
                    "dok_RodzajVat", Sql.Int(TransakcjaRodzajOperacjiVat), "dok_Waluta", WalutaSymbol, "dok_Kurs", kurs,
                    "dok_LiczonyOd", liczonyOd, "dok_PominPowiazane", PominAsortymentPowiazany);
                int lp = 0;
                foreach (var p in Pozycje.Lista) {
                    db.Insert("dok_Pozycja", "ob_DokId", dokId, "ob_Lp", ++lp, "ob_TowId", p.Towar?.Identyfikator,
                        "ob_UslJednNazwa", p.UslJednNazwa, "ob_Ilosc", Sql.Dbl(p.IloscJm) ?? 0, "ob_Jm", p.Jm,
                        "ob_CenaNetto", Sql.Dbl(p.CenaNettoPrzedRabatem), "ob_CenaBrutto", Sql.Dbl(p.CenaBruttoPrzedRabatem),
                        "ob_Rabat", Sql.Dbl(p.RabatProcent) ?? 0, "ob_VatId", Sql.Int(p.VatId), "ob_Opis", p.Opis,
                        "ob_KodDostawy", p.KodDostawy, "ob_DostawaId", p.DostawaId, "ob_Termin", Sql.Date(p.Termin),
                        "ob_WartNettoPrzedRabatem", Sql.Dbl(p.WartoscNettoPrzedRabatem),
                        "ob_WartNettoPoRabacie", Sql.Dbl(p.WartoscNettoPoRabacie),
                        "ob_WartBruttoPrzedRabatem", Sql.Dbl(p.WartoscBruttoPrzedRabatem),
                        "ob_WartBruttoPoRabacie", Sql.Dbl(p.WartoscBruttoPoRabacie));
                    if (p.DostawaId != null && db.Exec("UPDATE dw_Dostawa SET dw_Pozostalo = dw_Pozostalo - @il " +
                            "WHERE dw_Id = @id AND dw_Pozostalo >= @il", "@il", p.IloscDysp, "@id", p.DostawaId) == 0)
                        throw new Exception($"Pozycja {lp}: za mało towaru w dostawie {p.KodDostawy}");
                }
                tx.Commit();
                id = dokId;
                NumerPelny = pelny;
            }
        }

        public void Zamknij() { }
    }

    public class SuPozycje {
        readonly SuDokument dok;
        internal readonly List<SuPozycja> Lista = new List<SuPozycja>();
        internal SuPozycje(SuDokument dok) { this.dok = dok; }

        SuPozycja Dopisz(SuPozycja p) { Lista.Add(p); return p; }

        // Jm, VAT rate and net price start from the item's card.
        public object Dodaj(Towar towar) => towar?.Identyfikator > 0
            ? Dopisz(new SuPozycja(dok, towar) {
                Jm = towar.SprzedazJm, VatId = towar.SprzedazVatId, CenaNettoPrzedRabatem = towar.CenaKartotekowa
            })
            : throw new Exception("Towar nie jest zapisany w kartotece");

        public object DodajUslugeJednorazowa() => Dopisz(new SuPozycja(dok, null));
    }

    public class SuPozycja {
        readonly SuDokument dok;
        internal readonly Towar Towar;
        internal int? DostawaId;
        internal double IloscDysp;

        internal SuPozycja(SuDokument dok, Towar towar) { this.dok = dok; Towar = towar; }

        internal string Nazwa => Towar != null ? Towar.Symbol + " " + Towar.Nazwa : UslJednNazwa + " (usł. jedn.)";

        public string Jm { get; set; }
        public object IloscJm { get; set; } = 1.0;
        public object CenaNettoPrzedRabatem { get; set; }
        public object CenaBruttoPrzedRabatem { get; set; }
        public object RabatProcent { get; set; } = 0.0;
        public string Opis { get; set; }
        public object VatId { get; set; }
        public string KodDostawy { get; set; }
        public object Termin { get; set; }
        public object WartoscNettoPrzedRabatem { get; set; }
        public object WartoscNettoPoRabacie { get; set; }
        public object WartoscBruttoPrzedRabatem { get; set; }
        public object WartoscBruttoPoRabacie { get; set; }
        public string UslJednNazwa { get; set; }
        public bool PodlegaAkcyzie => Towar != null && Towar.Akcyza;
        public decimal KwotaAkcyzy => Towar?.KwotaAkcyzy ?? 0;

        // Fills in only the values not given: price x quantity, then less the discount.
        internal void Przelicz() {
            double il = Sql.Dbl(IloscJm) ?? 0, r = 1 - (Sql.Dbl(RabatProcent) ?? 0) / 100;
            WartoscNettoPrzedRabatem = WartoscNettoPrzedRabatem ?? Sql.Dbl(CenaNettoPrzedRabatem) * il;
            WartoscNettoPoRabacie = WartoscNettoPoRabacie ?? Sql.Dbl(WartoscNettoPrzedRabatem) * r;
            WartoscBruttoPrzedRabatem = WartoscBruttoPrzedRabatem ?? Sql.Dbl(CenaBruttoPrzedRabatem) * il;
            WartoscBruttoPoRabacie = WartoscBruttoPoRabacie ?? Sql.Dbl(WartoscBruttoPrzedRabatem) * r;
        }

        // The item's deliveries in the document's warehouse with something left.
        public SuDostawy PodajDostepneDostawy() {
            var rows = dok.Sub.Db.Rows("SELECT dw_Id, dw_Kod, dw_Pozostalo FROM dw_Dostawa WHERE dw_TowId = @t AND dw_MagId = @m " +
                "AND dw_Pozostalo > 0 ORDER BY dw_Id", "@t", Towar?.Identyfikator, "@m", dok.MagId);
            return new SuDostawy(rows.Select(r => new SuDostawa((int)r[0], r[1], (decimal)r[2])).ToList());
        }

        public void Dysponuj(object dostawaId, double ilosc) {
            var r = dok.Sub.Db.Row("SELECT dw_Kod, dw_Pozostalo FROM dw_Dostawa WHERE dw_Id = @id AND dw_TowId = @t AND dw_MagId = @m",
                "@id", Sql.Int(dostawaId), "@t", Towar?.Identyfikator, "@m", dok.MagId)
                ?? throw new Exception("Brak dostawy " + dostawaId + " dla tego towaru w magazynie dokumentu");
            if ((decimal)r[1] < (decimal)ilosc) throw new Exception($"Dostawa {r[0]} posiada tylko {r[1]} do zadysponowania");
            DostawaId = Sql.Int(dostawaId);
            KodDostawy = (string)r[0];
            IloscDysp = ilosc;
        }
    }

    public class SuDostawy {
        internal SuDostawy(List<SuDostawa> dostawy) { Dostawy = dostawy; }
        public IEnumerable<SuDostawa> Dostawy { get; }
    }

    public class SuDostawa {
        internal SuDostawa(int id, object kod, decimal pozostalo) { DostawaId = id; KodDostawy = kod; Pozostalo = pozostalo; }
        public object KodDostawy { get; }
        public decimal Pozostalo { get; }
        public int DostawaId { get; }
    }

    // Stocktaking: a document of type "IW" in the same tables, ob_Ilosc = StanFaktyczny.
    public class InwentaryzacjaManager {
        readonly Subiekt sub;
        internal InwentaryzacjaManager(Subiekt sub) { this.sub = sub; }

        // The title is shown in the window only (the replacement schema has no column for it).
        public IWcDokument Dodaj(string tytul) => new IWcDokument(new SuDokument(sub, "IW") { Tytul = tytul });
    }

    public class IWcDokument {
        readonly SuDokument dok;
        internal IWcDokument(SuDokument dok) { this.dok = dok; Pozycje = new IWcPozycje(dok); }

        public object DataWystawienia { get => dok.DataWystawienia; set => dok.DataWystawienia = value; }
        public IWcPozycje Pozycje { get; }
        public string NumerPelny => dok.NumerPelny;
        public void Wyswietl(bool modalnie) => dok.Wyswietl(modalnie);
        public void Zapisz() => dok.Zapisz();
        public void Zamknij() => dok.Zamknij();
    }

    public class IWcPozycje {
        readonly SuDokument dok;
        internal IWcPozycje(SuDokument dok) { this.dok = dok; }

        public IWcPozycja Dodaj(int towarId) {
            var p = (SuPozycja)dok.Pozycje.Dodaj(dok.Sub.TowaryManager.Wczytaj(towarId));
            p.IloscJm = 0.0;
            return new IWcPozycja(p);
        }
    }

    public class IWcPozycja {
        readonly SuPozycja p;
        internal IWcPozycja(SuPozycja p) { this.p = p; }

        public object StanFaktyczny { get => p.IloscJm; set => p.IloscJm = value; }
        public object CenaNetto { get => p.CenaNettoPrzedRabatem; set => p.CenaNettoPrzedRabatem = value; }
        public object CenaBrutto { get => p.CenaBruttoPrzedRabatem; set => p.CenaBruttoPrzedRabatem = value; }
        public string KodDostawy { get => p.KodDostawy; set => p.KodDostawy = value; }
    }
}
