/*
 * Connects to the Subiekt Sfera when the form is built, loads warehouses and active currencies
 * from its database, and lets the user open an XLS, XLSX or CSV file. The loader is chosen from
 * the end of the file name. Each loader fills dTable and the sheet list, then adds one grid row
 * per column, pairing the column name with a combo box of target field names. setCellComboBoxItems
 * guesses each column's target field from its header text, and a loaded schema can override that
 * guess. In both Excel loaders, numericUpDownOdWiersza decides which sheet row holds the headers.
 * The Sfera session in sub is opened here and ended when the form closes.
 */
using ADODB;
using ApiNexoDodatki;
using GenericParsing;
using InsERT;
using OfficeOpenXml;
using OfficeOpenXml.Table;
using Subiekt_excel_import.ObiektySGT;
using Subiekt_excel_import.Properties;
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Data;
using System.Data.OleDb;
using System.Drawing;
using System.IO;
using System.Linq;
using System.Net;
using System.Text;
using System.Threading.Tasks;
using System.Windows.Forms;

namespace Subiekt_excel_import {
    public partial class Wizard : Form {

        /// <summary>
        /// Opened only by the XLS loader, and closed there after the sheet is read or in its catch.
        /// </summary>
        OleDbConnection excelConn;
        public CheckListForm checkFrom;
        private bool demo;

        /// <summary>
        /// Holds the table read from the chosen sheet or CSV file. Each loader replaces it, and its
        /// column names become the grid's rows.
        /// </summary>
        private System.Data.DataTable dTable = new System.Data.DataTable();
        /// <summary>
        /// Target field names offered in every grid row's combo box. GenerujListy fills it on the
        /// first file load, while it is still empty.
        /// </summary>
        List<string> ComboboxLista = new List<string>();

        public bool bladSubiekta = false;

        string[] schemat = new string[500];

        /// <summary>
        /// Schema table whose first row holds, in column i, the target field for grid row i. When
        /// non-null, setCellComboBoxItems lets it override the guessed mappings.
        /// </summary>
        DataTable schematDT;

        public bool DoliczajAkcyze = false;

        List<string> ceny = new List<string>();  // Lista wszystkich pojedynczych cen
        string kluczUpdatu = "";
        string nip = "demo";

        /// <summary>
        /// Bound to comboBoxMagazyn, sorted by symbol before binding.
        /// </summary>
        public List<Magazyn> magazyny = new List<Magazyn>();
        InsERT.Subiekt sub;
        InsERT.SuDokument przygotowanyDokument;
        InsERT.SuDokumentyManager dokManager;
        InsERT.TowaryManager towaryManager;
        
        /// <summary>
        /// Active currencies only, bound to comboBoxWaluta with the symbol as both text and value.
        /// </summary>
        public List<Waluta> waluty = new List<Waluta>();

        private Subiekt subiekt = new Subiekt();
        private string nazwaWczytanegoPliku = "";

