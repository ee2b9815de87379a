// Stand-in for the ERP's COM API (InsERT): not the real library; a plain replacement that runs the
// program against the replacement MariaDB database. See README.md.
// Start-up (GT) and the running instance (Subiekt).
using System;
using MySqlConnector;

namespace InsERT {
    public enum ProduktEnum { gtaProduktSubiekt }
    public enum AutentykacjaEnum { gtaAutentykacjaWindows, gtaAutentykacjaMieszana }

    // Only the interface: the program creates it by CLSID through COM, which does not exist here.
    public interface Dodatki {
        string Szyfruj(string haslo);
    }

    public interface _GT {
        object Uruchom(int uruchom, int tryb);
    }

    public class GT : _GT {
        // Without pooling, so that Zakoncz ends the database session as ending the ERP would.
        const string Domyslne = "Server=localhost;Database=subiekt;User ID=subiekt;Password=subiekt;CharacterSet=utf8mb4;Pooling=false";

        public ProduktEnum Produkt { get; set; }
        public string Baza { get; set; }
        public string Serwer { get; set; }
        public string Uzytkownik { get; set; }
        public string UzytkownikHaslo { get; set; }
        public string Operator { get; set; }
        public string OperatorHaslo { get; set; }
        public AutentykacjaEnum Autentykacja { get; set; }

        // Opens the replacement database: from the set parameters when Serwer was set, else from the
        // stand-in's stored parameters (SFERA_POLACZENIE or the default).
        public object Uruchom(int uruchom, int tryb) {
            string cs = Environment.GetEnvironmentVariable("SFERA_POLACZENIE");
            if (!string.IsNullOrEmpty(Serwer))
                cs = new MySqlConnectionStringBuilder { Server = Serwer, Database = Baza ?? "", UserID = Uzytkownik ?? "",
                    Password = UzytkownikHaslo ?? "", CharacterSet = "utf8mb4" }.ConnectionString;
            else if (string.IsNullOrEmpty(cs)) cs = Domyslne;
            var sub = new Subiekt { gtOperator = Operator };
            sub.Baza.Polaczenie = new ADODB.Connection();
            sub.Baza.Polaczenie.Open(cs);
            return sub;
        }
    }

    public class Baza {
        public ADODB.Connection Polaczenie { get; internal set; }
    }

    public class Okno {
        public bool Widoczne { get; set; }
    }

    public class DanePodmiotu {
        public string Nazwa { get; internal set; }
        public string NIP { get; internal set; }
    }

    public class Subiekt {
        internal string gtOperator;

        public Subiekt() {
            SuDokumentyManager = new SuDokumentyManager(this);
            TowaryManager = new TowaryManager(this);
            KontrahenciManager = new KontrahenciManager(this);
            InwentaryzacjaManager = new InwentaryzacjaManager(this);
        }

        public Baza Baza { get; } = new Baza();
        public Okno Okno { get; } = new Okno();
        public SuDokumentyManager SuDokumentyManager { get; }
        public TowaryManager TowaryManager { get; }
        public KontrahenciManager KontrahenciManager { get; }
        public InwentaryzacjaManager InwentaryzacjaManager { get; }
        public object MagazynId { get; set; }

        public string OperatorNazwa => string.IsNullOrEmpty(gtOperator) ? (string)Podmiot()[2] : gtOperator;
        public DanePodmiotu DanePodmiotu => new DanePodmiotu { Nazwa = PodmiotNazwa, NIP = (string)Podmiot()[1] };
        public string PodmiotNazwa => (string)Podmiot()[0];
        public string Wersja => typeof(Subiekt).Assembly.GetName().Version.ToString();

        public void Zakoncz() {
            Baza.Polaczenie?.Close();
            Baza.Polaczenie = null;
        }

        internal MySqlConnection Conn => Baza.Polaczenie?.Conn
            ?? throw new InvalidOperationException("Subiekt nie jest uruchomiony (brak połączenia z bazą)");
        internal Sql Db => new Sql(Conn);

        object[] Podmiot() => Db.Row("SELECT pd_Nazwa, pd_NIP, pd_Operator FROM pd_Podmiot ORDER BY pd_Id LIMIT 1")
            ?? throw new Exception("Brak danych podmiotu w bazie");

        // The current warehouse, else the lowest mag_Id.
        internal int Magazyn() => Sql.Int(MagazynId)
            ?? Sql.Int(Db.Scalar("SELECT MIN(mag_Id) FROM sl_Magazyn"))
            ?? throw new Exception("Brak magazynu w bazie");
    }
}
