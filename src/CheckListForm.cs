/*
 * Shows the results of an import in a four-column details list that fills the form. Each call to
 * DodajWiadomosc appends one line built from one WiadomoscDoBG.
 */
using System.Drawing;
using System.Windows.Forms;

namespace Subiekt_excel_import {
    /// <summary>
    /// The import report: a line per imported row.
    /// </summary>
    public class CheckListForm : Form {
        private ListView listViewRaport;

        public CheckListForm() {
            listViewRaport = new ListView() {
                Name = "listViewRaport",
                Dock = DockStyle.Fill,
                View = View.Details,
                FullRowSelect = true,
                GridLines = true
            };
            listViewRaport.Columns.Add("Nr", 50);
            listViewRaport.Columns.Add("Towar", 220);
            listViewRaport.Columns.Add("Wynik", 90);
            listViewRaport.Columns.Add("Uwagi", 420);
            Controls.Add(listViewRaport);
            Name = "CheckListForm";
            Text = "Raport importu";
            ClientSize = new Size(800, 400);
            StartPosition = FormStartPosition.CenterScreen;
        }

        public void DodajWiadomosc(WiadomoscDoBG wiadomosc) {
            // Rows come in order, one line each, so a row without its number takes the next one.
            int nr = wiadomosc.nr > 0 ? wiadomosc.nr : listViewRaport.Items.Count + 1;
            // A failed row reads "Błąd" whatever typ holds. A successful row reads "OK" when typ
            // is true and "OK (dodany)" when it is false.
            string wynik = !wiadomosc.sukces ? "Błąd" : wiadomosc.typ ? "OK" : "OK (dodany)";
            // The cell order must match the columns added in the constructor: Nr, Towar, Wynik,
            // Uwagi.
            ListViewItem item = new ListViewItem(new[] { nr.ToString(), wiadomosc.nazwaTw, wynik, wiadomosc.wiadomosc });
            // Only failed rows are drawn in red.
            if (!wiadomosc.sukces) {
                item.ForeColor = Color.Red;
            }
            listViewRaport.Items.Add(item);
        }
    }
}