        private System.ComponentModel.IContainer components;
        private System.Windows.Forms.GroupBox groupBox1;
        private System.Windows.Forms.Button wczytajbt;
        private System.Windows.Forms.TextBox textBox1;
        private System.Windows.Forms.Button przegladajbt;
        private System.Windows.Forms.OpenFileDialog openExcelFile;
        private System.Windows.Forms.GroupBox groupBox2;
        private System.Windows.Forms.BindingSource twTowarBindingSource;
        public System.Windows.Forms.DataGridView dataGridView1;
        private System.Windows.Forms.Button importBtn;
        private System.Windows.Forms.GroupBox groupBox4;
        private System.Windows.Forms.ComboBox comboBoxRozpoznajTw;
        private System.Windows.Forms.Label label12;
        public System.ComponentModel.BackgroundWorker updateWorker;
        public System.ComponentModel.BackgroundWorker importWorker;
        public System.ComponentModel.BackgroundWorker updImpWorker;
        private System.Windows.Forms.PictureBox pictureBox1;
        private System.Windows.Forms.LinkLabel linkLabel2;
        private System.Windows.Forms.Label label3;
        private System.Windows.Forms.Label label7;
        private System.Windows.Forms.GroupBox groupBox3;
        private System.Windows.Forms.ComboBox KontrahentComboBox;
        private System.Windows.Forms.Label label10;
        private System.Windows.Forms.Label label8;
        private System.Windows.Forms.ComboBox comboBoxTypDokumentu;
        private System.Windows.Forms.ComboBox comboBoxGdyBrakTw;
        private System.Windows.Forms.Label label11;
        private System.Windows.Forms.Label label13;
        private System.Windows.Forms.DateTimePicker dateTimePickerDataWystawienia;
        private System.Windows.Forms.CheckBox checkBoxWyswietlPrzedZapisem;
        private System.Windows.Forms.StatusStrip statusStrip1;
        private System.Windows.Forms.ToolStripProgressBar progressBar1;
        private System.Windows.Forms.ComboBox comboBoxSkutekMag;
        private System.Windows.Forms.Label label14;
        private System.Windows.Forms.TextBox nrDokTextBox;
        private System.Windows.Forms.Label label4;
        private System.Windows.Forms.ToolStripStatusLabel labelWersja;
        private System.Windows.Forms.Button buttonSzukajKh;
        private System.Windows.Forms.TextBox khTextBox;
        private System.Windows.Forms.Label label5;
        private System.Windows.Forms.ComboBox arkuszeCombo;
        private System.Windows.Forms.DataGridViewTextBoxColumn colExcel;
        private System.Windows.Forms.DataGridViewComboBoxColumn colSubiekt;
        private System.Windows.Forms.Panel panelPrawy;
        private System.Windows.Forms.Panel panelDol;
        private System.Windows.Forms.Panel panelDGV;
        private System.Windows.Forms.Panel panelGora;
        private System.Windows.Forms.NumericUpDown numericUpDownIlosc;
        private System.Windows.Forms.Label label2;
        private System.Windows.Forms.ComboBox comboBoxMagazyn;
        private System.Windows.Forms.Label label6;
        private System.Windows.Forms.Button buttonOtworzSchemat;
        private System.Windows.Forms.Button buttonZapiszSchemat;
        private System.Windows.Forms.Panel panelWyslij;
        private System.Windows.Forms.Label labelZglosBlad;
        private System.Windows.Forms.Label label20;
        private System.Windows.Forms.Label labelWyslijSugestie;
        private System.Windows.Forms.Button buttonPrzygotuj;
        private System.Windows.Forms.CheckBox checkBoxAktualizuj;
        private System.Windows.Forms.NumericUpDown numericUpDownOdWiersza;
        private System.Windows.Forms.Label label15;
        private System.Windows.Forms.CheckBox checkBoxDoliczajAkcyze;
        private System.Windows.Forms.Button buttonWyczysc;
        private System.Windows.Forms.ComboBox comboBoxWaluta;
        private System.Windows.Forms.Label label1;
        private System.Windows.Forms.ComboBox comboBoxRodzajTransakcji;
        private System.Windows.Forms.Label label9;
        private System.Windows.Forms.CheckBox checkBoxDodawajPowiazane;
        private System.Windows.Forms.Label label16;
        private System.Windows.Forms.DateTimePicker dateTimePickerDataMagazynowa;
        private System.Windows.Forms.CheckBox checkBoxPomijajZeroweIlosci;
        private System.Windows.Forms.ComboBox comboBoxCenyLiczoneOd;
        private System.Windows.Forms.Label label17;

