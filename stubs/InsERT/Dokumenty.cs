// Zastępnik (stand-in) Sfery Subiekta GT: dokumenty handlowo-magazynowe (SuDokumentyManager, SuDokument,
// SuPozycje, SuPozycja, dostawy) nad tabelami dok__Dokument, dok_Pozycja i pw_Dane.
// Właściwości typu VARIANT w Sferze są tu typu dynamic; kwoty trzymane jako decimal, zaokrąglane do groszy.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using static InsERT.Pomoc;

namespace InsERT
{
    public class SuDokumentyManager
    {
        private readonly Subiekt sub;

        internal SuDokumentyManager(Subiekt sub) => this.sub = sub;

        public SuDokument DodajFS() => new SuDokument(sub, "FS");
        public SuDokument DodajFSz() => new SuDokument(sub, "FSz");
        public SuDokument DodajFZ() => new SuDokument(sub, "FZ");
        public SuDokument DodajFM() => new SuDokument(sub, "FM");
        public SuDokument DodajRZ() => new SuDokument(sub, "RZ");
        public SuDokument DodajRS() => new SuDokument(sub, "RS");
        public SuDokument DodajPZ() => new SuDokument(sub, "PZ");
        public SuDokument DodajPZv() => new SuDokument(sub, "PZv");
        public SuDokument DodajWZ() => new SuDokument(sub, "WZ");
        public SuDokument DodajWZv() => new SuDokument(sub, "WZv");
        public SuDokument DodajPW() => new SuDokument(sub, "PW");
        public SuDokument DodajRW() => new SuDokument(sub, "RW");
        public SuDokument DodajZK() => new SuDokument(sub, "ZK");
        public SuDokument DodajZKzal() => new SuDokument(sub, "ZKzal");
        public SuDokument DodajZD() => new SuDokument(sub, "ZD");
        public SuDokument DodajPA() => new SuDokument(sub, "PA");
        public SuDokument DodajPAi() => new SuDokument(sub, "PAi");
        public SuDokument DodajMM() => new SuDokument(sub, "MM");

        /// <summary>Wczytuje zapisany dokument z pozycjami.</summary>
        public SuDokument Wczytaj(object id)
        {
            var w = sub.Db.Wiersz("SELECT * FROM dok__Dokument WHERE dok_Id = @p0 AND dok_Typ <> 'IW'", Convert.ToInt32(id))
                ?? throw new ArgumentException("Nie znaleziono dokumentu o identyfikatorze " + id);
            return new SuDokument(sub, w);
        }

        public SuDokumentyLista Wybierz() => new SuDokumentyLista(sub);
    }

    /// <summary>Lista zapisanych dokumentów do wyboru.</summary>
    public class SuDokumentyLista
    {
        private readonly Subiekt sub;
        private object[] zaznaczone;

        internal SuDokumentyLista(Subiekt sub) => this.sub = sub;

        public bool MultiSelekcja { get; set; } = true;

        public void Wyswietl()
        {
            var wiersze = sub.Db.Wiersze("SELECT d.dok_Id, d.dok_NrPelny, d.dok_DataWyst, k.kh_Symbol, d.dok_WartBrutto, d.dok_Waluta " +
                "FROM dok__Dokument d LEFT JOIN kh__Kontrahent k ON k.kh_Id = d.dok_PlatnikId WHERE d.dok_Typ <> 'IW' ORDER BY d.dok_Id DESC");
            int[] wybrane = OknoSfery.Wybierz("Dokumenty", wiersze.Select(w =>
                $"{w.Pole("dok_NrPelny", ""),-16} {w.Pole<DateTime>("dok_DataWyst"):yyyy-MM-dd}  {w.Pole("kh_Symbol", ""),-12} " +
                $"{w.Pole<decimal>("dok_WartBrutto"),12:N2} {w.Pole("dok_Waluta", "")}"), MultiSelekcja);
            zaznaczone = wybrane?.Select(i => (object)wiersze[i].Pole<int>("dok_Id")).ToArray();
        }

        /// <summary>Identyfikatory wybranych dokumentów; null, gdy nic nie wybrano.</summary>
        public object[] ZaznaczoneId() => zaznaczone;
    }

