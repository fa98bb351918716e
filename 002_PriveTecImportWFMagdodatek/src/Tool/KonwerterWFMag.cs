/*
 * Maps contractor, document and article records from a source system into the importer's
 * KontrahentXML, RejestrSprzedazyVatXML and RejestrZakupuVatXML models. KonwertujKontrahent turns
 * each contractor into one KontrahentXML with one address and one group. The two register methods
 * keep only documents with the matching sales or purchase flag and copy header fields. They look
 * up the contractor by ID, build one position per document line with the VAT status and the goods
 * or services kind from the article list, and add one payment per settlement. Amounts stay
 * strings; computed ones are parsed with a comma as decimal separator and written back with a dot.
 * The methods change their input in place: KonwertujKontrahent clears the NIP value "BRAK", and
 * both register methods normalise each line's KOD_VAT, so the order of calls on shared lists
 * affects later results.
 */
using System;
using System.Collections.Generic;
using PriveTec.ImporterOptima.Model;
using PriveTec.ImportWFMag._dodatek.Model;
using Soneta.Business;
using Soneta.CRM;
using Soneta.Types;
using DokumentModel = PriveTec.ImportWFMag._dodatek.Model.DokumentModel;

namespace PriveTec.ImportWFMag._dodatek.Tool
{
  /// <summary>
  /// Holds no fields, so an instance can be reused, but its methods do write back into the input
  /// objects they are given.
  /// </summary>
  public class KonwerterWFMag
  {
    /// <summary>
    /// Produces one KontrahentXML per input contractor, in input order; an empty input list gives
    /// an empty result, and a null list throws when the loop starts.
    /// </summary>
    public List<PriveTec.ImporterOptima.Model.KontrahentXML> KonwertujKontrahent(List<KontrahentWfMagXML> wfKontrahent)
    {
      List<KontrahentXML> kontrahent = new List<KontrahentXML>();

      foreach (KontrahentWfMagXML wfmag in wfKontrahent)
      {
        KontrahentXML k = new KontrahentXML();
        // ID_ZRODLA keeps the source contractor ID, the same key the register methods use to match
        // documents to contractors.
        k.ID_ZRODLA = wfmag.ID_KONTRAHENTA;
        // The short name is the contractor's code, as the register entries' PODMIOT is.
        k.AKRONIM = wfmag.KOD_KONTRAHENTA;
        k.RODZAJ = wfmag.getRodzaj();
        k.KRAJ_ISO = wfmag.SYMBOL_KRAJU_KONTRAHENTA;

        // Each contractor gets exactly one address, built from the flat address fields of the
        // source record.
        k.ADRESY = new List<AdresXML>();

        AdresXML adres = new AdresXML();
        // The single address is always marked as the current one.
        adres.STATUS = "aktualny";
        adres.NAZWA1 = wfmag.NAZWA_PELNA;
        adres.ULICA = wfmag.getUlica();
        adres.NR_DOMU = wfmag.getNrDomu();
        adres.NR_LOKALU = wfmag.getLokal();
        adres.MIASTO = wfmag.MIEJSCOWOSC;
        adres.KOD_POCZTOWY = wfmag.KOD_POCZTOWY;
        // The post office name is not in the source record, so the town is used for both MIASTO
        // and POCZTA.
        adres.POCZTA = wfmag.MIEJSCOWOSC;

        // A NIP of "BRAK", in any letter case, counts as no tax number: the address gets empty NIP
        // and NIP_KRAJ. The source record's NIP is cleared too, so a register conversion run later
        // on the same contractor objects copies an empty NIP instead of "BRAK". A null NIP throws
        // here.
        if (wfmag.NIP.ToUpper() == "BRAK")
        {
          adres.NIP = "";
          wfmag.NIP = "";
          adres.NIP_KRAJ = "";
        }
        else
        {
          adres.NIP = wfmag.NIP;
          adres.NIP_KRAJ = wfmag.SYMBOL_KRAJU_KONTRAHENTA;
        }

        adres.PESEL = wfmag.PESEL;
        k.ADRESY.Add(adres);
        // Each contractor gets one group, named from NAZWA_GRUPY, even when that name is empty.
        GrupaXML g = new GrupaXML();
        g.NAZWA = wfmag.NAZWA_GRUPY;
        k.GRUPY = g;
        kontrahent.Add(k);
      }
      return kontrahent;
    }