        /// <summary>
        /// Opens the Sfera session first because the warehouse and currency queries below run on
        /// subConn, which comes from that session. Any failure while starting is rethrown as one
        /// Exception with a Polish prefix, so the form is never built without a session. Later
        /// steps catch their own errors, so a failed warehouse list, currency list, title or
        /// drop-down width only shows a message or is skipped.
        /// </summary>
        public Wizard(bool demo, string nip) {
            InitializeComponent();
            this.demo = demo;
            labelWersja.Text = "Wersja: " + UstawieniaGlobalne.Wersja;
            this.demo = demo;
            this.nip = nip;

            PobierzInfoWersj();
            
            try {
                // Ustawienie parametrów uruchomienia
                gt.Produkt = InsERT.ProduktEnum.gtaProduktSubiekt; // Produkt, z którym nastąpi połączenie
                                                                         // Sfera ERP Subiekt.
                
                int uruchom = 0;
                int flags = 2;
                int commLib = 2;

                // With auto-start, Uruchom is called without setting connection details. Otherwise
                // the server, database, authentication and operator credentials come from
                // application settings.
                if (Settings.Default.autoUruchom) {

                // Wykonanie połączenia z bazą danych (uruchomienie Subiekta)
                sub = (InsERT.Subiekt)((InsERT._GT)gt).Uruchom(uruchom, commLib);

                } else {
                    gt.Baza = Settings.Default.db; // Nazwa bazy konfiguracyjnej
                    gt.Serwer = Settings.Default.server;  // Nazwa lub adres serwera
                    // Windows authentication needs no SQL user or password; only mixed mode sets
                    // them.
                    if (Settings.Default.autentykacja == true) {
                        gt.Autentykacja = InsERT.AutentykacjaEnum.gtaAutentykacjaWindows;
                    } else {
                        gt.Autentykacja = InsERT.AutentykacjaEnum.gtaAutentykacjaMieszana;
                        gt.Uzytkownik = Settings.Default.user;               // Użytkownik SQL
                        gt.UzytkownikHaslo = Settings.Default.pass;             // Hasło użytkownika SQL
                    }

                    // The operator password setting is passed through this Dodatki object's
                    // Szyfruj, and the Sfera receives the returned value rather than the stored
                    // setting.
                    InsERT.Dodatki dod = (InsERT.Dodatki)Activator.CreateInstance(Type.GetTypeFromCLSID(new Guid("E75FAF1E-827E-4971-A436-7921540C40DE")));

                    gt.Operator = Settings.Default.InsUser.ToString();         // Operator Subiekta GT
                    gt.OperatorHaslo = dod.Szyfruj(Settings.Default.InsHaslo);     // Hasło operatora Subiekta GT
                    
                    
                    // Tryb połączenia i uruchomienie programu Sfera
                    sub = (InsERT.Subiekt)((InsERT._GT)gt).Uruchom(uruchom, flags);

                }
                subConn = sub.Baza.Polaczenie;
                // The Sfera window stays hidden, so the user sees only this form.
                sub.Okno.Widoczne = false;

                dokManager = sub.SuDokumentyManager;
                towaryManager = sub.TowaryManager;

            }
            catch (Exception ex) {
                throw new Exception("Błąd uruchamiania Sfery Subiekta: " + ex.Message);
            }


            // Loading warehouses and currencies can fail independently, and each failure leaves
            // its list empty, so the first warehouse is selected below only when there is one.
            try {
                loadMagazynyToComboBox();
            }catch(Exception ex) {
                MessageBox.Show("Błąd podczas ładowania magazynów z Subiekta:\n\n" + ex.Message);
            }
            try {
                loadWalutyToComboBox();
            } catch (Exception ex) {
                MessageBox.Show("Błąd podczas ładowania walut z Subiekta:\n\n" + ex.Message);
            }


            comboBoxTypDokumentu.SelectedIndex = 0;
            comboBoxSkutekMag.SelectedIndex = 0;
            comboBoxRozpoznajTw.SelectedIndex = 0;
            comboBoxGdyBrakTw.SelectedIndex = 0;
            // Guards the empty case: when loading failed or the table had no rows, setting index 0
            // would throw.
            if (comboBoxMagazyn.Items.Count > 0)
                comboBoxMagazyn.SelectedIndex = 0;
            // The value is the symbol because ValueMember is "Symbol", so PLN is looked up by its
            // symbol.
            comboBoxWaluta.SelectedValue = waluty.Where(x => x.Symbol == "PLN").Select(x => x.Symbol).FirstOrDefault();

            // Not awaited; it runs in the background while the constructor continues.
            WyslijLog();

            try {

                // Appends the operator, entity name and Sfera version to the title. A failure
                // leaves the title as it was.
                this.Text = this.Text + " (" + sub.OperatorNazwa + " - " + sub.DanePodmiotu.Nazwa + " [" + sub.Wersja + "])";

            } catch (Exception) { }

            UstawieniaUI_Zaladuj();

            try {
                comboBoxTypDokumentu.DropDownWidth = DropDownWidth(comboBoxTypDokumentu);
            } catch (Exception) { }
        }

        /// <summary>
        /// Colors the version label against the newest version in
        /// UstawieniaGlobalne.InfoOWersji[0]. It turns green when the versions are equal, and red
        /// with the newer number appended when this build is older. The label is left as is when
        /// this build is newer.
        /// </summary>
        private void PobierzInfoWersj() {

            try {
                // Versions are compared segment by segment, so "1.2.10" is older than "1.3.0".
                // Any parse failure leaves the label unchanged.
                if (UstawieniaGlobalne.InfoOWersji != null && UstawieniaGlobalne.InfoOWersji[0] != null) {
                    try {
                        Version moja = new Version(UstawieniaGlobalne.Wersja);
                        Version ostatnia = new Version(UstawieniaGlobalne.InfoOWersji[0]);
                        // Example: own version 1.2.10 and latest 1.3.0 take the red branch, and
                        // the label reads "Wersja: 1.2.10 (jest już 1.3.0)".
                        if (ostatnia == moja) {
                            labelWersja.LinkColor = Color.DarkGreen;
                        } else if (moja < ostatnia) {
                            labelWersja.LinkColor = Color.DarkRed;
                            labelWersja.Text += " (jest już " + UstawieniaGlobalne.InfoOWersji[0] + ")";
                        }
                    } catch { }
                }
            } catch (Exception) { }
        }

        /// <summary>
        /// Demo mode only shows a warning. Otherwise the entered NIP, with dashes removed, is
        /// checked by czyNipPoprawny. A mismatch shows an error box, then ends the whole process
        /// with Environment.Exit.
        /// </summary>
        private void Wizard_Load(object sender, EventArgs e) {
            // Sprawdzenie czy jest demo
            if (demo) {
                MessageBox.Show("Program działa w wersji demo. \n\nTo znaczy, że można importować do 5 pozycji na dokument. \nJeśli chcesz skorzystać z pełnej funkcjonalności musisz zakupić licencję.",
                    "Wersja demo", MessageBoxButtons.OK, MessageBoxIcon.Warning);

            } else {
                // Sprawdzanie czy podany NIP i klucz są poprawne
                nip = nip.Replace("-", string.Empty);
                if (!czyNipPoprawny(nip)) {
                    MessageBox.Show("Podany NIP nie odpowiada numerowi NIP wybranego podmiotu w Subiekcie. Sprawdź poprawność numeru NIP. \n\nAby skorzystaj z wersji demonstracyjnej wpisz \"demo\" w pola NIP i Klucz.",
                        "Błąd", MessageBoxButtons.OK, MessageBoxIcon.Error);                    
                    Environment.Exit(0);
                }
            }
        }