    public class SuDokument
    {
        // typ: typ obiektu pól własnych (pw_Pole.pwp_TypObiektu), kierunek magazynowy (1 przychód, -1 rozchód, 0 bez ruchu)
        private static readonly Dictionary<string, int[]> Typy = new Dictionary<string, int[]>
        {
            ["FS"] = new[] { -2, -1 }, ["FSz"] = new[] { -33, 0 }, ["FZ"] = new[] { -1, 1 }, ["FM"] = new[] { -135, -1 },
            ["RZ"] = new[] { -29, 1 }, ["RS"] = new[] { -28, -1 }, ["PZ"] = new[] { -3, 1 }, ["PZv"] = new[] { -43, 1 },
            ["WZ"] = new[] { -4, -1 }, ["WZv"] = new[] { -45, -1 }, ["PW"] = new[] { -5, 1 }, ["RW"] = new[] { -6, -1 },
            ["ZK"] = new[] { -8, 0 }, ["ZKzal"] = new[] { -8, 0 }, ["ZD"] = new[] { -7, 0 }, ["PA"] = new[] { -9, -1 },
            ["PAi"] = new[] { -16, -1 }, ["MM"] = new[] { -27, -1 }, ["IW"] = new[] { 0, 0 }
        };
        private static readonly string[] Faktury = { "FS", "FSz", "FZ", "FM" };
        private static readonly string[] BezKontrahenta = { "PA", "PW", "RW", "MM", "IW" };
        private static readonly string[] KolumnyTekstowe = { "dok_NrPelny", "dok_NrPelnyOryg", "dok_Tytul", "dok_Podtytul", "dok_Uwagi",
            "dok_Odebral", "dok_FlagaNazwa", "dok_FlagaKomentarz", "dok_NrKSeF" };
        private static readonly string[] KolumnyDat = { "dok_DataWyst", "dok_DataOtrzym", "dok_DataMag", "dok_DataSprzedazy", "dok_DataZakDostawy" };

        internal readonly Subiekt Sub;
        internal readonly string Typ;
        internal int Id;
        private bool zamkniety;
        // Nagłówek: wartości kolumn wiersza dok__Dokument — Zapisz zapisuje, a Wczytaj odtwarza ten sam słownik.
        private readonly Dictionary<string, object> n = new Dictionary<string, object>(StringComparer.OrdinalIgnoreCase);
        private readonly Dictionary<int, object> polaWlasne = new Dictionary<int, object>();

        internal SuDokument(Subiekt sub, string typ)
        {
            Sub = sub;
            Typ = typ;
            Pozycje = new SuPozycje(this);
            foreach (string k in KolumnyTekstowe)
                n[k] = "";
            foreach (string k in KolumnyDat)
                n[k] = DateTime.Today;
            n["dok_Typ"] = typ;
            n["dok_MagId"] = sub.MagazynId;
            n["dok_PlatnikId"] = n["dok_OdbiorcaId"] = n["dok_KatId"] = n["dok_DataKSeF"] = DBNull.Value;
            n["dok_Status"] = 1;
            n["dok_LiczonyOdBrutto"] = typ == "PA" || typ == "PAi";
            n["dok_FormaDokumentu"] = n["dok_RodzajOperacjiVat"] = 0;
            n["dok_Waluta"] = "PLN";
            n["dok_WalutaKurs"] = 1m;
        }

        internal SuDokument(Subiekt sub, Dictionary<string, object> w) : this(sub, w.Pole<string>("dok_Typ"))
        {
            foreach (var k in w)
                n[k.Key] = k.Value;
            Id = w.Pole<int>("dok_Id");
            n.Remove("dok_Id");
            foreach (var p in Sub.Db.Wiersze("SELECT o.*, t.tw_Symbol, t.tw_Akcyza, t.tw_AkcyzaKwota FROM dok_Pozycja o " +
                "LEFT JOIN tw__Towar t ON t.tw_Id = o.ob_TowId WHERE o.ob_DokHanId = @p0 ORDER BY o.ob_Lp", Id))
                Pozycje.Lista.Add(new SuPozycja(this, p));
            foreach (var p in Sub.Db.Wiersze("SELECT d.pwd_IdPola, d.pwd_Wartosc, p.pwp_Typ FROM pw_Dane d " +
                "JOIN pw_Pole p ON p.pwp_Id = d.pwd_IdPola WHERE d.pwd_IdObiektu = @p0", Id))
                polaWlasne[p.Pole<int>("pwd_IdPola")] = WartoscPola(p.Pole<int>("pwp_Typ"), p["pwd_Wartosc"]);
            Przelicz();
        }

        private string Tekst(string kolumna) => n.Pole(kolumna, "");

        internal int Kierunek => Typy[Typ][1];
        internal bool Brutto => n.Pole<bool>("dok_LiczonyOdBrutto");
        internal int MagazynId => n.Pole<int>("dok_MagId");

