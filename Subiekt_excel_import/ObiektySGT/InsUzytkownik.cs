/*
 * Plain holder for an Id, a Login, two name parts and a Haslo.
 */
namespace Subiekt_excel_import.ObiektySGT
{
    public class InsUzytkownik
    {
        public int Id { get; set; }

        public string Login { get; set; }


        public string Imie { get; set; }


        public string Nazwisko { get; set; }

        /// <summary>
        /// Gives Nazwisko, then a space, then Imie; a null part still leaves the space.
        /// </summary>
        public string Nazwa => Nazwisko + " " + Imie;


        public string Haslo { get; set; }


    }
}
