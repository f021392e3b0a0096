using System;
using System.IO;
using System.Text;
using System.Windows.Forms;

namespace Subiekt_excel_import
{
    /// <summary>
    /// Okno ustawień wczytywania pliku CSV/TXT/FPP: separator pól, kwalifikator tekstu,
    /// kodowanie i czy pierwszy wiersz jest nagłówkiem. Domyślne wartości jak w ProfilImportu (Csv*).
    /// </summary>
    public partial class CsvSettingsForm : Form
    {
        private const int WierszePodgladu = 15;
        private const int ZnakiWierszaPodgladu = 300;

        private readonly string path;

        /// <summary>Separator pól (po OK).</summary>
        public char column = ';';

        /// <summary>Kwalifikator tekstu (po OK).</summary>
        public char text = '"';

        /// <summary>Nazwa kodowania .NET (po OK).</summary>
        public string encode = "utf-8";

        public CsvSettingsForm(Wizard wizard, string path)
        {
            InitializeComponent();
            this.path = path;
            if (wizard != null)
                this.Owner = wizard;

            comboBoxSeparator.Text = ";";
            comboBoxKwalifikator.Text = "\"";
            comboBoxKodowanie.Text = "utf-8";
            checkBoxPierwszyJakoNaglowek.Checked = true;
            labelPlik.Text = "Plik: " + path;
            PokazPodglad();
        }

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

        private static Encoding CzytajKodowanie(string nazwa)
        {
            try
            {
                return Encoding.GetEncoding(nazwa.Trim());
            }
            catch (Exception)
            {
                return null;
            }
        }

        private void PokazPodglad()
        {
            if (string.IsNullOrEmpty(path) || !File.Exists(path))
            {
                textBoxPodglad.Text = "(nie znaleziono pliku do podglądu)";
                return;
            }
            Encoding kodowanie = CzytajKodowanie(comboBoxKodowanie.Text);
            if (kodowanie == null)
            {
                textBoxPodglad.Text = "(nieznane kodowanie: " + comboBoxKodowanie.Text + ")";
                return;
            }
            try
            {
                var sb = new StringBuilder();
                using (var reader = new StreamReader(path, kodowanie, true))
                {
                    string linia;
                    for (int i = 0; i < WierszePodgladu && (linia = reader.ReadLine()) != null; i++)
                    {
                        if (linia.Length > ZnakiWierszaPodgladu)
                            linia = linia.Substring(0, ZnakiWierszaPodgladu) + "…";
                        sb.AppendLine(linia.Replace("\t", "    "));
                    }
                }
                textBoxPodglad.Text = sb.ToString();
            }
            catch (Exception ex)
            {
                textBoxPodglad.Text = "(nie można odczytać pliku: " + ex.Message + ")";
            }
        }

        private void comboBoxKodowanie_TextChanged(object sender, EventArgs e)
        {
            PokazPodglad();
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
            if (kwalifikator[0] == separator)
            {
                MessageBox.Show(this, "Separator pól i kwalifikator tekstu muszą być różnymi znakami.", "Ustawienia CSV",
                    MessageBoxButtons.OK, MessageBoxIcon.Warning);
                comboBoxKwalifikator.Focus();
                return;
            }
            if (CzytajKodowanie(comboBoxKodowanie.Text) == null)
            {
                MessageBox.Show(this, "Nieznane kodowanie: " + comboBoxKodowanie.Text, "Ustawienia CSV",
                    MessageBoxButtons.OK, MessageBoxIcon.Warning);
                comboBoxKodowanie.Focus();
                return;
            }

            column = separator;
            text = kwalifikator[0];
            encode = comboBoxKodowanie.Text.Trim();
            DialogResult = DialogResult.OK;
        }
    }
}
