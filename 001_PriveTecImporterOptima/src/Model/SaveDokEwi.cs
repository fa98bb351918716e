/*
 * Turns one register entry into a host register document. It resolves the contractor, skips a
 * duplicate, and picks the definition and description from the import parameters by reflection on
 * built property names. It then fills the dates, VAT lines and payments and adds the row to the
 * register table. The overload for XML entries adapts a sale or purchase entry to RejestrIO and
 * takes the same path, with duplicate skipping on and session saving left to the caller. Helpers
 * read the file's text: VAT status names, amounts with either decimal mark, dates, and the first
 * non-empty of several values.
 */
using PriveTec.ImporterOptima._config.model;
using PriveTec.ImporterOptima.ImportO;
using Soneta.Business;
using Soneta.Core;
using Soneta.CRM;
using Soneta.Kasa;
using Soneta.Types;
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using static PriveTec.ImporterOptima._config.model.EnumTools;

namespace PriveTec.ImporterOptima.Model
{
    /// <summary>
    /// Writes one VAT register entry as a register document of its direction, with its VAT lines
    /// and payments.
    /// </summary>
    public static class SaveDokEwi
    {
        /// <summary>
        /// Exactly one of s and z is set.
        /// </summary>
        internal static Row Save(FileImportOptima filter, ImportOptimaImportStat stats, ImportOptimaXmlDocument root, RejestrSprzedazyVatXML s, RejestrZakupuVatXML z)
        {
            // s is checked first, so the sale entry is used whenever it is set.
            RejestrIO r = s != null ? new RejestrIO(s) : new RejestrIO(z);
            // Contractors prepared in root.CtnKontrahenci are reused, and the session is not saved
            // here.
            return Save(filter.Session, root.importLog, filter.Params, stats, root.CtnKontrahenci, r, false, true);
        }

