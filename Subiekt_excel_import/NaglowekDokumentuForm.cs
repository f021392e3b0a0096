/*
 * Edits a document header and its custom field values in a modal dialog. The constructor copies
 * the given header into the controls, then fills the category list, the flag list and one row per
 * custom field name. OK builds a fresh, trimmed header into Wynik and closes with DialogResult.OK.
 * Cancel closes through the form's CancelButton and leaves Wynik unset.
 */
using Subiekt_excel_import.ObiektySGT;
using Subiekt_excel_import.Profile;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Forms;

namespace Subiekt_excel_import
{
    /// <summary>
    /// Okno edycji nagłówka dokumentu i wypełnienia pól własnych dokumentów (rozszerzenie PLUS).
    /// Wartość zmapowana z kolumny „Dokument-…" w pliku ma pierwszeństwo przed tym oknem.
    /// </summary>
    public partial class NaglowekDokumentuForm : Form
    {
        // układ siatki pozycji dla pól własnych (panel dodawany z kodu)
        private const int WysokoscWiersza = 26;
        /// <summary>
        /// The text box in each row starts at 206, just right of this label width. Its width is the
        /// panel width minus 230, so the 408 wide panel gives 178.
        /// </summary>
        private const int SzerokoscEtykiety = 200;

        /// <summary>
        /// Assigned only in buttonOk_Click, so it stays null when the dialog is cancelled.
        /// </summary>
        public Profile.NaglowekDokumentu Wynik { get; private set; }

        /// <summary>
        /// Pairs each custom field name with its text box, in display order; read on OK to build
        /// the result.
        /// </summary>
        private readonly List<KeyValuePair<string, TextBox>> polaWlasne = new List<KeyValuePair<string, TextBox>>();

        public NaglowekDokumentuForm(Profile.NaglowekDokumentu naglowek, List<KategoriaDokumentu> kategorie, List<PoleWlasneDokumentu> definicje, List<FlagaWlasna> flagi)
        {
            // Must run first, because every control filled below is created here.
            InitializeComponent();

            textBoxTytul.Text = naglowek.Tytul;
            textBoxPodtytul.Text = naglowek.Podtytul;
            textBoxUwagi.Text = naglowek.Uwagi;
            textBoxOdebral.Text = naglowek.Odebral;
            textBoxKursWaluty.Text = naglowek.KursWaluty;
            textBoxKomentarzFlagi.Text = naglowek.KomentarzFlagi;

            WypelnijKategorie(kategorie, naglowek.Kategoria);
            WypelnijFlagi(flagi, naglowek.Flaga);
            ZbudujPolaWlasne(definicje, naglowek);
        }

        /// <summary>
        /// Lista dostępnych flag własnych do wyboru plus ich zestawienie według grup pod polem.
        /// </summary>
        private void WypelnijFlagi(List<FlagaWlasna> flagi, string wybrana)
        {
            // Names are deduplicated case-insensitively and sorted by current culture. The combo
            // is not a DropDownList, so a typed name or a stored name missing from the list is
            // still kept.
            foreach (string nazwa in flagi.Select(f => f.Nazwa).Distinct(StringComparer.OrdinalIgnoreCase).OrderBy(n => n, StringComparer.CurrentCultureIgnoreCase))
                comboBoxFlaga.Items.Add(nazwa);
            comboBoxFlaga.Text = wybrana;

            // Unlike the combo, this summary groups by NazwaGrupy and keeps duplicate names.
            labelFlagaGrupy.Text = flagi.Count == 0
                ? "Brak flag własnych dla dokumentów w tym podmiocie (Subiekt: Parametry → Flagi własne)."
                : "Flagi: " + string.Join("; ", flagi.GroupBy(f => f.NazwaGrupy).Select(g => g.Key + ": " + string.Join(", ", g.Select(f => f.Nazwa))));
        }

        /// <summary>
        /// Pierwszy element listy to wartość odwołująca się do domyślnej kategorii Subiekta
        /// (Id = 0); kolejne są kategoriami faktycznie zdefiniowanymi dla tego podmiotu.
        /// </summary>
        private void WypelnijKategorie(List<KategoriaDokumentu> kategorie, string wybrana)
        {
            // A placeholder with Id 0; buttonOk_Click turns Id 0 into an empty Kategoria.
            comboBoxKategoria.Items.Add(new KategoriaDokumentu { Id = 0, Nazwa = "(domyślna Subiekta)" });
            foreach (KategoriaDokumentu k in kategorie)
                comboBoxKategoria.Items.Add(k);
            // The placeholder stays selected when no category name matches, including for an empty
            // name.
            comboBoxKategoria.SelectedIndex = 0;

            // Starts at 1 so the placeholder's own name never matches; the first case-insensitive
            // match wins.
            for (int i = 1; i < comboBoxKategoria.Items.Count; i++)
            {
                KategoriaDokumentu k = (KategoriaDokumentu)comboBoxKategoria.Items[i];
                if (string.Equals(k.Nazwa, wybrana, StringComparison.OrdinalIgnoreCase))
                {
                    comboBoxKategoria.SelectedIndex = i;
                    break;
                }
            }
        }

