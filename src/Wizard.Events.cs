/*
 * Handlers for the Wizard form. Picking a document type fills and enables the transaction-kind
 * combo with entries matching that type's VAT kind, or disables and empties it, and then saves UI
 * settings. The clear button resets every row's second-column combo cell to the first
 * ComboboxLista entry.
 */
using Subiekt_excel_import.ObiektySGT;
using System;
using System.Data;
using System.Linq;
using System.Windows.Forms;

namespace Subiekt_excel_import
{
    public partial class Wizard : Form
    {
        private void comboBoxTypDokumentu_SelectedIndexChanged(object sender, EventArgs e)
        {
            try
            {
                // A null SelectedItem throws here, and the empty catch swallows it, leaving the
                // transaction combo unchanged.
                bool? typVat = SlownikRodzajowTransVat.DokType(comboBoxTypDokumentu.SelectedItem.ToString());
                if (typVat != null)
                {
                    comboBoxRodzajTransakcji.Enabled = true;
                    comboBoxRodzajTransakcji.DataSource = null;
                    // Only entries whose Rodzaj equals the returned flag are listed; the selected
                    // value is VatEnum.
                    comboBoxRodzajTransakcji.DataSource = (SlownikRodzajowTransVat.GetList().Where(x => x.Rodzaj == typVat.Value)).ToList();
                    comboBoxRodzajTransakcji.DisplayMember = "Nazwa";
                    comboBoxRodzajTransakcji.ValueMember = "VatEnum";
                }
                else
                {
                    comboBoxRodzajTransakcji.Enabled = false;
                    comboBoxRodzajTransakcji.DataSource = null;
                }
            }
            catch (Exception) { }
            // This sits outside the try, so settings are saved even when the block above failed.
            this.UstawieniaUI_Zapisz();
        }

        private void buttonWyczysc_Click(object sender, EventArgs e)
        {
            try
            {
                for (int row = 0; row < dataGridView1.Rows.Count; row++)
                {
                    // The per-row catch lets one bad cell be skipped without stopping the
                    // remaining rows.
                    try
                    {
                        ((DataGridViewComboBoxCell)dataGridView1.Rows[row].Cells[1])
                                        .Value = ComboboxLista[0];
                    }
                    catch (Exception) { }
                }
            }
            catch (Exception) { }
        }
        private void dataGridView1_CellValueChanged(object sender, DataGridViewCellEventArgs e)
        {
        }
        /// <summary>
        /// Clean up any resources being used.
        /// </summary>
        /// <param name="disposing">true if managed resources should be disposed; otherwise, false.</param>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }
    }
}