    #region Dokument datatoRejestrSprzedazy
    /// <summary>
    /// Builds one sales register entry for each document whose ZAKUP_SPRZEDAZ is "S" in any case;
    /// other documents are skipped. The contractor and article lists only serve as lookups by ID. A
    /// document with a null ZAKUP_SPRZEDAZ throws and stops the whole conversion.
    /// </summary>
    public List<RejestrSprzedazyVatXML> KonwertujDokumentDoRejestrSprzedazy(List<DokumentWfMagXML> wfDokument, List<KontrahentWfMagXML> wfKontrahent, List<ArtykulWfMagXML> wfArtykul)
    {
      List<RejestrSprzedazyVatXML> fsXML = new List<RejestrSprzedazyVatXML>();

      foreach (DokumentWfMagXML wfdok in wfDokument)
      {
        if (wfdok.NAGLOWEK_DOKUMENTU.ZAKUP_SPRZEDAZ.ToUpper() == "S")
        {
          RejestrSprzedazyVatXML fs = new RejestrSprzedazyVatXML();

          fs.MODUL = "Rejestr Vat";
          // The document type text comes from WstawTypDokumentu, which reads the type code and the
          // correction and advance flags.
          fs.TYP = WstawTypDokumentu(wfdok.NAGLOWEK_DOKUMENTU);
          fs.REJESTR = "SPRZEDAZ";

          // All dates go through DataConverter.ClarionToDate; the sale date feeds DATA_SPRZEDAZY
          // and the payment due date feeds TERMIN.
          fs.DATA_WYSTAWIENIA = DataConverter.ClarionToDate(wfdok.NAGLOWEK_DOKUMENTU.DATY.DATA_WYSTAWIENIA);
          fs.DATA_SPRZEDAZY = DataConverter.ClarionToDate(wfdok.NAGLOWEK_DOKUMENTU.DATY.DATA_SPRZEDAZY);
          fs.TERMIN = DataConverter.ClarionToDate(wfdok.NAGLOWEK_DOKUMENTU.DATY.TERMIN_PLATNOSCI);
          fs.NUMER = wfdok.NAGLOWEK_DOKUMENTU.NUMER;

          // Each "1"/"0" flag maps to "Tak"/"Nie"; any other value, including null or empty,
          // leaves the target field unset.
          if (wfdok.NAGLOWEK_DOKUMENTU.CZY_DOKUMENT_KOREKTY == "1")
            fs.KOREKTA = "Tak";
          else if (wfdok.NAGLOWEK_DOKUMENTU.CZY_DOKUMENT_KOREKTY == "0")
            fs.KOREKTA = "Nie";

          // The original document number is copied only for corrections; otherwise KOREKTA_NUMER
          // stays unset.
          if (wfdok.NAGLOWEK_DOKUMENTU.CZY_DOKUMENT_KOREKTY == "1")
            fs.KOREKTA_NUMER = wfdok.NAGLOWEK_DOKUMENTU.NR_DOK_ORYG;

          if (wfdok.NAGLOWEK_DOKUMENTU.WEWNETRZNY == "1")
            fs.WEWNETRZNA = "Tak";
          else if (wfdok.NAGLOWEK_DOKUMENTU.WEWNETRZNY == "0")
            fs.WEWNETRZNA = "Nie";

          if (wfdok.NAGLOWEK_DOKUMENTU.CZY_FISKALNY == "1")
            fs.FISKALNA = "Tak";
          else if (wfdok.NAGLOWEK_DOKUMENTU.CZY_FISKALNY == "0")
            fs.FISKALNA = "Nie";

          if (wfdok.NAGLOWEK_DOKUMENTU.CZY_FAKTURA_ZALICZKOWA == "1")
          {
            fs.ZALICZKOWA = "Tak";
          }
          else if (wfdok.NAGLOWEK_DOKUMENTU.CZY_FAKTURA_ZALICZKOWA == "0")
          {
            fs.ZALICZKOWA = "Nie";
          }

          // TYP_PODMIOTU is set only when the document names a contractor ID; a null ID throws
          // here.
          if (wfdok.NAGLOWEK_DOKUMENTU.ID_KONTRAHENTA.Length > 0)
            fs.TYP_PODMIOTU = "kontrahent";

          // Header totals are copied as strings, without parsing or checking against the position
          // sums.
          fs.RAZEM_NETTO = wfdok.NAGLOWEK_DOKUMENTU.WARTOSCI_NAGLOWKA.NETTO_SPRZEDAZY;
          fs.RAZEM_BRUTTO = wfdok.NAGLOWEK_DOKUMENTU.WARTOSCI_NAGLOWKA.BRUTTO_SPRZEDAZY;

          Soneta.Business.Log log = new Soneta.Business.Log("Import", true);

          //POBRANIE INFORMACJI O KONTRAHENCIE
          foreach (PriveTec.ImportWFMag._dodatek.Model.KontrahentWfMagXML wfkon in wfKontrahent)
          {
            if (wfkon.ID_KONTRAHENTA == wfdok.NAGLOWEK_DOKUMENTU.ID_KONTRAHENTA)
            {
              // The register's entity code comes from KOD_KONTRAHENTA, the short name that
              // KonwertujKontrahent gives the contractor.
              fs.PODMIOT = wfkon.KOD_KONTRAHENTA;
              fs.NAZWA1 = wfkon.NAZWA_PELNA;
              fs.ULICA = wfkon.getUlica();
              fs.NR_DOMU = wfkon.getNrDomu();
              fs.NR_LOKALU = wfkon.getLokal();
              fs.MIASTO = wfkon.MIEJSCOWOSC;
              fs.KOD_POCZTOWY = wfkon.KOD_POCZTOWY;
              fs.POCZTA = wfkon.MIEJSCOWOSC;
              fs.NIP_KRAJ = wfkon.SYMBOL_KRAJU_KONTRAHENTA;
              // NIP is copied as it stands on the contractor object, so its value depends on
              // whether KonwertujKontrahent has already cleared "BRAK".
              fs.NIP = wfkon.NIP;
              break;
            }
          }

          // Descriptions longer than 80 characters are cut to the first 80. A null OPIS throws
          // here.
          if (wfdok.NAGLOWEK_DOKUMENTU.OPIS.Length > 80)
          {
            fs.OPIS = wfdok.NAGLOWEK_DOKUMENTU.OPIS.Remove(80);
          }
          else
          {
            fs.OPIS = wfdok.NAGLOWEK_DOKUMENTU.OPIS;
          }

          // The header payment method is used here and again on every payment built below.
          fs.FORMA_PLATNOSCI = wfdok.NAGLOWEK_DOKUMENTU.FORMA_PLATNOSCI;

          // The VAT period comes from the first VAT rate's date: the converted date string cut to
          // its first seven characters. An empty rate list, a converted string shorter than seven
          // characters or any other exception in the block leaves DEKLARACJA_VAT7 null.
          try
          {
            if (wfdok.VAT.STAWKA[0].DATA_VAT != null)
              fs.DEKLARACJA_VAT7 = DataConverter.ClarionToDate(wfdok.VAT.STAWKA[0].DATA_VAT).Substring(0, 7);
          }
          catch (Exception)
          {
            fs.DEKLARACJA_VAT7 = null;
          }

          if (wfdok.NAGLOWEK_DOKUMENTU.POTWIERDZONY_UE == "1")
            fs.DEKLARACJA_VATUE = "Tak";
          else if (wfdok.NAGLOWEK_DOKUMENTU.POTWIERDZONY_UE == "0")
            fs.DEKLARACJA_VATUE = "Nie";

          // The rate source is always "NBP". For PLN the quotation is 1 for 1; for other
          // currencies NOTOWANIE_WALUTY_ILE takes the header's KURS_WALUTY as text, per one unit
          // of currency.
          fs.WALUTA = wfdok.NAGLOWEK_DOKUMENTU.SYM_WAL;
          fs.KURS_WALUTY = "NBP";
          if (wfdok.NAGLOWEK_DOKUMENTU.SYM_WAL == "PLN")
          {
            fs.NOTOWANIE_WALUTY_ILE = "1";
            fs.NOTOWANIE_WALUTY_ZA_ILE = "1";
          }
          else
          {
            fs.NOTOWANIE_WALUTY_ILE = wfdok.NAGLOWEK_DOKUMENTU.WARTOSCI_NAGLOWKA.KURS_WALUTY;
            fs.NOTOWANIE_WALUTY_ZA_ILE = "1";
          }
          #region Pozycje Dokumentu
          List<PozycjeXML> pozycjaDokumentuList = new List<PozycjeXML>();
          // One PozycjeXML per document line, in source order. A null position list throws.
          foreach (DokumentModel.PozycjaDokumentu pozycja in wfdok.POZYCJE_DOKUMENTU.POZYCJA_DOKUMENTU)
          {
            PozycjeXML pozDok = new PozycjeXML();

            // The code is trimmed and upper-cased on the source line itself, so " zw " becomes
            // "ZW" both here and in the input object. ZW, NP and OO become rate "00" with their
            // own status; any other code, such as "23", is passed through as the rate with status
            // "opodatkowana".
            pozycja.KOD_VAT = pozycja.KOD_VAT.Trim().ToUpper();
            if (pozycja.KOD_VAT == "ZW")
            {
              pozDok.STAWKA_VAT = "00";
              pozDok.STATUS_VAT = "zwolniona";
            }
            else if (pozycja.KOD_VAT == "NP")
            {
              pozDok.STAWKA_VAT = "00";
              pozDok.STATUS_VAT = "nie podlega";
            }
            else if (pozycja.KOD_VAT == "OO")
            {
              pozDok.STAWKA_VAT = "00";
              pozDok.STATUS_VAT = "odwrotne obciążenie";
            }
            else
            {
              pozDok.STAWKA_VAT = pozycja.KOD_VAT;
              pozDok.STATUS_VAT = "opodatkowana";
            }

            // When the currency net amount is judged empty, both net fields and both VAT fields
            // come from the base amounts. VAT is gross minus net: "123.00" and "100.00" become
            // "123,00" and "100,00", parse to 123 and 100, and give "23". The parse relies on the
            // current culture reading a comma as the decimal separator. Any failure, such as a
            // null or non-numeric amount, leaves both VAT fields null.
            if (DataConverter.SprawdzCzyPustaKwota(pozycja.WARTOSCI_POZYCJI.WARTOSC_NETTO_WALUTA))
            {
              pozDok.NETTO = pozycja.WARTOSCI_POZYCJI.WARTOSC_NETTO;
              pozDok.NETTO_SYS = pozycja.WARTOSCI_POZYCJI.WARTOSC_NETTO;
              try
              {
                pozDok.VAT = pozDok.VAT_SYS = (Convert.ToDouble(pozycja.WARTOSCI_POZYCJI.WARTOSC_BRUTTO.Replace('.', ','))
          - Convert.ToDouble(pozycja.WARTOSCI_POZYCJI.WARTOSC_NETTO.Replace('.', ','))).ToString().Replace(',', '.');
              }
              catch
              {
                pozDok.VAT = null;
                pozDok.VAT_SYS = null;
              }
            }
            else
            {
              // For a foreign currency line NETTO and VAT use the currency amounts, while
              // NETTO_SYS and VAT_SYS use the base amounts. Each VAT value has its own try, so a
              // bad currency amount nulls VAT but not VAT_SYS, and the other way round.
              pozDok.NETTO = pozycja.WARTOSCI_POZYCJI.WARTOSC_NETTO_WALUTA;
              pozDok.NETTO_SYS = pozycja.WARTOSCI_POZYCJI.WARTOSC_NETTO;
              try
              {
                pozDok.VAT = (Convert.ToDouble(pozycja.WARTOSCI_POZYCJI.WARTOSC_BRUTTO_WALUTA.Replace('.', ','))
             - Convert.ToDouble(pozycja.WARTOSCI_POZYCJI.WARTOSC_NETTO_WALUTA.Replace('.', ','))).ToString().Replace(',', '.');
              }
              catch
              {
                pozDok.VAT = null;
              }
              try
              {
                pozDok.VAT_SYS = (Convert.ToDouble(pozycja.WARTOSCI_POZYCJI.WARTOSC_BRUTTO.Replace('.', ','))
                - Convert.ToDouble(pozycja.WARTOSCI_POZYCJI.WARTOSC_NETTO.Replace('.', ','))).ToString().Replace(',', '.');
              }
              catch
              {
                pozDok.VAT_SYS = null;
              }
            }
            // USLUGI/TOWARY
            foreach (ArtykulWfMagXML wfart in wfArtykul)
            {
              if (wfart.ID_ARTYKULU == pozycja.ID_ARTYKULU)
              {
                if (wfart.RODZAJ_ARTYKULU.ToUpper() == "T" || wfart.RODZAJ_ARTYKULU.ToUpper() == "P" ||
                    wfart.RODZAJ_ARTYKULU.ToUpper() == "O" || wfart.RODZAJ_ARTYKULU.ToUpper() == "M")
                {
                  pozDok.RODZAJ_SPRZEDAZY = "towary";
                }
                else if (wfart.RODZAJ_ARTYKULU.ToUpper() == "U")
                {
                  pozDok.RODZAJ_SPRZEDAZY = "usługi";
                }
              }
            }
            pozycjaDokumentuList.Add(pozDok);
          }
          fs.POZYCJE = pozycjaDokumentuList;

          // An advance invoice with no lines gets one synthetic position built from the first VAT
          // rate record; a document with no lines and no rate records throws here. Unlike document
          // lines, the rate code is compared as it stands, without trimming or upper-casing.
          if (wfdok.NAGLOWEK_DOKUMENTU.CZY_FAKTURA_ZALICZKOWA == "1" && fs.POZYCJE.Count == 0)
          {
            PozycjeXML pozDok = new PozycjeXML();
            PriveTec.ImportWFMag._dodatek.Model.DokumentModel.Stawka staw = wfdok.VAT.STAWKA[0];
            pozDok.STAWKA_VAT = staw.KOD_VAT;
            if (pozDok.STAWKA_VAT == "ZW")
            {
              pozDok.STAWKA_VAT = "00";
              pozDok.STATUS_VAT = "zwolniona";
            }
            else if (pozDok.STAWKA_VAT == "NP")
            {
              pozDok.STAWKA_VAT = "00";
              pozDok.STATUS_VAT = "nie podlega";
            }
            else if (pozDok.STAWKA_VAT == "OO")
            {
              pozDok.STAWKA_VAT = "00";
              pozDok.STATUS_VAT = "odwrotne obciążenie";
            }
            else
            {
              // The rate code is kept as the rate for taxed positions, as with document lines.
              pozDok.STATUS_VAT = "opodatkowana";
            }
            try
            {
              // The VAT amount is taken straight from the rate record with commas turned into
              // dots. A null value is caught and leaves VAT null. VAT_SYS is never set on this
              // position.
              pozDok.VAT = staw.VAT.Replace(',', '.');
            }
            catch
            {
              pozDok.VAT = null;
            }
            // A currency net amount that is null, empty or begins with "." counts as missing, so
            // both net fields use the base net amount. Otherwise NETTO takes the currency amount
            // and NETTO_SYS the base one.
            if (string.IsNullOrEmpty(staw.NETTO_WALUTA) || staw.NETTO_WALUTA.StartsWith("."))
            {
              pozDok.NETTO = staw.NETTO;
              pozDok.NETTO_SYS = staw.NETTO;
            }
            else
            {
              pozDok.NETTO = staw.NETTO_WALUTA;
              pozDok.NETTO_SYS = staw.NETTO;
            }
            pozycjaDokumentuList.Add(pozDok);
            fs.POZYCJE = pozycjaDokumentuList;
          }
          #endregion


          #region Platnosci

          List<PlatnosciXML> platnosciList = new List<PlatnosciXML>();
          // One payment per settlement record, in source order. With no settlements the loop never
          // runs and fs.PLATNOSCI is never assigned.
          foreach (DokumentModel.Rozliczenie rozlicz in wfdok.ROZLICZENIA.ROZLICZENIE)
          {
            PlatnosciXML plat = new PlatnosciXML();
            plat.TERMIN_PLAT = DataConverter.ClarionToDate(rozlicz.DATA_ROZLICZENIA);

            plat.FORMA_PLATNOSCI_PLAT = wfdok.NAGLOWEK_DOKUMENTU.FORMA_PLATNOSCI;
            plat.WALUTA_PLAT = wfdok.NAGLOWEK_DOKUMENTU.SYM_WAL;
            plat.WALUTA_DOK = wfdok.NAGLOWEK_DOKUMENTU.SYM_WAL;
            // KURS_WALUTY_PLAT gets the header exchange rate even for PLN documents, where the
            // quotation fields below are fixed at 1 for 1.
            plat.KURS_WALUTY_PLAT = wfdok.NAGLOWEK_DOKUMENTU.WARTOSCI_NAGLOWKA.KURS_WALUTY;

            if (wfdok.NAGLOWEK_DOKUMENTU.SYM_WAL == "PLN")
            {
              plat.NOTOWANIE_WALUTY_ILE_PLAT = "1";
              plat.NOTOWANIE_WALUTY_ZA_ILE_PLAT = "1";
            }
            else
            {
              plat.NOTOWANIE_WALUTY_ILE_PLAT = wfdok.NAGLOWEK_DOKUMENTU.WARTOSCI_NAGLOWKA.KURS_WALUTY;
              plat.NOTOWANIE_WALUTY_ZA_ILE_PLAT = "1";
            }

            // Both amounts are stored as absolute values: "-150.50" parses to -150.5 and is
            // written as "150.5". These parses sit outside any try, so a null or non-numeric
            // amount throws and ends the whole conversion.
            plat.KWOTA_PLN_PLAT = Math.Abs(Convert.ToDouble(rozlicz.KWOTA_W.Replace('.', ','))).ToString().Replace(',', '.');
            plat.KWOTA_PLAT = Math.Abs(Convert.ToDouble(rozlicz.KWOTA.Replace('.', ','))).ToString().Replace(',', '.');
            // Sales payments count as income by default. Only for corrections and advance invoices
            // does the sign of KWOTA decide, and a negative amount makes the payment an expense.
            plat.KIERUNEK = "przychód";
            if (wfdok.NAGLOWEK_DOKUMENTU.CZY_DOKUMENT_KOREKTY == "1" || wfdok.NAGLOWEK_DOKUMENTU.CZY_FAKTURA_ZALICZKOWA == "1")
            {
              if (Convert.ToDouble(rozlicz.KWOTA.Replace('.', ',')) < 0)
              {
                plat.KIERUNEK = "rozchód";
              }
              else
              {
                plat.KIERUNEK = "przychód";
              }
            }

            platnosciList.Add(plat);
            fs.PLATNOSCI = platnosciList;
          }
          #endregion
          // The entry is added after its positions and payments are built, so the output keeps the
          // input document order.
          fsXML.Add(fs);
        }
      }

      return fsXML;
    }
    #endregion

