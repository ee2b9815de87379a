/*
 * Checks the window's options. It covers how the document type decides which VAT transaction kinds
 * are offered and whether the transaction box is enabled. It also checks that chosen options are
 * stored and come back in the next window, and that closing a window ends the database session and
 * the unsaved document that preparing opened. Each test opens several windows within one Uruchom
 * run, so settings written by one window are read by the next.
 */
using System;
using System.Linq;
using System.Windows.Forms;
using Xunit;
using static Subiekt_excel_import.Tests.Ui;

namespace Subiekt_excel_import.Tests {
    public class OpcjeTests {
        [Fact]
        public void DocumentTypeChoosesTheVatTransactionKindsAndIsKept() {
            Uruchom(okna => {
                Wizard w = Wizard();
                ComboBox rodzaj = Daj<ComboBox>(w, "comboBoxRodzajTransakcji");
                // Picks the given document type, then returns whether the transaction-kind box is
                // enabled together with its item texts.
                Func<string, string> rodzaje = typ => {
                    Wybierz(w, "comboBoxTypDokumentu", typ);
                    return rodzaj.Enabled + ": " + string.Join(", ", rodzaj.Items.Cast<object>().Select(rodzaj.GetItemText));
                };
                Assert.StartsWith("True: Sprzedaż krajowa, Wewnątrzwspólnotowa dostawa towarów", rodzaje("(FS) Faktura sprzedaży"));
                Assert.StartsWith("True: Zakup krajowy, Wewnątrzwspólnotowe nabycie towarów", rodzaje("(ZD) Zamówienie do dostawcy"));
                // A warehouse issue offers no transaction kinds, so the box is disabled and empty.
                Assert.Equal("False: ", rodzaje("(WZ) Wydanie zewnętrzne"));
                // A second window opens on the last type chosen.
                Assert.Equal("(WZ) Wydanie zewnętrzne", Daj<ComboBox>(Wizard(), "comboBoxTypDokumentu").Text);
            });
        }

        [Fact]
        public void KeptOptionsComeBackInTheNextWindow() {
            string[] combo = { "comboBoxSkutekMag", "comboBoxMagazyn", "comboBoxWaluta", "comboBoxCenyLiczoneOd", "comboBoxRozpoznajTw", "comboBoxGdyBrakTw" };
            string[] pole = { "checkBoxWyswietlPrzedZapisem", "checkBoxAktualizuj", "checkBoxDoliczajAkcyze", "checkBoxDodawajPowiazane", "checkBoxPomijajZeroweIlosci" };
            Uruchom(okna => {
                Wizard w = Wizard();
                foreach (string c in combo) {
                    // Index 1 is set on every box so that one check per box in the next window
                    // proves it was stored.
                    Daj<ComboBox>(w, c).SelectedIndex = 1;
                }
                foreach (string c in pole) {
                    Daj<CheckBox>(w, c).Checked = true;
                }
                Daj<NumericUpDown>(w, "numericUpDownIlosc").Value = 3;
                Wybierz(w, "comboBoxTypDokumentu", "(FS) Faktura sprzedaży");

                Wizard nastepny = Wizard();
                Assert.Equal("(FS) Faktura sprzedaży", Daj<ComboBox>(nastepny, "comboBoxTypDokumentu").Text);
                Assert.All(combo, c => Assert.Equal(1, Daj<ComboBox>(nastepny, c).SelectedIndex));
                Assert.All(pole, c => Assert.True(Daj<CheckBox>(nastepny, c).Checked));
                Assert.Equal(3, Daj<NumericUpDown>(nastepny, "numericUpDownIlosc").Value);
            });
        }

        [Fact]
        public void ClosingDropsThePreparedDocumentAndEndsTheErp() {
            Uruchom(okna => {
                // Counts the server connections of the test's login other than this query's own,
                // to see the session the window opens.
                Func<long> sesje = () => (long)Sql("SELECT COUNT(*) FROM information_schema.PROCESSLIST WHERE USER = 'subiekt' AND ID <> CONNECTION_ID()").Rows[0][0];
                int dokumenty = Dokumentow();
                long przed = sesje();
                Wizard w = Wizard();
                Klik(w, "buttonPrzygotuj");
                // Preparing opens exactly one more session.
                Assert.Equal(przed + 1, sesje());
                w.Close();
                // Closing the window drops that session again and saves nothing.
                Assert.Equal(przed, sesje());
                Assert.Equal(dokumenty, Dokumentow());
            });
        }
    }
}
