using System;
using System.Windows.Forms;

namespace Subiekt_excel_import {
    static class Program {
        /// <summary>
        /// The NIP comes as the first command-line argument. Without one, or without a valid
        /// licence for it, the program runs in demo mode.
        /// </summary>
        [STAThread]
        static void Main(string[] args) {
            Application.EnableVisualStyles();
            Application.SetCompatibleTextRenderingDefault(false);

            string nip = args.Length > 0 ? args[0] : "demo";
            bool demo = nip == "demo" || !UstawieniaGlobalne.CzyWaznaLicencja(nip);

            Wizard wizard;
            try {
                wizard = new Wizard(demo, nip);
            } catch (Exception ex) {
                MessageBox.Show(ex.Message, "Błąd", MessageBoxButtons.OK, MessageBoxIcon.Error);
                return;
            }
            Application.Run(wizard);
        }
    }
}
