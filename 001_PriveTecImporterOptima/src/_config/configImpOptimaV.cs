/*
 * Holds the importer's settings vocabulary as public static fields of two kinds. The nazwa*
 * strings give the literal under which each configuration definition is named. The default*
 * fields, most with a matching suffix, give the default value for that definition. Enum-typed
 * defaults use types declared in EnumTools, so a setting's allowed values come from there. The
 * class has no methods and no instance state: every member is shared across the process, none is
 * const or readonly, so any code can reassign it and all readers then see the new value.
 */
using Soneta.Business;
using Soneta.Business.UI;
using Soneta.Types;
using Soneta.CRM;
using Soneta.Tools;
using Soneta.Core;
using Soneta.Kasa;
using System.Runtime.Serialization.Json;
using PriveTec.ImporterOptima._config.model;
using PriveTec.ImporterOptima._config.model.mapowanieDefinicje;
using PriveTec.ImporterOptima.Model;

namespace PriveTec.ImporterOptima._config
{
    /// <summary>
    /// Every member is static, so an instance of this class carries nothing of its own.
    /// </summary>
    public class configImpOptimaV
    {
        /// <summary>
        /// Keys for the two import switches; their matching defaults below are both false.
        /// </summary>
        public static string nazwaImportujSprzedaz = "ImportujSprzedaz";
        public static string nazwaImportujZakup = "ImportujZakup";

        //nazwa deffinicji konfiguracji
        public static string nazwacbUseOSS = "cbUseOSS";
        
        public static string nazwaZamienStatus = "ZamienStatus";
        /// <summary>
        /// The document-definition keys follow one pattern: S or Z, then a category (MOSS, PL,
        /// INNE, EKSPORT, with General further down), each with a _K twin. A PL Zaliczkowa pair
        /// exists on the S side only. The literal is the field name without its nazwa prefix. These
        /// categories match EnumTools.DefinicjeDokTypKonf.
        /// </summary>
        public static string nazwadefDokS_MOSS = "defDokS_MOSS";
        public static string nazwadefDokZ_MOSS = "defDokZ_MOSS";
        public static string nazwadefDokS_MOSS_K = "defDokS_MOSS_K";
        public static string nazwadefDokZ_MOSS_K = "defDokZ_MOSS_K";
        public static string nazwadefDokS_PL = "defDokS_PL";
        public static string nazwadefDokZ_PL = "defDokZ_PL";
        public static string nazwadefDokS_PL_K = "defDokS_PL_K";
        public static string nazwadefDokS_PL_Zaliczkowa = "defDokS_PL_Zaliczkowa";
        public static string nazwadefDokS_PL_Zaliczkowa_K = "defDokS_PL_Zaliczkowa_K";
        public static string nazwadefDokZ_PL_K = "defDokZ_PL_K";
        public static string nazwadefDokS_INNE = "defDokS_INNE";
        public static string nazwadefDokZ_INNE = "defDokZ_INNE";
        public static string nazwadefDokS_INNE_K = "defDokS_INNE_K";
        public static string nazwadefDokZ_INNE_K = "defDokZ_INNE_K";
        public static string nazwadefDokS_EKSPORT = "defDokS_EKSPORT";
        public static string nazwadefDokZ_EKSPORT = "defDokZ_EKSPORT";
        public static string nazwadefDokS_EKSPORT_K = "defDokS_EKSPORT_K";
        public static string nazwadefDokZ_EKSPORT_K = "defDokZ_EKSPORT_K";

        /// <summary>
        /// Contractor settings. Identification defaults to KodNipNazwa and code creation to
        /// PlikCiete, both from EnumTools; the five bool flags all default to false.
        /// </summary>
        public static string nazwaIdentyfikacjaKontrahenta = "IdentyfikacjaKontrahenta";
        public static string nazwaTworzeniaKoduKontrahenta = "TworzeniaKoduKontrahenta";
        public static string nazwaZablokowaniKontrahenci = "ZablokowaniKontrahenci";
        public static string nazwaPowiazaniKontrahenci = "PowiazaniKontrahenci";
        public static string nazwaPominKontrahentaINC = "PominKontrahentaINC";
        public static string nazwaStandardNIPKontrahenci = "StandardNIPKontrahenci";
        public static string nazwaAktualizujKontrahentow = "AktualizujKontrahentow";
        
