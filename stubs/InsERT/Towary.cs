// Zastępnik (stand-in) Sfery Subiekta GT: kartoteka towarów (TowaryManager, Towar) nad tabelą tw__Towar.
// Właściwości typu VARIANT w Sferze są tu typu dynamic; wartości trzymane w typach, do których
// program je rzutuje (kwoty i wymiary jako decimal, identyfikatory jako int albo DBNull).
using System;
using System.Collections.Generic;
using System.Linq;
using static InsERT.Pomoc;

namespace InsERT
{
    public enum OznaczenieTowJpkVatEnum
    {
        gtaOznaczTowJpkVat00_NieOznaczaj = 0,
        gtaOznaczTowJpkVat01_NapojeAlk = 1,
        gtaOznaczTowJpkVat02_Paliwa = 2,
        gtaOznaczTowJpkVat03_OlejeOpal = 3,
        gtaOznaczTowJpkVat04_Tyton = 4,
        gtaOznaczTowJpkVat05_Odpady = 5,
        gtaOznaczTowJpkVat06_UrzElektr = 6,
        gtaOznaczTowJpkVat07_Pojazdy = 7,
        gtaOznaczTowJpkVat08_MetSzla = 8,
        gtaOznaczTowJpkVat09_Leki = 9,
        gtaOznaczTowJpkVat10_Budynki = 10,
        gtaOznaczTowJpkVat11_UslPrzenoUprGaz = 11,
        gtaOznaczTowJpkVat12_UslNiemat = 12,
        gtaOznaczTowJpkVat13_UslTransIMag = 13
    }

    public class TowaryManager
    {
        private readonly Subiekt sub;

        internal TowaryManager(Subiekt sub) => this.sub = sub;

        public bool Istnieje(object klucz) => Znajdz(klucz) > 0;

        /// <summary>Towar wg identyfikatora (liczba), symbolu albo podstawowego kodu kreskowego (tekst).</summary>
        public Towar Wczytaj(object klucz)
        {
            int id = Znajdz(klucz);
            if (id == 0)
                throw new ArgumentException("Nie znaleziono towaru: " + klucz);
            return new Towar(sub, id);
        }

        /// <summary>Nowy, niezapisany towar.</summary>
        public Towar DodajTowar() => new Towar(sub, 0);

        internal int Znajdz(object klucz)
        {
            object id;
            if (klucz == null || klucz is DBNull)
                return 0;
            if (klucz is string s)
                id = s.Trim().Length == 0 ? null
                    : sub.Db.Skalar("SELECT tw_Id FROM tw__Towar WHERE tw_Symbol = @p0 COLLATE NOCASE", s.Trim())
                      ?? sub.Db.Skalar("SELECT tw_Id FROM tw__Towar WHERE tw_PodstKodKresk = @p0", s.Trim());
            else
                id = sub.Db.Skalar("SELECT tw_Id FROM tw__Towar WHERE tw_Id = @p0", Convert.ToInt32(klucz));
            return id == null ? 0 : (int)id;
        }
    }

    public class Towar
    {
        private readonly Subiekt sub;
        private int id, vatId, opakowanieId;
        private decimal cenaKartotekowa, cenaBrutto;
        private static readonly string[] KolumnyWymiarow = { "tw_MasaNetto", "tw_Masa", "tw_Glebokosc", "tw_Szerokosc", "tw_Wysokosc", "tw_Objetosc" };
        private readonly Dictionary<string, object> wymiary = new Dictionary<string, object>();
        private bool zamkniety;

        internal Towar(Subiekt sub, int id)
        {
            this.sub = sub;
            KodyKreskowe = new TowarKodyKreskowe();
            Miary = new TowarMiary();
            Zakupy = new TowarZakupy(this);
            if (id == 0)
                return;
            var w = sub.Db.Wiersz("SELECT * FROM tw__Towar WHERE tw_Id = @p0", id);
            this.id = id;
            Symbol = w.Pole("tw_Symbol", "");
            Nazwa = w.Pole("tw_Nazwa", "");
            SymbolUDostawcy = w.Pole("tw_DostSymbol", "");
            PLU = w.Pole<int>("tw_PLU");
            vatId = w.Pole<int>("tw_IdVatSp");
            Miary.Podstawowa = w.Pole("tw_JednMiary", "szt.");
            KodyKreskowe.Podstawowy = w.Pole("tw_PodstKodKresk", "");
            cenaKartotekowa = w.Pole<decimal>("tw_CenaNetto");
            cenaBrutto = w.Pole<decimal>("tw_CenaBrutto");
            OznaczenieJpkVat = (OznaczenieTowJpkVatEnum)w.Pole<int>("tw_JpkVat");
            PKWiU = w.Pole("tw_PKWiU", "");
            IntrastatKodWgCN = w.Pole("tw_KodCN", "");
            foreach (string k in KolumnyWymiarow)
                wymiary[k] = w[k];
            PodlegaAkcyzie = w.Pole<bool>("tw_Akcyza");
            KwotaAkcyzy = w.Pole<decimal>("tw_AkcyzaKwota");
            SystemKaucyjnyCzyPodlega = w.Pole<bool>("tw_Kaucja");
            opakowanieId = w.Pole<int>("tw_IdOpakowania");
        }