        /// <summary>
        /// Returns the document, or null for a duplicate when pomijajDuplikaty is set; an error
        /// throws. With zapiszSesje the session is saved here instead of by the caller.
        /// </summary>
        public static Row Save(Session session, Log importLog, ImportOptimaParams prms, ImportOptimaImportStat stats, List<KontrahentXML> listaKontr, RejestrIO r, bool zapiszSesje, bool pomijajDuplikaty)
        {
            UstawieniaEnova settings = UstawieniaEnova.GetInstance(session, prms.filter);
            // Any type other than a sale register takes the purchase path below.
            bool sprzedaz = r.TypDok == TypDokumentu.SprzedażEwidencja;

            // A contractor prepared beforehand lends its Guid; any other is found or created from
            // the entry's own data.
            KontrahentXML przygotowany = listaKontr?.FirstOrDefault(k => k.AKRONIM == r.PODMIOT && k.GuidEnova != Guid.Empty);
            // Only a prepared contractor with a Guid already set can match, and the first match by
            // AKRONIM wins. If the Guid finds no row in the contractor table, ?? falls back to
            // creating a contractor from the entry.
            Kontrahent kontrahent = (przygotowany != null ? CRMModule.GetInstance(session).Kontrahenci[przygotowany.GuidEnova] : null)
                ?? (Kontrahent)new KontrahentXML(r).Save(settings, session, stats, importLog);

            CoreModule core = CoreModule.GetInstance(session);
            // A duplicate needs the same register type, number and contractor. The same number
            // under another contractor is stored as a new document.
            if (pomijajDuplikaty && core.DokEwidencja.Any(d => d.Typ == r.TypDok && d.NumerDokumentu == r.NUMER && d.Podmiot == kontrahent))
            {
                stats.Duplicates++;
                importLog.WriteLine("Duplikat dokumentu => {0} [{1}]", r.NUMER, kontrahent.Kod);
                return null;
            }

            // The slot names the parameters' definition and description, e.g. SprzedazDefinicjaPL_K
            // and OpisSprzedazPL_K; the advance slot's description is OpisSprzedazZaliczkaPL_(K).
            string kierunek = sprzedaz ? "Sprzedaz" : "Zakup";
            string slot = Slot(settings, prms, r, sprzedaz);
            // A slot with no matching property makes this line fail before the null check. A
            // property that exists but holds no definition reaches the exception below.
            DefinicjaDokumentu definicja = (DefinicjaDokumentu)typeof(ImportOptimaParams).GetProperty(kierunek + "Definicja" + slot).GetValue(prms);
            if (definicja == null)
                throw new Exception("Brak definicji dokumentu " + kierunek + "Definicja" + slot);
            // Worked example: slot PL_Zaliczkowa_K becomes ZaliczkaPL__K and then ZaliczkaPL_K,
            // while PL_Zaliczkowa becomes ZaliczkaPL_. Other slots pass unchanged, so EKSPORT_K on
            // a purchase gives OpisZakupEKSPORT_K.
            string opis = (string)typeof(ImportOptimaParams).GetProperty("Opis" + kierunek + slot.Replace("PL_Zaliczkowa", "ZaliczkaPL_").Replace("__", "_")).GetValue(prms);
            // The file's own description wins only when this setting is on and the entry carries
            // one.
            if (settings.BoolOpisNadpiszPlik && !string.IsNullOrEmpty(r.OPIS))
                opis = r.OPIS;

            Date wystawienia = Data(r.DATA_WYSTAWIENIA);
            // An entry without an operation date uses its issue date for every date set to the
            // operation source.
            Date operacji = string.IsNullOrEmpty(r.DATA_OPERACJI) ? wystawienia : Data(r.DATA_OPERACJI);
            // A setting other than the two named sources gives today's date.
            Date Zrodlo(DataOperacjiEnum zrodlo) => zrodlo == DataOperacjiEnum.DataOperacji ? operacji : zrodlo == DataOperacjiEnum.DataWystawienia ? wystawienia : Date.Today;

            DokEwidencji dok = new DokEwidencji
            {
                Typ = r.TypDok,
                Definicja = definicja,
                NumerDokumentu = r.NUMER,
                KorektaNumer = r.KOREKTA_NUMER,
                Podmiot = kontrahent,
                Opis = opis,
                DataWplywu = Zrodlo(settings.DOEcbDataWplywu),
                DataDokumentu = Zrodlo(settings.DOEcbDataDokumentu),
                DataOperacji = Zrodlo(settings.DOEcbDataOperacji),
                DataEwidencji = Zrodlo(settings.DOEcbDataEwidencji),
                DataOkresu = Zrodlo(settings.DOEcbDataOkres)
            };

            var naglowek = settings.NaglowekEwidencji;
            // Each direction has its own header setting. The POVAT definition is set only when
            // that setting is a fixed value; otherwise it is not set here.
            if ((sprzedaz ? naglowek.cDefinicjaPOV : naglowek.cDefinicjaPOV_Z) == DefinicjaPOV.WartoscStala)
                dok.DefinicjaPOVAT = sprzedaz ? naglowek.cDefinicjaPOVAT : naglowek.cDefinicjaPOVAT_Z;

            // A line without a VAT status is an empty rate group of the source and gives no line.
            // An exempt line's rate is 0, whatever code the source gives it (e.g. "zw").
            foreach (PozycjeXML p in (r.POZYCJE ?? new List<PozycjeXML>()).Where(p => !string.IsNullOrEmpty(p.STATUS_VAT)))
            {
                ElemEwidencjiVAT elem = new ElemEwidencjiVAT
                {
                    Status = Status(p.STATUS_VAT),
                    Stawka = Status(p.STATUS_VAT) == StatusVAT.Zwolniona ? 0 : Kwota(p.STAWKA_VAT),
                    Netto = Kwota(Pierwszy(p.NETTO_SYS, p.NETTO)),
                    VAT = Kwota(Pierwszy(p.VAT_SYS, p.VAT)),
                    Rodzaj = (p.RODZAJ_SPRZEDAZY ?? "").ToLower().StartsWith("us") ? RodzajVAT.Usługi : RodzajVAT.Towary
                };
                // With merging on, a line whose status and rate equal an earlier one adds into it.
                // Two 23 percent lines of 100 and 50 net become one line of 150 net, which keeps
                // the first line's Rodzaj.
                ElemEwidencjiVAT zbity = settings.BoolZbijajPozycjeStawkiVat ? dok.Elementy.FirstOrDefault(e => e.Status == elem.Status && e.Stawka == elem.Stawka) : null;
                if (zbity != null)
                {
                    zbity.Netto += elem.Netto;
                    zbity.VAT += elem.VAT;
                }
                else
                    dok.Elementy.Add(elem);
            }

            // An entry without payments gets one payment of the gross total of the lines added
            // above. For example, net 150 and VAT 34.50 give "184.50", and the direction follows
            // the register kind.
            List<PlatnosciXML> platnosci = r.PLATNOSCI != null && r.PLATNOSCI.Count > 0 ? r.PLATNOSCI : new List<PlatnosciXML>
            {
                new PlatnosciXML
                {
                    // The invariant culture writes '.', so Kwota reads the amount back unchanged.
                    KWOTA_PLAT = dok.Elementy.Sum(e => e.Netto + e.VAT).ToString(CultureInfo.InvariantCulture),
                    FORMA_PLATNOSCI_PLAT = r.FORMA_PLATNOSCI,
                    TERMIN_PLAT = r.TERMIN,
                    KIERUNEK = sprzedaz ? "przychód" : "rozchód"
                }
            };
            foreach (PlatnosciXML p in platnosci)
            {
                Platnosc platnosc = new Platnosc
                {
                    Kwota = Kwota(p.KWOTA_PLAT),
                    Waluta = Pierwszy(p.WALUTA_PLAT, r.WALUTA, "PLN"),
                    Termin = string.IsNullOrEmpty(p.TERMIN_PLAT) ? dok.DataDokumentu : Data(p.TERMIN_PLAT),
                    Kierunek = (p.KIERUNEK ?? "").ToLower().StartsWith("rozch") ? KierunekPlatnosci.Rozchód : KierunekPlatnosci.Przychód
                };
                // A mapping is matched on the payment form name, ignoring case. With mapping off
                // or no match, the cash-or-transfer rule below applies if it is enabled.
                MapowaniePlatnosci mapowanie = settings.CzyMapowacPlat
                    ? settings.MapowaniePlat?.FirstOrDefault(m => string.Equals(m.Nazwa, p.FORMA_PLATNOSCI_PLAT, StringComparison.OrdinalIgnoreCase))
                    : null;
                if (mapowanie != null)
                {
                    platnosc.SposobZaplaty = mapowanie.SposobZaplaty;
                    platnosc.EwidencjaSP = mapowanie.EwidencjaSP;
                }
                else if (settings.BoolCzyUzywacEwidencji)
                {
                    // Any form starting with "got" counts as cash. Every other form, an empty one
                    // included, uses the transfer register symbol.
                    bool gotowka = (p.FORMA_PLATNOSCI_PLAT ?? "").ToLower().StartsWith("got");
                    platnosc.EwidencjaSP = KasaModule.GetInstance(session).EwidencjeSP.WgSymbolu[gotowka ? settings.SymbolEwiGotowka : settings.SymbolEwiPrzelew];
                }
                dok.Platnosci.Add(platnosc);
            }

            // The row is added only after its lines and payments are filled. Documents is counted
            // before any session save.
            core.DokEwidencja.AddRow(dok);
            stats.Documents++;
            if (zapiszSesje)
                session.Save();
            return dok;
        }

