/*
 * Holds one payment entry read from an Optima XML export as raw strings, one property per tag. The
 * parser hands each tag name and its text to GetTagNameValue, which stores the text in the
 * matching property. No value is parsed or checked here, so amounts, dates, rates and flags stay
 * as text for whatever step reads them later.
 */
namespace PriveTec.ImporterOptima.Model {
  public class PlatnosciXML {
    #region Feeds
    public string DATA_KURSU_PLAT { get; set; }
    public string FORMA_PLATNOSCI_ID_PLAT { get; set; }
    public string FORMA_PLATNOSCI_PLAT { get; set; }
    public string ID_ZRODLA_PLAT { get; set; }
    public string KIERUNEK { get; set; }
    public string KONTO { get; set; }
    public string KURS_WALUTY_PLAT { get; set; }
    public string KWOTA_PLAT { get; set; }
    public string KWOTA_PLN_PLAT { get; set; }
    public string NOTOWANIE_WALUTY_ILE_PLAT { get; set; }
    public string NOTOWANIE_WALUTY_ZA_ILE_PLAT { get; set; }
    public string PODLEGA_ROZLICZENIU { get; set; }
    public string TERMIN_PLAT { get; set; }
    public string WALUTA_DOK { get; set; }
    public string WALUTA_PLAT { get; set; }
    #endregion

    /// <summary>
    /// Stores rather than returns a value. An exact, case-sensitive match on tagName picks the
    /// property, and a repeated tag overwrites the earlier value. An unknown tag is ignored without
    /// error, and every property it does not name stays null.
    /// </summary>
    internal void GetTagNameValue(string tagName, string value) {
      switch (tagName) {
        case "DATA_KURSU_PLAT": DATA_KURSU_PLAT = value; break;
        case "FORMA_PLATNOSCI_ID_PLAT": FORMA_PLATNOSCI_ID_PLAT = value; break;
        case "FORMA_PLATNOSCI_PLAT": FORMA_PLATNOSCI_PLAT = value; break;
        case "ID_ZRODLA_PLAT": ID_ZRODLA_PLAT = value; break;
        case "KIERUNEK": KIERUNEK = value; break;
        case "KONTO": KONTO = value; break;
        case "KURS_WALUTY_PLAT": KURS_WALUTY_PLAT = value; break;
        case "KWOTA_PLAT": KWOTA_PLAT = value; break;
        case "KWOTA_PLN_PLAT": KWOTA_PLN_PLAT = value; break;
        case "NOTOWANIE_WALUTY_ILE_PLAT": NOTOWANIE_WALUTY_ILE_PLAT = value; break;
        case "NOTOWANIE_WALUTY_ZA_ILE_PLAT": NOTOWANIE_WALUTY_ZA_ILE_PLAT = value; break;
        case "PODLEGA_ROZLICZENIU": PODLEGA_ROZLICZENIU = value; break;
        case "TERMIN_PLAT": TERMIN_PLAT = value; break;
        case "WALUTA_DOK": WALUTA_DOK = value; break;
        case "WALUTA_PLAT": WALUTA_PLAT = value; break;
      }
    }

  }
}