        public bool AutoPrzeliczanie { get; set; } = true;
        /// <summary>Zastępnik nie prowadzi asortymentu powiązanego — flaga jest tylko zapamiętywana.</summary>
        public bool PominAsortymentPowiazany { get; set; }
        public bool LiczonyOdCenNetto { get => !Brutto; set => UstawTryb(!value); }
        public bool LiczonyOdCenBrutto { get => Brutto; set => UstawTryb(value); }

        public dynamic KontrahentId { get => n["dok_PlatnikId"]; set => n["dok_PlatnikId"] = JakoId((object)value); }
        public dynamic OdbiorcaId { get => n["dok_OdbiorcaId"]; set => n["dok_OdbiorcaId"] = JakoId((object)value); }
        public dynamic DataWystawienia { get => n["dok_DataWyst"]; set => n["dok_DataWyst"] = Data((object)value); }
        public dynamic DataOtrzymania { get => n["dok_DataOtrzym"]; set => n["dok_DataOtrzym"] = Data((object)value); }
        public dynamic DataMagazynowa { get => n["dok_DataMag"]; set => n["dok_DataMag"] = Data((object)value); }
        public dynamic DataSprzedazy { get => n["dok_DataSprzedazy"]; set => n["dok_DataSprzedazy"] = Data((object)value); }
        public dynamic DataZakonczeniaDostawy { get => n["dok_DataZakDostawy"]; set => n["dok_DataZakDostawy"] = Data((object)value); }
        public string NumerOryginalny { get => Tekst("dok_NrPelnyOryg"); set => n["dok_NrPelnyOryg"] = value ?? ""; }
        /// <summary>Pełny numer, np. „FZ 3/2026”; pusty, dopóki dokument nie jest zapisany.</summary>
        public string NumerPelny => Tekst("dok_NrPelny");
        public dynamic Identyfikator => Id > 0 ? (object)Id : DBNull.Value;

        public FormaDokumentuEnum FormaDokumentu
        {
            get => (FormaDokumentuEnum)n.Pole<int>("dok_FormaDokumentu");
            set => n["dok_FormaDokumentu"] = Faktury.Contains(Typ) ? (int)value
                : throw new InvalidOperationException("Dokument " + Typ + " nie ma formy dokumentu (tylko faktury).");
        }

        /// <summary>1 — dokument wykonany (ze skutkiem magazynowym), 0/false — wycofany.</summary>
        public dynamic StatusDokumentu { get => n["dok_Status"]; set => n["dok_Status"] = Convert.ToInt32((object)value); }
        public int TransakcjaRodzajOperacjiVat { get => n.Pole<int>("dok_RodzajOperacjiVat"); set => n["dok_RodzajOperacjiVat"] = value; }

        public string WalutaSymbol
        {
            get => Tekst("dok_Waluta");
            set
            {
                string s = (value ?? "").Trim().ToUpperInvariant();
                if (Sub.Db.Skalar("SELECT wl_Id FROM sl_Waluta WHERE wl_Symbol = @p0", s) == null)
                    throw new ArgumentException("Nie ma waluty " + value);
                n["dok_Waluta"] = s;
                if (s == "PLN")
                    n["dok_WalutaKurs"] = 1m;
            }
        }

        public dynamic WalutaKurs
        {
            get => n["dok_WalutaKurs"];
            set => n["dok_WalutaKurs"] = D((object)value) > 0 ? R4(D((object)value)) : throw new ArgumentException("Kurs waluty musi być dodatni.");
        }

        /// <summary>Kurs waluty dokumentu z bazy (sl_Waluta.wl_Kurs).</summary>
        public void PobierzKursWalutyWgParametrow() =>
            WalutaKurs = Sub.Db.Skalar("SELECT wl_Kurs FROM sl_Waluta WHERE wl_Symbol = @p0", WalutaSymbol) as decimal?
                ?? throw new InvalidOperationException("Brak kursu waluty " + WalutaSymbol + " w bazie.");

        public string Tytul { get => Tekst("dok_Tytul"); set => n["dok_Tytul"] = value ?? ""; }
        public string Podtytul { get => Tekst("dok_Podtytul"); set => n["dok_Podtytul"] = value ?? ""; }
        public string Uwagi { get => Tekst("dok_Uwagi"); set => n["dok_Uwagi"] = value ?? ""; }
        public string Odebral { get => Tekst("dok_Odebral"); set => n["dok_Odebral"] = value ?? ""; }
        public dynamic KategoriaId { get => n["dok_KatId"]; set => n["dok_KatId"] = JakoId((object)value); }