        /// <summary>
        /// General unless the parameters ask for advanced definitions, then the scenario of EKSPORT;
        /// a correction takes the _K variant when the settings keep separate correction definitions.
        /// </summary>
        private static string Slot(UstawieniaEnova settings, ImportOptimaParams prms, RejestrIO r, bool sprzedaz)
        {
            // ParseToBool accepts tak, true and 1. So KOREKTA "Tak", with separate correction
            // definitions on, gives the suffix _K.
            string korekta = Tools.ParseToBool(r.KOREKTA) && settings.BoolOsobneDefinicjeKorekt ? "_K" : "";
            if (!prms.BoolZaawansDef)
                return "General" + korekta;

            // The order of the checks decides the scenario. With OSS use on, "OSS" gives MOSS;
            // with it off, "OSS" contains no "eksport" and falls to INNE. A text like "eksport
            // poza UE" gives EKSPORT.
            string eksport = (r.EKSPORT ?? "").Trim().ToLower();
            string scenariusz = eksport == "" || eksport == "nie" ? "PL"
                : eksport.Contains("oss") && settings.BoolUseOSS ? "MOSS"
                : eksport.Contains("eksport") ? "EKSPORT"
                : "INNE";
            // Only a domestic sale can be an advance; a purchase marked as an advance keeps PL.
            if (scenariusz == "PL" && sprzedaz && Tools.ParseToBool(r.ZALICZKOWA))
                scenariusz = "PL_Zaliczkowa";
            return scenariusz + korekta;
        }

        private static StatusVAT Status(string status)
        {
            // Matching is on trimmed lower-case text, and any unrecognised status, such as
            // "opodatkowana" or "23", counts as taxed.
            switch (status.Trim().ToLower())
            {
                case "zwolniona": return StatusVAT.Zwolniona;
                case "nie podlega": return StatusVAT.NiePodlega;
                case "odwrotne obciążenie": return StatusVAT.OdwrotneObciazenie;
                default: return StatusVAT.Opodatkowana;
            }
        }

        private static string Pierwszy(params string[] wartosci)
        {
            // Returns null when every value is null or empty.
            return wartosci.FirstOrDefault(w => !string.IsNullOrEmpty(w));
        }

        /// <summary>
        /// '.' or ',' as the decimal point; empty gives 0.
        /// </summary>
        private static decimal Kwota(string value)
        {
            if (string.IsNullOrWhiteSpace(value))
                return 0;
            // Math.Round here rounds half to even at two places, so "12,345" gives 12.34 and
            // "12,355" gives 12.36.
            return Math.Round(decimal.Parse(value.Trim().Replace(',', '.'), NumberStyles.Float, CultureInfo.InvariantCulture), 2);
        }

        /// <summary>
        /// yyyy-MM-dd, or a date as DateTime.ToString() writes it in the current culture.
        /// </summary>
        private static Date Data(string value)
        {
            // A value not in yyyy-MM-dd form falls to DateTime.Parse, which throws if the current
            // culture cannot read it.
            return new Date(DateTime.TryParseExact(value, "yyyy-MM-dd", CultureInfo.InvariantCulture, DateTimeStyles.None, out DateTime data)
                ? data : DateTime.Parse(value, CultureInfo.CurrentCulture));
        }
    }
}
