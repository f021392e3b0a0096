// Zastępnik (stand-in) Sfery — COM-owego API Subiekta GT firmy InsERT (przestrzeń nazw InsERT).
// Subiekt GT jest programem-gospodarzem; ten zastępnik pozwala uruchomić kod programu bez niego:
// GT.Uruchom otwiera mały plik SQLite (zakładany ze skryptu baza.sql) i daje obiekt Subiekt.
// Tylko elementy, które program wywołuje. Interfejsy DanePodmiotu, Aplikacja, IWcDokument oraz
// wyliczenia AutentykacjaEnum i FormaDokumentuEnum są w src (Subiekt_GT.cs, Subiekt_GT_dokumenty.cs).
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using Mono.Data.Sqlite;

namespace InsERT
{
    /// <summary>Obiekt Sfery (interfejs bazowy).</summary>
    public interface _Obiekt
    {
    }

    /// <summary>Aplikacja uruchomiona przez GT (interfejs bazowy).</summary>
    public interface _GTA
    {
    }

    /// <summary>Baza danych podmiotu.</summary>
    public interface Baza
    {
        ADODB.Connection Polaczenie { get; }
    }

    public enum ProduktEnum
    {
        gtaProduktSubiekt = 1
    }

    /// <summary>Dodatki Sfery (w programie tworzone przez COM po identyfikatorze klasy — pod Mono niedostępne).</summary>
    public interface Dodatki
    {
        string Szyfruj(string haslo);
    }

    /// <summary>Punkt wejścia Sfery: parametry logowania i uruchomienie Subiekta na bazie.</summary>
    public class GT
    {
        public ProduktEnum Produkt { get; set; }
        public string Serwer { get; set; }
        /// <summary>Plik bazy (ścieżka albo nazwa; bez rozszerzenia dostaje „.sqlite”, względna — obok programu).</summary>
        public string Baza { get; set; }
        public AutentykacjaEnum Autentykacja { get; set; }
        public string Uzytkownik { get; set; }
        public string UzytkownikHaslo { get; set; }
        public string Operator { get; set; }
        public string OperatorHaslo { get; set; }

        /// <summary>Otwiera bazę: gt.Baza, inaczej zmienna środowiskowa SUBIEKT_GT_BAZA, inaczej subiekt_gt.sqlite obok programu.</summary>
        public object Uruchom(int opcje, int tryb)
        {
            if (Produkt != ProduktEnum.gtaProduktSubiekt)
                throw new InvalidOperationException("Nie wybrano produktu Subiekt (GT.Produkt).");
            // Serwer, Autentykacja, Uzytkownik and UzytkownikHaslo are never read here. Sfera
            // itself logs in with them to the SQL Server instance named by Serwer. In this stub,
            // Baza is only a local SQLite file name. For example, "firma" becomes firma.sqlite
            // next to the program, and BazaDanych builds it from the embedded baza.sql script if
            // it does not exist.
            string plik = !string.IsNullOrWhiteSpace(Baza) ? Baza.Trim()
                : Environment.GetEnvironmentVariable("SUBIEKT_GT_BAZA") ?? "subiekt_gt.sqlite";
            if (!Path.HasExtension(plik))
                plik += ".sqlite";
            plik = Path.GetFullPath(Path.Combine(AppDomain.CurrentDomain.BaseDirectory, plik));
            return new Subiekt(new BazaDanych(plik), Operator);
        }
    }

    /// <summary>Subiekt GT uruchomiony na bazie podmiotu.</summary>
    public class Subiekt : Aplikacja
    {
        internal readonly BazaDanych Db;
        private int magazynId;