    #region Dokument datatoRejestrZakupu
    /// <summary>
    /// Mirrors the sales conversion for documents whose ZAKUP_SPRZEDAZ is "Z" in any case. It
    /// differs in the fixed type and register names, the purchase totals, the guarded VAT period,
    /// the reversed payment direction, and it has no synthetic position for an empty advance
    /// invoice.
    /// </summary>
    public List<RejestrZakupuVatXML> KonwertujDokumentDoRejestrZakupu(List<DokumentWfMagXML> wfDokument, List<KontrahentWfMagXML> wfKontrahent, List<ArtykulWfMagXML> wfArtykul)
    {
      List<RejestrZakupuVatXML> fzXML = new List<RejestrZakupuVatXML>();

      foreach (DokumentWfMagXML wfdok in wfDokument)
      {
        if (wfdok.NAGLOWEK_DOKUMENTU.ZAKUP_SPRZEDAZ.ToUpper() == "Z")
        {
          RejestrZakupuVatXML fz = new RejestrZakupuVatXML();

          fz.MODUL = "Rejestr Vat";
          // Every purchase entry gets this fixed type; WstawTypDokumentu is not used for
          // purchases.
          fz.TYP = "Modul Zakupu";
          fz.REJESTR = "ZAKUP";

          fz.DATA_WYSTAWIENIA = DataConverter.ClarionToDate(wfdok.NAGLOWEK_DOKUMENTU.DATY.DATA_WYSTAWIENIA);
          // The purchase date is read from the same DATA_SPRZEDAZY source field that feeds the
          // sale date on the sales side.
          fz.DATA_ZAKUPU = DataConverter.ClarionToDate(wfdok.NAGLOWEK_DOKUMENTU.DATY.DATA_SPRZEDAZY);
          fz.TERMIN = DataConverter.ClarionToDate(wfdok.NAGLOWEK_DOKUMENTU.DATY.TERMIN_PLATNOSCI);
          fz.NUMER = wfdok.NAGLOWEK_DOKUMENTU.NUMER;

          // As in the sales path, "1"/"0" flags map to "Tak"/"Nie" and any other value leaves the
          // field unset.
          if (wfdok.NAGLOWEK_DOKUMENTU.CZY_DOKUMENT_KOREKTY == "1")
          {
            fz.KOREKTA = "Tak";
          }
          else if (wfdok.NAGLOWEK_DOKUMENTU.CZY_DOKUMENT_KOREKTY == "0")
          {
            fz.KOREKTA = "Nie";
          }

          if (wfdok.NAGLOWEK_DOKUMENTU.CZY_DOKUMENT_KOREKTY == "1")
          {
            fz.KOREKTA_NUMER = wfdok.NAGLOWEK_DOKUMENTU.NR_DOK_ORYG;
          }

          if (wfdok.NAGLOWEK_DOKUMENTU.WEWNETRZNY == "1")
          {
            fz.WEWNETRZNA = "Tak";
          }
          else if (wfdok.NAGLOWEK_DOKUMENTU.WEWNETRZNY == "0")
          {
            fz.WEWNETRZNA = "Nie";
          }

          if (wfdok.NAGLOWEK_DOKUMENTU.CZY_FISKALNY == "1")
          {
            fz.FISKALNA = "Tak";
          }
          else if (wfdok.NAGLOWEK_DOKUMENTU.CZY_FISKALNY == "0")
          {
            fz.FISKALNA = "Nie";
          }

          if (wfdok.NAGLOWEK_DOKUMENTU.CZY_FAKTURA_ZALICZKOWA == "1")
          {
            fz.ZALICZKOWA = "Tak";
          }
          else if (wfdok.NAGLOWEK_DOKUMENTU.CZY_FAKTURA_ZALICZKOWA == "0")
          {
            fz.ZALICZKOWA = "Nie";
          }

          if (wfdok.NAGLOWEK_DOKUMENTU.ID_KONTRAHENTA.Length > 0)
          {
            fz.TYP_PODMIOTU = "kontrahent";
          }

          // Totals come from the purchase fields of the header, not the sales ones.
          fz.RAZEM_NETTO = wfdok.NAGLOWEK_DOKUMENTU.WARTOSCI_NAGLOWKA.NETTO_ZAKUPU;
          fz.RAZEM_BRUTTO = wfdok.NAGLOWEK_DOKUMENTU.WARTOSCI_NAGLOWKA.BRUTTO_ZAKUPU;

          //POBRANIE INFORMACJI O KONTRAHENCIE
          foreach (PriveTec.ImportWFMag._dodatek.Model.KontrahentWfMagXML wfkon in wfKontrahent)
          {
            // As in the sales path, the first contractor with an equal ID supplies the entity
            // code, name, address and NIP; with no match these stay unset.
            if (wfkon.ID_KONTRAHENTA == wfdok.NAGLOWEK_DOKUMENTU.ID_KONTRAHENTA)
            {
              fz.PODMIOT = wfkon.KOD_KONTRAHENTA;
              fz.NAZWA1 = wfkon.NAZWA_PELNA;
              fz.ULICA = wfkon.getUlica();
              fz.NR_DOMU = wfkon.getNrDomu();
              fz.NR_LOKALU = wfkon.getLokal();
              fz.MIASTO = wfkon.MIEJSCOWOSC;
              fz.KOD_POCZTOWY = wfkon.KOD_POCZTOWY;
              fz.POCZTA = wfkon.MIEJSCOWOSC;
              fz.NIP_KRAJ = wfkon.SYMBOL_KRAJU_KONTRAHENTA;
              fz.NIP = wfkon.NIP;
              break;
            }
          }

          // Descriptions longer than 80 characters are cut to the first 80, and a null OPIS
          // throws.
          if (wfdok.NAGLOWEK_DOKUMENTU.OPIS.Length > 80)
          {
            fz.OPIS = wfdok.NAGLOWEK_DOKUMENTU.OPIS.Remove(80);
          }
          else
          {
            fz.OPIS = wfdok.NAGLOWEK_DOKUMENTU.OPIS;
          }

          fz.FORMA_PLATNOSCI = wfdok.NAGLOWEK_DOKUMENTU.FORMA_PLATNOSCI;
          // As in the sales path, an empty rate list or a missing date leaves the period unset.
          if (wfdok.VAT.STAWKA.Count > 0 && !string.IsNullOrEmpty(wfdok.VAT.STAWKA[0].DATA_VAT))
            fz.DEKLARACJA_VAT7 = DataConverter.ClarionToDate(wfdok.VAT.STAWKA[0].DATA_VAT).Substring(0, 7);
          if (wfdok.NAGLOWEK_DOKUMENTU.POTWIERDZONY_UE == "1")
          {
            fz.DEKLARACJA_VATUE = "Tak";
          }
          else if (wfdok.NAGLOWEK_DOKUMENTU.POTWIERDZONY_UE == "0")
          {
            fz.DEKLARACJA_VATUE = "Nie";
          }

          fz.WALUTA = wfdok.NAGLOWEK_DOKUMENTU.SYM_WAL;
          fz.KURS_WALUTY = "NBP";
          // PLN is quoted 1 for 1; other currencies use the header rate per one unit.
          if (wfdok.NAGLOWEK_DOKUMENTU.SYM_WAL == "PLN")
          {
            fz.NOTOWANIE_WALUTY_ILE = "1";
            fz.NOTOWANIE_WALUTY_ZA_ILE = "1";
          }
          else
          {
            fz.NOTOWANIE_WALUTY_ILE = wfdok.NAGLOWEK_DOKUMENTU.WARTOSCI_NAGLOWKA.KURS_WALUTY;
            fz.NOTOWANIE_WALUTY_ZA_ILE = "1";
          }
          #region Pozycje Dokumentu
          List<PozycjeXML> pozycjaDokumentuList = new List<PozycjeXML>();
          // One position per document line. A purchase document with no lines gets an empty
          // position list, even when it is an advance invoice.
          foreach (DokumentModel.PozycjaDokumentu pozycja in wfdok.POZYCJE_DOKUMENTU.POZYCJA_DOKUMENTU)
          {
            PozycjeXML pozDok = new PozycjeXML();

            // As in the sales path, the code is trimmed and upper-cased in place first.
            pozycja.KOD_VAT = pozycja.KOD_VAT.Trim().ToUpper();
            if (pozycja.KOD_VAT == "ZW")
            {
              pozDok.STAWKA_VAT = "00";
              pozDok.STATUS_VAT = "zwolniona";
            }
            else if (pozycja.KOD_VAT == "NP")
            {
              pozDok.STAWKA_VAT = "00";
              pozDok.STATUS_VAT = "nie podlega";
            }
            else if (pozycja.KOD_VAT == "OO")
            {
              pozDok.STAWKA_VAT = "00";
              pozDok.STATUS_VAT = "odwrotne obciążenie";
            }
            else
            {
              pozDok.STAWKA_VAT = pozycja.KOD_VAT;
              pozDok.STATUS_VAT = "opodatkowana";
            }
            // ZW, NP and OO lines carry their amounts as the taxable ones do.
            if (DataConverter.SprawdzCzyPustaKwota(pozycja.WARTOSCI_POZYCJI.WARTOSC_NETTO_WALUTA))
            {
              pozDok.NETTO = pozycja.WARTOSCI_POZYCJI.WARTOSC_NETTO;
              pozDok.NETTO_SYS = pozycja.WARTOSCI_POZYCJI.WARTOSC_NETTO;
              try
              {
                pozDok.VAT = pozDok.VAT_SYS = (Convert.ToDouble(pozycja.WARTOSCI_POZYCJI.WARTOSC_BRUTTO.Replace('.', ','))
          - Convert.ToDouble(pozycja.WARTOSCI_POZYCJI.WARTOSC_NETTO.Replace('.', ','))).ToString().Replace(',', '.');
              }
              catch
              {
                pozDok.VAT = null;
                pozDok.VAT_SYS = null;
              }
            }
            else
            {
              // Foreign currency lines split amounts as in the sales path: currency values for
              // NETTO and VAT, base values for NETTO_SYS and VAT_SYS, each VAT computed in its own
              // try.
              pozDok.NETTO = pozycja.WARTOSCI_POZYCJI.WARTOSC_NETTO_WALUTA;
              pozDok.NETTO_SYS = pozycja.WARTOSCI_POZYCJI.WARTOSC_NETTO;
              try
              {
                pozDok.VAT = (Convert.ToDouble(pozycja.WARTOSCI_POZYCJI.WARTOSC_BRUTTO_WALUTA.Replace('.', ','))
           - Convert.ToDouble(pozycja.WARTOSCI_POZYCJI.WARTOSC_NETTO_WALUTA.Replace('.', ','))).ToString().Replace(',', '.');
              }
              catch
              {
                pozDok.VAT = null;
              }
              try
              {
                pozDok.VAT_SYS = (Convert.ToDouble(pozycja.WARTOSCI_POZYCJI.WARTOSC_BRUTTO.Replace('.', ','))
                - Convert.ToDouble(pozycja.WARTOSCI_POZYCJI.WARTOSC_NETTO.Replace('.', ','))).ToString().Replace(',', '.');
              }
              catch
              {
                pozDok.VAT_SYS = null;
              }
            }
            // USLUGI/TOWARY
            foreach (ArtykulWfMagXML wfart in wfArtykul)
            {
              if (wfart.ID_ARTYKULU == pozycja.ID_ARTYKULU)
              {
                if (wfart.RODZAJ_ARTYKULU.ToUpper() == "T" || wfart.RODZAJ_ARTYKULU.ToUpper() == "P" ||
                    wfart.RODZAJ_ARTYKULU.ToUpper() == "O" || wfart.RODZAJ_ARTYKULU.ToUpper() == "M")
                {
                  pozDok.RODZAJ_SPRZEDAZY = "towary";
                }
                else if (wfart.RODZAJ_ARTYKULU.ToUpper() == "U")
                {
                  pozDok.RODZAJ_SPRZEDAZY = "usługi";
                }
              }
            }

            pozycjaDokumentuList.Add(pozDok);
          }
          fz.POZYCJE = pozycjaDokumentuList;
          #endregion
          #region Platnosci

          List<PlatnosciXML> platnosciList = new List<PlatnosciXML>();
          // One payment per settlement. Amounts are stored as absolute values and parsed outside
          // any try, so a bad amount throws.
          foreach (DokumentModel.Rozliczenie rozlicz in wfdok.ROZLICZENIA.ROZLICZENIE)
          {
            PlatnosciXML plat = new PlatnosciXML();
            plat.TERMIN_PLAT = DataConverter.ClarionToDate(rozlicz.DATA_ROZLICZENIA);

            plat.FORMA_PLATNOSCI_PLAT = wfdok.NAGLOWEK_DOKUMENTU.FORMA_PLATNOSCI;
            plat.WALUTA_PLAT = wfdok.NAGLOWEK_DOKUMENTU.SYM_WAL;
            plat.WALUTA_DOK = wfdok.NAGLOWEK_DOKUMENTU.SYM_WAL;
            plat.KURS_WALUTY_PLAT = wfdok.NAGLOWEK_DOKUMENTU.WARTOSCI_NAGLOWKA.KURS_WALUTY;

            if (wfdok.NAGLOWEK_DOKUMENTU.SYM_WAL == "PLN")
            {
              plat.NOTOWANIE_WALUTY_ILE_PLAT = "1";
              plat.NOTOWANIE_WALUTY_ZA_ILE_PLAT = "1";
            }
            else
            {
              plat.NOTOWANIE_WALUTY_ILE_PLAT = wfdok.NAGLOWEK_DOKUMENTU.WARTOSCI_NAGLOWKA.KURS_WALUTY;
              plat.NOTOWANIE_WALUTY_ZA_ILE_PLAT = "1";
            }

            plat.KWOTA_PLN_PLAT = Math.Abs(Convert.ToDouble(rozlicz.KWOTA_W.Replace('.', ','))).ToString().Replace(',', '.');
            plat.KWOTA_PLAT = Math.Abs(Convert.ToDouble(rozlicz.KWOTA.Replace('.', ','))).ToString().Replace(',', '.');
            // Purchases default to expense. For corrections and advance invoices a negative
            // settlement flips the direction to income, the inverse of the sales rule.
            plat.KIERUNEK = "rozchód";
            if (wfdok.NAGLOWEK_DOKUMENTU.CZY_DOKUMENT_KOREKTY == "1" || wfdok.NAGLOWEK_DOKUMENTU.CZY_FAKTURA_ZALICZKOWA == "1")
            {
              if (Convert.ToDouble(rozlicz.KWOTA.Replace('.', ',')) < 0)
              {
                plat.KIERUNEK = "przychód";
              }
              else
              {
                plat.KIERUNEK = "rozchód";
              }
            }
            platnosciList.Add(plat);
          }
          // Assigned after the loop, so a document with no settlements gets an empty payment list
          // rather than an unset one.
          fz.PLATNOSCI = platnosciList;
          #endregion
          fzXML.Add(fz);
        }
      }

      return fzXML;
    }
    #endregion

