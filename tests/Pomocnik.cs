/*
 * Provides the test harness. Uruchom resets the program's stored settings to their defaults and
 * runs each test on its own STA thread. Okna answers the modal windows that clicks open. The Ui
 * helpers find controls by name, pick and map values, write workbooks, and read the report and the
 * database. Parallel test runs are switched off because tests share the settings, the
 * application's open forms and the database.
 */
using MySqlConnector;
using OfficeOpenXml;
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Configuration;
using System.Data;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Runtime.ExceptionServices;
using System.Threading;
using System.Windows.Forms;

[assembly: Xunit.CollectionBehavior(DisableTestParallelization = true)]

namespace Subiekt_excel_import.Tests {
    /// <summary>
    /// Answers the modal windows a test's clicks open, as a user would: notes each message box's
    /// title and text and clicks its button; other modal forms go to Odpowiedz.
    /// </summary>
    public class Okna : IDisposable {
        /// <summary>
        /// Titles and texts are appended together, so the same index in both lists belongs to one
        /// box.
        /// </summary>
        public readonly List<string> Tytuly = new List<string>();
        public readonly List<string> Teksty = new List<string>();
        /// <summary>
        /// Text of the button to click on the next box; a box without such a button gets its first
        /// button clicked.
        /// </summary>
        public string Przycisk = "OK";
        /// <summary>
        /// Called for every modal form that is not a message box; it is null unless the test sets
        /// it.
        /// </summary>
        public Action<Form> Odpowiedz;
        /// <summary>
        /// Add returns false for a form already answered, so a box still open on the next tick is
        /// not clicked twice.
        /// </summary>
        private readonly HashSet<Form> obsluzone = new HashSet<Form>();
        /// <summary>
        /// A Windows Forms timer ticks on the thread that created it, which is the test thread,
        /// whenever that thread pumps messages, including while a modal window waits.
        /// </summary>
        private readonly System.Windows.Forms.Timer timer = new System.Windows.Forms.Timer { Interval = 50 };

        public Okna() {
            timer.Tick += (s, e) => {
                // ToList copies the list because clicking a button closes a form and changes
                // OpenForms during the loop.
                foreach (Form f in Application.OpenForms.Cast<Form>().ToList()) {
                    if (!f.Visible || !f.Modal || !obsluzone.Add(f)) {
                        continue;
                    }
                    if (f.GetType().Name == "MessageBoxForm") {
                        Tytuly.Add(f.Text);
                        // The message text is read by reflection from a private field of the box's
                        // form.
                        Teksty.Add((string)f.GetType().GetField("msgbox_text", BindingFlags.NonPublic | BindingFlags.Instance).GetValue(f));
                        Button b = f.Controls.OfType<Button>().FirstOrDefault(x => x.Text == Przycisk) ?? f.Controls.OfType<Button>().First();
                        b.PerformClick();
                    } else {
                        Odpowiedz(f);
                    }
                }
            };
            timer.Start();
        }

        /// <summary>
        /// Text of the first box with that title; IndexOf gives -1 when there is none, and the
        /// index then throws.
        /// </summary>
        public string Tekst(string tytul) => Teksty[Tytuly.IndexOf(tytul)];

        public void Dispose() => timer.Dispose();
    }

    public static class Ui {
        /// <summary>
        /// Runs the test on an STA thread of its own, closing what it left open.
        /// </summary>
        public static void Uruchom(Action<Okna> test) {
            // Written on the test thread and read only after Join returns.
            Exception blad = null;
            // Each test starts from the program's default options, not from those an earlier one kept.
            var opcje = (ApplicationSettingsBase)typeof(Wizard).Assembly.GetType("Subiekt_excel_import.Properties.Settings").GetProperty("Default").GetValue(null);
            foreach (SettingsProperty p in opcje.Properties) {
                // Each default value is stored as a string and converted to the property's type
                // through its type converter.
                opcje[p.Name] = TypeDescriptor.GetConverter(p.PropertyType).ConvertFromInvariantString((string)p.DefaultValue);
            }
            Thread watek = new Thread(() => {
                try {
                    using (Okna okna = new Okna()) {
                        try {
                            test(okna);
                        } finally {
                            // Closes every open form, including the report and dialogs, so none of
                            // them is left in Application.OpenForms for the next test.
                            foreach (Form f in Application.OpenForms.Cast<Form>().ToList()) {
                                f.Close();
                            }
                        }
                    }
                } catch (Exception ex) {
                    blad = ex;
                }
            });
            // Windows Forms controls and dialogs need a single-threaded apartment.
            watek.SetApartmentState(ApartmentState.STA);
            // A background thread cannot keep the process alive if it hangs past the timeout.
            watek.IsBackground = true;
            watek.Start();
            if (!watek.Join(TimeSpan.FromMinutes(2))) {
                throw new TimeoutException("The test did not end within two minutes.");
            }
            if (blad != null) {
                // Rethrows with the original stack trace, so the failure points into the test.
                ExceptionDispatchInfo.Capture(blad).Throw();
            }
        }

        /// <summary>
        /// The main window as Program creates it, shown.
        /// </summary>
        public static Wizard Wizard() {
            string nip = "demo";
            // With nip fixed at "demo", the || short-circuits, so the license check is never
            // called and the window always opens in demo mode.
            Wizard w = new Wizard(nip == "demo" || !UstawieniaGlobalne.CzyWaznaLicencja(nip), nip);
            w.Show();
            return w;
        }

        /// <summary>
        /// Searches all nested controls; Single fails when the name is missing or appears twice.
        /// </summary>
        public static T Daj<T>(Form f, string nazwa) where T : Control => (T)f.Controls.Find(nazwa, true).Single();