        /// <summary>Identyfikator; DBNull, dopóki towar nie jest zapisany.</summary>
        public dynamic Identyfikator => id > 0 ? (object)id : DBNull.Value;
        internal int Id => id;
        internal int VatId => vatId;
        internal decimal Cena => cenaKartotekowa;

        public string Symbol { get; set; } = "";
        public string Nazwa { get; set; } = "";
        public string SymbolUDostawcy { get; set; } = "";
        public int PLU { get; set; }
        public string PKWiU { get; set; } = "";
        public string IntrastatKodWgCN { get; set; } = "";
        public OznaczenieTowJpkVatEnum OznaczenieJpkVat { get; set; }
        public TowarKodyKreskowe KodyKreskowe { get; }
        public TowarMiary Miary { get; }
        public TowarZakupy Zakupy { get; }
        public bool SystemKaucyjnyCzyPodlega { get; set; }
        internal bool PodlegaAkcyzie { get; }
        internal decimal KwotaAkcyzy { get; }

        /// <summary>Stawka VAT sprzedaży: identyfikator (liczba) albo symbol ze słownika (tekst, np. "23", "zw").</summary>
        public dynamic SprzedazVatId
        {
            get => vatId;
            set
            {
                object v = value;
                object znaleziony = v is string s
                    ? sub.Db.Skalar("SELECT vat_Id FROM sl_StawkaVAT WHERE vat_Symbol = @p0 OR vat_Nazwa = @p0", s.Trim())
                    : sub.Db.Skalar("SELECT vat_Id FROM sl_StawkaVAT WHERE vat_Id = @p0", Convert.ToInt32(v));
                vatId = (int?)znaleziony ?? throw new ArgumentException("Nie ma stawki VAT: " + v);
            }
        }

        /// <summary>Jednostka sprzedaży (zastępnik trzyma jedną jednostkę — tę samą co Miary.Podstawowa).</summary>
        public string SprzedazJm { get => Miary.Podstawowa; set => Miary.Podstawowa = value; }

        /// <summary>Cena kartotekowa (netto).</summary>
        public dynamic CenaKartotekowa
        {
            get => cenaKartotekowa;
            set => cenaKartotekowa = D((object)value) >= 0 ? R2(D((object)value)) : throw new ArgumentOutOfRangeException(nameof(CenaKartotekowa), "Cena nie może być ujemna.");
        }

        // Masy i wymiary: decimal albo DBNull (nie podano).
        public dynamic MasaNetto { get => Wymiar("tw_MasaNetto"); set => Wymiar("tw_MasaNetto", (object)value); }
        public dynamic Masa { get => Wymiar("tw_Masa"); set => Wymiar("tw_Masa", (object)value); }
        public dynamic Glebokosc { get => Wymiar("tw_Glebokosc"); set => Wymiar("tw_Glebokosc", (object)value); }
        public dynamic Szerokosc { get => Wymiar("tw_Szerokosc"); set => Wymiar("tw_Szerokosc", (object)value); }
        public dynamic Wysokosc { get => Wymiar("tw_Wysokosc"); set => Wymiar("tw_Wysokosc", (object)value); }
        public dynamic Objetosc { get => Wymiar("tw_Objetosc"); set => Wymiar("tw_Objetosc", (object)value); }

        private object Wymiar(string kolumna) => wymiary.TryGetValue(kolumna, out object v) ? v : DBNull.Value;
        private void Wymiar(string kolumna, object v) => wymiary[kolumna] = v == null || v is DBNull ? (object)DBNull.Value : R4(D(v));

        /// <summary>Identyfikator towaru-opakowania w systemie kaucyjnym; DBNull, gdy brak.</summary>
        public dynamic SystemKaucyjnyIdOpakowania
        {
            get => opakowanieId > 0 ? (object)opakowanieId : DBNull.Value;
            set => opakowanieId = JakoId((object)value) is int i ? i : 0;
        }

        /// <summary>Przelicza cenę brutto wg ceny kartotekowej i stawki VAT.</summary>
        public void PrzeliczCenyWgCenyKartotekowej() =>
            cenaBrutto = R2(cenaKartotekowa * (1 + sub.StawkaVat(vatId) / 100));

