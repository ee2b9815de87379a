using ADODB;
using InsERT;
using Subiekt_excel_import.Properties;
using System;
using System.Data;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;

namespace Subiekt_excel_import {
    public partial class Wizard : Form {

        InsERT.GT gt = new InsERT.GT();
        ADODB.Connection subConn;
        // Raised while a file's sheet list is filled, so that selecting a sheet there does not
        // reload the file.
        bool LadowaniePliku = false;
        // Raised until the saved options are restored. The handlers that the constructor and the
        // restoring fire would otherwise store half-restored options over the saved ones.
        bool ladowanieUstawien = true;

        #region Ustawienia
        private void UstawieniaUI_Zaladuj() {
            Settings s = Settings.Default;
            // The document type comes first, because choosing it refills the transaction kinds.
            UstawIndeks(comboBoxTypDokumentu, s.TypDokumentu);
            UstawIndeks(comboBoxRodzajTransakcji, s.RodzajTransakcji);
            UstawIndeks(comboBoxSkutekMag, s.SkutekMag);
            UstawIndeks(comboBoxMagazyn, s.Magazyn);
            UstawIndeks(comboBoxWaluta, s.Waluta);
            UstawIndeks(comboBoxCenyLiczoneOd, s.CenyLiczoneOd);
            UstawIndeks(comboBoxRozpoznajTw, s.RozpoznajTw);
            UstawIndeks(comboBoxGdyBrakTw, s.GdyBrakTw);
            numericUpDownIlosc.Value = s.Ilosc;
            checkBoxWyswietlPrzedZapisem.Checked = s.WyswietlPrzedZapisem;
            checkBoxAktualizuj.Checked = s.Aktualizuj;
            checkBoxDoliczajAkcyze.Checked = s.DoliczajAkcyze;
            checkBoxDodawajPowiazane.Checked = s.DodawajPowiazane;
            checkBoxPomijajZeroweIlosci.Checked = s.PomijajZeroweIlosci;
            ladowanieUstawien = false;
        }

        // -1, or an index past the list, leaves the combo's own choice.
        private static void UstawIndeks(ComboBox combo, int indeks) {
            if (indeks >= 0 && indeks < combo.Items.Count) {
                combo.SelectedIndex = indeks;
            }
        }

        private void UstawieniaUI_Zapisz() {
            if (ladowanieUstawien) {
                return;
            }
            Settings s = Settings.Default;
            s.TypDokumentu = comboBoxTypDokumentu.SelectedIndex;
            s.RodzajTransakcji = comboBoxRodzajTransakcji.SelectedIndex;
            s.SkutekMag = comboBoxSkutekMag.SelectedIndex;
            s.Magazyn = comboBoxMagazyn.SelectedIndex;
            s.Waluta = comboBoxWaluta.SelectedIndex;
            s.CenyLiczoneOd = comboBoxCenyLiczoneOd.SelectedIndex;
            s.RozpoznajTw = comboBoxRozpoznajTw.SelectedIndex;
            s.GdyBrakTw = comboBoxGdyBrakTw.SelectedIndex;
            s.Ilosc = numericUpDownIlosc.Value;
            s.WyswietlPrzedZapisem = checkBoxWyswietlPrzedZapisem.Checked;
            s.Aktualizuj = checkBoxAktualizuj.Checked;
            s.DoliczajAkcyze = checkBoxDoliczajAkcyze.Checked;
            s.DodawajPowiazane = checkBoxDodawajPowiazane.Checked;
            s.PomijajZeroweIlosci = checkBoxPomijajZeroweIlosci.Checked;
            s.Save();
        }
        #endregion Ustawienia

        private int DropDownWidth(ComboBox combo) {
            int szerokosc = combo.Width;
            foreach (object item in combo.Items) {
                szerokosc = Math.Max(szerokosc, TextRenderer.MeasureText(combo.GetItemText(item), combo.Font).Width + SystemInformation.VerticalScrollBarWidth);
            }
            return szerokosc;
        }

        private bool czyNipPoprawny(string nip) {
            return nip.FormatujNip() == sub.DanePodmiotu.NIP.FormatujNip();
        }

        private void buttonSzukajKh_Click(object sender, EventArgs e) {
            khTextBox.ForeColor = SystemColors.WindowText;
            if (khTextBox.Text.Trim() != "") {
                khTextBox.ForeColor = sub.KontrahenciManager.Istnieje(khTextBox.Text) ? Color.Green : Color.Red;
            }
        }