        internal Subiekt(BazaDanych db, string nazwaOperatora)
        {
            Db = db;
            // The operator lookup ignores OperatorHaslo, unlike Sfera, which rejects a wrong
            // operator password. An empty Operator picks the user with the lowest uz_Id. Any other
            // value matches uz_Nazwisko, or "uz_Imie uz_Nazwisko", without regard to case.
            var op = Db.Wiersz("SELECT uz_Imie, uz_Nazwisko FROM pd_Uzytkownik WHERE @p0 = '' OR uz_Nazwisko = @p0 COLLATE NOCASE " +
                "OR TRIM(uz_Imie || ' ' || uz_Nazwisko) = @p0 COLLATE NOCASE ORDER BY uz_Id", (nazwaOperatora ?? "").Trim())
                ?? throw new ArgumentException("Nie znaleziono operatora: " + nazwaOperatora);
            OperatorNazwa = (op.Pole("uz_Imie", "") + " " + op.Pole("uz_Nazwisko", "")).Trim();
            magazynId = Convert.ToInt32(Db.Skalar("SELECT MIN(mag_Id) FROM sl_Magazyn") ?? 0);
            SuDokumentyManager = new SuDokumentyManager(this);
            TowaryManager = new TowaryManager(this);
            KontrahenciManager = new KontrahenciManager(this);
            InwentaryzacjaManager = new InwentaryzacjaManager(this);
        }

        public Baza Baza => Db;
        public Okno Okno { get; } = new Okno();
        public DanePodmiotu DanePodmiotu => new Podmiot(Db.Wiersz("SELECT pd_Id, pd_Nazwa, pd_NIP FROM pd__Podmiot ORDER BY pd_Id"));
        public string OperatorNazwa { get; }
        public string PodmiotNazwa => DanePodmiotu.Nazwa;
        public string Wersja => "1.0 (zastępnik Sfery, SQLite)";

        /// <summary>Magazyn, na którym powstają nowe dokumenty.</summary>
        public int MagazynId
        {
            get => magazynId;
            set
            {
                if (Db.Skalar("SELECT mag_Id FROM sl_Magazyn WHERE mag_Id = @p0", value) == null)
                    throw new ArgumentException("Nie ma magazynu o identyfikatorze " + value);
                magazynId = value;
            }
        }

        public SuDokumentyManager SuDokumentyManager { get; }
        public TowaryManager TowaryManager { get; }
        public KontrahenciManager KontrahenciManager { get; }
        public InwentaryzacjaManager InwentaryzacjaManager { get; }

        /// <summary>
        /// In this stub, Zakoncz only closes the SQLite connection. In Sfera it shuts down the
        /// running Subiekt instance.
        /// </summary>
        public void Zakoncz() => Db.Polaczenie.Close();

        /// <summary>Stawka VAT (w procentach) wg identyfikatora ze słownika sl_StawkaVAT.</summary>
        internal decimal StawkaVat(int vatId) =>
            Db.Skalar("SELECT vat_Stawka FROM sl_StawkaVAT WHERE vat_Id = @p0", vatId) as decimal?
            ?? throw new ArgumentException("Nie ma stawki VAT o identyfikatorze " + vatId);
    }

    public class Okno
    {
        /// <summary>
        /// Setting Widoczne changes nothing on screen in this stub. In Sfera it shows or hides the
        /// Subiekt main window.
        /// </summary>
        public bool Widoczne { get; set; } = true;
    }

    /// <summary>Dane podmiotu (firmy) z tabeli pd__Podmiot.</summary>
    public class Podmiot : DanePodmiotu
    {
        internal Podmiot(Dictionary<string, object> w)
        {
            Identyfikator = w.Pole<int>("pd_Id");
            Nazwa = w.Pole<string>("pd_Nazwa");
            NIP = w.Pole<string>("pd_NIP");
        }

        public object Identyfikator { get; }
        public string NIP { get; }
        public string Nazwa { get; }
    }

    public class KontrahenciManager
    {
        private readonly Subiekt sub;

        internal KontrahenciManager(Subiekt sub) => this.sub = sub;

        public bool Istnieje(object symbol) => Znajdz(symbol) != null;

        /// <summary>Kontrahent wg symbolu (albo identyfikatora); nieznany — wyjątek.</summary>
        public Kontrahent Wczytaj(object symbol) =>
            new Kontrahent(Znajdz(symbol) ?? throw new ArgumentException("Nie znaleziono kontrahenta: " + symbol));

        private Dictionary<string, object> Znajdz(object klucz)
        {
            const string sql = "SELECT kh_Id FROM kh__Kontrahent WHERE ";
            if (klucz is string s)
                return sub.Db.Wiersz(sql + "kh_Symbol = @p0 COLLATE NOCASE", s.Trim());
            return klucz == null || klucz is DBNull ? null : sub.Db.Wiersz(sql + "kh_Id = @p0", Convert.ToInt32(klucz));
        }
    }

