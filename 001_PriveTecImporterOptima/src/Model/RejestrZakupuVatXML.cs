/*
 * Holds a purchase VAT register entry from the XML. It is filled tag by tag through
 * GetTagNameValue and stored through SaveDokEwi.Save, with this as the purchase argument and the
 * sales argument null.
 */
using PriveTec.ImporterOptima.ImportO;
using Soneta.Business;
using Soneta.Core;

namespace PriveTec.ImporterOptima.Model
{
    public class RejestrZakupuVatXML : ExtenderRejestrVat
    {
        private readonly TypDokumentu Typ = TypDokumentu.ZakupEwidencja;

        public string DATA_WPLYWU { get; set; }
        public string DATA_ZAKUPU { get; set; }

        internal void GetTagNameValue(string tagName, string value) {
            switch (tagName) {
                case "DATA_WPLYWU": DATA_WPLYWU = value; break;
                case "DATA_ZAKUPU": DATA_ZAKUPU = value; break;
                // Tags other than the two purchase dates go to the shared GetTagNameValueDP.
                default: GetTagNameValueDP(tagName, value); break;
            }
        }

        internal Row Save(FileImportOptima filter, ImportOptimaImportStat stats, ImportOptimaXmlDocument root) {
            return SaveDokEwi.Save(filter, stats, root, (RejestrSprzedazyVatXML)null, this);
        }

    }
}
