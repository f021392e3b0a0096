using System;
using System.Windows.Forms;
using Subiekt_excel_import;

namespace Application_excel_import
{
    /// <summary>
    /// Okno wysłania sugestii do producenta (wiadomość e-mail przez program pocztowy).
    /// </summary>
    public partial class ZglosSugestieForm : Form
    {
        private const string Rodzaj = "Sugestia";

        private readonly string nip;
        private readonly DaneDodatku daneDodatku;

        public ZglosSugestieForm(string nip, DaneDodatku daneDodatku, string text)
        {
            InitializeComponent();
            this.nip = nip;
            this.daneDodatku = daneDodatku;
            textBoxTresc.Text = text;
        }

        /// <summary>
        /// Link mailto: zbudowany z obecnej treści i adresu e-mail (to on jest otwierany po "Wyślij").
        /// </summary>
        public string LinkZgloszenia => ZgloszenieDoProducenta.ZbudujLink(Rodzaj, nip, daneDodatku, textBoxEmail.Text, textBoxTresc.Text);

        private void buttonWyslij_Click(object sender, EventArgs e)
        {
            if (ZgloszenieDoProducenta.Wyslij(this, textBoxTresc.Text, LinkZgloszenia))
                Close();
        }
    }
}