    /// <summary>
    /// Chooses the sales document type text. Type "H" gives an invoice text refined by the flags,
    /// with correction and advance together checked first: CZY_DOKUMENT_KOREKTY "1" and
    /// CZY_FAKTURA_ZALICZKOWA "1" give "KOREKTA ZALICZKI FAKTURY SPRZEDAŻY". Type "F" gives
    /// "PARAGON". Any other type, including null, gives "DOKUMENT SPRZEDAŻY". The comparisons are
    /// case-sensitive.
    /// </summary>
    private string WstawTypDokumentu(DokumentModel.NaglowekDokumentu naglowek)
    {
      if (naglowek.TYP_DOKUMENTU == "H")
      {
        if (naglowek.CZY_DOKUMENT_KOREKTY == "1" && naglowek.CZY_FAKTURA_ZALICZKOWA == "1")
        {
          return "KOREKTA ZALICZKI FAKTURY SPRZEDAŻY";
        }
        else if (naglowek.CZY_DOKUMENT_KOREKTY == "1")
        {
          return "KOREKTA FAKTURY SPRZEDAŻY";
        }
        else if (naglowek.CZY_FAKTURA_ZALICZKOWA == "1")
        {
          return "ZALICZKA FAKTURY SPRZEDAŻY";
        }
        else
        {
          return "FAKTURA SPRZEDAŻY";
        }
      }
      else if (naglowek.TYP_DOKUMENTU == "F")
      {
        return "PARAGON";
      }
      else
      {
        return "DOKUMENT SPRZEDAŻY";
      }
    }
  }
}
