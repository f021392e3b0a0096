using System;
using System.Diagnostics;
using System.Windows.Forms;

namespace Subiekt_excel_import.Forms
{
    /// <summary>
    /// Okno zgłoszenia błędu do producenta (wiadomość e-mail przez program pocztowy).
    /// </summary>
    public partial class ZglosBladForm : Form
    {
        private readonly string rodzaj;
        private readonly string nip;
        private readonly DaneDodatku daneDodatku;

        /// <summary>
        /// Bug-report variant. Subclasses pass their own kind, title and field label through the
        /// protected constructor.
        /// </summary>
        public ZglosBladForm(string nip, DaneDodatku daneDodatku, string text)
            : this(nip, daneDodatku, text, "Zgłoszenie błędu", "Zgłoś błąd", "Opisz zauważony błąd:")
        {
        }

        /// <summary>
        /// Okno zgłoszenia danego rodzaju (tytuł okna i opis pola treści dla tego rodzaju).
        /// </summary>
        protected ZglosBladForm(string nip, DaneDodatku daneDodatku, string text, string rodzaj, string tytul, string opisTresci)
        {
            // Must run first: it creates labelTresc and textBoxTresc and sets the designer title
            // that is overwritten below.
            InitializeComponent();
            this.rodzaj = rodzaj;
            this.nip = nip;
            this.daneDodatku = daneDodatku;
            Text = tytul;
            labelTresc.Text = opisTresci;
            textBoxTresc.Text = text;
        }

        private const string AdresProducenta = "info@vendor.example";

        private void buttonWyslij_Click(object sender, EventArgs e)
        {
            if (Wyslij(textBoxTresc.Text))
                Close();
        }

        /// <summary>
        /// Buduje link mailto: do producenta. Temat: rodzaj zgłoszenia, symbol dodatku, wersja i NIP; treść: wiadomość.
        /// </summary>
        private string ZbudujLink(string tresc)
        {
            // A null daneDodatku leaves empty parentheses in the subject instead of failing.
            string symbol = daneDodatku != null ? daneDodatku.Symbol : "";
            string temat = rodzaj + " - Subiekt GT Importer Dokumentu (" + symbol + "), wersja " + UstawieniaGlobalne.Wersja + ", NIP " + nip;
            // Both parts are percent-escaped so spaces, Polish letters, '&' and newlines survive
            // in the mailto query.
            return "mailto:" + AdresProducenta + "?subject=" + Uri.EscapeDataString(temat) + "&body=" + Uri.EscapeDataString(tresc);
        }

        /// <summary>
        /// Otwiera wiadomość w programie pocztowym. Zwraca false, gdy nie ma treści (okno zostaje otwarte).
        /// </summary>
        private bool Wyslij(string tresc)
        {
            // Whitespace-only text counts as empty, and the window stays open.
            if (string.IsNullOrWhiteSpace(tresc))
            {
                MessageBox.Show(this, "Wpisz treść wiadomości.", "Brak treści", MessageBoxButtons.OK, MessageBoxIcon.Information);
                return false;
            }

            string link = ZbudujLink(tresc);

            try
            {
                // Hands the mailto link to the default mail handler; this throws when none is
                // registered.
                Process.Start(link);
            }
            catch (Exception)
            {
                MessageBox.Show(this, "Nie udało się otworzyć programu pocztowego. Wyślij wiadomość na adres " + AdresProducenta + " ręcznie, np. korzystając z linku:\n\n" + link,
                    "Brak programu pocztowego", MessageBoxButtons.OK, MessageBoxIcon.Warning);
            }
            // Returns true even when no mail program started, because the link was already shown
            // for sending by hand. The window then closes.
            return true;
        }
    }
}
