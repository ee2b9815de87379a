/*
 * Builds the sorted list of column-mapping labels for the import wizard and runs the import when
 * the import button is clicked. The click handler checks that a product-matching field was chosen
 * and that the grid's column mapping contains it, may look up the contractor, re-checks the
 * license, and only then calls importuj followed by importCompleted. Any exception from these
 * steps is shown in a message box, and the interface is unlocked afterwards in every outcome.
 */
using System;
using System.Windows.Forms;
using System.Drawing;
using GenericParsing;
using System.Linq;
using System.Data.OleDb;

namespace Subiekt_excel_import
{
    public partial class Wizard : Form
    {
        /// <summary>
        /// Appends every mapping label to ComboboxLista and sorts it; calling it again would add
        /// each label a second time.
        /// </summary>
        private void GenerujListy()
        {
            ComboboxLista.Add("Symbol Dostawcy");
            ComboboxLista.Add("Symbol");
            ComboboxLista.Add("Vat");
            ComboboxLista.Add("Nazwa");
            ComboboxLista.Add("Rabat");
            ComboboxLista.Add("Cena netto");
            ComboboxLista.Add("Cena brutto");
            ComboboxLista.Add("Ilość");
            ComboboxLista.Add("JednostkaMiary");
            ComboboxLista.Add("Kod Kreskowy");
            ComboboxLista.Add("Opis pozycji");
            ComboboxLista.Add("Kod Dostawy");
            ComboboxLista.Add("GTU");
            ComboboxLista.Add("Termin ważności");
            ComboboxLista.Add("Wartość netto przed rabatem");
            ComboboxLista.Add("Wartość netto po rabacie");
            ComboboxLista.Add("Wartość brutto przed rabatem");
            ComboboxLista.Add("Wartość brutto po rabacie");
            ComboboxLista.Add("PLU");
            ComboboxLista.Add("PW1");
            ComboboxLista.Add("PW2");
            ComboboxLista.Add("PW3");
            ComboboxLista.Add("PW4");
            ComboboxLista.Add("PW5");
            ComboboxLista.Add("PW6");
            ComboboxLista.Add("PW7");
            ComboboxLista.Add("PW8");
            ComboboxLista.Add("PW dowolne");

            // The "---" entry is added before Sort, so it is ordered together with the real labels
            // rather than kept at the end.
            ComboboxLista.Add("---");
            ComboboxLista.Sort();
        }

        private void importBtn_Click(object sender, EventArgs e)
        {
            try
            {
                Boolean czySymbol = false, czyNazwa = false;
                // czySymbol starts from CzyAutoSymbole; the loop below can only set it to true,
                // never clear it, so an automatic symbol counts as a mapped Symbol.
                czySymbol=CzyAutoSymbole();


                DoliczajAkcyze = checkBoxDoliczajAkcyze.Checked;

                // Without a matching field nothing else runs, so no contractor lookup, license
                // check or import happens.
                if (comboBoxRozpoznajTw.SelectedItem == null)
                {
                    MessageBox.Show("Musisz wybrać według jakiego pola rozpoznawane będą towary (np. Symbol, Nazwa, Symbol Dostawcy, Kod kreskowy). \n\n(Opcja \"Rozpoznaj towary według:\")", "Błąd", MessageBoxButtons.OK, MessageBoxIcon.Error);
                }
                else
                {
                    bool czySchemat = false;

                    // When the document will not be previewed, the contractor search runs now; a
                    // red text colour in khTextBox is read as "not found" and forces preview on.
                    if (!checkBoxWyswietlPrzedZapisem.Checked)
                    {
                        buttonSzukajKh_Click(null, null);
                        if (khTextBox.ForeColor == Color.Red)
                        {
                            MessageBox.Show("Kontrahent nie został znaleziony, dlatego dokument zostanie wyświetlony przed próbą zapisu.", "Brak kontrahenta", MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
                            checkBoxWyswietlPrzedZapisem.Checked = true;
                        }
                    }



                    // Row i of the grid describes column i of dTable, and its second cell holds
                    // the label the user mapped to that column; the loop relies on the grid having
                    // at least one row per column.
                    for (int i = 0; i < dTable.Columns.Count; i++)
                    {
                        schemat[i] = dataGridView1.Rows[i].Cells[1].Value.ToString();
                        if (schemat[i].Equals(comboBoxRozpoznajTw.SelectedItem.ToString()))
                        {
                            czySchemat = true;
                        }
                        if (dataGridView1.Rows[i].Cells[1].Value.ToString().Equals("Symbol"))
                        {
                            czySymbol = true;
                        }
                        else if (dataGridView1.Rows[i].Cells[1].Value.ToString().Equals("Nazwa"))
                        {
                            czyNazwa = true;
                        }
                    }

                    // The license is re-checked only while not already in demo mode; a failed
                    // check switches to demo but does not stop the import below.
                    if (!demo)
                    {
                        if (!UstawieniaGlobalne.CzyWaznaLicencja(nip))
                        {
                            demo = true;
                            MessageBox.Show("Nie udało się pobrać danych licencji. Być może w trakcie działania programu licencja właśnie wygasła lub nastąpił problem z połączeniem internetowym lub chwilowo nie działa serwer licencji.\n\nProgram przechodzi w tryb demo. Jeżeli posiadasz aktywną licencję, uruchom program ponownie i sprawdź status licencji.", "Błąd licencji", MessageBoxButtons.OK, MessageBoxIcon.Error);

                            
                        }
                    }


                    if (czySchemat == true)
                    {
                        // Automatic adding of missing products needs both Symbol and Nazwa; for
                        // example, with "Dodaj automatycznie" chosen and only Symbol mapped, the
                        // error message is shown and nothing is imported.
                        if (comboBoxGdyBrakTw.Text == "Dodaj automatycznie" && czySymbol == true && czyNazwa == true)
                        {
                            importuj();
                            importCompleted();
                        }

                        else if (comboBoxGdyBrakTw.Text != "Dodaj automatycznie")
                        {
                            importuj();
                            importCompleted();
                        }

                        else
                        {
                            MessageBox.Show("Nie wybrałeś obowiązkowych pól, które będą potrzebne przy automatycznym dodawaniu towaru - Symbol i Nazwa.", "Błąd", MessageBoxButtons.OK, MessageBoxIcon.Error);
                        }
                    }
                    else
                    {
                        MessageBox.Show("Na schemacie nie wybrano pola, które zaznaczono w opcji \"Rozpoznaj towary według:\".", "Błąd", MessageBoxButtons.OK, MessageBoxIcon.Error);
                    }

                }

            }
            catch (Exception ex)
            {
                // The exception text goes through NadpiszErrorAccessDenied before it is displayed.
                string wyjatek = NadpiszErrorAccessDenied(ex.Message);
                MessageBox.Show("Błąd podczas importu:\n\n" + wyjatek, "Błąd importu", MessageBoxButtons.OK, MessageBoxIcon.Error);
            }
            // Placed after the try/catch, so it runs after a finished import, a validation message
            // or a caught exception alike.
            odblokujInterfejs();
        }

    }
}
