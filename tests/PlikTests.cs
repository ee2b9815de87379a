/*
 * Checks how the window reads input files. For workbooks it covers the sheet list, the start row
 * of the header, switching sheets and guessing a field for each column header. For CSV it covers
 * the options form's delimiter, quoting, encoding and header settings. It also checks clearing the
 * mapping, saving and reloading a mapping schema, and empty input. Dialogs opened during loading
 * are answered through okna.Odpowiedz before the load happens.
 */
using System.Data;
using System.IO;
using System.Linq;
using System.Text;
using System.Windows.Forms;
using Xunit;
using static Subiekt_excel_import.Tests.Ui;

namespace Subiekt_excel_import.Tests {
    public class PlikTests {
        /// <summary>
        /// The header sits on the third row, below a title and an empty row, so the start row must
        /// be 3.
        /// </summary>
        static readonly object[][] Zestawienie = {
            new object[] { "Zestawienie dostawy" },
            new object[] { },
            new object[] { "Symbol", "Ilość sztuk", "EAN", "Kolor" },
            new object[] { "KAWA", 2, "5901234123471", "czerwony" }
        };
        static readonly object[][] Cennik = { new object[] { "Nazwa", "Cena netto" }, new object[] { "Chleb pszenny", 4 } };

        /// <summary>
        /// The start row is set before loading, so the header is taken from row 3 of the first
        /// sheet.
        /// </summary>
        static Wizard ZaladowanyXlsx() {
            Wizard w = Wizard();
            Daj<NumericUpDown>(w, "numericUpDownOdWiersza").Value = 3;
            Wczytaj(w, Xlsx(Zestawienie, Cennik));
            return w;
        }

        [Fact]
        public void XlsxListsItsSheetsAndGuessesTheMappingOfTheChosenHeaderRow() {
            Uruchom(okna => {
                Wizard w = ZaladowanyXlsx();
                // The sheets carry the names Xlsx gives them.
                Assert.Equal(new[] { "Arkusz1", "Arkusz2" }, Daj<ComboBox>(w, "arkuszeCombo").Items.Cast<string>());
                Assert.Equal(new[] { "Symbol", "Ilość sztuk", "EAN", "Kolor" }, Siatka(w).Rows.Cast<DataGridViewRow>().Select(r => r.Cells[0].Value));
                // Headers are matched to fields: "Ilość sztuk" to quantity, "EAN" to barcode, and
                // the unknown "Kolor" to "---", the first item.
                Assert.Equal(new[] { "Symbol", "Ilość", "Kod Kreskowy", "---" }, Mapowanie(w));
                // Only the rows below the header row are data.
                Klik(w, "importBtn");
                DataTable p = Pozycje();
                Assert.Equal(1, p.Rows.Count);
                Assert.Equal(new object[] { 3, 2m }, Pola(p.Rows[0], "ob_TowId", "ob_Ilosc"));
            });
        }

        [Fact]
        public void ChoosingAnotherSheetLoadsIt() {
            Uruchom(okna => {
                Wizard w = ZaladowanyXlsx();
                // Cennik's header is on row 1, so the start row is reset before the selection
                // change reloads the grid from that sheet.
                Daj<NumericUpDown>(w, "numericUpDownOdWiersza").Value = 1;
                Daj<ComboBox>(w, "arkuszeCombo").SelectedIndex = 1;
                Assert.Equal(new[] { "Nazwa", "Cena netto" }, Mapowanie(w));
            });
        }

        [Fact]
        public void MappingRulesTakeTheLastKeywordThatFits() {
            Uruchom(okna => {
                Wizard w = Wizard();
                Wczytaj(w, Xlsx(new[] { new object[] { "Kod produktu", "Kod kreskowy EAN", "Cena zakupu", "Tax", "J.m.", "Qty", "Nazwa towaru", "VAT", "Opis" } }));
                // "Kod kreskowy EAN" maps to barcode although it also contains "Kod", and both
                // "Tax" and "VAT" map to Vat, so one field may serve several columns.
                Assert.Equal(new[] { "Symbol", "Kod Kreskowy", "Cena netto", "Vat", "JednostkaMiary", "Ilość", "Nazwa", "Vat", "Opis pozycji" }, Mapowanie(w));
            });
        }

