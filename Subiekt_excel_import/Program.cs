using System;
using System.Windows.Forms;

namespace Subiekt_excel_import
{
    internal static class Program
    {
        /// <summary>Start programu: NIP z pierwszego argumentu ("demo" gdy brak); bez ważnej licencji działa wersja demo.</summary>
        [STAThread]
        private static void Main(string[] args)
        {
            // Visual styles must be set up before the first window is created.
            Application.EnableVisualStyles();
            Application.SetCompatibleTextRenderingDefault(false);
            // With no argument the NIP is "demo". Any NIP that fails the licence check runs the
            // wizard in demo mode.
            string nip = args.Length > 0 ? args[0] : "demo";
            bool demo = !UstawieniaGlobalne.CzyWaznaLicencja(nip);
            Application.Run(new Wizard(demo, nip));
        }
    }
}
