using System.Linq;

namespace Subiekt_excel_import {
    public static class Rozszerzenia {
        /// <summary>
        /// The NIP's digits only, so "123-456-32-18" and "1234563218" compare equal.
        /// </summary>
        public static string FormatujNip(this string nip) {
            return new string((nip ?? "").Where(char.IsDigit).ToArray());
        }
    }
}
