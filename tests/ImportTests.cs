/*
 * Drives the main import window end to end. Each test loads a generated workbook through the
 * window's controls, sets the options a user would and clicks the import button. It then checks
 * what the import wrote to the database, the lines of the report window, and the titles and texts
 * of the message boxes that appeared. Every test runs inside Uruchom, whose Okna helper answers
 * and records each box, so indexes into Tytuly and Teksty count every box since the test began.
 * The assertions read the newest document and seeded items, cards and deliveries by fixed ids, so
 * the tests depend on that data and on running one at a time.
 */
using System;
using System.Data;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;
using Xunit;
using static Subiekt_excel_import.Tests.Ui;

namespace Subiekt_excel_import.Tests {
    public class ImportTests {
        /// <summary>
        /// Opens a fresh window and loads a one-sheet workbook whose first row is the header, so
        /// the report's first line belongs to the first data row.
        /// </summary>
        static Wizard Zaladuj(params object[][] wiersze) {
            Wizard w = Wizard();
            Wczytaj(w, Xlsx(wiersze));
            return w;
        }

        /// <summary>
        /// Rows[0] throws when no card has the symbol, so a card that was not created fails the
        /// test right at this lookup.
        /// </summary>
        static DataRow Towar(string symbol) => Sql("SELECT * FROM tw__Towar WHERE tw_Symbol = @p0", symbol).Rows[0];

        [Fact]
        public void MistakesTheImportChecksShowTheirMessageAndImportNothing() {
            Uruchom(okna => {
                // Counted before loading, so the last assertion shows that none of the three
                // refused clicks saved a document.
                int przed = Dokumentow();
                Wizard w = Zaladuj(new object[] { "Symbol", "Ilość" }, new object[] { "NOWY", "1" });
                // Clearing the key selection is the first mistake; each later click hits a
                // different check on the same loaded window.
                Daj<ComboBox>(w, "comboBoxRozpoznajTw").SelectedIndex = -1;
                Klik(w, "importBtn");
                // Recognising by name needs a column mapped to the name field, and this sheet maps
                // only symbol and quantity, which gives the second message.
                Wybierz(w, "comboBoxRozpoznajTw", "Nazwa");
                Klik(w, "importBtn");
                Wybierz(w, "comboBoxRozpoznajTw", "Symbol");
                // Adding items automatically is refused while the sheet lacks a symbol or a name
                // column, which gives the third message.
                Wybierz(w, "comboBoxGdyBrakTw", "Dodaj automatycznie");
                Klik(w, "importBtn");
                // Skip(1) passes over the box recorded before the first click, so the three errors
                // sit at Teksty indexes 1 to 3.
                Assert.Equal(new[] { "Błąd", "Błąd", "Błąd" }, okna.Tytuly.Skip(1));
                Assert.Contains("Rozpoznaj towary według", okna.Teksty[1]);
                Assert.Contains("Na schemacie nie wybrano pola", okna.Teksty[2]);
                Assert.Contains("Symbol i Nazwa", okna.Teksty[3]);
                Assert.Equal(przed, Dokumentow());
            });
        }