        public static string nazwadefDokS_General = "defDokS_General";
        public static string nazwadefDokZ_General = "defDokZ_General";
        public static string nazwadefDokS_General_K = "defDokS_General_K";
        public static string nazwadefDokZ_General_K = "defDokZ_General_K";
        /// <summary>
        /// BoolZaawansDef defaults to true and BoolOsobneKorekty to false.
        /// </summary>
        public static string nazwaBoolZaawansDef = "BoolZaawansDef";
        public static string nazwaBoolOsobneKorekty = "BoolOsobneKorekty";
        public static string nazwaBoolIdentyfikatorPlatnosci = "BoolIdentyfikatorPlatnosci";
        /// <summary>
        /// Takes an EnumTools.IdentyfikatorPlatnosciMiejsce value, defaulting to dokPlatnosc; the
        /// feature-name key on the next line defaults to an empty string.
        /// </summary>
        public static string nazwaIdentyfikacjaPlatnosciMiejsce = "IdentyfikacjaPlatnosciMiejsce";
        public static string nazwaIdentyfikacjaPlatnosciNazwaCechy = "IdentyfikacjaPlatnosciNazwaCechy";
        
        public static string nazwacbCzyMapowacPlatnoscOptima = "cbCzyMapowacPlatnoscOptima";

        public static string nazwacbCzyMapowacKontrahentow = "cbCzyMapowacKontrahentow";
        public static string nazwaMapowanieKontrahentowCecha = "MapowanieKontrahentowCecha";

        /// <summary>
        /// The literal here is "NadpisujPlatnosci", not the field's own suffix. The key is the
        /// string, so lookups must use that text, and renaming the field does not change it.
        /// </summary>
        public static string nazwacbNadpisujPlatnosciAuto = "NadpisujPlatnosci";
        public static string nazwacbStalaPlatnoscOptima = "cbStalaPlatnoscOptima";
        public static string nazwacbPodzialPlatVATPLN = "cbPodzialPlatVATPLN";
        public static string nazwacbZbijajPozycjeStawkiVat = "ZbijajPozycjeStawkiVat";
        public static string nazwacbZbijajPoprawKwotePlat = "ZbijajPoprawKwotePlat";

        /// <summary>
        /// Unlike most keys, this literal keeps the nazwa prefix. The same holds for
        /// nazwacbMapowanie, the nazwac* date keys, nazwaObslugaPlatnoscTyp and the three ewidencja
        /// keys below.
        /// </summary>
        public static string nazwaOpisNadpiszPlik = "nazwaOpisNadpiszPlik";

        /// <summary>
        /// Description keys come in base and _K pairs: General and the four categories on both the
        /// Sprzedaz and Zakup sides, plus ZaliczkaPL on the Sprzedaz side.
        /// </summary>
        public static string nazwaOpisSprzedazGENERAL = "OpisSprzedaz";
        public static string nazwaOpisSprzedazGENERAL_K = "OpisSprzedaz_K";

        public static string nazwaOpisZakupGENERAL = "OpisZakup";
        public static string nazwaOpisZakupGENERAL_K = "OpisZakup_K";
        public static string nazwaOpisZakupZaawansowaneMOSS = "OpisZakupZaawansowaneMOSS";
        public static string nazwaOpisZakupZaawansowaneMOSS_K = "OpisZakupZaawansowaneMOSS_K";
        public static string nazwaOpisZakupZaawansowanePL = "OpisZakupZaawansowanePL";
        public static string nazwaOpisZakupZaawansowanePL_K = "OpisZakupZaawansowanePL_K";
        public static string nazwaOpisZakupZaawansowaneINNE = "OpisZakupZaawansowaneINNE";
        public static string nazwaOpisZakupZaawansowaneINNE_K = "OpisZakupZaawansowaneINNE_K";
        public static string nazwaOpisZakupZaawansowaneEKSPORT = "OpisZakupZaawansowaneEKSPORT";
        public static string nazwaOpisZakupZaawansowaneEKSPORT_K = "OpisZakupZaawansowaneEKSPORT_K";

