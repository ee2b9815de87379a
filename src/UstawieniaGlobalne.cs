using ApiNexoDodatki;
using System.Reflection;

namespace Subiekt_excel_import {
    public static class UstawieniaGlobalne {
        public class DaneDodatku {
            public string Symbol;
        }

        // The assembly's version, digits and dots.
        public static string Wersja => Assembly.GetExecutingAssembly().GetName().Version.ToString();

        // Versions known to the maker's update service, newest first; null when it has none.
        public static string[] InfoOWersji => ApiZenrilor.PobierzWersje(Pobierz_DaneDodatku().Symbol);

        public static DaneDodatku Pobierz_DaneDodatku() {
            return new DaneDodatku { Symbol = Assembly.GetExecutingAssembly().GetName().Name };
        }

        /// <summary>
        /// Asks the licence service whether the NIP holds a valid licence. No answer counts as no
        /// licence.
        /// </summary>
        public static bool CzyWaznaLicencja(string nip) {
            try {
                return ApiZenrilor.SprawdzLicencje(Pobierz_DaneDodatku().Symbol, nip.FormatujNip());
            } catch {
                return false;
            }
        }
    }
}