        [Fact]
        public void ImportSavesANewDocumentWithItsHeaderAndPositions() {
            Uruchom(okna => {
                Wizard w = Zaladuj(
                    new object[] { "Symbol", "Ilość", "Cena netto", "Cena brutto", "Rabat", "JednostkaMiary", "Opis pozycji", "Vat", "Termin ważności",
                        "Wartość netto przed rabatem", "Wartość netto po rabacie", "Wartość brutto przed rabatem", "Wartość brutto po rabacie" },
                    new object[] { "KAWA", "2", "1 234,50 zł", "0", "0.15", "opak.", "Kawa do biura", "8%", "2027-03-31", "2469", "2098,65", "2666.52", "2266,54" },
                    new object[] { "CHLEB", "x", "x", "0", "5", "", "", "zw", "", "1", "1", "1", "1" });
                // The same contractor is expected as both seller and recipient, id 2 in both
                // header columns below.
                Daj<TextBox>(w, "khTextBox").Text = "DOSTAWCA";
                Daj<DateTimePicker>(w, "dateTimePickerDataWystawienia").Value = new DateTime(2026, 11, 5);
                Daj<DateTimePicker>(w, "dateTimePickerDataMagazynowa").Value = new DateTime(2026, 11, 4);
                Daj<TextBox>(w, "nrDokTextBox").Text = "FV/2026/123";
                // Each option set here is checked in a header column below; numericUpDownIlosc is
                // the quantity used when a row's own quantity cannot be read, giving 7 in the
                // second row.
                Wybierz(w, "comboBoxSkutekMag", "Wycofaj");
                Wybierz(w, "comboBoxRodzajTransakcji", "Import towarów");
                Wybierz(w, "comboBoxWaluta", "EUR");
                Wybierz(w, "comboBoxCenyLiczoneOd", "Od cen brutto");
                Daj<CheckBox>(w, "checkBoxDodawajPowiazane").Checked = true;
                Daj<NumericUpDown>(w, "numericUpDownIlosc").Value = 7;
                Klik(w, "importBtn");

                DataRow d = Dokument();
                // The success text ends with the full number the document got, so it is compared
                // with the saved row rather than a fixed string.
                Assert.EndsWith("Jego numer, to: " + d["dok_NrPelny"], okna.Tekst("Zapisano pomyślnie"));
                Assert.Matches(@"^FZ \d+/2026$", (string)d["dok_NrPelny"]);
                // The two dates keep the different values set above, dok_LiczonyOd follows the
                // gross-price choice, and the ticked linked-items box is expected as false in
                // dok_PominPowiazane.
                Assert.Equal(new object[] { 2, 2, new DateTime(2026, 11, 5), new DateTime(2026, 11, 4), "FV/2026/123", false, 2, "EUR", 4.25m, "brutto", false },
                    Pola(d, "dok_KontrahentId", "dok_OdbiorcaId", "dok_DataWyst", "dok_DataMag", "dok_NrOryginalny", "dok_Status", "dok_RodzajVat", "dok_Waluta", "dok_Kurs", "dok_LiczonyOd", "dok_PominPowiazane"));
                DataTable p = Pozycje();
                // Sheet numbers are parsed leniently: "1 234,50 zł" becomes 1234.5, while
                // "2098,65" and "2666.52" show that comma and point decimals both work. Rebate
                // "0.15" is stored as 15, while "5" in the next row stays 5. The gross price "0"
                // is expected as null here but as 0 in the next row.
                Assert.Equal(new object[] { 3, 2m, 1234.5m, DBNull.Value, 15m, "opak.", "Kawa do biura", 101, new DateTime(2027, 3, 31), 2469m, 2098.65m, 2666.52m, 2266.54m },
                    Pola(p.Rows[0], "ob_TowId", "ob_Ilosc", "ob_CenaNetto", "ob_CenaBrutto", "ob_Rabat", "ob_Jm", "ob_Opis", "ob_VatId", "ob_Termin",
                        "ob_WartNettoPrzedRabatem", "ob_WartNettoPoRabacie", "ob_WartBruttoPrzedRabatem", "ob_WartBruttoPoRabacie"));
                // A quantity that is no number leaves the default, a net price the card's own price.
                Assert.Equal(new object[] { 2, 7m, 4.5m, 0m, 5m, "szt.", 104 },
                    Pola(p.Rows[1], "ob_TowId", "ob_Ilosc", "ob_CenaNetto", "ob_CenaBrutto", "ob_Rabat", "ob_Jm", "ob_VatId"));
                // Both parse failures of the second row are joined in the remarks column, index 3,
                // of its report line.
                Assert.Contains("Błąd pole Ilość; Błąd pole cena netto", Raport()[1][3]);
            });
        }

        [Fact]
        public void EveryKeyFindsItsItemButNotABlockedOneNorARepeatedValue() {
            // The arrays run in parallel: towary[k] is the item id that key klucze[k] must find
            // for the first data row.
            string[] klucze = { "Symbol", "Kod Kreskowy", "Symbol Dostawcy", "Nazwa", "PLU", "PW1", "PW2", "PW3", "PW4", "PW5", "PW6", "PW7", "PW8", "PW dowolne" };
            int[] towary = { 1, 2, 3, 4, 5, 2, 3, 4, 5, 6, 1, 8, 9, 1 };
            Uruchom(okna => {
                Wizard w = Zaladuj(klucze,
                    new object[] { "MLEKO", "5901234123464", "D-KAW", "Herbata czarna 100g", "105", "P1-CHL", "P2-KAW", "P3-HER", "P4-CUK", "P5-PIW", "P6-MLE", "P7-SOK", "P8-WOD", "P5-MLE" },
                    new object[] { "STARY", "5901234123518", "D-STA", "Produkt wycofany", "107", "-", "-", "-", "-", "-", "P6-STA", "-", "-", "P6-STA" },
                    new object[] { "RYZ1", "5901234123556", "D-RYZ", "Ryż biały 1kg", "111", "WSPOLNE", "-", "-", "-", "-", "-", "-", "-", "WSPOLNE" });
                // Each pass imports the same three rows again with another key, so every check
                // reads the newest document.
                for (int k = 0; k < klucze.Length; k++) {
                    Wybierz(w, "comboBoxRozpoznajTw", klucze[k]);
                    Klik(w, "importBtn");
                    Assert.Equal(towary[k], Pozycje().Rows[0]["ob_TowId"]);
                    // From the third key on, the second row must be reported as not found and
                    // skipped; for the first two keys that line is not checked.
                    if (k > 1) {
                        Assert.Equal("Brak takiego towar - pominięto; ", Raport()[1][3]);
                    }
                    // For these three keys, the third row's value is expected to match more than
                    // one card, so it gets a message of its own instead of a found item.
                    if (new[] { "Symbol Dostawcy", "PW1", "PW dowolne" }.Contains(klucze[k])) {
                        Assert.StartsWith("Istnieje", Raport()[2][3]);
                    }
                }
            });
        }