        /// <summary>
        /// Each part has its own try, so a failure never stops the form from closing. The prepared
        /// document is removed before sub.Zakoncz ends the Sfera session.
        /// </summary>
        private void Wizard_FormClosing(object sender, FormClosingEventArgs e) {
            try {
                if (checkFrom != null) {
                    checkFrom.Dispose();
                }
            } catch { }
            try {
                UsunPrzygotowanyDok();
                sub.Zakoncz();
            } catch { }

        }

        /// <summary>
        /// Sends a usage record with the IP, host name, entity name, program version and add-on
        /// symbol. Being async void, callers can't await it, so every error is caught inside.
        /// </summary>
        async void WyslijLog() {

            string ip = "nie pobrano";
            try {
                ip = ApiZenrilor.GetPublicIP();
            } catch {
                var adr = Dns.GetHostEntry(Dns.GetHostName()).AddressList
                    .Where(a => a.AddressFamily == System.Net.Sockets.AddressFamily.InterNetwork).FirstOrDefault();
                if (adr != null)
                    ip = adr.ToString();
            }


            try {
                var hostName = System.Net.Dns.GetHostEntry(System.Net.Dns.GetHostName());

                string info = sub.PodmiotNazwa;

                // Wyciągnięcie NIP
                try {
                    // This local nip shadows the field only inside this try. The lambda below is
                    // outside it, so it sends the field this.nip.
                    string nip = sub.DanePodmiotu.NIP;
                    // Both values go through FormatujNip, and the entity's own NIP is added in
                    // parentheses only when the formatted values differ.
                    if (nip.FormatujNip() != this.nip.FormatujNip()) {
                        info = info + "(" + nip + ")";
                    }
                } catch { }

                // The network call runs on the thread pool so the UI thread isn't blocked. Its
                // exceptions come back through await into the outer catch.
                await Task.Run(() => {
                    ApiZenrilor.WyslijLog(UstawieniaGlobalne.Pobierz_DaneDodatku().Symbol, nip, UstawieniaGlobalne.Wersja, ip, hostName.HostName, info);
                });


            } catch { }


        }

        /// <summary>
        /// Reads every warehouse id and symbol through a client-side, forward-only, read-only
        /// cursor on subConn, sorts them by symbol and binds them. Errors propagate to the
        /// constructor, which shows them.
        /// </summary>
        void loadMagazynyToComboBox() {
            Recordset recSet = new Recordset();
            string query = "SELECT mag_Id, mag_Symbol FROM sl_Magazyn";
            recSet.CursorLocation = CursorLocationEnum.adUseClient;
            recSet.Open(query, subConn, CursorTypeEnum.adOpenForwardOnly, LockTypeEnum.adLockReadOnly, -1);

            while (!recSet.EOF) {
                // mag_Id is unboxed straight to int, so the column must come back as a 32-bit
                // integer.
                magazyny.Add(new Magazyn(recSet.Fields["mag_Symbol"].Value.ToString(), (int)recSet.Fields["mag_Id"].Value));
                recSet.MoveNext();
            }

            recSet.Close();

            // OrderBy builds a new list, so the binding below uses the sorted copy.
            magazyny = magazyny.OrderBy(x => x.symbol).ToList();
            
            // Źródło danych do comboboxa
            comboBoxMagazyn.DataSource = magazyny;
            // Co ma być wyświetlane
            comboBoxMagazyn.DisplayMember = "symbol";
            // Co ma być wartością dla wybranej pozycji
            comboBoxMagazyn.ValueMember = "id";

        }

        /// <summary>
        /// Same pattern as loadMagazynyToComboBox, but for currencies with wl_Aktywna = 1, kept in
        /// the order the server returns them.
        /// </summary>
        void loadWalutyToComboBox() {
            Recordset recSet = new Recordset();
            string query = "SELECT wl_Id, wl_Symbol, wl_Nazwa FROM sl_Waluta WHERE wl_Aktywna = 1";
            recSet.CursorLocation = CursorLocationEnum.adUseClient;
            recSet.Open(query, subConn, CursorTypeEnum.adOpenForwardOnly, LockTypeEnum.adLockReadOnly, -1);
            while (!recSet.EOF) {
                waluty.Add(new Waluta() { Id = (int)recSet.Fields["wl_Id"].Value, Symbol = recSet.Fields["wl_Symbol"].Value.ToString(), Nazwa = recSet.Fields["wl_Nazwa"].Value.ToString() }  );
                recSet.MoveNext();
            }
            recSet.Close();

            // Źródło danych do comboboxa
            comboBoxWaluta.DataSource = waluty;
            // Co ma być wyświetlane
            comboBoxWaluta.DisplayMember = "Symbol";
            // Co ma być wartością dla wybranej pozycji
            comboBoxWaluta.ValueMember = "Symbol";

        }

