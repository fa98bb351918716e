/*
 * Holds one line of a VAT register entry from an Optima XML export, kept as raw strings.
 * GetTagNameValue is fed tag-name and text pairs and fills the matching property. The amounts in
 * NETTO, VAT and BRUTTO, and their _SYS and _SYS2 forms, are neither parsed nor checked against
 * each other here.
 */
namespace PriveTec.ImporterOptima.Model {
  public class PozycjeXML
  {
    #region Feeds
    public string KATEGORIA_POS { get; set; }
    public string KOLUMNA_KPR { get; set; }
    public string KOLUMNA_RYCZALT { get; set; }
    public string BRUTTO { get; set; }
    public string BRUTTO_SYS { get; set; }
    public string BRUTTO_SYS2 { get; set; }
    public string NETTO { get; set; }
    public string NETTO_SYS { get; set; }
    public string NETTO_SYS2 { get; set; }
    public string RODZAJ_SPRZEDAZY { get; set; }
    public string STATUS_VAT { get; set; }
    public string STAWKA_VAT { get; set; }
    public string UWZ_W_PROPORCJI { get; set; }
    public string VAT { get; set; }
    public string VAT_SYS { get; set; }
    public string VAT_SYS2 { get; set; }
    #endregion

    internal void GetTagNameValue(string tagName, string value)
    {
      // Matching is exact and case-sensitive. A tag that is not listed leaves every property
      // unchanged, and a later tag of the same name replaces the earlier value.
      switch (tagName)
      {
        case "KATEGORIA_POS": KATEGORIA_POS = value; break;
        case "KOLUMNA_KPR": KOLUMNA_KPR = value; break;
        case "KOLUMNA_RYCZALT": KOLUMNA_RYCZALT = value; break;
        case "BRUTTO": BRUTTO = value; break;
        case "BRUTTO_SYS": BRUTTO_SYS = value; break;
        case "BRUTTO_SYS2": BRUTTO_SYS2 = value; break;
        case "NETTO": NETTO = value; break;
        case "NETTO_SYS": NETTO_SYS = value; break;
        case "NETTO_SYS2": NETTO_SYS2 = value; break;
        case "RODZAJ_SPRZEDAZY": RODZAJ_SPRZEDAZY = value; break;
        case "STATUS_VAT": STATUS_VAT = value; break;
        case "STAWKA_VAT": STAWKA_VAT = value; break;
        case "UWZ_W_PROPORCJI": UWZ_W_PROPORCJI = value; break;
        case "VAT": VAT = value; break;
        case "VAT_SYS": VAT_SYS = value; break;
        case "VAT_SYS2": VAT_SYS2 = value; break;
      }
    }

  }
}
