/*
 * Pairs display text with an arbitrary value for a combo box, showing Text.
 */
using System.Windows.Forms;

namespace Subiekt_excel_import
{

    public class ComboboxSubiektItem
    {
        public string Text { get; set; }
        public object Value { get; set; }

        public override string ToString()
        {
            return Text;
        }
    }
}