        [Fact]
        public void AMissingItemIsSkippedOrAddedByHandOrAutomatically() {
            // Tick-based suffixes keep these symbols apart from cards that earlier runs may have
            // added.
            string nowyR = "R" + DateTime.Now.Ticks % 100000000, nowyA = "A" + DateTime.Now.Ticks % 100000000;
            Uruchom(okna => {
                Wizard w = Zaladuj(new object[] { "Symbol", "Nazwa", "Vat", "Cena netto", "JednostkaMiary", "Kod Kreskowy", "PLU", "GTU" },
                    new object[] { nowyR, "Nowy towar R", "5", "12,5", "kg", "5909990000017", "501", "GTU_05" });
                // The default for a missing item skips the row, so the first report line names the
                // row, its symbol and the skip.
                Klik(w, "importBtn");
                Assert.Equal(new[] { "1", nowyR, "Błąd", "Brak takiego towar - pominięto; " }, Raport()[0]);

                Wybierz(w, "comboBoxGdyBrakTw", "Dodaj ręcznie");
                // Manual adding asks through a message box, and Okna clicks the button named by
                // Przycisk: Cancel declines and OK accepts.
                okna.Przycisk = "Cancel";
                Klik(w, "importBtn");
                Assert.Equal("Nie znaleziono lub nie dodano kartoteki", Raport()[0][3]);
                okna.Przycisk = "OK";
                Klik(w, "importBtn");
                Assert.Equal(Towar(nowyR)["tw_Id"], Pozycje().Rows[0]["ob_TowId"]);

                Wybierz(w, "comboBoxGdyBrakTw", "Dodaj automatycznie");
                // A new workbook with another symbol is needed because the first symbol now exists
                // as a card.
                Wczytaj(w, Xlsx(new[] { new object[] { "Symbol", "Nazwa", "Vat", "Cena netto", "JednostkaMiary", "Kod Kreskowy", "PLU", "GTU" },
                    new object[] { nowyA, "Nowy towar A", "5", "12,5", "kg", "5909990000024", "502", "GTU_05" } }));
                Klik(w, "importBtn");
                DataRow t = Towar(nowyA);
                // The new card takes its fields from the sheet: Vat "5" becomes rate id 102,
                // "12,5" becomes 12.5, PLU "502" becomes 502 and GTU_05 becomes 5.
                Assert.Equal(new object[] { "Nowy towar A", 102, 12.5m, "kg", "5909990000024", 502, 5 },
                    Pola(t, "tw_Nazwa", "tw_IdVatSp", "tw_CenaKartotekowa", "tw_JednMiary", "tw_PodstKodKresk", "tw_PLU", "tw_JpkVat"));
                Assert.Equal(t["tw_Id"], Pozycje().Rows[0]["ob_TowId"]);
                Assert.Equal("OK (dodany)", Raport()[0][2]);
            });
        }

        [Fact]
        public void UpdateWritesTheSheetsValuesOntoTheFoundCard() {
            Uruchom(okna => {
                Wizard w = Zaladuj(new object[] { "Symbol", "Nazwa", "Cena netto", "Vat", "Kod Kreskowy" },
                    new object[] { "SOK", "Sok jabłkowy tłoczony", "6,10", "8", "5909990000031" });
                // With update on, the found card takes the sheet's name, price, rate and barcode;
                // "6,10" is read as 6.10 and Vat "8" as rate id 101.
                Daj<CheckBox>(w, "checkBoxAktualizuj").Checked = true;
                Klik(w, "importBtn");
                DataRow t = Towar("SOK");
                Assert.Equal(new object[] { "Sok jabłkowy tłoczony", 6.10m, 101, "5909990000031" },
                    Pola(t, "tw_Nazwa", "tw_CenaKartotekowa", "tw_IdVatSp", "tw_PodstKodKresk"));
            });
        }

