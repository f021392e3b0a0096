/*
 * Defines the transaction kinds that can go on a document header and classifies documents as sales
 * or purchase. SlownikRodzajowTransVat holds sixteen shared static RodzajTransakcjiVAT instances,
 * eight with Rodzaj false and eight with Rodzaj true, and GetList returns them in that order.
 * DokType decides a document's side by searching its name for the abbreviations from DokumentySP
 * and DokumentyZAK.
 */
using System;
using System.Collections.Generic;
using System.Linq;

namespace Subiekt_excel_import.ObiektySGT
{
    /// <summary>
    /// Rodzaj transakcji VAT na nagłówku dokumentu.
    /// </summary>
    public class RodzajTransakcjiVAT
    {
        /// <summary>
        /// The same code recurs on both sides (0, 1, 2, 3 and 6; for example 2 for both WDT and
        /// WNT), so it identifies an entry only together with Rodzaj.
        /// </summary>
        public int VatEnum { get; set; }
        public string Nazwa { get; set; }

        /// <summary>
        /// false — rodzaj dla dokumentów sprzedaży, true — dla dokumentów zakupu.
        /// </summary>
        public bool Rodzaj { get; set; }
    }

    public static class SlownikRodzajowTransVat
    {
        /// <summary>
        /// Each call builds a new list, but its items are the same static objects, so changing a
        /// property on one entry changes it in every list.
        /// </summary>
        public static List<RodzajTransakcjiVAT> GetList()
        {
            return new List<RodzajTransakcjiVAT>()
            {
                SprzedazKrajowa,
                WDT,
                EX,
                WTTID,
                EXU,
                SPTK,
                OOs,
                OOu,
                ZakupKrajowy,
                WNT,
                IM,
                WTTN,
                IMU,
                OOz,
                ITPU,
                OODT
            };
        }

        /// <summary>
        /// DokType checks these abbreviations before the purchase ones, so a name containing any of
        /// them is treated as sales.
        /// </summary>
        public static List<string> DokumentySP()
        {
            return new List<string>() { "FS", "ZK", "RS", "FM", "PA", "PAi" };
        }

        /// <summary>
        /// Returns a fresh list on each call. These abbreviations are matched only when no sales
        /// abbreviation occurs in the name.
        /// </summary>
        public static List<string> DokumentyZAK()
        {
            return new List<string>() { "FZ", "RZ", "ZD" };
        }

        /// <summary>
        /// Rodzaj dokumentu rozpoznany po nazwie — true dla dokumentów zakupu,
        /// false dla sprzedaży, null gdy nie rozpoznano.
        /// </summary>
        public static bool? DokType(string nazwa)
        {
            // Case-sensitive substring search, with the sales list checked first. "(FSz) Faktura
            // sprzedaży zbiorcza" contains "FS" and gives false, "(RZ) Rachunek zakupu" gives
            // true, and "(PZ) Przyjęcie zewnętrzne" matches neither and gives null. nazwa must not
            // be null, since Contains is called on it.
            foreach (string dok in DokumentySP())
                if (nazwa.Contains(dok))
                    return false;
            foreach (string dok in DokumentyZAK())
                if (nazwa.Contains(dok))
                    return true;
            return null;
        }

        /// <summary>
        /// Shares VatEnum 0 with ZakupKrajowy; Rodzaj false puts it on the sales side.
        /// </summary>
        public static readonly RodzajTransakcjiVAT SprzedazKrajowa = new RodzajTransakcjiVAT()
        {
            Nazwa = "Sprzedaż krajowa - S",
            Rodzaj = false,
            VatEnum = 0
        };

        public static readonly RodzajTransakcjiVAT WDT = new RodzajTransakcjiVAT()
        {
            Nazwa = "Wewnątrzwspólnotowa dostawa towarów - WDT",
            Rodzaj = false,
            VatEnum = 2
        };

        public static readonly RodzajTransakcjiVAT EX = new RodzajTransakcjiVAT()
        {
            Nazwa = "Eksport towarów (poza UE) - EX",
            Rodzaj = false,
            VatEnum = 1
        };

        public static readonly RodzajTransakcjiVAT WTTID = new RodzajTransakcjiVAT()
        {
            Nazwa = "Transakcja trójstronna - WTTD",
            Rodzaj = false,
            VatEnum = 3
        };

        public static readonly RodzajTransakcjiVAT EXU = new RodzajTransakcjiVAT()
        {
            Nazwa = "Eksport usług - EXU",
            Rodzaj = false,
            VatEnum = 11
        };

        public static readonly RodzajTransakcjiVAT SPTK = new RodzajTransakcjiVAT()
        {
            Nazwa = "Sprzedaż poza terytorium kraju - SPTK",
            Rodzaj = false,
            VatEnum = 12
        };

        public static readonly RodzajTransakcjiVAT OOs = new RodzajTransakcjiVAT()
        {
            Nazwa = "Odwrotne obciążenie - OOs",
            Rodzaj = false,
            VatEnum = 6
        };

        public static readonly RodzajTransakcjiVAT OOu = new RodzajTransakcjiVAT()
        {
            Nazwa = "Odwrotne obciążenie (art.17 ust.1 pkt 5)",
            Rodzaj = false,
            VatEnum = 14
        };

        public static readonly RodzajTransakcjiVAT ZakupKrajowy = new RodzajTransakcjiVAT()
        {
            Nazwa = "Zakup krajowy - Z",
            Rodzaj = true,
            VatEnum = 0
        };

        public static readonly RodzajTransakcjiVAT WNT = new RodzajTransakcjiVAT()
        {
            Nazwa = "Wewnątrzwspólnotowe nabycie towarów - WNT",
            Rodzaj = true,
            VatEnum = 2
        };

        public static readonly RodzajTransakcjiVAT IM = new RodzajTransakcjiVAT()
        {
            Nazwa = "Import towarów (spoza UE) - IM",
            Rodzaj = true,
            VatEnum = 1
        };

        public static readonly RodzajTransakcjiVAT WTTN = new RodzajTransakcjiVAT()
        {
            Nazwa = "Transakcja trójstronna - WTTN",
            Rodzaj = true,
            VatEnum = 3
        };

        public static readonly RodzajTransakcjiVAT IMU = new RodzajTransakcjiVAT()
        {
            Nazwa = "Import usług - IMU",
            Rodzaj = true,
            VatEnum = 4
        };

        public static readonly RodzajTransakcjiVAT OOz = new RodzajTransakcjiVAT()
        {
            Nazwa = "Odwrotne obciążenie - OOz",
            Rodzaj = true,
            VatEnum = 6
        };

        public static readonly RodzajTransakcjiVAT ITPU = new RodzajTransakcjiVAT()
        {
            Nazwa = "Import towarów w proc uproszcz. - ITPU",
            Rodzaj = true,
            VatEnum = 7
        };

        /// <summary>
        /// Has the same Nazwa as OOu, so the text alone cannot tell them apart; Rodzaj true and
        /// VatEnum 8 do.
        /// </summary>
        public static readonly RodzajTransakcjiVAT OODT = new RodzajTransakcjiVAT()
        {
            Nazwa = "Odwrotne obciążenie (art.17 ust.1 pkt 5)",
            Rodzaj = true,
            VatEnum = 8
        };
    }
}
