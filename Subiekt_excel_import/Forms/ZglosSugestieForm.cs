namespace Subiekt_excel_import.Forms
{
    /// <summary>
    /// Okno wysłania sugestii do producenta (wiadomość e-mail przez program pocztowy).
    /// </summary>
    public class ZglosSugestieForm : ZglosBladForm
    {
        /// <summary>
        /// Same mail flow as the bug report; only the subject prefix, window title and field label
        /// differ.
        /// </summary>
        public ZglosSugestieForm(string nip, DaneDodatku daneDodatku, string text)
            : base(nip, daneDodatku, text, "Sugestia", "Wyślij sugestię", "Twoja sugestia:")
        {
        }
    }
}
