using System;
using System.Diagnostics;
using System.Windows.Forms;
using Subiekt_excel_import;

namespace Application_excel_import
{
    /// <summary>
    /// Okno zgłoszenia błędu do producenta (wiadomość e-mail przez program pocztowy).
    /// </summary>
    public partial class ZglosBladForm : Form
    {
        private readonly string rodzaj;
        private readonly string nip;
        private readonly DaneDodatku daneDodatku;

        public ZglosBladForm(string nip, DaneDodatku daneDodatku, string text)
            : this(nip, daneDodatku, text, "Zgłoszenie błędu", "Zgłoś błąd", "Opisz zauważony błąd:")
        {
        }

        /// <summary>
        /// Okno zgłoszenia danego rodzaju (tytuł okna i opis pola treści dla tego rodzaju).
        /// </summary>
        protected ZglosBladForm(string nip, DaneDodatku daneDodatku, string text, string rodzaj, string tytul, string opisTresci)
        {
            InitializeComponent();
            this.rodzaj = rodzaj;
            this.nip = nip;
            this.daneDodatku = daneDodatku;
            Text = tytul;
            labelTresc.Text = opisTresci;
            textBoxTresc.Text = text;
        }

        /// <summary>
        /// Link mailto: zbudowany z obecnej treści i adresu e-mail (to on jest otwierany po "Wyślij").
        /// </summary>
        public string LinkZgloszenia => ZgloszenieDoProducenta.ZbudujLink(rodzaj, nip, daneDodatku, textBoxEmail.Text, textBoxTresc.Text);

        private void buttonWyslij_Click(object sender, EventArgs e)
        {
            if (ZgloszenieDoProducenta.Wyslij(this, textBoxTresc.Text, LinkZgloszenia))
                Close();
        }
    }

    /// <summary>
    /// Wspólna logika okien zgłoszeń do producenta (błąd, sugestia).
    /// </summary>
    internal static class ZgloszenieDoProducenta
    {
        internal const string AdresProducenta = "info@vendor.example";

        /// <summary>
        /// Buduje link mailto: do producenta. Temat: rodzaj zgłoszenia, symbol dodatku, wersja i NIP; treść: wiadomość.
        /// </summary>
        internal static string ZbudujLink(string rodzaj, string nip, DaneDodatku daneDodatku, string email, string tresc)
        {
            string symbol = daneDodatku != null ? daneDodatku.Symbol : "";
            string temat = rodzaj + " - Subiekt GT Importer Dokumentu (" + symbol + "), wersja " + UstawieniaGlobalne.Wersja + ", NIP " + nip;

            string wiadomosc = tresc ?? "";
            if (!string.IsNullOrWhiteSpace(email))
                wiadomosc += "\r\n\r\nAdres e-mail do odpowiedzi: " + email.Trim();

            return "mailto:" + AdresProducenta + "?subject=" + Uri.EscapeDataString(temat) + "&body=" + Uri.EscapeDataString(wiadomosc);
        }

        /// <summary>
        /// Otwiera wiadomość w programie pocztowym. Zwraca false, gdy nie ma treści (okno zostaje otwarte).
        /// </summary>
        internal static bool Wyslij(IWin32Window okno, string tresc, string link)
        {
            if (string.IsNullOrWhiteSpace(tresc))
            {
                MessageBox.Show(okno, "Wpisz treść wiadomości.", "Brak treści", MessageBoxButtons.OK, MessageBoxIcon.Information);
                return false;
            }

            try
            {
                Process.Start(link);
            }
            catch (Exception)
            {
                MessageBox.Show(okno, "Nie udało się otworzyć programu pocztowego. Wyślij wiadomość na adres " + AdresProducenta + " ręcznie, np. korzystając z linku:\n\n" + link,
                    "Brak programu pocztowego", MessageBoxButtons.OK, MessageBoxIcon.Warning);
            }
            return true;
        }
    }
}