        #region Dokument
        /// <summary>
        /// Creates the document before the import and shows it, so that its header can be filled
        /// in Subiekt. The next import adds its rows to this document.
        /// </summary>
        private void buttonPrzygotuj_Click(object sender, EventArgs e) {
            try {
                UsunPrzygotowanyDok();
                if (comboBoxMagazyn.SelectedValue != null) {
                    sub.MagazynId = (int)comboBoxMagazyn.SelectedValue;
                }
                UtworzDokument(ref przygotowanyDokument);
                przygotowanyDokument.Wyswietl(false);
            } catch (Exception ex) {
                MessageBox.Show("Błąd podczas przygotowywania dokumentu:\n\n" + NadpiszErrorAccessDenied(ex.Message), "Błąd", MessageBoxButtons.OK, MessageBoxIcon.Error);
            }
        }

        private void UsunPrzygotowanyDok() {
            if (przygotowanyDokument != null) {
                try {
                    przygotowanyDokument.Zamknij();
                } catch { }
                przygotowanyDokument = null;
            }
        }

        // The type's symbol stands in brackets at the start of its text, as in "(FZ) Faktura zakupu".
        private void UtworzDokument(ref SuDokument dokument) {
            dokument = dokManager.Dodaj(comboBoxTypDokumentu.Text.Substring(1, 2));
        }

        // The chosen type takes goods out of the warehouse.
        private bool DokumentMagOut => new[] { "FS", "PA", "WZ", "RW" }.Contains(comboBoxTypDokumentu.Text.Substring(1, 2));
        #endregion Dokument

        #region Towary
        /// <summary>
        /// The VAT rate of the ERP's database written as in the sheet: "23", "23%", "zw"; null
        /// when there is none.
        /// </summary>
        private StawkaVAT ZnajdzStawke(string stawka) {
            string szukana = stawka.Replace("%", "").Replace(" ", "").ToLower();
            StawkaVAT znaleziona = null;
            Recordset recSet = new Recordset();
            recSet.CursorLocation = CursorLocationEnum.adUseClient;
            recSet.Open("SELECT vat_Id, vat_Symbol FROM sl_StawkaVAT", subConn, CursorTypeEnum.adOpenForwardOnly, LockTypeEnum.adLockReadOnly, -1);
            while (!recSet.EOF) {
                if (recSet.Fields["vat_Symbol"].Value.ToString().ToLower() == szukana) {
                    znaleziona = new StawkaVAT() { ID = (int)recSet.Fields["vat_Id"].Value, Symbol = recSet.Fields["vat_Symbol"].Value.ToString() };
                    break;
                }
                recSet.MoveNext();
            }
            recSet.Close();
            return znaleziona;
        }

        // "GTU_05", "GTU 5", "05" and "5" all name group 5; null when not recognised.
        private OznaczenieTowJpkVatEnum? ZnajdzGTU(string gtu) {
            int numer;
            OznaczenieTowJpkVatEnum oznaczenie;
            if (int.TryParse(gtu.ToUpper().Replace("GTU", "").Trim(' ', '_'), out numer)
                && Enum.TryParse("GTU_" + numer.ToString("00"), out oznaczenie)) {
                return oznaczenie;
            }
            return null;
        }

        /// <summary>
        /// A new card filled from the sheet's row, as "Dodaj ręcznie" fills one.
        /// </summary>
        private Towar dodajTowar(string symbol, string nazwa, string symbolDostawcy, StawkaVAT stawkaVat, double cena, string jm, string ean, bool zapisz, int plu, string gtu) {
            Towar towar = towaryManager.DodajTowar();
            if (plu > 0) {
                towar.PLU = plu;
            }
            return aktualizujTowar(towar, symbol, nazwa, symbolDostawcy, stawkaVat, cena, jm, ean, gtu, zapisz);
        }