        /// <summary>Flaga własna dokumentu (grupy flag 4..13).</summary>
        public string FlagaNazwa
        {
            get => Tekst("dok_FlagaNazwa");
            set
            {
                string f = (value ?? "").Trim();
                if (f.Length > 0 && Sub.Db.Skalar("SELECT flg_Id FROM fl__Flagi WHERE flg_Text = @p0 COLLATE NOCASE AND flg_IdGrupy BETWEEN 4 AND 13", f) == null)
                    throw new ArgumentException("Nie ma flagi własnej dokumentów: " + f);
                n["dok_FlagaNazwa"] = f;
            }
        }

        public string FlagaKomentarz { get => Tekst("dok_FlagaKomentarz"); set => n["dok_FlagaKomentarz"] = value ?? ""; }

        /// <summary>Numer KSeF faktury zakupu wraz z datą.</summary>
        public void PrzypiszNumerKSeF(string numer, DateTime data)
        {
            if (Typ != "FZ")
                throw new InvalidOperationException("Numer KSeF przypisuje się tylko fakturze zakupu (FZ).");
            if (string.IsNullOrWhiteSpace(numer))
                throw new ArgumentException("Pusty numer KSeF.");
            n["dok_NrKSeF"] = numer.Trim();
            n["dok_DataKSeF"] = data;
        }

        public SuPozycje Pozycje { get; }

        /// <summary>Ustawia wartość pola własnego dokumentu wg definicji z pw_Pole; null/DBNull usuwa wartość.</summary>
        public void UstawPoleWlasne(int idPola, object wartosc)
        {
            var p = Sub.Db.Wiersz("SELECT pwp_TypObiektu, pwp_Nazwa, pwp_Typ, pwp_IdSlownika, pwp_Format FROM pw_Pole WHERE pwp_Id = @p0", idPola)
                ?? throw new ArgumentException("Nie ma pola własnego o identyfikatorze " + idPola);
            string nazwa = p.Pole("pwp_Nazwa", "");
            if (p.Pole<int>("pwp_TypObiektu") != Typy[Typ][0])
                throw new ArgumentException($"Pole własne „{nazwa}” nie należy do dokumentów {Typ}.");
            if (wartosc == null || wartosc is DBNull)
            {
                polaWlasne.Remove(idPola);
                return;
            }
            object w = WartoscPola(p.Pole<int>("pwp_Typ"), wartosc);
            int dlugosc = p.Pole<int>("pwp_Format");
            if (w is string tekst && dlugosc > 0 && tekst.Length > dlugosc)
                throw new ArgumentException($"Pole własne „{nazwa}” przyjmuje najwyżej {dlugosc} znaków.");
            if (p.Pole<int>("pwp_Typ") == 5 && Sub.Db.Skalar("SELECT sw_Id FROM sl_Wlasny WHERE sw_Id = @p0 AND sw_SlownikId = @p1", w, p.Pole<int>("pwp_IdSlownika")) == null)
                throw new ArgumentException($"Nie ma pozycji {w} w słowniku pola „{nazwa}”.");
            polaWlasne[idPola] = w;
        }

        // typy pól: 1 data, 2 liczba, 3 tekst, 4 kwota, 5 słownik, 6 SQL, 7 flaga
        private static object WartoscPola(int typ, object v)
        {
            CultureInfo c = CultureInfo.InvariantCulture;
            switch (typ)
            {
                case 1: return Convert.ToDateTime(v, CultureInfo.CurrentCulture);
                case 2: case 5: case 6: return Convert.ToInt32(v, c);
                case 4: return R2(Convert.ToDecimal(v, c));
                case 7: return Convert.ToBoolean(v, c);
                default: return Convert.ToString(v, c);
            }
        }

        private void UstawTryb(bool odBrutto)
        {
            n["dok_LiczonyOdBrutto"] = odBrutto;
            foreach (SuPozycja p in Pozycje)
                p.Przelicz();
        }

        /// <summary>Przelicza pozycje i sumy; VAT liczony od sumy wartości w każdej stawce.</summary>
        public void Przelicz()
        {
            decimal netto = 0m, vat = 0m, brutto = 0m;
            foreach (var grupa in Pozycje.Lista.GroupBy(p => p.Stawka))
            {
                foreach (SuPozycja p in grupa)
                    p.Przelicz();
                decimal s = grupa.Key / 100m, sumaNetto = grupa.Sum(p => p.WNettoPo), sumaBrutto = grupa.Sum(p => p.WBruttoPo);
                decimal v = Brutto ? R2(sumaBrutto * s / (1 + s)) : R2(sumaNetto * s);
                vat += v;
                netto += Brutto ? sumaBrutto - v : sumaNetto;
                brutto += Brutto ? sumaBrutto : sumaNetto + v;
            }
            n["dok_WartNetto"] = netto;
            n["dok_WartVat"] = vat;
            n["dok_WartBrutto"] = brutto;
        }

