using System;
using System.Windows.Forms;

namespace Subiekt_excel_import
{
    /// <summary>
    /// Okno ustawień wczytywania pliku CSV/TXT/FPP: separator pól, kwalifikator tekstu,
    /// kodowanie i czy pierwszy wiersz jest nagłówkiem. Domyślne wartości jak w ProfilImportu (Csv*).
    /// </summary>
    public partial class CsvSettingsForm : Form
    {
        /// <summary>Separator pól (po OK).</summary>
        public char column = ';';

        /// <summary>Kwalifikator tekstu (po OK).</summary>
        public char text = '"';

        /// <summary>Nazwa kodowania .NET (po OK).</summary>
        public string encode = "utf-8";

        /// <summary>
        /// Until OK succeeds these fields keep their defaults, so after a cancel the caller still
        /// reads ';', '"' and "utf-8".
        /// </summary>
        public CsvSettingsForm(Wizard wizard, string path)
        {
            InitializeComponent();
            if (wizard != null)
                this.Owner = wizard;

            // The combo boxes start from the field defaults, so changing a default also changes
            // what the dialog first shows.
            comboBoxSeparator.Text = column.ToString();
            comboBoxKwalifikator.Text = text.ToString();
            comboBoxKodowanie.Text = encode;
            labelPlik.Text = "Plik: " + path;
        }

        /// <summary>
        /// "Tab" in any case, the two-character text \t or a real tab give the tab character;
        /// otherwise exactly one character is required. Null, empty or longer text returns false
        /// with '\0'.
        /// </summary>
        private static bool CzytajSeparator(string tekst, out char znak)
        {
            znak = '\0';
            if (string.IsNullOrEmpty(tekst))
                return false;
            if (tekst.Equals("Tab", StringComparison.OrdinalIgnoreCase) || tekst == "\\t" || tekst == "\t")
            {
                znak = '\t';
                return true;
            }
            if (tekst.Length != 1)
                return false;
            znak = tekst[0];
            return true;
        }

        private void buttonOK_Click(object sender, EventArgs e)
        {
            char separator;
            if (!CzytajSeparator(comboBoxSeparator.Text, out separator))
            {
                MessageBox.Show(this, "Podaj jeden znak jako separator pól (albo wybierz „Tab”).", "Ustawienia CSV",
                    MessageBoxButtons.OK, MessageBoxIcon.Warning);
                comboBoxSeparator.Focus();
                return;
            }
            string kwalifikator = comboBoxKwalifikator.Text;
            if (kwalifikator == null || kwalifikator.Length != 1)
            {
                MessageBox.Show(this, "Podaj jeden znak jako kwalifikator tekstu (np. \").", "Ustawienia CSV",
                    MessageBoxButtons.OK, MessageBoxIcon.Warning);
                comboBoxKwalifikator.Focus();
                return;
            }

            // The fields are assigned only after both checks pass, so a rejected entry never
            // leaves half-updated settings.
            column = separator;
            text = kwalifikator[0];
            encode = comboBoxKodowanie.Text.Trim();
            // OK has no DialogResult of its own, so the dialog closes only here, after validation.
            DialogResult = DialogResult.OK;
        }
    }
}