        /// <summary>
        /// Reads the automatic-symbol flag from tw_Parametr. An empty table or any error, whether
        /// in the query or the bool cast, gives false.
        /// </summary>
        bool CzyAutoSymbole() {
            bool auto = false;
            try {
                Recordset recSet = new Recordset();
                string query = "SELECT twp_SymbolAuto FROM tw_Parametr";

                recSet.CursorLocation = CursorLocationEnum.adUseClient;
                recSet.Open(query, subConn, CursorTypeEnum.adOpenForwardOnly, LockTypeEnum.adLockReadOnly, -1);

                // The break makes the loop read only the first row.
                while (!recSet.EOF) {
                    auto = (bool)recSet.Fields["twp_SymbolAuto"].Value;
                    break;
                }

                recSet.Close();
            } catch (Exception) {
            }
            return auto;
        }
        #region Otwieranie pliku
        /// <summary>
        /// Opening the stream and closing it at once checks that the chosen file can be read before
        /// loading. Clearing arkuszeCombo makes the loader list the new file's sheets instead of
        /// the previous file's.
        /// </summary>
        private void przegladajbt_Click(object sender, EventArgs e) {

            using (OpenFileDialog dialog = new OpenFileDialog()) {
                dialog.Filter = @"Wszystkie dostępne |*.xlsx;*.xls;*.csv;*.txt;*.fpp; " +
                                 "| Skoroszyt Excel (*.xlsx)|*.xlsx| Skoroszyt Excel 97-2003 (*.xls)|*.xls| " +
                                 "Pliki CSV (*.csv)|*.csv;*.txt;*.fpp";
                dialog.FilterIndex = 1;
                dialog.RestoreDirectory = true;

                if (dialog.ShowDialog() == DialogResult.OK) {
                    try {
                        textBox1.Text = dialog.FileName;
                        nazwaWczytanegoPliku = dialog.SafeFileName;
                        wczytajbt.Enabled = true;
                        Stream plik = dialog.OpenFile();
                        if (plik != null) {
                            plik.Close();
                            arkuszeCombo.Items.Clear();
                            // Called with null arguments, which wczytajbt_Click doesn't use.
                            wczytajbt_Click(null, null);
                        }
                    } catch (Exception ex) {
                        MessageBox.Show(ex.Message);
                    }
                }
            }
        }

        /// <summary>
        /// Picks a loader from the last letter of the lowercased path: ".xls" ends in s, ".xlsx" in
        /// x, ".csv" in v and ".txt" in t, and ".fpp" is matched by its ending. Other endings load
        /// nothing. The target field list is built only on the first load.
        /// </summary>
        private void wczytajbt_Click(object sender, EventArgs e) {
            string textContent = textBox1.Text;
            if (ComboboxLista.Count() == 0) {
                GenerujListy();
            }
            textContent = textContent.ToLower();

            // Rozpoznawnie na podstawie nazwy pliku (rozszerzenia)
            // XLS
            if (textContent.ToLower()[textContent.Length-1].Equals('s')) {

                wczytajXLS(textContent);

            // XLSX
            } else if (textContent.ToLower()[textContent.Length - 1].Equals('x')) {

                wczytajXLSX(textContent);

                // CSV 
            } else if (textContent.ToLower()[textContent.Length - 1].Equals('v') || textContent.ToLower()[textContent.Length - 1].Equals('t') || textContent.ToLower().EndsWith("fpp")) {

                wczytajCSV(textContent);
            }
        }

        /// <summary>
        /// Turns the sheet into a table of strings, starting at the row in numericUpDownOdWiersza.
        /// That row gives the column names, and each later row up to the last used row becomes a
        /// data row. Example: start row 3 on a sheet with 5 used rows and 4 columns gives 4 columns
        /// named from row 3, plus 2 data rows from rows 4 and 5. Empty data cells become "", and an
        /// empty header cell gets a default name from DataTable.
        /// </summary>
        DataTable WorksheetToDataTable(ExcelWorksheet oSheet) {

            int totalRows = oSheet.Dimension.End.Row;
            int totalCols = oSheet.Dimension.End.Column;
            var dt = new DataTable(oSheet.Name);
            DataRow dr = null;
            int iRow = (int)numericUpDownOdWiersza.Value;

            for (int rowNum = iRow; rowNum <= totalRows; rowNum++) {

                if(rowNum > iRow) {
                    // A row is added only past the header row, so dr stays null while the header
                    // row is processed.
                    dr = dt.Rows.Add();
                }          

                for (int colNum = 1; colNum <= totalCols; colNum++) {
                    // rowNum equals 1 only when the start row is 1, since the loop begins at the
                    // start row.
                    if (rowNum == 1 || rowNum == iRow) {
                        if (oSheet.Cells[rowNum, colNum].Value != null) {
                            // Two header cells with the same text make Columns.Add throw a
                            // DuplicateNameException, which wczytajXLSX shows in a message box.
                            dt.Columns.Add(oSheet.Cells[rowNum, colNum].Value.ToString());
                        }else {
                            dt.Columns.Add("");
                        }
                    } else {
                        if (oSheet.Cells[rowNum, colNum].Value != null) {
                            dr[colNum - 1] = oSheet.Cells[rowNum, colNum].Value.ToString();
                        } else {
                            dr[colNum - 1] = "";
                        }
                    }
                }
            }
            return dt;
        }

