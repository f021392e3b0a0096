using System;
using System.Collections.Generic;
using System.Data;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Runtime.ExceptionServices;
using System.Windows.Forms;
using Mono.Data.Sqlite;
using OfficeOpenXml;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace Subiekt_excel_import.Tests
{
    /// <summary>Katalog testu: baza Subiekta (stand-in), folder aplikacji i ustawienia w katalogu tymczasowym.</summary>
    public static class Srodowisko
    {
        /// <summary>
        /// A new directory for each run, so files from earlier runs never mix in.
        /// </summary>
        public static readonly string Katalog = Path.Combine(Path.GetTempPath(), "subiekt-testy-" + Guid.NewGuid().ToString("N"));

        /// <summary>
        /// Runs before any program code, so settings and data folders resolve under Katalog and not
        /// the user's own.
        /// </summary>
        static Srodowisko()
        {
            Directory.CreateDirectory(Katalog);
            Environment.SetEnvironmentVariable("XDG_CONFIG_HOME", Path.Combine(Katalog, "config"));
            Environment.SetEnvironmentVariable("XDG_DATA_HOME", Path.Combine(Katalog, "data"));
            // okna wyboru pliku Mono zaczynają od pulpitu: musi istnieć
            Environment.SetEnvironmentVariable("XDG_DESKTOP_DIR", Directory.CreateDirectory(Path.Combine(Katalog, "pulpit")).FullName);
        }

        /// <summary>Nowa, pusta baza demo dla następnego uruchomienia okna.</summary>
        public static string NowaBaza()
        {
            // A new file name each time, so every window starts on an empty database.
            string plik = Path.Combine(Katalog, Guid.NewGuid().ToString("N") + ".sqlite");
            Environment.SetEnvironmentVariable("SUBIEKT_GT_BAZA", plik);
            return plik;
        }

        /// <summary>
        /// The GUID prefix keeps two files with the same name apart.
        /// </summary>
        public static string Plik(string nazwa) => Path.Combine(Katalog, Guid.NewGuid().ToString("N") + "-" + nazwa);
    }

    /// <summary>Okno programu utworzone tak jak robi to start (Program.Main) i pokazane; zamykane na końcu testu.</summary>
    public sealed class Okno : IDisposable
    {
        /// <summary>
        /// Touching Katalog forces the Srodowisko static constructor to set the environment before
        /// Wizard is built.
        /// </summary>
        static Okno() { _ = Srodowisko.Katalog; }

        public readonly Wizard W;
        public readonly Dialogi Dialogi = new Dialogi();
        public readonly string Baza;

        public Okno(bool zachowajUstawienia = false, string nip = "demo", string baza = null)
        {
            // Saved settings would otherwise carry over from the previous test.
            if (!zachowajUstawienia)
                Ustawienia().Reset();
            Baza = baza ?? Srodowisko.NowaBaza();
            // Also set when a database is passed in, because NowaBaza may have pointed the
            // variable at another file since.
            Environment.SetEnvironmentVariable("SUBIEKT_GT_BAZA", Baza);
            // The first argument is true when the licence is not valid; "demo" skips the licence
            // service.
            W = new Wizard(!UstawieniaGlobalne.CzyWaznaLicencja(nip), nip);
            W.Show();
            // Lets Load and the first layout run before the test touches controls.
            Application.DoEvents();
        }

        /// <summary>Ustawienia programu (Properties.Settings.Default).</summary>
        public static System.Configuration.ApplicationSettingsBase Ustawienia() => (System.Configuration.ApplicationSettingsBase)
            typeof(Wizard).Assembly.GetType("Subiekt_excel_import.Properties.Settings").GetProperty("Default").GetValue(null);

        public T Pole<T>(string nazwa) => Odbicie.Pole<T>(W, nazwa);
        public object Wywolaj(string nazwa, params object[] argumenty) => Odbicie.Wywolaj(W, nazwa, argumenty);
        /// <summary>
        /// Handlers get a null sender, so only handlers that ignore it can be clicked this way.
        /// </summary>
        public void Kliknij(string handler) => Wywolaj(handler, null, EventArgs.Empty);
        public ComboBox Combo(string nazwa) => Pole<ComboBox>(nazwa);

        /// <summary>Wczytuje plik jak przycisk „Wczytaj”.</summary>
        public void Wczytaj(string plik)
        {
            Pole<TextBox>("textBox1").Text = plik;
            Pole<ComboBox>("arkuszeCombo").Items.Clear();
            Kliknij("wczytajbt_Click");
        }

        /// <summary>Cele kolumn siatki mapowania (kolumna 1).</summary>
        public List<string> Mapowanie() => Pole<DataGridView>("dataGridView1").Rows.Cast<DataGridViewRow>()
            .Select(r => r.Cells[1].Value?.ToString()).ToList();

        /// <summary>
        /// The cell takes the ComboBoxItemData object, not its name; First throws for an unknown
        /// target.
        /// </summary>
        public void Mapuj(int wiersz, string cel) => Pole<DataGridView>("dataGridView1").Rows[wiersz].Cells[1].Value =
            Pole<List<ComboBoxItemData>>("ComboboxLista").First(c => c.Nazwa == cel);

        /// <summary>Przypisuje cel kolumnie z pominięciem sprawdzenia licencji All Inclusive w siatce (test zaczyna za nim).</summary>
        public void MapujZaBlokada(int wiersz, string cel)
        {
            var siatka = Pole<DataGridView>("dataGridView1");
            // Delegates on the same target and method compare equal, so this removes the handler
            // the form subscribed.
            var sprawdzenie = (DataGridViewCellEventHandler)Delegate.CreateDelegate(typeof(DataGridViewCellEventHandler), W, "dataGridView1_CellValueChanged");
            siatka.CellValueChanged -= sprawdzenie;
            Mapuj(wiersz, cel);
            // Added back so later mappings in the same test are checked again.
            siatka.CellValueChanged += sprawdzenie;
        }

        /// <summary>Wiersze raportu (CheckListForm): Lp, Symbol, Nazwa, Status, Opis, analiza…</summary>
        public List<string[]> Raport() => Odbicie.Pole<DataGridView>(W.checkForm, "dataGridView1").Rows.Cast<DataGridViewRow>()
            .Select(r => r.Cells.Cast<DataGridViewCell>().Select(c => c.Value?.ToString()).ToArray()).ToList();

        public void Importuj()
        {
            Kliknij("importBtn_Click");
            Application.DoEvents();
        }

        public List<Dictionary<string, object>> Sql(string zapytanie) => BazaTestu.Sql(Baza, zapytanie);

        public void Dispose()
        {
            try { W.checkForm?.Dispose(); } catch { }
            W.Close();
            W.Dispose();
            // Lets closing finish, and dialogs it queued get handled, while the timer still runs.
            Application.DoEvents();
            Dialogi.Dispose();
            // finalizatory (czcionki, pędzle libgdiplus) kończą się tu, a nie w trakcie rysowania w następnym teście
            GC.Collect();
            GC.WaitForPendingFinalizers();
        }
    }

    public static class BazaTestu
    {
        public static List<Dictionary<string, object>> Sql(string plik, string zapytanie)
        {
            var wynik = new List<Dictionary<string, object>>();
            using (var polaczenie = new SqliteConnection("Data Source=" + plik))
            {
                polaczenie.Open();
                using (var polecenie = new SqliteCommand(zapytanie, polaczenie))
                using (var czytnik = polecenie.ExecuteReader())
                    while (czytnik.Read())
                        wynik.Add(Enumerable.Range(0, czytnik.FieldCount).ToDictionary(czytnik.GetName, czytnik.GetValue));
            }
            return wynik;
        }
    }

    /// <summary>Zamyka okna modalne (komunikaty, okna dialogowe) otwierane w trakcie testu i zapamiętuje ich treść.
    /// Domyślnie klika przycisk OK / Tak; <see cref="Obsluz"/> pozwala testowi obsłużyć okno samemu (zwraca true).</summary>
    public sealed class Dialogi : IDisposable
    {
        /// <summary>
        /// Polls every 40 ms; a modal dialog blocks the test until a tick closes it.
        /// </summary>
        private readonly Timer timer = new Timer { Interval = 40 };
        private readonly Dictionary<Form, DateTime> obsluzone = new Dictionary<Form, DateTime>();
        public readonly List<string> Teksty = new List<string>();
        public Func<Form, bool> Obsluz;

        public Dialogi()
        {
            timer.Tick += (s, e) =>
            {
                // A snapshot, so forms opening or closing cannot break the loop.
                foreach (Form okno in Application.OpenForms.Cast<Form>().ToList())
                {
                    // Only visible modal windows; the main window and non-modal forms are left
                    // alone.
                    if (!okno.Modal || !okno.Visible) continue;
                    // A form already seen is recorded once; later ticks only watch its timeout.
                    if (obsluzone.TryGetValue(okno, out DateTime kiedy))
                    {
                        // okno, które nie zamknęło się po obsłudze, jest zamykane, żeby test nie zawisł
                        if (DateTime.Now - kiedy > TimeSpan.FromSeconds(5))
                        {
                            // A far-future time stops the 5-second close from firing again for
                            // this form.
                            obsluzone[okno] = DateTime.MaxValue.AddDays(-1);
                            Teksty.Add("(zamknięte po czasie) " + okno.Text);
                            okno.BeginInvoke((Action)(() => okno.Close()));
                        }
                        continue;
                    }
                    obsluzone[okno] = DateTime.Now;
                    Teksty.Add(Tekst(okno));
                    // poza zdarzeniem zegara, żeby okna otwarte przez to okno też zostały obsłużone
                    okno.BeginInvoke((Action)(() =>
                    {
                        // Obsluz returning false falls back to the default: OK first, then Yes.
                        if (Obsluz == null || !Obsluz(okno))
                            Zamknij(okno, DialogResult.OK, DialogResult.Yes);
                    }));
                }
            };
            timer.Start();
        }

        public bool Bylo(string fragment) => Teksty.Any(t => t.Contains(fragment));

        /// <summary>Tytuł okna, jego napisy i (dla MessageBox) treść komunikatu.</summary>
        public static string Tekst(Form okno)
        {
            var czesci = new List<string> { okno.Text };
            // Walks from the concrete type up to Form; the private string fields hold the
            // MessageBox text that no control shows.
            for (Type t = okno.GetType(); t != typeof(Form); t = t.BaseType)
                czesci.AddRange(t.GetFields(BindingFlags.Instance | BindingFlags.NonPublic)
                    .Where(f => f.FieldType == typeof(string)).Select(f => (string)f.GetValue(okno)).Where(s => s != null));
            czesci.AddRange(Kontrolki(okno).Select(k => k.Text));
            return string.Join("\n", czesci);
        }

        /// <summary>
        /// Depth-first, with each parent before its children.
        /// </summary>
        public static IEnumerable<Control> Kontrolki(Control rodzic) =>
            rodzic.Controls.Cast<Control>().SelectMany(k => new[] { k }.Concat(Kontrolki(k)));

        public static void Zamknij(Form okno, params DialogResult[] preferowane)
        {
            foreach (DialogResult wynik in preferowane)
            {
                // Follows the order given: the first preferred result with a button wins; after
                // that the AcceptButton, then Close.
                Button przycisk = Kontrolki(okno).OfType<Button>().FirstOrDefault(b => b.DialogResult == wynik);
                if (przycisk != null) { przycisk.PerformClick(); return; }
            }
            if (okno.AcceptButton is Button akceptuj) { akceptuj.PerformClick(); return; }
            okno.Close();
        }

        public static bool KliknijPrzycisk(Form okno, string tekst)
        {
            // Throws if no button has that text; always returns true so it can be Obsluz's result.
            Kontrolki(okno).OfType<Button>().First(b => b.Text == tekst).PerformClick();
            return true;
        }

        /// <summary>Okno wyboru pliku (Mono): wpisuje ścieżkę w pole nazwy pliku i zatwierdza.</summary>
        public static bool WybierzPlik(Form okno, string sciezka)
        {
            // The editable combo box is the file name field; with none it returns false so another
            // handler can try.
            ComboBox nazwa = Kontrolki(okno).OfType<ComboBox>().FirstOrDefault(c => c.DropDownStyle == ComboBoxStyle.DropDown);
            if (nazwa == null) return false;
            nazwa.Text = sciezka;
            ((Button)okno.AcceptButton).PerformClick();
            return true;
        }

        public void Dispose()
        {
            timer.Stop();
            timer.Dispose();
        }
    }

    public static class Odbicie
    {
        private const BindingFlags Wszystkie = BindingFlags.Instance | BindingFlags.Static | BindingFlags.Public | BindingFlags.NonPublic;

        public static T Pole<T>(object obiekt, string nazwa) => (T)Znajdz(obiekt, nazwa).GetValue(obiekt);

        public static void UstawPole(object obiekt, string nazwa, object wartosc) => Znajdz(obiekt, nazwa).SetValue(obiekt, wartosc);

        // pole prywatne może należeć do klasy bazowej
        private static FieldInfo Znajdz(object obiekt, string nazwa)
        {
            // A name found on no type in the chain ends with an exception rather than null.
            for (Type t = obiekt.GetType(); ; t = t.BaseType)
                if (t.GetField(nazwa, Wszystkie) is FieldInfo pole) return pole;
        }

        public static object Wywolaj(object obiekt, string nazwa, params object[] argumenty)
        {
            // Overloads with the same parameter count make Single throw; private methods of base
            // classes are not listed.
            MethodInfo metoda = obiekt.GetType().GetMethods(Wszystkie).Single(m => m.Name == nazwa && m.GetParameters().Length == argumenty.Length);
            // Reflection writes out/ref results back into argumenty.
            try { return metoda.Invoke(obiekt, argumenty); }
            catch (TargetInvocationException e) { ExceptionDispatchInfo.Capture(e.InnerException).Throw(); throw; }
        }
    }

    public static class Pliki
    {
        /// <summary>Skoroszyt .xlsx z arkuszami (nazwa → wiersze, pierwszy wiersz to nagłówek).</summary>
        public static string Xlsx(string nazwa, params (string arkusz, string[][] wiersze)[] arkusze)
        {
            string plik = Srodowisko.Plik(nazwa + ".xlsx");
            using (var pakiet = new ExcelPackage(new FileInfo(plik)))
            {
                foreach (var (arkusz, wiersze) in arkusze)
                {
                    ExcelWorksheet ws = pakiet.Workbook.Worksheets.Add(arkusz);
                    // Cells are 1-based in EPPlus, hence the +1 on both row and column.
                    for (int r = 0; r < wiersze.Length; r++)
                        for (int c = 0; c < wiersze[r].Length; c++)
                            ws.Cells[r + 1, c + 1].Value = wiersze[r][c];
                }
                pakiet.Save();
            }
            return plik;
        }

        /// <summary>
        /// A workbook with one sheet, "Arkusz1".
        /// </summary>
        public static string Xlsx(string nazwa, params string[][] wiersze) => Xlsx(nazwa, ("Arkusz1", wiersze));

        public static string[] W(params string[] komorki) => komorki;
    }
}