        /// <summary>Zapisuje dokument z pozycjami i polami własnymi; nowy dostaje identyfikator i numer (kolejny w typie i roku).</summary>
        public void Zapisz()
        {
            if (zamkniety)
                throw new InvalidOperationException("Dokument został zamknięty.");
            if (Pozycje.Liczba == 0)
                throw new InvalidOperationException("Dokument nie zawiera żadnej pozycji.");
            if (n["dok_PlatnikId"] is DBNull && !BezKontrahenta.Contains(Typ))
                throw new InvalidOperationException("Dokument " + Typ + " wymaga wskazania kontrahenta.");
            if (!(n["dok_DataWyst"] is DateTime dataWyst))
                throw new InvalidOperationException("Brak daty wystawienia.");
            Przelicz();
            Sub.Db.WTransakcji(() =>
            {
                if (Id == 0)
                {
                    // Unlike Subiekt GT, which numbers documents by its configurable numbering
                    // schemes, this stub only takes the next number for the type and year from
                    // NastepnyNumer and builds the full number as type, number and year, e.g. "FZ
                    // 3/2026".
                    int nr = Sub.Db.NastepnyNumer(Typ, dataWyst.Year);
                    n["dok_Nr"] = nr;
                    n["dok_Rok"] = dataWyst.Year;
                    n["dok_NrPelny"] = $"{Typ} {nr}/{dataWyst.Year}";
                }
                Id = Sub.Db.ZapiszWiersz("dok__Dokument", "dok_Id", Id, n.SelectMany(k => new[] { k.Key, k.Value }).ToArray());
                int lp = 0;
                foreach (SuPozycja p in Pozycje)
                    p.Zapisz(++lp);
                Sub.Db.Wykonaj("DELETE FROM pw_Dane WHERE pwd_IdObiektu = @p0", Id);
                foreach (var pole in polaWlasne)
                    Sub.Db.Wykonaj("INSERT INTO pw_Dane (pwd_IdObiektu, pwd_IdPola, pwd_Wartosc) VALUES (@p0, @p1, @p2)", Id, pole.Key, pole.Value);
            });
        }

        /// <summary>Okno dokumentu z jego treścią (nagłówek, pola własne, pozycje) i przyciskiem „Zapisz”.</summary>
        public void Wyswietl(bool tylkoPokaz = false)
        {
            Przelicz();
            int lp = 0;
            // Sfera opens the document in Subiekt's own editing window, whereas this stub only
            // joins plain text lines and shows them. Those lines are the header columns with their
            // four-character prefix cut off, then the custom fields, then one line per position.
            // Zapisz is offered as the window's action only when tylkoPokaz is false.
            string tresc = string.Join(Environment.NewLine, n.Select(k => $"{k.Key.Substring(4),-18} {k.Value}")
                .Concat(polaWlasne.Select(p => $"Pole własne {p.Key,-10} {p.Value}"))
                .Concat(new[] { "", "Lp  Towar/usługa          Ilość Jm      Cena net.  Rabat    Po rab.  VAT%  Wart. net.   Wart. br. Dostawa" })
                .Concat(Pozycje.Select(p => p.Opisz(++lp))));
            OknoSfery.Pokaz("Dokument " + Typ, tresc, tylkoPokaz ? null : (Action)Zapisz);
        }

        public void Zamknij() => zamkniety = true;
    }

    public class SuPozycje : IEnumerable<SuPozycja>
    {
        private readonly SuDokument dok;
        internal readonly List<SuPozycja> Lista = new List<SuPozycja>();

        internal SuPozycje(SuDokument dok) => this.dok = dok;

        public int Liczba => Lista.Count;

        /// <summary>Pozycja z towarem (obiekt Towar albo identyfikator towaru).</summary>
        public SuPozycja Dodaj(object towar)
        {
            Towar t = towar as Towar;
            int id = t != null ? t.Id : dok.Sub.TowaryManager.Znajdz(towar);
            if (id == 0)
                throw new ArgumentException("Nie ma towaru: " + towar);
            var p = new SuPozycja(dok, t ?? new Towar(dok.Sub, id));
            Lista.Add(p);
            return p;
        }