        /// <summary>
        /// Parses the file with GenericParserAdapter, using the delimiter, text qualifier, encoding
        /// name and header flag from the CSV settings dialog, and returns the parser's table. An
        /// unknown encoding name makes Encoding.GetEncoding throw before parsing starts.
        /// </summary>
        public DataTable GetDataTableFromCsv(string path, char column, char text, string kodowanie = "utf-8", bool firstRowHeader = true) {

            var fullFilePath = Path.GetDirectoryName(path);
            var fileName = Path.GetFileName(path);

            DataTable dt;
            using (GenericParserAdapter parser = new GenericParserAdapter(path)) {
                parser.MaxBufferSize = 98000;
                parser.MaxRows = 0;

                Encoding enc = Encoding.GetEncoding(kodowanie);
                parser.SetDataSource(path, enc);

                parser.ColumnDelimiter = column;
                parser.TextQualifier = text;

                parser.FirstRowHasHeader = firstRowHeader;
                dt = parser.GetDataTable();

            }

            // The new row is never added to dt, and the returned table is unchanged. It is filled
            // only when the file yields a data row, so a file with a header alone still loads.
            DataRow row = dt.NewRow();
            for(int i=0; dt.Rows.Count > 0 && i<dt.Columns.Count; i++) {
                row[i] = dt.Rows[0][i].ToString();
            }


            return dt;
        }

        /// <summary>
        /// The settings dialog supplies the parse options. On cancel nothing changes, not even the
        /// grid, because Rows.Clear runs only after OK. A parse error is shown in a message box and
        /// leaves the grid empty.
        /// </summary>
        private void wczytajCSV(string source) {

            using (CsvSettingsForm csvSettingsForm = new CsvSettingsForm(this, source)) {

                if (csvSettingsForm.ShowDialog() == DialogResult.OK) {
                    dataGridView1.Rows.Clear();
                    try {

                        dTable = GetDataTableFromCsv(source, csvSettingsForm.column, csvSettingsForm.text, csvSettingsForm.encode, csvSettingsForm.checkBoxPierwszyJakoNaglowek.Checked);

                        LadowaniePliku = true;
                        // A CSV has no sheets, so the list gets a single "CSV" entry, added only
                        // when the list is empty.
                        if (arkuszeCombo.Items.Count == 0) {
                            arkuszeCombo.Items.Add("CSV");
                            arkuszeCombo.SelectedIndex = 0;
                        }
                        LadowaniePliku = false;

                        // One grid row per column: cell 0 holds the column name, and cell 1 gets
                        // the field list and a guessed mapping.
                        for(int i = 0; i < dTable.Columns.Count; i ++) {
                            DataGridViewComboBoxCell cmb = new DataGridViewComboBoxCell();
                            dataGridView1.Rows.Add(dTable.Columns[i].ColumnName);                            
                            setCellComboBoxItems(dataGridView1, i, 1, ComboboxLista);
                        }

                        // EditOnEnter opens the combo box on the first click instead of a second
                        // one.
                        dataGridView1.EditMode = DataGridViewEditMode.EditOnEnter;
                        MessageBox.Show("Otwarto plik pomyślnie", "Otwarto pomyślnie", MessageBoxButtons.OK, MessageBoxIcon.Information);


                    } catch (Exception ex) {
                        MessageBox.Show(ex.Message);

                    }
                }

            }
        }
        /// <summary>
        /// Reads the chosen sheet through the Jet OLE DB provider. HDR=YES makes sheet row 1 the
        /// column names, and IMEX=1 reads mixed columns as text. Because the provider already took
        /// row 1 as the header, the code below moves the header to the user's start row.
        /// </summary>
        private void wczytajXLS(string source) {


            dataGridView1.Rows.Clear();
            DataTable dt = null;
            try {
                string sConnectionString = null;
                sConnectionString = "Provider=Microsoft.Jet.OleDb.4.0; data source=" + source + "; Extended Properties=\"Excel 8.0;HDR=YES;IMEX=1\"";
                excelConn = new OleDbConnection(sConnectionString);

                excelConn.Open();
                // Shown as soon as the connection opens, before the sheet is read.
                MessageBox.Show("Otwarto plik pomyślnie", "Otwarto pomyślnie", MessageBoxButtons.OK, MessageBoxIcon.Information);

                //Pobiera schemat tabeli excela
                dt = excelConn.GetOleDbSchemaTable(OleDbSchemaGuid.Tables, null);

                //Dodawanie nazw arkuszy do comboBoxa

                if (arkuszeCombo.Items.Count == 0) {
                    LadowaniePliku = true;
                    for (int i = 0; i < dt.Rows.Count; i++) {
                        arkuszeCombo.Items.Add(dt.Rows[i]["TABLE_NAME"].ToString());
                    }
                    arkuszeCombo.SelectedIndex = 0;
                    LadowaniePliku = false;
                }

                    // The sheet name goes in square brackets in the query. The DataSet table name
                    // repeats the brackets, so the lookup below must use the same form.
                    string sheet1 = arkuszeCombo.Text;
                OleDbDataAdapter myCommand = new OleDbDataAdapter("select * from [" + sheet1 + "]", excelConn);
                System.Data.DataSet ds = new System.Data.DataSet();
                myCommand.Fill(ds, "[" + sheet1 + "]");
                excelConn.Close();

                dTable = ds.Tables["[" + sheet1 + "]"];
                int iRow = (int)numericUpDownOdWiersza.Value;
                 
                //Usuwanie pustych pierwszych wierszy aby numer wiersza, od którego zacznie się import miał znaczenie
                for(int i=0; i < iRow-2; i++) {
                    if (dTable.Rows.Count > 0) {
                        dTable.Rows.RemoveAt(0);
                    }
                }

                // With start row 1, the provider's header from sheet row 1 is kept. With start row
                // 2, sheet row 2, the first table row, becomes the header.
                if (iRow > 1) {
                    //Ustawienie nazw wszystkich kolumn z pierwszego wiersza
                    for (int i = 0; i < dTable.Columns.Count; i++) {
                        string colName = dTable.Rows[0][i].ToString();
                        // Empty header cells get names by position, e.g. "Kolumna 3" for the third
                        // column.
                        if (colName == "") {
                            colName = "Kolumna " + (i + 1);
                        }
                        if (dTable.Rows.Count > 0 && colName != "") {
                            dTable.Columns[i].ColumnName = colName;
                        }
                    }

                    //Usunięcie pierwszego wiersza (zawierającego nazwy kolumn)
                    if (dTable.Rows.Count > 0) {
                        dTable.Rows.RemoveAt(0);
                    }
                }

                for (int i = 0; i < dTable.Columns.Count; i++) {
                    DataGridViewComboBoxCell cmb = new DataGridViewComboBoxCell();
                    dataGridView1.Rows.Add(dTable.Columns[i].ColumnName);

                    setCellComboBoxItems(dataGridView1, i, 1, ComboboxLista);
                }
                dataGridView1.EditMode = DataGridViewEditMode.EditOnEnter;

            }
            catch (Exception e) {
                excelConn?.Close();
                MessageBox.Show(e.Message);
            }

        }