        [Fact]
        public void ExciseIsAddedToTheNetPriceAndZeroQuantitiesAreSkipped() {
            Uruchom(okna => {
                Wizard w = Zaladuj(new object[] { "Symbol", "Ilość", "Cena netto" }, new object[] { "PIWO", "2", "3" }, new object[] { "WODA", "0", "2" });
                Daj<CheckBox>(w, "checkBoxDoliczajAkcyze").Checked = true;
                Daj<CheckBox>(w, "checkBoxPomijajZeroweIlosci").Checked = true;
                Klik(w, "importBtn");
                DataTable p = Pozycje();
                // WODA has quantity 0 and is dropped, so only PIWO's position is written, and the
                // second report line records the skip.
                Assert.Equal(1, p.Rows.Count);
                // The expected 3.60 is 0.60 above the sheet's 3, with excise added to the net
                // price.
                Assert.Equal(3.60m, p.Rows[0]["ob_CenaNetto"]);
                Assert.Equal("Pominięto - zerowa ilość", Raport()[1][3]);
            });
        }

        [Fact]
        public void DeliveryCodeAllocatesOutOfTheWarehouseAndIsWrittenOnOtherDocuments() {
            Uruchom(okna => {
                Wizard w = Zaladuj(new object[] { "Symbol", "Ilość", "Kod Dostawy" },
                    new object[] { "KAWA", "3", "DST-1" }, new object[] { "KAWA", "5", "DST-2" }, new object[] { "KAWA", "1", "BRAK" });
                // Read before the import so the later check can show that exactly the first row's
                // 3 units were taken from delivery 1.
                decimal pozostalo = (decimal)Sql("SELECT dw_Pozostalo FROM dw_Dostawa WHERE dw_Id = 1").Rows[0][0];
                // An external issue from a warehouse is what allocates stock by delivery code.
                Wybierz(w, "comboBoxTypDokumentu", "(WZ) Wydanie zewnętrzne");
                Wybierz(w, "comboBoxMagazyn", "MAG");
                Klik(w, "importBtn");
                Assert.Equal(1, Pozycje().Rows[0]["ob_DostawaId"]);
                Assert.Equal(pozostalo - 3, Sql("SELECT dw_Pozostalo FROM dw_Dostawa WHERE dw_Id = 1").Rows[0][0]);
                // Asking for 5 from DST-2, which has 2 left, is refused, and the remark states the
                // amount available.
                Assert.Contains("Dostawa o kodzie DST-2 posiada tylko 2", Raport()[1][3]);
                Assert.Contains("Nie znaleziono dostępnej dyspozycji o kodzie dostawy: BRAK", Raport()[2][3]);

                // On a receipt the code is only written onto the position, with no delivery id.
                Wybierz(w, "comboBoxTypDokumentu", "(PZ) Przyjęcie zewnętrzne");
                Klik(w, "importBtn");
                Assert.Equal(new object[] { "DST-1", DBNull.Value }, Pola(Pozycje().Rows[0], "ob_KodDostawy", "ob_DostawaId"));
            });
        }

        [Fact]
        public void StocktakingSavesCountedStockAndPrices() {
            Uruchom(okna => {
                Wizard w = Zaladuj(new object[] { "Symbol", "Ilość", "Cena netto" }, new object[] { "MAKARON", "7", "6,30" });
                Wybierz(w, "comboBoxTypDokumentu", "(IW) Inwentaryzacja");
                Klik(w, "importBtn");
                Assert.Equal("IW", Dokument()["dok_Typ"]);
                // The counted quantity and the price go straight onto the position of item 10.
                Assert.Equal(new object[] { 10, 7m, 6.30m }, Pola(Pozycje().Rows[0], "ob_TowId", "ob_Ilosc", "ob_CenaNetto"));
            });
        }

        [Fact]
        public void PreviewShowsTheDocumentInsteadOfSavingItAndAnUnknownContractorSwitchesToIt() {
            Uruchom(okna => {
                int przed = Dokumentow();
                Wizard w = Zaladuj(new object[] { "Symbol" }, new object[] { "KAWA" });
                CheckBox podglad = Daj<CheckBox>(w, "checkBoxWyswietlPrzedZapisem");
                podglad.Checked = true;
                // With preview on, import shows the document in a box instead of saving, and Okna
                // records that box's title.
                Klik(w, "importBtn");
                podglad.Checked = false;
                // An unknown contractor with preview off brings up the missing-contractor box. The
                // document is then shown all the same, and the preview box ends up ticked again,
                // as the checks below expect.
                Daj<TextBox>(w, "khTextBox").Text = "NIEMA";
                Klik(w, "importBtn");
                Assert.Equal(new[] { "Dokument FZ", "Brak kontrahenta", "Dokument FZ" }, okna.Tytuly.Skip(1));
                Assert.True(podglad.Checked);
                // Neither click saved a document.
                Assert.Equal(przed, Dokumentow());
            });
        }