    public class Kontrahent
    {
        internal Kontrahent(Dictionary<string, object> w) => Identyfikator = w.Pole<int>("kh_Id");

        public int Identyfikator { get; }

        public void Zamknij()
        {
        }
    }

    /// <summary>Plik bazy SQLite: połączenie ADODB i proste polecenia z parametrami @p0, @p1...</summary>
    public class BazaDanych : Baza
    {
        private SqliteTransaction transakcja;

        internal BazaDanych(string plik)
        {
            bool nowa = !File.Exists(plik);
            Polaczenie = new ADODB.Connection(plik);
            if (nowa)
            {
                var asm = typeof(BazaDanych).Assembly;
                string zasob = asm.GetManifestResourceNames().First(n => n.EndsWith("baza.sql", StringComparison.Ordinal));
                using (var czytnik = new StreamReader(asm.GetManifestResourceStream(zasob)))
                    Wykonaj(czytnik.ReadToEnd());
            }
        }

        public ADODB.Connection Polaczenie { get; }

        private SqliteCommand Polecenie(string sql, object[] p)
        {
            SqliteCommand c = Polaczenie.Sqlite.CreateCommand();
            c.CommandText = sql;
            c.Transaction = transakcja;
            for (int i = 0; i < p.Length; i++)
                c.Parameters.AddWithValue("@p" + i, p[i] is Enum ? Convert.ToInt32(p[i]) : p[i] ?? DBNull.Value);
            return c;
        }

        internal int Wykonaj(string sql, params object[] p)
        {
            using (SqliteCommand c = Polecenie(sql, p))
                return c.ExecuteNonQuery();
        }

        internal List<Dictionary<string, object>> Wiersze(string sql, params object[] p)
        {
            var wynik = new List<Dictionary<string, object>>();
            using (SqliteCommand c = Polecenie(sql, p))
            using (SqliteDataReader r = c.ExecuteReader())
                while (r.Read())
                {
                    var w = new Dictionary<string, object>(StringComparer.OrdinalIgnoreCase);
                    for (int i = 0; i < r.FieldCount; i++)
                        w[r.GetName(i)] = ADODB.Field.Konwertuj(r.GetValue(i), r.GetDataTypeName(i));
                    wynik.Add(w);
                }
            return wynik;
        }

        internal Dictionary<string, object> Wiersz(string sql, params object[] p) => Wiersze(sql, p).FirstOrDefault();

        /// <summary>Pierwsza wartość pierwszego wiersza; brak wiersza albo NULL — null.</summary>
        internal object Skalar(string sql, params object[] p)
        {
            object v = Wiersz(sql, p)?.Values.First();
            return v is DBNull ? null : v;
        }

        /// <summary>Wstawia (id = 0) albo poprawia wiersz; pary: nazwa kolumny, wartość. Zwraca identyfikator.</summary>
        internal int ZapiszWiersz(string tabela, string kolumnaId, int id, params object[] pary)
        {
            var kolumny = Enumerable.Range(0, pary.Length / 2).Select(i => (string)pary[2 * i]).ToList();
            object[] wartosci = Enumerable.Range(0, pary.Length / 2).Select(i => pary[2 * i + 1]).ToArray();
            if (id > 0)
            {
                Wykonaj($"UPDATE {tabela} SET {string.Join(", ", kolumny.Select((k, i) => k + " = @p" + i))} WHERE {kolumnaId} = {id}", wartosci);
                return id;
            }
            Wykonaj($"INSERT INTO {tabela} ({string.Join(", ", kolumny)}) VALUES ({string.Join(", ", kolumny.Select((k, i) => "@p" + i))})", wartosci);
            return Convert.ToInt32(Skalar("SELECT last_insert_rowid()"));
        }

        /// <summary>Kolejny numer dokumentu danego typu w roku.</summary>
        internal int NastepnyNumer(string typ, int rok) =>
            Convert.ToInt32(Skalar("SELECT MAX(dok_Nr) FROM dok__Dokument WHERE dok_Typ = @p0 AND dok_Rok = @p1", typ, rok) ?? 0) + 1;