        /// <summary>
        /// Opens the file with EPPlus, lists its worksheets on the first load, and converts the
        /// sheet selected in arkuszeCombo with WorksheetToDataTable. The package is disposed in
        /// finally, on success and on failure.
        /// </summary>
        private void wczytajXLSX(string source) {

            dataGridView1.Rows.Clear();
            ExcelPackage pck = null;
            try {
                pck = new ExcelPackage(new FileInfo(source));
                try {
                    var wb = pck.Workbook;
                } catch { }
                int n = pck.Workbook.Worksheets.Count(w => w != null);

                if (arkuszeCombo.Items.Count == 0) {
                    LadowaniePliku = true;
                    for (int i = 0; i < n; i++) {
                        // The code indexes worksheets from 1, so list position i maps to worksheet
                        // i + 1, and SelectedIndex + 1 below picks the same sheet.
                        string s = pck.Workbook.Worksheets[i + 1].Name;
                        arkuszeCombo.Items.Add(s);
                    }
                    arkuszeCombo.SelectedIndex = 0;
                    LadowaniePliku = false;
                }

                dTable = WorksheetToDataTable(pck.Workbook.Worksheets[arkuszeCombo.SelectedIndex + 1]);

                for (int i = 0; i < dTable.Columns.Count; i++) {
                    DataGridViewComboBoxCell cmb = new DataGridViewComboBoxCell();
                    dataGridView1.Rows.Add(dTable.Columns[i].ColumnName);

                    setCellComboBoxItems(dataGridView1, i, 1, ComboboxLista);
                }
                dataGridView1.EditMode = DataGridViewEditMode.EditOnEnter;
            } catch (Exception e) {
                MessageBox.Show(e.Message);
            } finally {
                pck?.Dispose();
                pck = null;
            }

        }