        /// <summary>Zapisuje kartotekę (nowa dostaje identyfikator).</summary>
        public void Zapisz()
        {
            if (zamkniety)
                throw new InvalidOperationException("Towar został zamknięty.");
            if (string.IsNullOrWhiteSpace(Symbol))
            {
                if (!(sub.Db.Skalar("SELECT twp_SymbolAuto FROM tw_Parametr") is bool auto && auto))
                    throw new InvalidOperationException("Symbol towaru nie może być pusty.");
                Symbol = "TW" + (Convert.ToInt32(sub.Db.Skalar("SELECT IFNULL(MAX(tw_Id), 0) FROM tw__Towar")) + 1).ToString("00000");
            }
            if (string.IsNullOrWhiteSpace(Nazwa))
                throw new InvalidOperationException("Nazwa towaru nie może być pusta.");
            if (sub.Db.Skalar("SELECT tw_Id FROM tw__Towar WHERE tw_Symbol = @p0 COLLATE NOCASE AND tw_Id <> @p1", Symbol.Trim(), id) != null)
                throw new InvalidOperationException("Towar o symbolu " + Symbol + " już istnieje.");
            if (vatId == 0)
                SprzedazVatId = "23";
            if (string.IsNullOrWhiteSpace(Miary.Podstawowa))
                Miary.Podstawowa = "szt.";
            if (id == 0)
                PrzeliczCenyWgCenyKartotekowej();
            id = sub.Db.ZapiszWiersz("tw__Towar", "tw_Id", id, new object[]
            {
                "tw_Symbol", Symbol.Trim(), "tw_Nazwa", Nazwa, "tw_DostSymbol", SymbolUDostawcy, "tw_PLU", PLU > 0 ? (object)PLU : DBNull.Value,
                "tw_IdVatSp", vatId, "tw_JednMiary", Miary.Podstawowa, "tw_PodstKodKresk", KodyKreskowe.Podstawowy,
                "tw_CenaNetto", cenaKartotekowa, "tw_CenaBrutto", cenaBrutto, "tw_JpkVat", (int)OznaczenieJpkVat,
                "tw_PKWiU", PKWiU, "tw_KodCN", IntrastatKodWgCN, "tw_Kaucja", SystemKaucyjnyCzyPodlega,
                "tw_IdOpakowania", opakowanieId > 0 ? (object)opakowanieId : DBNull.Value
            }.Concat(KolumnyWymiarow.SelectMany(k => new[] { k, Wymiar(k) })).ToArray());
        }

        /// <summary>Okno kartoteki z jej danymi i przyciskiem „Zapisz”.</summary>
        public void Wyswietl(bool tylkoPokaz = false)
        {
            string tresc = string.Join(Environment.NewLine,
                "Identyfikator: " + (id > 0 ? id.ToString() : "(nowy, niezapisany)"), "Symbol: " + Symbol, "Nazwa: " + Nazwa,
                "Symbol u dostawcy: " + SymbolUDostawcy, $"Kod kreskowy: {KodyKreskowe.Podstawowy}   PLU: {PLU}",
                $"Jednostka: {Miary.Podstawowa}   stawka VAT (id): {vatId}   cena kartotekowa: {cenaKartotekowa:N2}",
                $"GTU: {OznaczenieJpkVat}   PKWiU: {PKWiU}   kod CN: {IntrastatKodWgCN}",
                "Masa netto; masa; głębokość; szerokość; wysokość; objętość: " + string.Join("; ", KolumnyWymiarow.Select(Wymiar)),
                "System kaucyjny: " + (SystemKaucyjnyCzyPodlega ? "tak, opakowanie id " + opakowanieId : "nie"));
            OknoSfery.Pokaz("Towar " + Symbol, tresc, tylkoPokaz ? null : (Action)Zapisz);
        }

        public void Zamknij() => zamkniety = true;

        internal Subiekt Sub => sub;
    }

    public class TowarKodyKreskowe
    {
        public string Podstawowy { get; set; } = "";
    }

    public class TowarMiary
    {
        public string Podstawowa { get; set; } = "szt.";
    }

    /// <summary>Ceny zakupu towaru z zapisanych dokumentów zakupu (FZ, RZ, PZ, PZv), w PLN.</summary>
    public class TowarZakupy
    {
        private readonly Towar towar;

        internal TowarZakupy(Towar towar) => this.towar = towar;

        /// <summary>1 — ostatnia cena zakupu netto, 6 — najniższa, 7 — najwyższa. Brak zakupów — wyjątek.</summary>
        public TowarZakup Wczytaj(int rodzaj)
        {
            const string cena = "o.ob_CenaNettoPoRab * IFNULL(d.dok_WalutaKurs, 1)";
            const string zrodlo = " FROM dok_Pozycja o JOIN dok__Dokument d ON d.dok_Id = o.ob_DokHanId " +
                                  "WHERE o.ob_TowId = @p0 AND d.dok_Typ IN ('FZ', 'RZ', 'PZ', 'PZv')";
            string sql;
            switch (rodzaj)
            {
                case 1: sql = "SELECT " + cena + zrodlo + " ORDER BY d.dok_DataWyst DESC, d.dok_Id DESC, o.ob_Id DESC LIMIT 1"; break;
                case 6: sql = "SELECT MIN(" + cena + ")" + zrodlo; break;
                case 7: sql = "SELECT MAX(" + cena + ")" + zrodlo; break;
                default: throw new ArgumentOutOfRangeException(nameof(rodzaj), "Nieobsługiwany rodzaj ceny zakupu: " + rodzaj);
            }
            object wartosc = towar.Sub.Db.Skalar(sql, towar.Id)
                ?? throw new InvalidOperationException("Brak zakupów towaru " + towar.Symbol + ".");
            return new TowarZakup(R2(D(wartosc)));
        }
    }

    public class TowarZakup
    {
        internal TowarZakup(decimal wartosc) => Wartosc = wartosc;

        public decimal Wartosc { get; }
    }
}