        /// <summary>
        /// Writes the values the sheet gives onto the card. The VAT rate only when not null, the
        /// price only when given (> -1).
        /// </summary>
        private Towar aktualizujTowar(Towar towar, string symbol, string nazwa, string symbolDostawcy, StawkaVAT stawkaVat, double cena, string jm, string ean, string gtu, bool zapisz) {
            // Symbols are cut to 20 characters and names to 50, as the card allows.
            if (!string.IsNullOrWhiteSpace(symbol)) {
                towar.Symbol = symbol.Length <= 20 ? symbol : symbol.Substring(0, 20);
            }
            if (!string.IsNullOrWhiteSpace(nazwa)) {
                towar.Nazwa = nazwa.Length <= 50 ? nazwa : nazwa.Substring(0, 50);
            }
            if (!string.IsNullOrWhiteSpace(symbolDostawcy)) {
                towar.SymbolUDostawcy = symbolDostawcy;
            }
            if (stawkaVat != null && stawkaVat.ID > 0) {
                towar.SprzedazVatId = stawkaVat.ID;
            }
            if (cena > -1) {
                towar.CenaKartotekowa = cena;
            }
            if (!string.IsNullOrWhiteSpace(jm)) {
                towar.SprzedazJm = jm;
            }
            if (!string.IsNullOrWhiteSpace(ean)) {
                towar.KodyKreskowe.Podstawowy = ean;
            }
            OznaczenieTowJpkVatEnum? jpkVat = string.IsNullOrWhiteSpace(gtu) ? null : ZnajdzGTU(gtu);
            if (jpkVat.HasValue) {
                towar.OznaczenieJpkVat = jpkVat.Value;
            }
            if (zapisz) {
                towar.Zapisz();
            }
            return towar;
        }
        #endregion Towary

        #region Import
        // The access-denied COM error gives no detail, so its raw message is replaced with a hint
        // about operator permissions.
        private string NadpiszErrorAccessDenied(string wiadomosc) {
            if (wiadomosc.Contains("E_ACCESSDENIED")) {
                return "Brak dostępu dla zalogowanego użytkownika.\n\nOperator wybrany przy uruchamianiu programu nie ma dostępu do którejś z wykonywanej przez program operacji.\nNiestety Subiekt nie informuje jakie to konkretne uprawnienie. Może to być np. dostęp do danego typu dokumentu, magazynu, zmiany cen na dokumencie, dodawania/aktualizowania kartotek itp.";
            }
            return wiadomosc;
        }

        private void importProgressChanged(int procent, WiadomoscDoBG wiadomosc) {
            progressBar1.Value = procent;
            checkFrom.DodajWiadomosc(wiadomosc);
        }

        private void importCompleted() {
            progressBar1.Value = 100;
            checkFrom.Show();
        }

        // panelPrawy stays enabled: importuj reads comboBoxRodzajTransakcji.Enabled, which a
        // disabled parent would turn false.
        private void zablokujInterfejs() {
            panelGora.Enabled = panelDGV.Enabled = panelDol.Enabled = false;
        }

        private void odblokujInterfejs() {
            panelGora.Enabled = panelDGV.Enabled = panelDol.Enabled = true;
        }
        #endregion Import

        #region Plik i schemat
        private void arkuszeCombo_SelectedIndexChanged(object sender, EventArgs e) {
            if (!LadowaniePliku) {
                wczytajbt_Click(null, null);
            }
        }

        // The schema is a table with one column per grid row, named after the file's column, and
        // one row of the mapped field names: the shape setCellComboBoxItems reads from schematDT.
        private void buttonZapiszSchemat_Click(object sender, EventArgs e) {
            using (SaveFileDialog dialog = new SaveFileDialog()) {
                dialog.Filter = "Schemat importu (*.xml)|*.xml";
                if (dialog.ShowDialog() != DialogResult.OK) {
                    return;
                }
                try {
                    DataTable schemat = new DataTable("Schemat");
                    foreach (DataGridViewRow row in dataGridView1.Rows) {
                        schemat.Columns.Add(row.Cells[0].Value.ToString());
                    }
                    schemat.Rows.Add(dataGridView1.Rows.Cast<DataGridViewRow>().Select(row => row.Cells[1].Value).ToArray());
                    schemat.WriteXml(dialog.FileName, XmlWriteMode.WriteSchema);
                } catch (Exception ex) {
                    MessageBox.Show(ex.Message);
                }
            }
        }

        private void buttonOtworzSchemat_Click(object sender, EventArgs e) {
            using (OpenFileDialog dialog = new OpenFileDialog()) {
                dialog.Filter = "Schemat importu (*.xml)|*.xml";
                if (dialog.ShowDialog() != DialogResult.OK) {
                    return;
                }
                try {
                    schematDT = new DataTable();
                    schematDT.ReadXml(dialog.FileName);
                } catch (Exception ex) {
                    schematDT = null;
                    MessageBox.Show(ex.Message);
                }
                // setCellComboBoxItems applies the loaded schema to every row of the grid.
                setCellComboBoxItems(dataGridView1, 0, 1, ComboboxLista);
            }
        }
        #endregion Plik i schemat
    }
}