        /// <summary>
        /// Fills one grid row's combo cell with itemsToAdd and guesses its value from the column
        /// name in cell 0. The checks run in order: exact case-insensitive name, then the name
        /// lowercased with spaces and Polish letters removed, matched exactly and then as an item's
        /// prefix. Next come keyword rules, then any item contained in the name, and finally the
        /// first item. A loaded schema then overrides the guess. Each part swallows its own errors,
        /// so a failure only stops that part.
        /// </summary>
        private void setCellComboBoxItems(DataGridView dataGrid, int rowIndex, int colIndex, List<string> itemsToAdd) {
            try {

                DataGridViewComboBoxCell combo = (DataGridViewComboBoxCell)dataGrid.Rows[rowIndex].Cells[colIndex];
                combo.Items.Clear();
                foreach (var cbItem in itemsToAdd) {
                    combo.Items.Add(cbItem);
                }

                string nazwaOryg = dataGridView1[0, rowIndex].Value.ToString().ToLower();
                int znalezioneIndeks = itemsToAdd.FindIndex((string x) => { if (x.ToLower() == nazwaOryg) { return true; } return false; });

                if(znalezioneIndeks < 0) {

                    string nazwaKol = UsunPlZnaki(dataGridView1[0, rowIndex].Value.ToString().ToLower().Replace(" ", ""));

                    // Znajdź odpowiadający tekst
                    znalezioneIndeks = itemsToAdd.FindIndex((string x) => { if (x.ToLower() == nazwaKol) { return true; } return false; });
                    if(znalezioneIndeks < 0) {
                        // An empty normalized name is a prefix of every item, so it matches the
                        // first one.
                        znalezioneIndeks = itemsToAdd.FindIndex((string x) => { if (x.ToLower().StartsWith(nazwaKol)) { return true; } return false; });
                    }
                    

                    // INNE
                    if(znalezioneIndeks < 0) {
                        if (nazwaKol.Contains("kodproduktu") || nazwaKol.Contains("reference")  || nazwaKol.Contains("sku") || nazwaKol.Contains("kod")) {
                            znalezioneIndeks = itemsToAdd.FindIndex((string x) => { if (x.ToLower() == "symbol") { return true; } return false; });
                        }

                        // Symbol dostawcy
                        if (nazwaKol.Contains("dostawcy")) {
                            znalezioneIndeks = itemsToAdd.FindIndex((string x) => { if (x.ToLower() == "symbol dostawcy") { return true; } return false; });
                        }

                        // Cena zakupu
                        if (nazwaKol.Contains("cenazakupu")) {
                            znalezioneIndeks = itemsToAdd.FindIndex((string x) => { if (x.ToLower() == "cena netto") { return true; } return false; });
                        }

                        // kod kreskowy
                        if (nazwaKol.Contains("kodkreskowy") || nazwaKol.Contains("ean")) {
                            znalezioneIndeks = itemsToAdd.FindIndex((string x) => { if (x.ToLower() == "kod kreskowy") { return true; } return false; });
                        }
                        // cena zakupu
                        if (nazwaKol.Contains("cenazakupu")) {
                            znalezioneIndeks = itemsToAdd.FindIndex((string x) => { if (x.ToLower() == "cena netto") { return true; } return false; });
                        }
                        // Vat
                        if (nazwaKol.Contains("tax")) {
                            znalezioneIndeks = itemsToAdd.FindIndex((string x) => { if (x.ToLower() == "vat") { return true; } return false; });
                        }                      
                        // j.m.
                        if (nazwaKol.Contains("jm") || nazwaKol.Contains("j.m.") || nazwaKol.Contains("unit") || nazwaKol.Contains("iu")) {
                            znalezioneIndeks = itemsToAdd.FindIndex((string x) => { if (x.ToLower() == "jednostkamiary") { return true; } return false; });
                        }
                        // Ilość
                        if (nazwaKol.Contains("ilosc") || nazwaKol.Contains("stan") || nazwaKol.Contains("quantity") || nazwaKol.Contains("qty")) {
                            znalezioneIndeks = itemsToAdd.FindIndex((string x) => { if (x.ToLower() == "ilość") { return true; } return false; });
                        }
                    }

                    if (znalezioneIndeks < 0) {
                        // Reverses the direction: an item wins when its lowercased text appears
                        // inside the normalized name, e.g. "stawkavat" contains an item "vat".
                        znalezioneIndeks = itemsToAdd.FindIndex((string x) => { if (nazwaKol.Contains(x.ToLower())) { return true; } return false; });
                    }

                }

                // With no match, the first item becomes the value.
                combo.Value = znalezioneIndeks < 0 ? itemsToAdd[0] : itemsToAdd[znalezioneIndeks];
            } catch (Exception) {
            }

            // Reapplies the whole schema on every call, with schema column i setting grid row i. A
            // row not yet added makes the loop throw and stop, and the catch swallows it. Once all
            // columns are loaded, every row covered by the schema has its schema value.
            try {
                if(schematDT != null) {
                    for (int i = 0; i < schematDT.Columns.Count; i++) {
                        (dataGridView1.Rows[i].Cells[1] as DataGridViewComboBoxCell).Value = schematDT.Rows[0][i].ToString();
                    }
                }
            } catch (Exception) {
            }
            
        }

        /// <summary>
        /// Replaces only lowercase Polish letters, so callers lowercase the text first. Null input
        /// returns null.
        /// </summary>
        private string UsunPlZnaki(string input) {
            return input?.Replace("ą", "a").Replace("ę", "e").Replace("ó", "o").Replace("ł", "l").Replace("ć", "c").Replace("ń", "n").Replace("ś", "s").Replace("ż", "z").Replace("ź", "z");
        }

        #endregion Otwieranie pliku
    }
}