        /// <summary>
        /// Definicje pól o tej samej nazwie (np. dla różnych typów dokumentu) dają jeden wiersz
        /// powiązany ze wszystkimi tymi definicjami.
        /// </summary>
        private void ZbudujPolaWlasne(List<PoleWlasneDokumentu> definicje, Profile.NaglowekDokumentu naglowek)
        {
            panelPola.SuspendLayout();

            // Grouping is case-insensitive, and each key keeps the spelling of the first
            // definition in the group.
            List<IGrouping<string, PoleWlasneDokumentu>> grupy = definicje.GroupBy(d => d.Nazwa, StringComparer.OrdinalIgnoreCase)
                .OrderBy(g => g.Key, StringComparer.CurrentCultureIgnoreCase).ToList();

            // With no groups, the loop below adds nothing and only this notice is shown.
            if (grupy.Count == 0)
            {
                panelPola.Controls.Add(new Label { Left = 3, Top = 6, Width = panelPola.Width - 12, Height = 40,
                    Text = "Brak zdefiniowanych pól własnych dokumentów w tym podmiocie (Subiekt: Parametry → Pola własne; wymaga rozszerzenia PLUS)." });
            }

            // Rows go down by WysokoscWiersza, so the third row sits at 6 + 2 × 26 = 58.
            int top = 6;
            foreach (IGrouping<string, PoleWlasneDokumentu> grupa in grupy)
            {
                // All distinct type abbreviations are listed, but the description comes only from
                // the first definition.
                string typy = string.Join(", ", grupa.Select(d => PoleWlasneDokumentu.SkrotTypuDokumentu(d.TypObiektu)).Distinct());
                string opis = grupa.First().OpisTypu;

                // The label is 3 px lower than its box so the text lines up with the box's text.
                panelPola.Controls.Add(new Label { Left = 3, Top = top + 3, Width = SzerokoscEtykiety, AutoEllipsis = true, Text = grupa.Key + " (" + opis + "; " + typy + ")" });
                TextBox tb = new TextBox { Left = 206, Top = top, Width = panelPola.Width - SzerokoscEtykiety - 30 };
                // The stored value is found by case-insensitive name; the first match is used.
                PoleWlasneWartosc wczesniejsza = naglowek.PolaWlasne.FirstOrDefault(p => string.Equals(p.Nazwa, grupa.Key, StringComparison.OrdinalIgnoreCase));
                tb.Text = wczesniejsza != null ? wczesniejsza.Wartosc : "";
                panelPola.Controls.Add(tb);
                polaWlasne.Add(new KeyValuePair<string, TextBox>(grupa.Key, tb));
                top += WysokoscWiersza;
            }

            panelPola.ResumeLayout();
        }

        private void buttonOk_Click(object sender, EventArgs e)
        {
            KategoriaDokumentu wybrana = comboBoxKategoria.SelectedItem as KategoriaDokumentu;
            // Every text is trimmed. Flaga comes from the combo's Text, so a value typed outside
            // the list passes through.
            Wynik = new Profile.NaglowekDokumentu
            {
                Tytul = textBoxTytul.Text.Trim(),
                Podtytul = textBoxPodtytul.Text.Trim(),
                Uwagi = textBoxUwagi.Text.Trim(),
                Kategoria = wybrana != null && wybrana.Id != 0 ? wybrana.Nazwa : "",
                Odebral = textBoxOdebral.Text.Trim(),
                KursWaluty = textBoxKursWaluty.Text.Trim(),
                Flaga = comboBoxFlaga.Text.Trim(),
                KomentarzFlagi = textBoxKomentarzFlagi.Text.Trim(),
                PolaWlasne = polaWlasne.Where(p => !string.IsNullOrWhiteSpace(p.Value.Text))
                    .Select(p => new PoleWlasneWartosc { Nazwa = p.Key, Wartosc = p.Value.Text.Trim() }).ToList()
            };
            DialogResult = DialogResult.OK;
            Close();
        }
    }
}
