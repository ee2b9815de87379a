/*
 * Opens the wizard through the shared UI helpers and checks that its start page lists warehouses
 * HUR and MAG and currencies PLN and EUR, preselects PLN, and shows the demo notice and company
 * name.
 */
using System.Linq;
using System.Windows.Forms;
using Subiekt_excel_import.ObiektySGT;
using Xunit;
using static Subiekt_excel_import.Tests.Ui;

namespace Subiekt_excel_import.Tests {
    public class StartTests {
        [Fact]
        public void StartListsTheDatabasesWarehousesAndActiveCurrenciesAndShowsTheDemoNotice() {
            Uruchom(okna => {
                Wizard w = Wizard();
                // DataSource is typed as object, so it is cast to the non-generic IEnumerable
                // before reading symbols; Assert.Equal also requires this exact order.
                Assert.Equal(new[] { "HUR", "MAG" }, ((System.Collections.IEnumerable)Daj<ComboBox>(w, "comboBoxMagazyn").DataSource).Cast<Magazyn>().Select(m => m.symbol));
                ComboBox waluta = Daj<ComboBox>(w, "comboBoxWaluta");
                Assert.Equal(new[] { "PLN", "EUR" }, waluta.Items.Cast<Waluta>().Select(x => x.Symbol));
                Assert.Equal("PLN", waluta.SelectedValue);
                Assert.Contains("Wersja demo", okna.Tytuly);
                // Only the text up to the opening bracket is matched.
                Assert.Contains("(Szef - Firma Demonstracyjna Sp. z o.o. [", w.Text);
            });
        }
    }
}