        [Fact]
        public void SearchColoursTheContractorBoxGreenWhenFoundAndRedWhenNot() {
            Uruchom(okna => {
                Wizard w = Wizard();
                TextBox kh = Daj<TextBox>(w, "khTextBox");
                Color domyslny = kh.ForeColor;
                // Each text is searched in turn: a known contractor turns the text green, an
                // unknown one red, and an empty box returns to its starting colour.
                Assert.Equal(new[] { Color.Green, Color.Red, domyslny }, new[] { "ODBIORCA", "NIEMA", "" }.Select(s => {
                    kh.Text = s;
                    Klik(w, "buttonSzukajKh");
                    return kh.ForeColor;
                }));
            });
        }

        [Fact]
        public void PreparedDocumentIsShownAtOnceAndTakesTheNextImportOnly() {
            Uruchom(okna => {
                Wizard w = Zaladuj(new object[] { "Symbol", "Vat" }, new object[] { "KAWA", "5" });
                // Counted after loading, so only the two imports below change the count.
                int przed = Dokumentow();
                // Preparing opens the document at once, before any import.
                Klik(w, "buttonPrzygotuj");
                Assert.Equal("Dokument FZ", okna.Tytuly.Last());
                // The first import fills the prepared document and the second creates a new one;
                // both are saved, hence two more documents.
                Klik(w, "importBtn");
                Klik(w, "importBtn");
                Assert.Equal(przed + 2, Dokumentow());
                // A prepared document keeps the card's rate; a new one takes the sheet's.
                Assert.Equal(new object[] { 100, 102 }, Sql("SELECT ob_VatId FROM dok_Pozycja WHERE ob_DokId > (SELECT MAX(dok_Id) - 2 FROM dok__Dokument) ORDER BY ob_Id").Rows.Cast<DataRow>().Select(r => r[0]));
            });
        }

        [Fact]
        public void DemoImportsOnlyTheFirstFiveRows() {
            Uruchom(okna => {
                // A header plus seven identical rows; the window from Wizard() is always in demo
                // mode, which stops after five.
                Wizard w = Zaladuj(new[] { new object[] { "Symbol" } }.Concat(Enumerable.Repeat(new object[] { "MLEKO" }, 7)).ToArray());
                Klik(w, "importBtn");
                Assert.Equal(5, Pozycje().Rows.Count);
                Assert.Equal(5, Raport().Count);
            });
        }

        [Fact]
        public void AnUnknownVatRateAndAnEmptyKeyCellAreReportedOnTheirRow() {
            Uruchom(okna => {
                Wizard w = Zaladuj(new object[] { "Symbol", "Vat" }, new object[] { "KAWA", "17" }, new object[] { "", "8" });
                Klik(w, "importBtn");
                // An unknown rate is reported, but the row is still imported and keeps rate id
                // 100.
                Assert.Equal("Nie znaleziono stawki VAT \"17\"", Raport()[0][3]);
                Assert.Equal(100, Pozycje().Rows[0]["ob_VatId"]);
                // An empty key cell is reported on its own row's line.
                Assert.Equal("Puste pole symbol; ", Raport()[1][3]);
            });
        }

        [Fact]
        public void ARowDeniedToTheOperatorIsReportedWithTheHintAboutPermissions() {
            Uruchom(okna => {
                // Sql reads this variable too. Here it switches the login, and the expected report
                // line shows the card update being denied.
                Environment.SetEnvironmentVariable("SFERA_POLACZENIE", "Server=localhost;Database=subiekt;User ID=magazynier;Password=magazynier");
                try {
                    Wizard w = Zaladuj(new object[] { "Symbol", "Nazwa" }, new object[] { "CUKIER", "Cukier trzcinowy" });
                    Daj<CheckBox>(w, "checkBoxAktualizuj").Checked = true;
                    Klik(w, "importBtn");
                    Assert.StartsWith("Brak dostępu dla zalogowanego użytkownika.", Raport()[0][3]);
                } finally {
                    Environment.SetEnvironmentVariable("SFERA_POLACZENIE", null);
                }
            });
        }
    }
}
