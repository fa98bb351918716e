/*
 * Holds a sales VAT register entry from the XML. GetTagNameValue fills it tag by tag, and Save
 * then hands it to SaveDokEwi.Save as the sales argument.
 */
using PriveTec.ImporterOptima.ImportO;
using Soneta.Business;
using Soneta.Core;

namespace PriveTec.ImporterOptima.Model
{
  public class RejestrSprzedazyVatXML : ExtenderRejestrVat
  {
    private readonly TypDokumentu Typ = TypDokumentu.SprzedażEwidencja;

    public string DATA_SPRZEDAZY { get; set; }

    internal void GetTagNameValue(string tagName, string value)
    {
      switch (tagName)
      {
        case "DATA_SPRZEDAZY": DATA_SPRZEDAZY = value; break;
        // Every tag other than DATA_SPRZEDAZY goes to the shared GetTagNameValueDP.
        default:GetTagNameValueDP(tagName,value); break;
      }
    }

    internal Row Save(FileImportOptima filter, ImportOptimaImportStat stats, ImportOptimaXmlDocument root) {
      return SaveDokEwi.Save(filter, stats, root, this, (RejestrZakupuVatXML)null);
    }

    public override string ToString() {
      return TYP + " " + NUMER;
    }
  }
}