        /// <summary>Pozycja z usługą jednorazową (bez kartoteki; VAT 23%, jednostka „szt.”).</summary>
        public SuPozycja DodajUslugeJednorazowa()
        {
            var p = new SuPozycja(dok, (Towar)null);
            Lista.Add(p);
            return p;
        }

        public IEnumerator<SuPozycja> GetEnumerator() => Lista.GetEnumerator();

        IEnumerator IEnumerable.GetEnumerator() => Lista.GetEnumerator();
    }

    public class SuPozycja : IWcPozycja
    {
        private readonly SuDokument dok;
        private readonly int towarId;
        private int id, vatId, dostawaId;
        private decimal ilosc = 1m, cenaNetto, cenaBrutto, rabat, iloscDysp;
        private decimal cenaNettoPo, wNettoPrzed, wBruttoPrzed, wVat;
        private string kodDostawy = "";
        private object termin = DBNull.Value;

        /// <summary>Nowa pozycja: towar daje stawkę VAT, jednostkę i cenę kartotekową jako cenę netto; null — usługa jednorazowa.</summary>
        internal SuPozycja(SuDokument dok, Towar towar)
        {
            this.dok = dok;
            towarId = towar?.Id ?? 0;
            Nazwa = towar?.Symbol ?? "";
            Jm = towar?.Miary.Podstawowa ?? "szt.";
            PodlegaAkcyzie = towar?.PodlegaAkcyzie ?? false;
            KwotaAkcyzy = towar?.KwotaAkcyzy ?? 0m;
            VatId = towar?.VatId ?? (int)dok.Sub.Db.Skalar("SELECT vat_Id FROM sl_StawkaVAT WHERE vat_Symbol = '23'");
            UstawCene(false, towar?.Cena ?? 0m);
        }

        /// <summary>Pozycja wczytana z dok_Pozycja.</summary>
        internal SuPozycja(SuDokument dok, Dictionary<string, object> w)
        {
            this.dok = dok;
            id = w.Pole<int>("ob_Id");
            towarId = w.Pole<int>("ob_TowId");
            UslJednNazwa = w.Pole("ob_UslJednNazwa", "");
            Nazwa = w.Pole("tw_Symbol", UslJednNazwa);
            PodlegaAkcyzie = w.Pole<bool>("tw_Akcyza");
            KwotaAkcyzy = w.Pole<decimal>("tw_AkcyzaKwota");
            ilosc = w.Pole<decimal>("ob_Ilosc");
            Jm = w.Pole("ob_Jm", "");
            cenaNetto = w.Pole<decimal>("ob_CenaNetto");
            cenaBrutto = w.Pole<decimal>("ob_CenaBrutto");
            rabat = w.Pole<decimal>("ob_Rabat");
            Opis = w.Pole("ob_Opis", "");
            kodDostawy = w.Pole("ob_KodDostawy", "");
            termin = w["ob_Termin"];
            dostawaId = w.Pole<int>("ob_DostawaId");
            iloscDysp = w.Pole<decimal>("ob_IloscDysp");
            vatId = w.Pole<int>("ob_VatId");
            Stawka = dok.Sub.StawkaVat(vatId);
        }

        internal string Nazwa { get; }
        internal decimal Stawka { get; private set; }
        internal decimal WNettoPo { get; private set; }
        internal decimal WBruttoPo { get; private set; }

        public dynamic IloscJm { get => ilosc; set { ilosc = D((object)value); Przelicz(); } }
        public dynamic Ilosc { get => ilosc; set { ilosc = D((object)value); Przelicz(); } }
        public string Jm { get; set; }
        public string Opis { get; set; } = "";
        public string UslJednNazwa { get; set; } = "";
        public bool PodlegaAkcyzie { get; }
        /// <summary>Akcyza na jednostkę towaru.</summary>
        public dynamic KwotaAkcyzy { get; }

        public dynamic CenaNettoPrzedRabatem { get => cenaNetto; set => UstawCene(false, D((object)value)); }
        public dynamic CenaBruttoPrzedRabatem { get => cenaBrutto; set => UstawCene(true, D((object)value)); }
        public dynamic CenaNettoPoRabacie { get => cenaNettoPo; set => UstawCene(false, R4(D((object)value) / Mnoznik)); }
        public dynamic RabatProcent
        {
            get => rabat;
            set
            {
                decimal r = D((object)value);
                rabat = r >= 0 && r < 100 ? r : throw new ArgumentOutOfRangeException(nameof(RabatProcent), "Rabat musi być w przedziale 0..100%.");
                Przelicz();
            }
        }