        public static string nazwaOpisSprzedazZaawansowaneMOSS = "OpisSprzedazZaawansowaneMOSS";
        public static string nazwaOpisSprzedazZaawansowaneMOSS_K = "OpisSprzedazZaawansowaneMOSS_K";
        public static string nazwaOpisSprzedazZaawansowanePL = "OpisSprzedazZaawansowanePL";
        public static string nazwaOpisSprzedazZaawansowanePL_K = "OpisSprzedazZaawansowanePL_K";
        public static string nazwaOpisSprzedazZaliczkaPL = "OpisSprzedazZaliczkaPL";
        public static string nazwaOpisSprzedazZaliczkaPL_K = "OpisSprzedazZaliczkaPL_K";
        public static string nazwaOpisSprzedazZaawansowaneINNE = "OpisSprzedazZaawansowaneINNE";
        public static string nazwaOpisSprzedazZaawansowaneINNE_K = "OpisSprzedazZaawansowaneINNE_K";
        public static string nazwaOpisSprzedazZaawansowaneEKSPORT = "OpisSprzedazZaawansowaneEKSPORT";
        public static string nazwaOpisSprzedazZaawansowaneEKSPORT_K = "OpisSprzedazZaawansowaneEKSPORT_K";
        
        /// <summary>
        /// The literal ends in an N that the field name lacks. Despite the cb prefix, its default
        /// is the EnumTools.MapowanieDokumentow value Brak, not a bool.
        /// </summary>
        public static string nazwacbTylkoDefiniowaneOptima = "cbTylkoDefiniowaneOptimaN";
        /// <summary>
        /// Its default, "Platnosci", is a string rather than a flag.
        /// </summary>
        public static string nazwacbMapowanie = "nazwacbMapowanie";

        /// <summary>
        /// Six date-choice keys, each defaulting to an EnumTools.DataOperacjiEnum value. Wplywu,
        /// Dokumentu and Kurs default to DataWystawienia; Operacji, Ewidencji and Okres default to
        /// DataOperacji. DataBiezaca is not the default for any of them.
        /// </summary>
        public static string nazwacDataWplywu = "nazwacDataWplywu";
        public static string nazwacDataDokumentu = "nazwacDataDokumentu";
        public static string nazwacDataOperacji = "nazwacDataOperacji";
        public static string nazwacDataEwidencji = "nazwacDataEwidencji";
        public static string nazwacDataOkres = "nazwacDataOkres";
        public static string nazwacDataKurs = "nazwacDataKurs";

        /// <summary>
        /// Takes an EnumTools.ObslugaPlatnosci value, defaulting to Standard rather than Schemat1.
        /// </summary>
        public static string nazwaObslugaPlatnoscTyp = "nazwaObslugaPlatnoscTyp";

        /// <summary>
        /// The ewidencja switch defaults to false, and the two ewidencja codes that follow default
        /// to KASA and BANK.
        /// </summary>
        public static string nazwacbCzyUzywacEwidencji = "nazwacbCzyUzywacEwidencji";
        public static string nazwaEwiSPGotowka = "nazwaEwiSPGotowka";
        public static string nazwaEwiSPPrzelew = "nazwaEwiSPPrzelew";

        /// <summary>
        /// A DefinicjaPOV choice paired with a free string setting, once plain and once with the _Z
        /// suffix. Both choices default to Standard and both strings to empty.
        /// </summary>
        public static string nazwacDefinicjaPOV = "cDefinicjaPOV";
        public static string nazwadefDefinicjaPOVAT_conf = "defDefinicjaPOVAT_conf";
        
        public static string nazwacDefinicjaPOV_Z = "cDefinicjaPOV_Z";
        public static string nazwadefDefinicjaPOVAT_Z_conf = "defDefinicjaPOVAT_Z_conf";

        public static string nazwaDefaultKontrahentZakupowyKod = "DefaultKontrahentZakupowyKod";

        /// <summary>
        /// Of the six CzyWidoczny* flags, only CzyWidocznyImportOptima defaults to true.
        /// </summary>
        public static string nazwaCzyWidocznyImportOptimaZakup = "CzyWidocznyImportOptimaZakup";

        public static string nazwaCzyWidocznyImportBsopt = "CzyWidocznyImportBsopt";

        public static string nazwaCzyWidocznyImportOptima = "CzyWidocznyImportOptima";

        public static string nazwaCzyWidocznyImportComarchTXT = "CzyWidocznyImportComarchTXT";
        public static string nazwaCzyWidocznyImportEwaTXT = "CzyWidocznyImportEwaTXT";

        public static string nazwaCzyWidocznyImportWFMagXML = "CzyWidocznyImportWFMagXML";

        public static string nazwaPobierzKursyImport = "PobierzKursyImport";

        //wartości domyślne definicji konfiguracji

        public static bool defaultImportujSprzedaz = false;

        public static bool defaultImportujZakup = false;

