/*
 * Builds one common register record from either a parsed sales VAT entry or a parsed purchase VAT
 * entry, so later steps can treat both alike. Each constructor first sets TypDok to tell the two
 * kinds apart, then copies the source's fields one by one into the same-named fields. The only
 * renamed field is the sale or purchase date, which both constructors move into DATA_OPERACJI.
 * GetNazwaKontrahenta then gives one display name built from the three name parts.
 */
using Soneta.Core;

namespace PriveTec.ImporterOptima.Model {
  public class RejestrIO : ExtenderRejestrVat {
    /// <summary>
    /// Sales constructor: TypDok becomes SprzedażEwidencja and each field listed below is copied
    /// from sprzedaz. A field not named here keeps its default in the new record.
    /// </summary>
    public RejestrIO(RejestrSprzedazyVatXML sprzedaz) {
      TypDok = TypDokumentu.SprzedażEwidencja;

      POZYCJE = sprzedaz.POZYCJE;
      PLATNOSCI = sprzedaz.PLATNOSCI;
      KODY_JPK = sprzedaz.KODY_JPK;
      NUMER = sprzedaz.NUMER;
      DATA_WYSTAWIENIA = sprzedaz.DATA_WYSTAWIENIA;
      PODMIOT = sprzedaz.PODMIOT;
      NIP = sprzedaz.NIP;
      NIP_KRAJ = sprzedaz.NIP_KRAJ;
      TYP_PODMIOTU = sprzedaz.TYP_PODMIOTU;
      NAZWA1 = sprzedaz.NAZWA1;
      NAZWA2 = sprzedaz.NAZWA2;
      NAZWA3 = sprzedaz.NAZWA3;
      REJESTR = sprzedaz.REJESTR;
      // The sale date is kept in DATA_OPERACJI, the same field in which purchase records keep
      // DATA_ZAKUPU, so readers need not check TypDok to find the date.
      DATA_OPERACJI = sprzedaz.DATA_SPRZEDAZY;
      ULICA = sprzedaz.ULICA;
      KRAJ = sprzedaz.KRAJ;
      KOD_POCZTOWY = sprzedaz.KOD_POCZTOWY;
      MIASTO = sprzedaz.MIASTO;
      OPIS = sprzedaz.OPIS;
      KOREKTA_NUMER = sprzedaz.KOREKTA_NUMER;
      KOREKTA = sprzedaz.KOREKTA;
      EKSPORT = sprzedaz.EKSPORT;
      DEKLARACJA_VAT7 = sprzedaz.DEKLARACJA_VAT7;
      FINALNY = sprzedaz.FINALNY;
      WALUTA = sprzedaz.WALUTA;
      IDENTYFIKATOR_PLATNOSCI = sprzedaz.IDENTYFIKATOR_PLATNOSCI;
      TERMIN = sprzedaz.TERMIN;
      FORMA_PLATNOSCI = sprzedaz.FORMA_PLATNOSCI;
      DEKLARACJA_VATUE = sprzedaz.DEKLARACJA_VATUE;
      DETALICZNA = sprzedaz.DETALICZNA;
      DODATKOWE = sprzedaz.DODATKOWE;
      FISKALNA = sprzedaz.FISKALNA;
      GMINA = sprzedaz.GMINA;
      IDENTYFIKATOR_KSIEGOWY = sprzedaz.IDENTYFIKATOR_KSIEGOWY;
      ID_ZRODLA = sprzedaz.ID_ZRODLA;
      KATEGORIA = sprzedaz.KATEGORIA;
      KURS_WALUTY = sprzedaz.KURS_WALUTY;
      KURS_WALUTY_2 = sprzedaz.KURS_WALUTY_2;
      NR_DOMU = sprzedaz.NR_DOMU;
      NR_LOKALU = sprzedaz.NR_LOKALU;
      POCZTA = sprzedaz.POCZTA;
      PODMIOT_ID = sprzedaz.PODMIOT_ID;
      POWIAT = sprzedaz.POWIAT;
      MODUL = sprzedaz.MODUL;
      NOTOWANIE_WALUTY_ILE = sprzedaz.NOTOWANIE_WALUTY_ILE;
      NOTOWANIE_WALUTY_ILE_2 = sprzedaz.NOTOWANIE_WALUTY_ILE_2;
      NOTOWANIE_WALUTY_ZA_ILE = sprzedaz.NOTOWANIE_WALUTY_ZA_ILE;
      NOTOWANIE_WALUTY_ZA_ILE_2 = sprzedaz.NOTOWANIE_WALUTY_ZA_ILE_2;
      KURS_DO_KSIEGOWANIA = sprzedaz.KURS_DO_KSIEGOWANIA;
      ROLNIK = sprzedaz.ROLNIK;
      TYP = sprzedaz.TYP;
      WEWNETRZNA = sprzedaz.WEWNETRZNA;
      WOJEWODZTWO = sprzedaz.WOJEWODZTWO;
      DATA_KURSU = sprzedaz.DATA_KURSU;
      DATA_KURSU_2 = sprzedaz.DATA_KURSU_2;
      KWOTA_PLAT = sprzedaz.KWOTA_PLAT;
      KWOTA_PLAT_PLN = sprzedaz.KWOTA_PLAT_PLN;
      KIERUNEK_PLAT = sprzedaz.KIERUNEK_PLAT;
      ZALICZKOWA = sprzedaz.ZALICZKOWA;
      if (sprzedaz.ZALICZKOWA == "True") {
        ZALICZKOWA = "True";
      }
      RAZEM_BRUTTO = sprzedaz.RAZEM_BRUTTO;
      RAZEM_NETTO = sprzedaz.RAZEM_NETTO;
      RAZEM_VAT = sprzedaz.RAZEM_VAT;
    }