        // Wartość ustawiona przez program wyznacza cenę (z dokładnością do 4 miejsc), z niej liczą się pozostałe.
        public dynamic WartoscNettoPrzedRabatem { get => wNettoPrzed; set => UstawCene(false, R4(D((object)value) / IloscNiezerowa)); }
        public dynamic WartoscNettoPoRabacie { get => WNettoPo; set => UstawCene(false, R4(D((object)value) / IloscNiezerowa / Mnoznik)); }
        public dynamic WartoscBruttoPrzedRabatem { get => wBruttoPrzed; set => UstawCene(true, R4(D((object)value) / IloscNiezerowa)); }
        public dynamic WartoscBruttoPoRabacie { get => WBruttoPo; set => UstawCene(true, R4(D((object)value) / IloscNiezerowa / Mnoznik)); }

        public int VatId
        {
            get => vatId;
            set
            {
                Stawka = dok.Sub.StawkaVat(value);
                vatId = value;
                Przelicz();
            }
        }

        /// <summary>Kod dostawy — tylko na dokumencie przychodowym i w inwentaryzacji.</summary>
        public string KodDostawy
        {
            get => kodDostawy;
            set => kodDostawy = dok.Kierunek == 1 || dok.Typ == "IW" ? (value ?? "").Trim()
                : throw new InvalidOperationException("Kod dostawy wpisuje się tylko na dokumencie przychodowym.");
        }

        // Pozycja inwentaryzacji: stan faktyczny to ilość, ceny — ceny przed rabatem.
        object IWcPozycja.StanFaktyczny { get => ilosc; set => Ilosc = value; }
        object IWcPozycja.CenaNetto { get => cenaNetto; set => CenaNettoPrzedRabatem = value; }
        object IWcPozycja.CenaBrutto { get => cenaBrutto; set => CenaBruttoPrzedRabatem = value; }

        /// <summary>Termin ważności — tylko na dokumencie przychodowym.</summary>
        public dynamic Termin
        {
            get => termin;
            set => termin = dok.Kierunek == 1 ? Data((object)value) : throw new InvalidOperationException("Termin ważności wpisuje się tylko na dokumencie przychodowym.");
        }

        private decimal Mnoznik => rabat < 100 ? 1 - rabat / 100 : throw new InvalidOperationException("Rabat 100%.");
        private decimal IloscNiezerowa => ilosc != 0 ? ilosc : throw new InvalidOperationException("Nie da się wyznaczyć ceny z wartości przy zerowej ilości.");

        /// <summary>Ustawia cenę przed rabatem; cena, od której liczony jest dokument (netto albo brutto), jest ceną źródłową.</summary>
        private void UstawCene(bool zBrutto, decimal cena)
        {
            decimal m = 1 + Stawka / 100;
            if (dok.Brutto)
                cenaBrutto = zBrutto ? cena : R4(cena * m);
            else
                cenaNetto = zBrutto ? R4(cena / m) : cena;
            Przelicz();
        }

        internal void Przelicz()
        {
            decimal m = 1 + Stawka / 100, k = 1 - rabat / 100;
            if (dok.Brutto)
            {
                cenaNetto = R2(cenaBrutto / m);
                cenaNettoPo = R2(cenaBrutto * k / m);
                wBruttoPrzed = R2(cenaBrutto * ilosc);
                WBruttoPo = R2(cenaBrutto * k * ilosc);
                wVat = R2(WBruttoPo * Stawka / (100 + Stawka));
                WNettoPo = WBruttoPo - wVat;
                wNettoPrzed = R2(wBruttoPrzed / m);
            }
            else
            {
                cenaBrutto = R2(cenaNetto * m);
                cenaNettoPo = R2(cenaNetto * k);
                wNettoPrzed = R2(cenaNetto * ilosc);
                WNettoPo = R2(cenaNetto * k * ilosc);
                wVat = R2(WNettoPo * Stawka / 100);
                WBruttoPo = WNettoPo + wVat;
                wBruttoPrzed = R2(wNettoPrzed * m);
            }
        }