        internal void WTransakcji(Action dzialanie)
        {
            transakcja = Polaczenie.Sqlite.BeginTransaction();
            try
            {
                dzialanie();
                transakcja.Commit();
            }
            catch
            {
                transakcja.Rollback();
                throw;
            }
            finally
            {
                transakcja = null;
            }
        }
    }

    /// <summary>Drobne przeliczenia wspólne dla zastępnika.</summary>
    internal static class Pomoc
    {
        internal static T Pole<T>(this Dictionary<string, object> w, string kolumna, T domyslna = default(T)) =>
            w != null && w.TryGetValue(kolumna, out object v) && v is T t ? t : domyslna;

        internal static decimal D(object v) =>
            v == null || v is DBNull ? 0m : Convert.ToDecimal(v, CultureInfo.InvariantCulture);

        internal static decimal R2(decimal v) => Math.Round(v, 2, MidpointRounding.AwayFromZero);

        internal static decimal R4(decimal v) => Math.Round(v, 4, MidpointRounding.AwayFromZero);

        /// <summary>Identyfikator z VARIANT-u: int albo DBNull (brak).</summary>
        internal static object JakoId(object v) =>
            v == null || v is DBNull || Convert.ToInt32(v, CultureInfo.InvariantCulture) < 1 ? (object)DBNull.Value : Convert.ToInt32(v, CultureInfo.InvariantCulture);

        internal static object Data(object v) =>
            v == null || v is DBNull ? (object)DBNull.Value : Convert.ToDateTime(v, CultureInfo.CurrentCulture);
    }

    /// <summary>Proste okna zastępujące okna Subiekta.</summary>
    internal static class OknoSfery
    {
        /// <summary>Okno z treścią obiektu; przycisk „Zapisz” wywołuje <paramref name="zapisz"/> (null — bez przycisku).</summary>
        internal static void Pokaz(string tytul, string tresc, Action zapisz)
        {
            var tekst = new TextBox { Multiline = true, ReadOnly = true, ScrollBars = ScrollBars.Both, WordWrap = false, Text = tresc };
            Okno(tytul, tekst, zapisz == null ? null : "Zapisz", "Zamknij", f =>
            {
                try
                {
                    zapisz();
                    return true;
                }
                catch (Exception ex)
                {
                    MessageBox.Show(f, ex.Message, "Nie zapisano", MessageBoxButtons.OK, MessageBoxIcon.Warning);
                    return false;
                }
            });
        }

        /// <summary>Lista do wyboru; zwraca numery wybranych pozycji albo null.</summary>
        internal static int[] Wybierz(string tytul, IEnumerable<string> pozycje, bool wiele)
        {
            var lista = new ListBox { SelectionMode = wiele ? SelectionMode.MultiExtended : SelectionMode.One };
            lista.Items.AddRange(pozycje.Cast<object>().ToArray());
            bool wybrano = Okno(tytul, lista, "Wybierz", "Anuluj", f => true);
            return wybrano && lista.SelectedIndices.Count > 0 ? lista.SelectedIndices.Cast<int>().ToArray() : null;
        }

        private static bool Okno(string tytul, Control tresc, string tak, string nie, Func<Form, bool> przyTak)
        {
            using (var f = new Form { Text = tytul, Width = 820, Height = 500, StartPosition = FormStartPosition.CenterScreen })
            {
                tresc.Dock = DockStyle.Fill;
                tresc.Font = new Font(FontFamily.GenericMonospace, 9f);
                var panel = new FlowLayoutPanel { Dock = DockStyle.Bottom, Height = 40, FlowDirection = FlowDirection.RightToLeft };
                var anuluj = new Button { Text = nie, DialogResult = DialogResult.Cancel };
                panel.Controls.Add(anuluj);
                if (tak != null)
                {
                    var przycisk = new Button { Text = tak };
                    przycisk.Click += (s, e) => { if (przyTak(f)) f.DialogResult = DialogResult.OK; };
                    panel.Controls.Add(przycisk);
                }
                f.Controls.Add(tresc);
                f.Controls.Add(panel);
                f.CancelButton = anuluj;
                return f.ShowDialog() == DialogResult.OK;
            }
        }
    }
}
