/*
 * Checks that a new window starts in demo mode, shows the operator and company in its title, and
 * loads two warehouses and the EUR and PLN currencies with PLN selected.
 */
using System.Linq;
using System.Windows.Forms;
using Subiekt_excel_import.ObiektySGT;
using Xunit;

namespace Subiekt_excel_import.Tests
{
    public class StartTests
    {
        [Fact]
        public void OknoStartujeJakoDemoZOperatoremFirmaMagazynamiIWalutami()
        {
            using (var okno = new Okno())
            {
                Assert.True(okno.Dialogi.Bylo("Program działa w wersji demo"));
                Assert.Contains("Szef", okno.W.Text);
                Assert.Contains("Firma Demonstracyjna", okno.W.Text);
                Assert.Equal(2, okno.Combo("comboBoxMagazyn").Items.Count);
                // Sorted so the order in which currencies are loaded does not matter.
                Assert.Equal(new[] { "EUR", "PLN" }, okno.W.waluty.Select(w => w.Symbol).OrderBy(s => s));
                Assert.Equal("PLN", okno.Combo("comboBoxWaluta").SelectedValue);
            }
        }
    }
}