        /// <summary>Dostawy towaru (kody dostaw z zapisanych dokumentów przychodowych na magazynie dokumentu) z pozostałą ilością.</summary>
        public SuDostawy PodajDostepneDostawy()
        {
            var wynik = new SuDostawy();
            if (towarId == 0)
                return wynik;
            var wiersze = dok.Sub.Db.Wiersze(
                "SELECT o.ob_Id, o.ob_KodDostawy, o.ob_Ilosc - IFNULL((SELECT SUM(x.ob_IloscDysp) FROM dok_Pozycja x " +
                "JOIN dok__Dokument y ON y.dok_Id = x.ob_DokHanId WHERE x.ob_DostawaId = o.ob_Id AND y.dok_Status = 1 AND y.dok_Id <> @p2), 0) AS Pozostalo " +
                "FROM dok_Pozycja o JOIN dok__Dokument d ON d.dok_Id = o.ob_DokHanId " +
                "WHERE o.ob_TowId = @p0 AND d.dok_MagId = @p1 AND d.dok_Status = 1 AND d.dok_Typ IN ('FZ', 'RZ', 'PZ', 'PZv', 'PW') " +
                "AND IFNULL(o.ob_KodDostawy, '') <> '' ORDER BY d.dok_DataMag, o.ob_Id", towarId, dok.MagazynId, dok.Id);
            foreach (var w in wiersze)
            {
                int dostawa = w.Pole<int>("ob_Id");
                decimal pozostalo = D(w["Pozostalo"]) - dok.Pozycje.Where(p => p != this && p.dostawaId == dostawa).Sum(p => p.iloscDysp);
                if (pozostalo > 0)
                    wynik.Dostawy.Add(new SuDostawa(dostawa, w.Pole("ob_KodDostawy", ""), pozostalo));
            }
            return wynik;
        }

        /// <summary>Wydaje ilość z dostawy (tylko dokument rozchodowy).</summary>
        public void Dysponuj(object dostawaId, object ilosc)
        {
            if (dok.Kierunek != -1)
                throw new InvalidOperationException("Dostawami dysponuje się tylko na dokumencie rozchodowym.");
            int d = Convert.ToInt32(dostawaId);
            decimal il = D(ilosc);
            SuDostawa dostawa = PodajDostepneDostawy().Dostawy.FirstOrDefault(x => x.DostawaId == d)
                ?? throw new ArgumentException("Dostawa " + d + " nie jest dostępna dla tej pozycji.");
            if (il <= 0 || il > dostawa.Pozostalo)
                throw new ArgumentException("Z dostawy " + dostawa.KodDostawy + " można wydać najwyżej " + dostawa.Pozostalo + ".");
            this.dostawaId = d;
            iloscDysp = il;
            kodDostawy = dostawa.KodDostawy;
        }

        internal string Opisz(int lp) => string.Format("{0,-3} {1,-20} {2,7:0.####} {3,-6} {4,10:N2} {5,6:0.##} {6,10:N2} {7,5:0.##} {8,11:N2} {9,11:N2} {10}",
            lp, Nazwa.Length > 0 ? Nazwa : UslJednNazwa, ilosc, Jm, cenaNetto, rabat, cenaNettoPo, Stawka, WNettoPo, WBruttoPo, kodDostawy);

        internal void Zapisz(int lp)
        {
            id = dok.Sub.Db.ZapiszWiersz("dok_Pozycja", "ob_Id", id,
                "ob_DokHanId", dok.Id, "ob_Lp", lp, "ob_TowId", towarId > 0 ? (object)towarId : DBNull.Value,
                "ob_UslJednNazwa", UslJednNazwa, "ob_Ilosc", ilosc, "ob_Jm", Jm, "ob_CenaNetto", cenaNetto, "ob_CenaBrutto", cenaBrutto,
                "ob_Rabat", rabat, "ob_CenaNettoPoRab", cenaNettoPo, "ob_VatId", vatId, "ob_WartNetto", WNettoPo, "ob_WartVat", wVat,
                "ob_WartBrutto", WBruttoPo, "ob_Opis", Opis, "ob_KodDostawy", kodDostawy, "ob_Termin", termin,
                "ob_DostawaId", dostawaId > 0 ? (object)dostawaId : DBNull.Value, "ob_IloscDysp", iloscDysp);
        }
    }

    public class SuDostawy
    {
        public List<SuDostawa> Dostawy { get; } = new List<SuDostawa>();
    }

    /// <summary>Dostawa: pozycja dokumentu przychodowego z kodem dostawy i ilością, która z niej pozostała.</summary>
    public class SuDostawa
    {
        internal SuDostawa(int dostawaId, string kod, decimal pozostalo)
        {
            DostawaId = dostawaId;
            KodDostawy = kod;
            Pozostalo = pozostalo;
        }

        public int DostawaId { get; }
        public string KodDostawy { get; }
        public decimal Pozostalo { get; }
    }
}