        /// <summary>
        /// One of the few bool defaults set to true.
        /// </summary>
        public static bool defaultcbUseOSS = true;

        /// <summary>
        /// Every S default is "SPT" except the two Zaliczkowa ones, which are "SPZAL". Every Z
        /// default is "ZR". Each _K default equals its base, and the General set further down
        /// follows the same rule.
        /// </summary>
        public static string defaultDokS_MOSS = "SPT";
        public static string defaultDokZ_MOSS = "ZR";
        public static string defaultDokS_MOSS_K = "SPT";
        public static string defaultDokZ_MOSS_K = "ZR";
        public static string defaultDokS_PL = "SPT";
        public static string defaultDokZ_PL = "ZR";
        public static string defaultDokS_PL_K = "SPT";
        public static string defaultDokS_PL_Zaliczkowa = "SPZAL";
        public static string defaultDokS_PL_Zaliczkowa_K = "SPZAL";
        public static string defaultDokZ_PL_K = "ZR";
        public static string defaultDokS_INNE = "SPT";
        public static string defaultDokZ_INNE = "ZR";
        public static string defaultDokS_INNE_K = "SPT";
        public static string defaultDokZ_INNE_K = "ZR";
        public static string defaultDokS_EKSPORT = "SPT";
        public static string defaultDokZ_EKSPORT = "ZR";
        public static string defaultDokS_EKSPORT_K = "SPT";
        public static string defaultDokZ_EKSPORT_K = "ZR";

        /// <summary>
        /// These values must stay members of the EnumTools types they name; renaming or removing a
        /// member there breaks these initialisers.
        /// </summary>
        public static EnumTools.MetodyIdentyfikacjiKontrahent defaultIdentyfikacjaKontrahenta = EnumTools.MetodyIdentyfikacjiKontrahent.KodNipNazwa;
        public static EnumTools.MetodaTworzeniaKoduKontrahenta defaultTworzeniaKoduKontrahenta = EnumTools.MetodaTworzeniaKoduKontrahenta.PlikCiete;
        public static bool defaultZablokowaniKontrahenci = false;
        public static bool defaultPowiazaniKontrahenci = false;
        public static bool defaultPominKontrahentaINC = false;
        public static bool defaultStandardNIPKontrahenci = false;
        public static bool defaultAktualizujKontrahentow = false;

        public static string defaultDokS_General = "SPT";
        public static string defaultDokZ_General = "ZR";
        public static string defaultDokS_General_K = "SPT";
        public static string defaultDokZ_General_K = "ZR";
        public static bool defaultBoolZaawansDef = true;
        public static bool defaultBoolOsobneKorekty = false;
        public static bool defaultZamienStatus = false;

        public static bool defaultBoolIdentyfikatorPlatnosci = false;
        public static EnumTools.IdentyfikatorPlatnosciMiejsce defaultIdentyfikacjaPlatnosciMiejsce = EnumTools.IdentyfikatorPlatnosciMiejsce.dokPlatnosc;
        public static string defaultIdentyfikacjaPlatnosciNazwaCechy = "";

        public static bool defaultcbCzyMapowacPlatnoscOptima = false;

        public static bool defaultcbCzyMapowacKontrahentow = false;
        public static string defaultMapowanieKontrahentowCecha = "";

        /// <summary>
        /// Among the payment flags, only this one defaults to true.
        /// </summary>
        public static bool defaultcbNadpisujPlatnosciAuto = true;
        public static bool defaultcbStalaPlatnoscOptima = false;
        public static bool defaultcbPodzialPlatVATPLN = false;

        public static bool defaultcbCzyUzywacEwidencji = false;
        public static bool defaultcbZbijajPozycjeStawkiVat = false;
        public static bool defaultcbZbijajPoprawKwotePlat = false;
        public static bool defaultBoolcbPoprawKwotyBNV = false;
        public static string defaultEwiSPGotowka = "KASA";
        public static string defaultEwiSPPrzelew = "BANK";

        public static bool defaultOpisNadpiszPlik = false;

        /// <summary>
        /// Each _K description is its base with "korekta " in front, e.g. "sprzedaż" becomes
        /// "korekta sprzedaż". The zaliczka texts add "zaliczka " in the same way, giving "korekta
        /// zaliczka sprzedaż" for the _K form.
        /// </summary>
        public static string defaultOpisSprzedazGENERAL = "sprzedaż";
        public static string defaultOpisSprzedazGENERAL_K = "korekta sprzedaż";