    /// <summary>
    /// Purchase constructor: mirrors the sales one field for field, with TypDok set to
    /// ZakupEwidencja.
    /// </summary>
    public RejestrIO(RejestrZakupuVatXML zakup) {
      TypDok = TypDokumentu.ZakupEwidencja;

      POZYCJE = zakup.POZYCJE;
      PLATNOSCI = zakup.PLATNOSCI;
      KODY_JPK = zakup.KODY_JPK;
      NUMER = zakup.NUMER;
      DATA_WYSTAWIENIA = zakup.DATA_WYSTAWIENIA;
      PODMIOT = zakup.PODMIOT;
      NIP = zakup.NIP;
      NIP_KRAJ = zakup.NIP_KRAJ;
      TYP_PODMIOTU = zakup.TYP_PODMIOTU;
      NAZWA1 = zakup.NAZWA1;
      NAZWA2 = zakup.NAZWA2;
      NAZWA3 = zakup.NAZWA3;
      REJESTR = zakup.REJESTR;
      // The purchase date becomes DATA_OPERACJI. DATA_WPLYWU of the purchase entry is not copied
      // into the record.
      DATA_OPERACJI = zakup.DATA_ZAKUPU;
      ULICA = zakup.ULICA;
      KRAJ = zakup.KRAJ;
      KOD_POCZTOWY = zakup.KOD_POCZTOWY;
      MIASTO = zakup.MIASTO;
      OPIS = zakup.OPIS;
      KOREKTA_NUMER = zakup.KOREKTA_NUMER;
      KOREKTA = zakup.KOREKTA;
      EKSPORT = zakup.EKSPORT;
      DEKLARACJA_VAT7 = zakup.DEKLARACJA_VAT7;
      FINALNY = zakup.FINALNY;
      WALUTA = zakup.WALUTA;
      IDENTYFIKATOR_PLATNOSCI = zakup.IDENTYFIKATOR_PLATNOSCI;
      TERMIN = zakup.TERMIN;
      FORMA_PLATNOSCI = zakup.FORMA_PLATNOSCI;
      DEKLARACJA_VATUE = zakup.DEKLARACJA_VATUE;
      DETALICZNA = zakup.DETALICZNA;
      DODATKOWE = zakup.DODATKOWE;
      FISKALNA = zakup.FISKALNA;
      GMINA = zakup.GMINA;
      IDENTYFIKATOR_KSIEGOWY = zakup.IDENTYFIKATOR_KSIEGOWY;
      ID_ZRODLA = zakup.ID_ZRODLA;
      KATEGORIA = zakup.KATEGORIA;
      KURS_WALUTY = zakup.KURS_WALUTY;
      KURS_WALUTY_2 = zakup.KURS_WALUTY_2;
      NR_DOMU = zakup.NR_DOMU;
      NR_LOKALU = zakup.NR_LOKALU;
      POCZTA = zakup.POCZTA;
      PODMIOT_ID = zakup.PODMIOT_ID;
      POWIAT = zakup.POWIAT;
      MODUL = zakup.MODUL;
      NOTOWANIE_WALUTY_ILE = zakup.NOTOWANIE_WALUTY_ILE;
      NOTOWANIE_WALUTY_ILE_2 = zakup.NOTOWANIE_WALUTY_ILE_2;
      NOTOWANIE_WALUTY_ZA_ILE = zakup.NOTOWANIE_WALUTY_ZA_ILE;
      NOTOWANIE_WALUTY_ZA_ILE_2 = zakup.NOTOWANIE_WALUTY_ZA_ILE_2;
      KURS_DO_KSIEGOWANIA = zakup.KURS_DO_KSIEGOWANIA;
      ROLNIK = zakup.ROLNIK;
      TYP = zakup.TYP;
      WEWNETRZNA = zakup.WEWNETRZNA;
      WOJEWODZTWO = zakup.WOJEWODZTWO;
      DATA_KURSU = zakup.DATA_KURSU;
      DATA_KURSU_2 = zakup.DATA_KURSU_2;
      KWOTA_PLAT = zakup.KWOTA_PLAT;
      KWOTA_PLAT_PLN = zakup.KWOTA_PLAT_PLN;
      KIERUNEK_PLAT = zakup.KIERUNEK_PLAT;
      ZALICZKOWA = zakup.ZALICZKOWA;
      RAZEM_BRUTTO = zakup.RAZEM_BRUTTO;
      RAZEM_NETTO = zakup.RAZEM_NETTO;
      RAZEM_VAT = zakup.RAZEM_VAT;
    }

    /// <summary>
    /// Set by the constructors to SprzedażEwidencja or ZakupEwidencja, telling which kind of source
    /// the record came from.
    /// </summary>
    public TypDokumentu TypDok { get; set; }

    public int IDKontrTmp { get; set; }

    /// <summary>
    /// Starts empty rather than null. Either constructor overwrites it with the source date, which
    /// may itself be null if that tag was never read.
    /// </summary>
    public string DATA_OPERACJI { get; set; } = "";

    /// <summary>
    /// Joins the three name parts with single spaces and trims only the ends. Null or empty
    /// trailing parts vanish, but an empty middle part leaves a double space: NAZWA1 "A", NAZWA2
    /// "", NAZWA3 "C" gives "A  C".
    /// </summary>
    public string GetNazwaKontrahenta {
      get {
        var NAZWA = string.Format("{0} {1} {2}", NAZWA1, NAZWA2, NAZWA3).Trim();
        return NAZWA;
      }
    }
  }
}
