// Zastępnik (stand-in) Sfery Subiekta GT: inwentaryzacja (InwentaryzacjaManager, IWcPozycje, IWcPozycja).
// Dokument implementuje interfejs IWcDokument z src (Subiekt_GT_dokumenty.cs); pod spodem to SuDokument typu IW
// zapisywany w dok__Dokument i dok_Pozycja (ilość pozycji = stan faktyczny).
namespace InsERT
{
    /// <summary>Pozycje dokumentu inwentaryzacji.</summary>
    public interface IWcPozycje
    {
        IWcPozycja Dodaj(object towarId);
    }

    /// <summary>Pozycja inwentaryzacji (właściwości VARIANT jako object, jak w interfejsach z src); implementuje ją SuPozycja.</summary>
    public interface IWcPozycja
    {
        object StanFaktyczny { get; set; }
        object CenaNetto { get; set; }
        object CenaBrutto { get; set; }
        string KodDostawy { get; set; }
    }

    public class InwentaryzacjaManager
    {
        private readonly Subiekt sub;

        internal InwentaryzacjaManager(Subiekt sub) => this.sub = sub;

        /// <summary>Nowy dokument inwentaryzacji na magazynie Subiekt.MagazynId; nazwa trafia do tytułu dokumentu.</summary>
        public IWcDokument Dodaj(string nazwa) => new Inwentaryzacja(new SuDokument(sub, "IW") { Tytul = nazwa });
    }

    public class Inwentaryzacja : IWcDokument, IWcPozycje
    {
        private readonly SuDokument dok;

        internal Inwentaryzacja(SuDokument dok) => this.dok = dok;

        public object Identyfikator => dok.Identyfikator;
        public object NumerPelny => dok.NumerPelny;
        public object DataWystawienia { get => dok.DataWystawienia; set => dok.DataWystawienia = value; }
        public IWcPozycje Pozycje => this;

        /// <summary>Pozycja z towarem (identyfikator), ze stanem faktycznym 0 i ceną kartotekową.</summary>
        public IWcPozycja Dodaj(object towarId)
        {
            SuPozycja p = dok.Pozycje.Dodaj(towarId);
            p.Ilosc = 0;
            return p;
        }

        public void Wyswietl(bool bTylkoPokaz = false) => dok.Wyswietl(bTylkoPokaz);
        public void Zapisz() => dok.Zapisz();
        public void Zamknij() => dok.Zamknij();
    }
}