        public static string defaultOpisZakupGENERAL = "zakup";
        public static string defaultOpisZakupGENERAL_K = "korekta zakup";

        public static string defaultOpisZakupZaawansowaneMOSS = "zakup";
        public static string defaultOpisZakupZaawansowaneMOSS_K = "korekta zakup";

        public static string defaultOpisZakupZaawansowanePL = "zakup";
        public static string defaultOpisZakupZaawansowanePL_K = "korekta zakup";

        public static string defaultOpisZakupZaawansowaneINNE = "zakup";
        public static string defaultOpisZakupZaawansowaneINNE_K = "korekta zakup";

        public static string defaultOpisZakupZaawansowaneEKSPORT = "zakup";
        public static string defaultOpisZakupZaawansowaneEKSPORT_K = "korekta zakup";

        public static string defaultOpisSprzedazZaawansowaneMOSS = "sprzedaż";
        public static string defaultOpisSprzedazZaawansowaneMOSS_K = "korekta sprzedaż";

        public static string defaultOpisSprzedazZaawansowanePL = "sprzedaż";
        public static string defaultOpisSprzedazZaawansowanePL_K = "korekta sprzedaż";

        public static string defaultOpisSprzedazZaliczkaPL = "zaliczka sprzedaż";
        public static string defaultOpisSprzedazZaliczkaPL_K = "korekta zaliczka sprzedaż";

        public static string defaultOpisZakupZaliczkaPL = "zaliczka zakup";

        public static string defaultOpisSprzedazZaawansowaneINNE = "sprzedaż";
        public static string defaultOpisSprzedazZaawansowaneINNE_K = "korekta sprzedaż";

        public static string defaultOpisSprzedazZaawansowaneEKSPORT = "sprzedaż";
        public static string defaultOpisSprzedazZaawansowaneEKSPORT_K = "korekta sprzedaż";

        public static EnumTools.MapowanieDokumentow defaultcbTylkoDefiniowaneOptima = EnumTools.MapowanieDokumentow.Brak;
        public static string defaultcbMapowanie = "Platnosci";

        public static EnumTools.DataOperacjiEnum defaultcDataWplywu = EnumTools.DataOperacjiEnum.DataWystawienia;
        public static EnumTools.DataOperacjiEnum defaultcDataDokumentu = EnumTools.DataOperacjiEnum.DataWystawienia;
        public static EnumTools.DataOperacjiEnum defaultcDataOperacji = EnumTools.DataOperacjiEnum.DataOperacji;
        public static EnumTools.DataOperacjiEnum defaultcDataEwidencji = EnumTools.DataOperacjiEnum.DataOperacji;
        public static EnumTools.DataOperacjiEnum defaultcDataOkres = EnumTools.DataOperacjiEnum.DataOperacji;
        public static EnumTools.DataOperacjiEnum defaultcDataKurs = EnumTools.DataOperacjiEnum.DataWystawienia;

        public static EnumTools.ObslugaPlatnosci defaultObslugaPlatnoscTyp = EnumTools.ObslugaPlatnosci.Standard;

        public static EnumTools.DefinicjaPOV defaultcDefinicjaPOV = EnumTools.DefinicjaPOV.Standard;
        public static string defaultdefDefinicjaPOVAT_conf = "";

        public static EnumTools.DefinicjaPOV defaultcDefinicjaPOV_Z = EnumTools.DefinicjaPOV.Standard;
        public static string defaultdefDefinicjaPOVAT_Z_conf = "";

        public static string defaultDefaultKontrahentZakupowyKod = "";

        public static bool defaultCzyWidocznyImportOptimaZakup = false;

        public static bool defaultCzyWidocznyImportBsopt = false;

        public static bool defaultCzyWidocznyImportOptima = true;

        public static bool defaultCzyWidocznyImportComarchTXT = false;
        public static bool defaultCzyWidocznyImportEwaTXT = false;

        public static bool defaultCzyWidocznyImportWFMagXML = false;

        public static bool defaultPobierzKursyImport = false;

        /// <summary>
        /// These three start empty. Their name suffixes match the NazwaPlikuKonfiguracyjnego values
        /// on StandardOptima, DbfOptima and SubiektOptima in EnumTools.
        /// </summary>
        public static string JSON_PridarexImporterOptima = "";
        public static string JSON_PridarexImporterOptimaDBF = "";
        public static string JSON_PridarexImporterOptimaSubiekt = "";
    }
}
