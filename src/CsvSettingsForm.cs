/*
 * Builds the text-file settings dialog entirely in code and previews the file with the chosen
 * encoding. DodajCombo creates the three labelled combo boxes. The public fields keep their
 * defaults until OK is clicked, when buttonOK_Click copies the current choices into them. The
 * caller then reads those fields together with checkBoxPierwszyJakoNaglowek.
 */
using System;
using System.IO;
using System.Linq;
using System.Text;
using System.Windows.Forms;

namespace Subiekt_excel_import {
    /// <summary>
    /// Asks how a text file is to be read: column delimiter, text qualifier, encoding and whether
    /// its first row holds the column names. The first lines of the file are shown as a preview.
    /// </summary>
    public class CsvSettingsForm : Form {
        /// <summary>
        /// These defaults stay in place when the dialog is closed without OK.
        /// </summary>
        public char column = ';';
        public char text = '"';
        public string encode = "utf-8";
        public CheckBox checkBoxPierwszyJakoNaglowek;

        private ComboBox comboBoxSeparator;
        private ComboBox comboBoxKwalifikator;
        private ComboBox comboBoxKodowanie;
        private TextBox textBoxPodglad;
        private Button buttonOK;
        private Button buttonAnuluj;
        private readonly string sciezka;

        public CsvSettingsForm(Wizard wizard, string path) {
            sciezka = path;
            Owner = wizard;
            Name = "CsvSettingsForm";
            Text = "Ustawienia pliku CSV";
            ClientSize = new System.Drawing.Size(520, 330);
            FormBorderStyle = FormBorderStyle.FixedDialog;
            StartPosition = FormStartPosition.CenterParent;
            MaximizeBox = MinimizeBox = false;

            comboBoxSeparator = DodajCombo("comboBoxSeparator", "Separator kolumn:", 12, ComboBoxStyle.DropDown, ";", ",", "Tab", "|");
            comboBoxKwalifikator = DodajCombo("comboBoxKwalifikator", "Ogranicznik tekstu:", 42, ComboBoxStyle.DropDown, "\"", "'");
            comboBoxKodowanie = DodajCombo("comboBoxKodowanie", "Kodowanie:", 72, ComboBoxStyle.DropDownList, "utf-8", "windows-1250", "iso-8859-2");
            // Only the encoding refreshes the preview, since delimiter and qualifier do not change
            // how the raw lines are decoded. The handler is attached after DodajCombo has already
            // selected index 0, so creating the combo triggers no preview.
            comboBoxKodowanie.SelectedIndexChanged += (s, e) => PokazPodglad();
            checkBoxPierwszyJakoNaglowek = new CheckBox() { Name = "checkBoxPierwszyJakoNaglowek", Text = "Pierwszy wiersz zawiera nazwy kolumn", Checked = true, Left = 12, Top = 102, Width = 300 };
            textBoxPodglad = new TextBox() { Name = "textBoxPodglad", Multiline = true, ReadOnly = true, ScrollBars = ScrollBars.Both, WordWrap = false, Left = 12, Top = 132, Width = 496, Height = 150 };
            buttonOK = new Button() { Name = "buttonOK", Text = "OK", DialogResult = DialogResult.OK, Left = 352, Top = 292, Width = 75 };
            buttonAnuluj = new Button() { Name = "buttonAnuluj", Text = "Anuluj", DialogResult = DialogResult.Cancel, Left = 433, Top = 292, Width = 75 };
            buttonOK.Click += buttonOK_Click;
            Controls.AddRange(new Control[] { checkBoxPierwszyJakoNaglowek, textBoxPodglad, buttonOK, buttonAnuluj });
            AcceptButton = buttonOK;
            CancelButton = buttonAnuluj;
            // The first preview uses "utf-8", the item DodajCombo selected.
            PokazPodglad();
        }

        /// <summary>
        /// Places the label at the same top, offset by 3 pixels, with the combo at x 160, and
        /// preselects the first item. An empty pozycje makes SelectedIndex = 0 throw.
        /// </summary>
        private ComboBox DodajCombo(string nazwa, string etykieta, int top, ComboBoxStyle styl, params string[] pozycje) {
            ComboBox combo = new ComboBox() { Name = nazwa, DropDownStyle = styl, Left = 160, Top = top, Width = 140 };
            combo.Items.AddRange(pozycje);
            combo.SelectedIndex = 0;
            Controls.Add(new Label() { Text = etykieta, Left = 12, Top = top + 3, Width = 145 });
            Controls.Add(combo);
            return combo;
        }

        private void PokazPodglad() {
            try {
                // Only the first 10 lines are decoded. Any failure, such as a missing file, is
                // shown as the exception message instead of escaping the constructor.
                textBoxPodglad.Lines = File.ReadLines(sciezka, Encoding.GetEncoding(comboBoxKodowanie.Text)).Take(10).ToArray();
            } catch (Exception ex) {
                textBoxPodglad.Text = ex.Message;
            }
        }

        private void buttonOK_Click(object sender, EventArgs e) {
            // "Tab" becomes '\t'; any other text gives its first character, so typed ";;" gives
            // ';'. Empty text gives '\0'.
            column = comboBoxSeparator.Text == "Tab" ? '\t' : comboBoxSeparator.Text.FirstOrDefault();
            // Empty text gives '\0' here as well.
            text = comboBoxKwalifikator.Text.FirstOrDefault();
            encode = comboBoxKodowanie.Text;
        }
    }
}
