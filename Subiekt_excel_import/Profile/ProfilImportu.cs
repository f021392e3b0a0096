/*
 * Holds the settings of each import profile and stores the whole set of profiles in one XML file.
 * NaglowekDokumentu keeps header texts and custom-field values as strings, where blank means the
 * value is left unset, and ProfilImportu embeds one as Naglowek beside its flat list of options.
 * ProfilManager uses XmlSerializer to write the complete list to Profile.xml in a "Profile" folder
 * under the application folder, replacing the file each time, and reads it back. Both directions
 * report errors in a message box rather than throwing, and reading yields an empty list when the
 * file is missing or unreadable.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using System.Xml.Serialization;

namespace Subiekt_excel_import.Profile
{
    /// <summary>
    /// Pola wolnotekstowe (i parametry) w nagłówku dokumentu.
    /// Puste pole znaczy „nie ustawiaj".
    /// </summary>
    [Serializable]
    public class NaglowekDokumentu
    {
        /// <summary>
        /// Defaults of "" keep these non-null after construction, and XmlSerializer leaves a
        /// default in place when the file has no element for that property.
        /// </summary>
        public string Tytul { get; set; } = "";
        public string Podtytul { get; set; } = "";
        public string Uwagi { get; set; } = "";
        public string Kategoria { get; set; } = "";
        public string Odebral { get; set; } = "";

        public string KursWaluty { get; set; } = "";

        /// <summary>
        /// Whitespace-only text counts as absent.
        /// </summary>
        public bool MaKursWaluty => !string.IsNullOrWhiteSpace(KursWaluty);

        public string Flaga { get; set; } = "";
        public string KomentarzFlagi { get; set; } = "";
        /// <summary>
        /// Either the flag or its comment on its own is enough to count as set.
        /// </summary>
        public bool MaFlage => !string.IsNullOrWhiteSpace(Flaga) || !string.IsNullOrWhiteSpace(KomentarzFlagi);

        /// <summary>
        /// Pola własne dokumentu na poziomie nagłówka.
        /// </summary>
        public List<PoleWlasneWartosc> PolaWlasne { get; set; } =
            new List<PoleWlasneWartosc>();

        /// <summary>
        /// Nagłówek niczego nie wnosi (wszystkie pola i parametry puste).
        /// </summary>
        public bool CzyPusty =>
                string.IsNullOrWhiteSpace(Tytul) &&
                string.IsNullOrWhiteSpace(Podtytul) &&
                string.IsNullOrWhiteSpace(Uwagi) &&
                string.IsNullOrWhiteSpace(Kategoria) &&
                string.IsNullOrWhiteSpace(Odebral) &&
                !MaKursWaluty &&
                !MaFlage &&
                !PolaWlasne.Any(p => !string.IsNullOrWhiteSpace(p.Wartosc));

        /// <summary>Głęboka kopia.</summary>
        public NaglowekDokumentu Klonuj() => new NaglowekDokumentu
        {
            Tytul = Tytul, Podtytul = Podtytul, Uwagi = Uwagi, Kategoria = Kategoria,
            Odebral = Odebral, KursWaluty = KursWaluty,
            Flaga = Flaga, KomentarzFlagi = KomentarzFlagi,
            PolaWlasne = PolaWlasne.Select(p =>
                new PoleWlasneWartosc { Nazwa = p.Nazwa, Wartosc = p.Wartosc }).ToList()
        };

        /// <summary>Ustawia pole własne nagłówka: istniejące (bez rozróżniania wielkości
        /// liter) jest nadpisywane, w przeciwnym razie dopisywane.</summary>
        public void UstawPoleWlasne(string nazwa, string wartosc)
        {
            // Compares names ordinally, ignoring case, and updates only the first match, so "Nr"
            // overwrites an existing "NR". A name with no match is appended at the end.
            PoleWlasneWartosc istniejace = PolaWlasne.FirstOrDefault(p =>
                string.Equals(p.Nazwa, nazwa, StringComparison.OrdinalIgnoreCase));
            if (istniejace != null)
                istniejace.Wartosc = wartosc;
            else
                PolaWlasne.Add(new PoleWlasneWartosc { Nazwa = nazwa, Wartosc = wartosc });
        }

        /// <summary>
        /// Lists the non-blank parts in a fixed order, with Polish plural forms for custom fields.
        /// Tytul plus three filled fields gives "Ustawiono: tytuł, 3 pola własne", and five or more
        /// use "pól własnych".
        /// </summary>
        public string Opis()
        {
            var czesci = new List<string>();
            if (!string.IsNullOrWhiteSpace(Tytul)) czesci.Add("tytuł");
            if (!string.IsNullOrWhiteSpace(Podtytul)) czesci.Add("podtytuł");
            if (!string.IsNullOrWhiteSpace(Uwagi)) czesci.Add("uwagi");
            if (!string.IsNullOrWhiteSpace(Kategoria)) czesci.Add("kategoria");
            if (!string.IsNullOrWhiteSpace(Odebral)) czesci.Add("odebrał");
            if (MaKursWaluty) czesci.Add("kurs");
            if (MaFlage) czesci.Add("flaga");
            // Only fields with a non-blank Wartosc are counted, the same test CzyPusty applies.
            int liczbaPol = PolaWlasne.Count(p => !string.IsNullOrWhiteSpace(p.Wartosc));
            if (liczbaPol == 1) czesci.Add("1 pole własne");
            else if (liczbaPol >= 2 && liczbaPol <= 4) czesci.Add($"{liczbaPol} pola własne");
            else if (liczbaPol > 4) czesci.Add($"{liczbaPol} pól własnych");

            return czesci.Count == 0
                ? "(nie ustawiono)"
                : "Ustawiono: " + string.Join(", ", czesci);
        }
    }

    /// <summary>
    /// Name and value both stay text and default to "", so neither is null after construction.
    /// </summary>
    [Serializable]
    public class PoleWlasneWartosc
    {
        public string Nazwa { get; set; } = "";
        public string Wartosc { get; set; } = "";
    }

    /// <summary>
    /// XmlSerializer writes each public read-write property, so a new settable property is saved
    /// automatically, while get-only ones such as NaglowekDokumentu.CzyPusty are not written. The
    /// [Serializable] attribute plays no part in that XML format.
    /// </summary>
    [Serializable]
    public class ProfilImportu
    {
        public string NazwaProfilu { get; set; }
        public string SciezkaPliku { get; set; }
        public string Arkusz { get; set; }
        public decimal OdWiersza { get; set; }
        public int TypDokumentuIndeks { get; set; }
        public string Kontrahent { get; set; }
        public int SkutekMagazynowyIndeks { get; set; }
        public string Magazyn { get; set; }
        public string Waluta { get; set; }
        public int RodzajTransakcjiIndeks { get; set; }
        public int CenyLiczoneOdIndeks { get; set; }
        public string NumerOryginalny { get; set; }
        public List<string> SchematKolumn { get; set; } = new List<string>();
        public int RozpoznajPoIndeks { get; set; }
        public int GdyBrakTwIndeks { get; set; }
        public decimal IloscGdyBrak { get; set; }
        public bool AktualizujKartoteke { get; set; }
        public bool DoliczajAkcyze { get; set; }
        public bool DodawajPowiazane { get; set; }
        public bool PomijajZeroweIlosci { get; set; }

        /// <summary>
        /// Tryb uzupełnienia istniejącego dokumentu.
        /// </summary>
        public bool TrybUzupelnij { get; set; }
        public bool DoliczajKaucje { get; set; }
        public bool OdliczajKaucjeOdWartosci { get; set; }
        public int FormaDokumentuIndeks { get; set; }

        /// <summary>
        /// Nagłówek dokumentu: pola wolnotekstowe i parametry.
        /// </summary>
        public NaglowekDokumentu Naglowek { get; set; } = new NaglowekDokumentu();
        public string KSeFNumer { get; set; }

        /// Separator pól CSV.
        public char CsvDelimiter { get; set; } = ';';

        /// Kwalifikator tekstu CSV — znak otaczający pole, wewnątrz którego
        /// separator nie oznacza nowego pola.
        public char CsvTextQualifier { get; set; } = '"';

        /// Kodowanie pliku CSV (nazwa kodowania .NET).
        public string CsvEncoding { get; set; } = "utf-8";

        /// Czy pierwszy wiersz jest nagłówkiem, a nie danymi do importu.
        public bool CsvFirstRowHeader { get; set; } = true;

        public bool FormatAngielski { get; set; }
        public bool WylaczAnalizeCen { get; set; }

        /// <summary>
        /// Returns NazwaProfilu as it is, which may be null when the name was never set.
        /// </summary>
        public override string ToString() => NazwaProfilu;


    }

    public static class ProfilManager
    {
        /// <summary>
        /// Both paths are computed once, when the class is first used, from
        /// UstawieniaGlobalne.FolderAplikacji; later changes to that folder do not move them.
        /// </summary>
        private static string sciezkaKatalogu = Path.Combine(UstawieniaGlobalne.FolderAplikacji, "Profile");
        private static string sciezkaPlikuXml = Path.Combine(sciezkaKatalogu, "Profile.xml");

        /// <summary>
        /// Zapisuje profile na dysku
        /// </summary>
        public static void ZapiszProfile(List<ProfilImportu> profile)
        {
            // Failures are only shown to the user, so the caller cannot tell whether the save
            // succeeded.
            try
            {
                if (!Directory.Exists(sciezkaKatalogu))
                {
                    Directory.CreateDirectory(sciezkaKatalogu);
                }

                XmlSerializer formatter = new XmlSerializer(typeof(List<ProfilImportu>));

                // The StreamWriter truncates any existing file, so the list passed in replaces
                // every profile stored before.
                using (StreamWriter writer = new StreamWriter(sciezkaPlikuXml))
                {
                    formatter.Serialize(writer, profile);
                }
            }
            catch (Exception e)
            {
                MessageBox.Show($"Błąd zapisu profili: {e.Message}", "Błąd", MessageBoxButtons.OK, MessageBoxIcon.Error);
            }
        }

        /// <summary>
        /// Wczytuje profile z dysku
        /// </summary>
        public static List<ProfilImportu> OdczytajProfile()
        {
            // A missing file is treated as normal and gives an empty list without any message.
            if (!File.Exists(sciezkaPlikuXml))
            {
                // Jeśli plik nie istnieje, zwracamy pustą listę
                return new List<ProfilImportu>();
            }

            // Any exception while reading, not only malformed XML, leads to the file being moved
            // aside.
            try
            {
                XmlSerializer formatter = new XmlSerializer(typeof(List<ProfilImportu>));

                using (StreamReader reader = new StreamReader(sciezkaPlikuXml))
                {
                    List<ProfilImportu> profiles =
                        (List<ProfilImportu>)formatter.Deserialize(reader);
                    return profiles;
                }
            }
            catch (Exception e)
            {
                // Nieczytelny plik profili nie może zatrzymać aplikacji. Plik odkładany
                // na bok z rozszerzeniem .uszkodzony, bo pierwsze zapisanie pustej
                // listy nadpisałoby go na zawsze.
                string kopia = sciezkaPlikuXml + ".uszkodzony";
                // File.Move fails when the target exists, so an older copy is deleted first and
                // only the latest unreadable file is kept. Errors here are swallowed so the
                // warning still appears.
                try
                {
                    if (File.Exists(kopia))
                        File.Delete(kopia);
                    File.Move(sciezkaPlikuXml, kopia);
                }
                catch { }

                // Uses a warning icon and carries on with an empty list, unlike the error icon
                // shown on a failed save.
                MessageBox.Show(
                    "Błąd odczytu profili (plik XML może być uszkodzony). Uszkodzony plik " +
                    "został skopiowany jako Profile.xml.uszkodzony, aby uchronić go przed " +
                    "nadpisaniem. Zostanie utworzona nowa pusta lista.\n\n" +
                    $"Szczegóły: {e.Message}",
                    "Błąd", MessageBoxButtons.OK, MessageBoxIcon.Warning);
                // Zwracamy pustą listę
                return new List<ProfilImportu>();
            }
        }

    }
}