        [Fact]
        public void CsvIsReadWithTheChosenDelimiterQualifierEncodingAndHeader() {
            Uruchom(okna => {
                string csv = Path.GetTempFileName() + ".csv";
                // Written in windows-1250, with a quoted field holding the delimiter and doubled
                // quotes, and no header line.
                File.WriteAllText(csv, "Żółta herbata;\"Zestaw; \"\"Premium\"\"\";3\r\nŚliwki;Luz;2\r\n", Encoding.GetEncoding("windows-1250"));
                // Answers the CSV options form that loading opens.
                okna.Odpowiedz = f => {
                    Daj<ComboBox>(f, "comboBoxKodowanie").SelectedItem = "windows-1250";
                    Daj<CheckBox>(f, "checkBoxPierwszyJakoNaglowek").Checked = false;
                    Klik(f, "buttonOK");
                };
                Wizard w = Wizard();
                Wczytaj(w, csv);
                Assert.Contains("Otwarto pomyślnie", okna.Tytuly);
                // With the header option off, the columns get generated names.
                Assert.Equal(new[] { "Column1", "Column2", "Column3" }, Siatka(w).Rows.Cast<DataGridViewRow>().Select(r => r.Cells[0].Value));
                Mapuj(w, "Nazwa", "Opis pozycji", "Ilość");
                Wybierz(w, "comboBoxRozpoznajTw", "Nazwa");
                // Items found by no card are added as one-off services, whose name goes to
                // ob_UslJednNazwa.
                Wybierz(w, "comboBoxGdyBrakTw", "Dodaj jako usługę jednorazową");
                Klik(w, "importBtn");
                DataRow p = Pozycje().Rows[0];
                Assert.Equal("Żółta herbata", p["ob_UslJednNazwa"]);
                Assert.Equal("Zestaw; \"Premium\"", p["ob_Opis"]);
                Assert.Equal(3m, p["ob_Ilosc"]);
                // Both lines are data, since the first was not taken as a header.
                Assert.Equal(2, Pozycje().Rows.Count);
            });
        }

        [Fact]
        public void ClearingSetsEveryMappingToTheFirstItem() {
            Uruchom(okna => {
                Wizard w = ZaladowanyXlsx();
                Klik(w, "buttonWyczysc");
                Assert.All(Mapowanie(w), m => Assert.Equal("---", m));
            });
        }

        [Fact]
        public void SavedSchemaIsAppliedAtOnceAndToFilesLoadedAfterIt() {
            Uruchom(okna => {
                string schemat = Path.GetTempFileName() + ".xml";
                // One answer serves both the save and the open dialog, so the schema is written to
                // and read back from the same file.
                okna.Odpowiedz = f => Plik(f, schemat);
                Wizard w = ZaladowanyXlsx();
                Mapuj(w, "Symbol Dostawcy", "Ilość", "PLU", "Opis pozycji");
                Klik(w, "buttonZapiszSchemat");
                Klik(w, "buttonWyczysc");
                Klik(w, "buttonOtworzSchemat");
                Assert.Equal(new[] { "Symbol Dostawcy", "Ilość", "PLU", "Opis pozycji" }, Mapowanie(w));
                Daj<NumericUpDown>(w, "numericUpDownOdWiersza").Value = 1;
                Wczytaj(w, Xlsx(Cennik));
                // A two-column sheet takes only the first two fields of the schema, which is
                // applied when the file loads.
                Assert.Equal(new[] { "Symbol Dostawcy", "Ilość" }, Mapowanie(w));
            });
        }

        [Fact]
        public void AnEmptySheetShowsAMessageAndACsvWithOnlyAHeaderLoadsItsColumns() {
            Uruchom(okna => {
                string csv = Path.GetTempFileName() + ".csv";
                File.WriteAllText(csv, "Symbol;Ilość\r\n");
                okna.Odpowiedz = f => Klik(f, "buttonOK");
                Wizard w = Wizard();
                int przed = okna.Tytuly.Count;
                Wczytaj(w, Xlsx(new object[0][]));
                // An empty workbook raises exactly one box and leaves the grid with no rows.
                Assert.Equal(przed + 1, okna.Tytuly.Count);
                Assert.Empty(Siatka(w).Rows);
                Wczytaj(w, csv);
                Assert.Equal("Otwarto pomyślnie", okna.Tytuly.Last());
                // A CSV with only a header gives one grid row per column.
                Assert.Equal(2, Siatka(w).Rows.Count);
            });
        }
    }
}