        public static void Klik(Form f, string przycisk) => Daj<Button>(f, przycisk).PerformClick();

        public static void Wybierz(Form f, string combo, string tekst) {
            ComboBox c = Daj<ComboBox>(f, combo);
            // FindStringExact gives -1 for text not in the list, which clears the selection.
            c.SelectedIndex = c.FindStringExact(tekst);
        }

        /// <summary>
        /// Writes a workbook: each sheet a list of rows, the first of them the header.
        /// </summary>
        public static string Xlsx(params object[][][] arkusze) {
            string sciezka = Path.Combine(Path.GetTempPath(), Guid.NewGuid() + ".xlsx");
            using (ExcelPackage p = new ExcelPackage(new FileInfo(sciezka))) {
                for (int a = 0; a < arkusze.Length; a++) {
                    // Sheets are named Arkusz1, Arkusz2 and so on, in the order given.
                    ExcelWorksheet ws = p.Workbook.Worksheets.Add("Arkusz" + (a + 1));
                    for (int r = 0; r < arkusze[a].Length; r++) {
                        for (int c = 0; c < arkusze[a][r].Length; c++) {
                            // EPPlus cells are 1-based, hence the +1 on row and column.
                            ws.Cells[r + 1, c + 1].Value = arkusze[a][r][c];
                        }
                    }
                }
                p.Save();
            }
            return sciezka;
        }

        /// <summary>
        /// Opens the file through the form, as the browse button does once a file is chosen.
        /// </summary>
        public static void Wczytaj(Form w, string sciezka) {
            Daj<TextBox>(w, "textBox1").Text = sciezka;
            Klik(w, "wczytajbt");
        }

        /// <summary>
        /// Answers Mono's file dialog (a form among the others) with the given path.
        /// </summary>
        public static void Plik(Form dialog, string sciezka) {
            Control[] wszystkie = Wszystkie(dialog).ToArray();
            // The first editable plain combo box is taken as the dialog's path box.
            wszystkie.OfType<ComboBox>().First(c => c.GetType() == typeof(ComboBox) && c.DropDownStyle == ComboBoxStyle.DropDown).Text = sciezka;
            // Clicks whichever of Save or Open the dialog has.
            wszystkie.OfType<Button>().First(b => b.Text == "Save" || b.Text == "Open").PerformClick();
        }

        /// <summary>
        /// Lists every descendant control depth-first.
        /// </summary>
        static IEnumerable<Control> Wszystkie(Control c) => c.Controls.Cast<Control>().SelectMany(x => new[] { x }.Concat(Wszystkie(x)));

        public static DataGridView Siatka(Form w) => Daj<DataGridView>(w, "dataGridView1");

        /// <summary>
        /// Column 1 of each grid row holds the field chosen for the column named in column 0.
        /// </summary>
        public static List<string> Mapowanie(Form w) => Siatka(w).Rows.Cast<DataGridViewRow>().Select(r => (string)r.Cells[1].Value).ToList();

        public static void Mapuj(Form w, params string[] pola) {
            for (int i = 0; i < pola.Length; i++) {
                Siatka(w).Rows[i].Cells[1].Value = pola[i];
            }
        }

        /// <summary>
        /// The lines of the import report: Nr, Towar, Wynik, Uwagi.
        /// </summary>
        public static List<string[]> Raport() {
            // Single requires exactly one report window to be open.
            Form raport = Application.OpenForms.OfType<CheckListForm>().Single();
            return Daj<ListView>(raport, "listViewRaport").Items.Cast<ListViewItem>()
                .Select(i => i.SubItems.Cast<ListViewItem.ListViewSubItem>().Select(s => s.Text).ToArray()).ToList();
        }

        /// <summary>
        /// Rows of the replacement database.
        /// </summary>
        public static DataTable Sql(string zapytanie, params object[] wartosci) {
            // Uses the default login unless the variable names another.
            string polaczenie = Environment.GetEnvironmentVariable("SFERA_POLACZENIE") ?? "Server=localhost;Database=subiekt;User ID=subiekt;Password=subiekt;CharacterSet=utf8mb4";
            using (MySqlConnection c = new MySqlConnection(polaczenie))
            using (MySqlCommand cmd = new MySqlCommand(zapytanie, c)) {
                for (int i = 0; i < wartosci.Length; i++) {
                    // Parameters are named @p0, @p1 and so on, in argument order, matching the
                    // queries.
                    cmd.Parameters.AddWithValue("@p" + i, wartosci[i]);
                }
                c.Open();
                DataTable dt = new DataTable();
                // Load reads the whole result before the connection is disposed.
                dt.Load(cmd.ExecuteReader());
                return dt;
            }
        }

        public static object[] Pola(DataRow r, params string[] kolumny) => kolumny.Select(k => r[k]).ToArray();

        // The newest saved document's positions, in order.
        public static DataTable Pozycje() => Sql("SELECT * FROM dok_Pozycja WHERE ob_DokId = (SELECT MAX(dok_Id) FROM dok__Dokument) ORDER BY ob_Lp");

        /// <summary>
        /// Convert accepts whatever integer type the driver returns for COUNT.
        /// </summary>
        public static int Dokumentow() => Convert.ToInt32(Sql("SELECT COUNT(*) FROM dok__Dokument").Rows[0][0]);

        /// <summary>
        /// The newest document by id.
        /// </summary>
        public static DataRow Dokument() => Sql("SELECT * FROM dok__Dokument ORDER BY dok_Id DESC LIMIT 1").Rows[0];
    }
}
