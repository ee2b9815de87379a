// Stand-in for the maker's web API client (public address, usage log, licences, versions), which
// cannot be had here: not the real client. See README.md.
using System;

namespace ApiNexoDodatki {
    public static class ApiZenrilor {
        // There is no address service here, so the program falls back to its local address.
        public static string GetPublicIP() {
            throw new InvalidOperationException("Usługa adresu publicznego jest niedostępna.");
        }

        public static void WyslijLog(string symbolDodatku, string nip, string wersja, string ip, string host, string info) {
            Console.WriteLine("log: " + string.Join(" | ", symbolDodatku, nip, wersja, ip, host, info));
        }

        // The licence service always refuses.
        public static bool SprawdzLicencje(string symbolDodatku, string nip) {
            return false;
        }

        // The update service has no information about versions.
        public static string[] PobierzWersje(string symbolDodatku) {
            return null;
        }
    }
}
