/*
 * Builds and caches the importer's settings as one shared object, so import code reads plain
 * read-only properties and does not query configuration itself. GetInstance is the only way in: it
 * keeps one instance in a static field and builds a new one on the first call, or when a reload is
 * requested. The private constructor reads every value through configImpOptima.GetValue, passing a
 * setting name, a fallback default and a filter scope. For any filter other than GeneralSetting it
 * also reads header, date, description, payment, contractor and document-definition settings, and
 * turns each configured definition symbol into a DefinicjaDokumentu taken from the session. For
 * GeneralSetting those members keep their field initializers or type defaults. The visibility and
 * exchange-rate flags at the end are always read from the GeneralSetting scope, whichever filter
 * was passed, so every instance carries them.
 */
using System;
using System.Collections.Generic;
using Soneta.Core;
using Soneta.Business;
using Soneta.Kasa;
using PriveTec.ImporterOptima._config.model.UstawEnovaExt;
using static PriveTec.ImporterOptima._config.model.EnumTools;
using PriveTec.ImporterOptima._config.model.mapowanieDefinicje;

namespace PriveTec.ImporterOptima._config.model
{
    /// <summary>
    /// Every value is copied once during construction. Later changes to the stored configuration
    /// stay invisible to callers until GetInstance is called with przeladuj set to true.
    /// </summary>
    public class UstawieniaEnova
    {
        /// <summary>
        /// Shared by every caller of GetInstance. It is null until the first call, and afterwards
        /// holds whichever instance was built most recently.
        /// </summary>
        private static UstawieniaEnova m_oInstance = null;

        /// <summary>
        /// Defaults to false. An instance built for GeneralSetting keeps this value, because the
        /// read that overwrites it sits inside the non-general branch.
        /// </summary>
        private bool czyMapowacKontrahentow = false;

        public bool CzyMapowacKontrahentow { get => czyMapowacKontrahentow; }

        /// <summary>
        /// Starts as an empty string rather than null, so a GeneralSetting instance returns ""
        /// here.
        /// </summary>
        private string cechaMapowanieKontrahentow = "";

        public string CechaMapowanieKontrahentow { get => cechaMapowanieKontrahentow; }

        /// <summary>
        /// Keeps Standard until the constructor reads the stored integer and casts it to the enum.
        /// </summary>
        private EnumTools.ObslugaPlatnosci _ObslugaPlatnosci = EnumTools.ObslugaPlatnosci.Standard;

        public EnumTools.ObslugaPlatnosci ObslugaPlatnosci { get => _ObslugaPlatnosci; }

        /// <summary>
        /// Unlike most flags here, this one starts as true, so a GeneralSetting instance reports
        /// CzyNadpisacPlatAuto as true.
        /// </summary>
        private bool czyNadpisacPlatAuto = true;

        public bool CzyNadpisacPlatAuto { get => czyNadpisacPlatAuto; }

        /// <summary>
        /// Raw mode string that drives the two derived properties below. String.Equals is ordinal
        /// and case-sensitive. For example, "Platnosci" gives CzyMapowacPlat true and
        /// CzyMapowacWaluty false, "Waluty" gives the reverse, and "waluty" or any other text makes
        /// both false.
        /// </summary>
        private string _Mapowanie = "Platnosci";

        public bool CzyMapowacPlat { get => _Mapowanie.Equals("Platnosci"); }

        /// <summary>
        /// Compares against a different literal than CzyMapowacPlat, so at most one of the two
        /// properties can be true at a time.
        /// </summary>
        public bool CzyMapowacWaluty { get => _Mapowanie.Equals("Waluty"); }

        private bool czyStalaPlat = false;

        public bool CzyStalaPlat { get => czyStalaPlat; }

        /// <summary>
        /// Stays null for a GeneralSetting instance. Otherwise it holds the list returned by
        /// MapowaniePlatnosci2.PobierzGrupyConfig for the filter.
        /// </summary>
        private List<MapowaniePlatnosci> mapowaniePlat;

        /// <summary>
        /// Returns the stored list itself, so a caller that adds or removes items changes the list
        /// that every other user of the shared instance sees.
        /// </summary>
        public List<MapowaniePlatnosci> MapowaniePlat { get { return mapowaniePlat; } }

        private bool _BoolUseOSS;

        public bool BoolUseOSS { get => _BoolUseOSS; }

        private bool _BoolSprzedazEwidencja;

        public bool BoolSprzedazEwidencja { get => _BoolSprzedazEwidencja; }

        private bool _BoolZakupEwidencja;

        public bool BoolZakupEwidencja { get => _BoolZakupEwidencja; }

        private bool _zamienStatus;

        public bool BoolZamienStatus { get => _zamienStatus; }

        /// <summary>
        /// These fields hold 22 document definitions in five groups (GENERAL, MOSS, PL, INNE,
        /// EKSPORT), with S and Z variants and _K variants. Each is resolved in the constructor
        /// from a symbol setting, and all of them stay null for a GeneralSetting instance.
        /// </summary>
        private DefinicjaDokumentu _SdefinicjaGeneral;

        public DefinicjaDokumentu SDefinicjaGeneral { get => _SdefinicjaGeneral; }

        private DefinicjaDokumentu _ZdefinicjaGeneral;

        public DefinicjaDokumentu ZDefinicjaGeneral { get => _ZdefinicjaGeneral; }

        private DefinicjaDokumentu _SdefinicjaGeneral_K;

        public DefinicjaDokumentu SDefinicjaGeneral_K { get => _SdefinicjaGeneral_K; }

        private DefinicjaDokumentu _ZdefinicjaGeneral_K;

        public DefinicjaDokumentu ZDefinicjaGeneral_K { get => _ZdefinicjaGeneral_K; }

        private DefinicjaDokumentu _SdefinicjaMOSS;

        public DefinicjaDokumentu SDefinicjaMOSS { get => _SdefinicjaMOSS; }

        private DefinicjaDokumentu _ZdefinicjaMOSS;

        public DefinicjaDokumentu ZDefinicjaMOSS { get => _ZdefinicjaMOSS; }

        private DefinicjaDokumentu _SdefinicjaMOSS_K;

        public DefinicjaDokumentu SDefinicjaMOSS_K { get => _SdefinicjaMOSS_K; }

        private DefinicjaDokumentu _ZdefinicjaMOSS_K;

        public DefinicjaDokumentu ZDefinicjaMOSS_K { get => _ZdefinicjaMOSS_K; }

        private DefinicjaDokumentu _SdefinicjaPL;

        public DefinicjaDokumentu SDefinicjaPL { get => _SdefinicjaPL; }

        private DefinicjaDokumentu _ZdefinicjaPL;

        public DefinicjaDokumentu ZDefinicjaPL { get => _ZdefinicjaPL; }

        private DefinicjaDokumentu _SdefinicjaPL_K;

        public DefinicjaDokumentu SDefinicjaPL_K { get => _SdefinicjaPL_K; }

        /// <summary>
        /// Only the PL group has the Zaliczkowa pair, and it has no Z counterpart. Each of its two
        /// definitions is resolved from its own symbol setting.
        /// </summary>
        private DefinicjaDokumentu _SdefinicjaPL_Zaliczkowa;

        public DefinicjaDokumentu SdefinicjaPL_Zaliczkowa { get => _SdefinicjaPL_Zaliczkowa; }

        private DefinicjaDokumentu _SdefinicjaPL_Zaliczkowa_K;

        public DefinicjaDokumentu SdefinicjaPL_Zaliczkowa_K { get => _SdefinicjaPL_Zaliczkowa_K; }

        private DefinicjaDokumentu _ZdefinicjaPL_K;

        public DefinicjaDokumentu ZDefinicjaPL_K { get => _ZdefinicjaPL_K; }

        private DefinicjaDokumentu _SdefinicjaINNE;

        public DefinicjaDokumentu SDefinicjaINNE { get => _SdefinicjaINNE; }

        private DefinicjaDokumentu _ZdefinicjaINNE;

        public DefinicjaDokumentu ZDefinicjaINNE { get => _ZdefinicjaINNE; }

        private DefinicjaDokumentu _SdefinicjaINNE_K;

        public DefinicjaDokumentu SDefinicjaINNE_K { get => _SdefinicjaINNE_K; }

        private DefinicjaDokumentu _ZdefinicjaINNE_K;

        public DefinicjaDokumentu ZDefinicjaINNE_K { get => _ZdefinicjaINNE_K; }

        private DefinicjaDokumentu _SdefinicjaEKSPORT;

        public DefinicjaDokumentu SDefinicjaEKSPORT { get => _SdefinicjaEKSPORT; }

        private DefinicjaDokumentu _ZdefinicjaEKSPORT;

        public DefinicjaDokumentu ZDefinicjaEKSPORT { get => _ZdefinicjaEKSPORT; }

        private DefinicjaDokumentu _SdefinicjaEKSPORT_K;

        public DefinicjaDokumentu SDefinicjaEKSPORT_K { get => _SdefinicjaEKSPORT_K; }

        private DefinicjaDokumentu _ZdefinicjaEKSPORT_K;

        public DefinicjaDokumentu ZDefinicjaEKSPORT_K { get => _ZdefinicjaEKSPORT_K; }

        /// <summary>
        /// A plain flag read from configuration. Nothing in this class consults it; all definition
        /// groups are loaded whatever its value.
        /// </summary>
        private bool _BoolZaawansDef;

        public bool BoolZaawansDef { get => _BoolZaawansDef; }

        /// <summary>
        /// This and the two enum settings below fall back to the enum's zero value in a
        /// GeneralSetting instance, because C# zero-initializes enum fields.
        /// </summary>
        private EnumTools.MetodyIdentyfikacjiKontrahent _IdentyfikacjaKontrahenta;

        public EnumTools.MetodyIdentyfikacjiKontrahent IdentyfikacjaKontrahenta { get => _IdentyfikacjaKontrahenta; }

        private EnumTools.MetodaTworzeniaKoduKontrahenta _TworzeniaKoduKontrahenta;

        public EnumTools.MetodaTworzeniaKoduKontrahenta TworzeniaKoduKontrahenta { get => _TworzeniaKoduKontrahenta; }

        private EnumTools.IdentyfikatorPlatnosciMiejsce _IdentyfikatorPlatnosciMiejsce;

        public EnumTools.IdentyfikatorPlatnosciMiejsce IdentyfikatorPlatnosciMiejsce { get => _IdentyfikatorPlatnosciMiejsce; }

        /// <summary>
        /// Read as a plain string alongside IdentyfikatorPlatnosciMiejsce. It is null in a
        /// GeneralSetting instance.
        /// </summary>
        private string _IdentyfikatorPlatnosciNazwaCechy;

        public string IdentyfikatorPlatnosciNazwaCechy { get => _IdentyfikatorPlatnosciNazwaCechy; }

        private bool _BoolIdentyfikatorPlatnosci;

        public bool BoolIdentyfikatorPlatnosci { get => _BoolIdentyfikatorPlatnosci; }

        private bool _BoolZbijajPozycjeStawkiVat;

        public bool BoolZbijajPozycjeStawkiVat { get => _BoolZbijajPozycjeStawkiVat; }

        private bool _BoolZbijajPoprawKwotePlat;

        public bool BoolZbijajPoprawKwotePlat { get => _BoolZbijajPoprawKwotePlat; }

        /// <summary>
        /// Unlike its neighbours, this value is stored under the literal key "BoolcbPoprawKwotyBNV"
        /// instead of a name constant from configImpOptimaV.
        /// </summary>
        private bool _BoolcbPoprawKwotyBNV;

        public bool BoolcbPoprawKwotyBNV { get => _BoolcbPoprawKwotyBNV; }

        /// <summary>
        /// The constructor loads both the base definitions and the _K definitions regardless of
        /// this flag. It is only stored and exposed here.
        /// </summary>
        private bool _BoolOsobneDefinicjeKorekt;

        public bool BoolOsobneDefinicjeKorekt { get => _BoolOsobneDefinicjeKorekt; }

        /// <summary>
        /// The filter and the session are used only when an instance is actually built. For
        /// example, a first call with OptimaZakup builds and caches that scope. A later call with
        /// StandardOptima and przeladuj left false returns the cached OptimaZakup instance, and its
        /// definitions still come from the first session. Passing przeladuj true replaces the
        /// shared instance for all later callers.
        /// </summary>
        public static UstawieniaEnova GetInstance(Session Session, FiltryImporteraOptima filter = FiltryImporteraOptima.StandardOptima, bool przeladuj = false)
        {
            // A reload builds unconditionally. The field is then non-null, so the null check below
            // is skipped, and each call builds at most one object.
            if (przeladuj)
                m_oInstance = new UstawieniaEnova(Session, filter);

            // Lazy first construction. Until this runs, no configuration has been read.
            if (m_oInstance == null)
                m_oInstance = new UstawieniaEnova(Session, filter);

            return m_oInstance;
        }

        /// <summary>
        /// The constructor is private so that construction goes only through GetInstance and its
        /// cache. The default filter mirrors the one in GetInstance.
        /// </summary>
        private UstawieniaEnova(Session session, FiltryImporteraOptima filter = FiltryImporteraOptima.StandardOptima)
        {
            // Every setting that depends on the filter is read inside this branch. A
            // GeneralSetting instance skips it entirely and only receives the general flags after
            // the branch.
            if (filter != FiltryImporteraOptima.GeneralSetting)
            {
                // The header settings object gets the same session and filter, and is created
                // before any other value is read.
                NaglowekEwidencji = new NaglowekEwidencjiC(session, filter);

                // Each GetValue call takes the setting name, the default used as fallback and the
                // filter scope. Its type argument matches the type of the default.
                BoolCzyUzywacEwidencji = configImpOptima.GetValue<bool>(session, configImpOptimaV.nazwacbCzyUzywacEwidencji, configImpOptimaV.defaultcbCzyUzywacEwidencji, filter);

                SymbolEwiPrzelew = configImpOptima.GetValue<string>(session, configImpOptimaV.nazwaEwiSPPrzelew, configImpOptimaV.defaultEwiSPPrzelew, filter);

                SymbolEwiGotowka = configImpOptima.GetValue<string>(session, configImpOptimaV.nazwaEwiSPGotowka, configImpOptimaV.defaultEwiSPGotowka, filter);

                // The date choices are stored as integers and cast back to the enum. A C# cast
                // does not validate, so a stored number with no matching member, say 7, passes
                // through as (DataOperacjiEnum)7.
                _DOEcbDataWplywu = (EnumTools.DataOperacjiEnum)configImpOptima.GetValue<int>(session, configImpOptimaV.nazwacDataWplywu, (int)configImpOptimaV.defaultcDataWplywu, filter);

                _DOEcbDataDokumentu = (EnumTools.DataOperacjiEnum)configImpOptima.GetValue<int>(session, configImpOptimaV.nazwacDataDokumentu, (int)configImpOptimaV.defaultcDataDokumentu, filter);

                _DOEcbDataOperacji = (EnumTools.DataOperacjiEnum)configImpOptima.GetValue<int>(session, configImpOptimaV.nazwacDataOperacji, (int)configImpOptimaV.defaultcDataOperacji, filter);

                _DOEcbDataEwidencji = (EnumTools.DataOperacjiEnum)configImpOptima.GetValue<int>(session, configImpOptimaV.nazwacDataEwidencji, (int)configImpOptimaV.defaultcDataEwidencji, filter);

                _DOEcbDataOkres = (EnumTools.DataOperacjiEnum)configImpOptima.GetValue<int>(session, configImpOptimaV.nazwacDataOkres, (int)configImpOptimaV.defaultcDataOkres, filter);

                _DOEcbDataKurs = (EnumTools.DataOperacjiEnum)configImpOptima.GetValue<int>(session, configImpOptimaV.nazwacDataKurs, (int)configImpOptimaV.defaultcDataKurs, filter);

                // Same integer-to-enum cast, here to MapowanieDokumentow.
                _TylkoDefiniowaneDokumenty = (MapowanieDokumentow)configImpOptima.GetValue<int>(session, configImpOptimaV.nazwacbTylkoDefiniowaneOptima, (int)configImpOptimaV.defaultcbTylkoDefiniowaneOptima, filter);

                _MapowanieDefinicjeDok = new List<MapowanieDefinicjeOptima>();

                // The definition mappings for this filter come from PobierzGrupyConfig, and the
                // field holds whatever list it returns.
                _MapowanieDefinicjeDok = PriveTec.ImporterOptima._config.model.mapowanieDefinicje.MapowanieDefinicjeOptima2.PobierzGrupyConfig(session, filter);

                _BoolOpisNadpiszPlik = configImpOptima.GetValue<bool>(session, configImpOptimaV.nazwaOpisNadpiszPlik, configImpOptimaV.defaultOpisNadpiszPlik, filter);

                // The description settings are stored exactly as read: one per group, per S or Z
                // side, and per _K variant, plus the PL Zaliczka pair. No parsing happens here.
                _OpisSprzedazGENERAL = configImpOptima.GetValue<string>(session, configImpOptimaV.nazwaOpisSprzedazGENERAL, configImpOptimaV.defaultOpisSprzedazGENERAL, filter);

                _OpisSprzedazGENERAL_K = configImpOptima.GetValue<string>(session, configImpOptimaV.nazwaOpisSprzedazGENERAL_K, configImpOptimaV.defaultOpisSprzedazGENERAL_K, filter);

                _OpisZakupGENERAL = configImpOptima.GetValue<string>(session, configImpOptimaV.nazwaOpisZakupGENERAL, configImpOptimaV.defaultOpisZakupGENERAL, filter);

                _OpisZakupGENERAL_K = configImpOptima.GetValue<string>(session, configImpOptimaV.nazwaOpisZakupGENERAL_K, configImpOptimaV.defaultOpisZakupGENERAL_K, filter);

                _OpisSprzedazZaawansowaneMOSS = configImpOptima.GetValue<string>(session, configImpOptimaV.nazwaOpisSprzedazZaawansowaneMOSS, configImpOptimaV.defaultOpisSprzedazZaawansowaneMOSS, filter);

                _OpisSprzedazZaawansowaneMOSS_K = configImpOptima.GetValue<string>(session, configImpOptimaV.nazwaOpisSprzedazZaawansowaneMOSS_K, configImpOptimaV.defaultOpisSprzedazZaawansowaneMOSS_K, filter);

                _OpisZakupZaawansowaneMOSS = configImpOptima.GetValue<string>(session, configImpOptimaV.nazwaOpisZakupZaawansowaneMOSS, configImpOptimaV.defaultOpisZakupZaawansowaneMOSS, filter);

                _OpisZakupZaawansowaneMOSS_K = configImpOptima.GetValue<string>(session, configImpOptimaV.nazwaOpisZakupZaawansowaneMOSS_K, configImpOptimaV.defaultOpisZakupZaawansowaneMOSS_K, filter);

                _OpisSprzedazZaawansowanePL = configImpOptima.GetValue<string>(session, configImpOptimaV.nazwaOpisSprzedazZaawansowanePL, configImpOptimaV.defaultOpisSprzedazZaawansowanePL, filter);

                _OpisSprzedazZaawansowanePL_K = configImpOptima.GetValue<string>(session, configImpOptimaV.nazwaOpisSprzedazZaawansowanePL_K, configImpOptimaV.defaultOpisSprzedazZaawansowanePL_K, filter);

                _OpisSprzedazZaliczkaPL = configImpOptima.GetValue<string>(session, configImpOptimaV.nazwaOpisSprzedazZaliczkaPL, configImpOptimaV.defaultOpisSprzedazZaliczkaPL, filter);

                _OpisSprzedazZaliczkaPL_K = configImpOptima.GetValue<string>(session, configImpOptimaV.nazwaOpisSprzedazZaliczkaPL_K, configImpOptimaV.defaultOpisSprzedazZaliczkaPL_K, filter);

                _OpisZakupZaawansowanePL = configImpOptima.GetValue<string>(session, configImpOptimaV.nazwaOpisZakupZaawansowanePL, configImpOptimaV.defaultOpisZakupZaawansowanePL, filter);

                _OpisZakupZaawansowanePL_K = configImpOptima.GetValue<string>(session, configImpOptimaV.nazwaOpisZakupZaawansowanePL_K, configImpOptimaV.defaultOpisZakupZaawansowanePL_K, filter);

                _OpisSprzedazZaawansowaneINNE = configImpOptima.GetValue<string>(session, configImpOptimaV.nazwaOpisSprzedazZaawansowaneINNE, configImpOptimaV.defaultOpisSprzedazZaawansowaneINNE, filter);

                _OpisSprzedazZaawansowaneINNE_K = configImpOptima.GetValue<string>(session, configImpOptimaV.nazwaOpisSprzedazZaawansowaneINNE_K, configImpOptimaV.defaultOpisSprzedazZaawansowaneINNE_K, filter);

                _OpisZakupZaawansowaneINNE = configImpOptima.GetValue<string>(session, configImpOptimaV.nazwaOpisZakupZaawansowaneINNE, configImpOptimaV.defaultOpisZakupZaawansowaneINNE, filter);

                _OpisZakupZaawansowaneINNE_K = configImpOptima.GetValue<string>(session, configImpOptimaV.nazwaOpisZakupZaawansowaneINNE_K, configImpOptimaV.defaultOpisZakupZaawansowaneINNE_K, filter);

                _OpisSprzedazZaawansowaneEKSPORT = configImpOptima.GetValue<string>(session, configImpOptimaV.nazwaOpisSprzedazZaawansowaneEKSPORT, configImpOptimaV.defaultOpisSprzedazZaawansowaneEKSPORT, filter);

                _OpisSprzedazZaawansowaneEKSPORT_K = configImpOptima.GetValue<string>(session, configImpOptimaV.nazwaOpisSprzedazZaawansowaneEKSPORT_K, configImpOptimaV.defaultOpisSprzedazZaawansowaneEKSPORT_K, filter);

                _OpisZakupZaawansowaneEKSPORT = configImpOptima.GetValue<string>(session, configImpOptimaV.nazwaOpisZakupZaawansowaneEKSPORT, configImpOptimaV.defaultOpisZakupZaawansowaneEKSPORT, filter);

                _OpisZakupZaawansowaneEKSPORT_K = configImpOptima.GetValue<string>(session, configImpOptimaV.nazwaOpisZakupZaawansowaneEKSPORT_K, configImpOptimaV.defaultOpisZakupZaawansowaneEKSPORT_K, filter);

                _BoolOsobneDefinicjeKorekt = configImpOptima.GetValue<bool>(session, configImpOptimaV.nazwaBoolOsobneKorekty, configImpOptimaV.defaultBoolOsobneKorekty, filter);

                _BoolZbijajPozycjeStawkiVat = configImpOptima.GetValue<bool>(session, configImpOptimaV.nazwacbZbijajPozycjeStawkiVat, configImpOptimaV.defaultcbZbijajPozycjeStawkiVat, filter);

                _BoolZbijajPoprawKwotePlat = configImpOptima.GetValue<bool>(session, configImpOptimaV.nazwacbZbijajPoprawKwotePlat, configImpOptimaV.defaultcbZbijajPoprawKwotePlat, filter);

                // The key is the literal string, so renaming the configuration entry requires
                // changing this line too.
                _BoolcbPoprawKwotyBNV = configImpOptima.GetValue<bool>(session, "BoolcbPoprawKwotyBNV", configImpOptimaV.defaultBoolcbPoprawKwotyBNV, filter);

                czyMapowacKontrahentow = configImpOptima.GetValue<bool>(session, configImpOptimaV.nazwacbCzyMapowacKontrahentow, configImpOptimaV.defaultcbCzyMapowacKontrahentow, filter);

                cechaMapowanieKontrahentow = configImpOptima.GetValue<string>(session, configImpOptimaV.nazwaMapowanieKontrahentowCecha, configImpOptimaV.defaultMapowanieKontrahentowCecha, filter);

                // Stored raw. Its meaning is decided each time CzyMapowacPlat or CzyMapowacWaluty
                // is read.
                _Mapowanie = configImpOptima.GetValue<string>(session, configImpOptimaV.nazwacbMapowanie, configImpOptimaV.defaultcbMapowanie, filter);

                czyStalaPlat = configImpOptima.GetValue<bool>(session, configImpOptimaV.nazwacbStalaPlatnoscOptima, configImpOptimaV.defaultcbStalaPlatnoscOptima, filter);

                // Overwrites the Standard initializer with the configured value, using the same
                // integer-to-enum cast as the date settings.
                _ObslugaPlatnosci = (EnumTools.ObslugaPlatnosci)configImpOptima.GetValue<int>(session, configImpOptimaV.nazwaObslugaPlatnoscTyp, (int)configImpOptimaV.defaultObslugaPlatnoscTyp, filter);

                this.mapowaniePlat = new List<MapowaniePlatnosci>();

                // The payment mappings for the filter come from
                // MapowaniePlatnosci2.PobierzGrupyConfig.
                this.mapowaniePlat = MapowaniePlatnosci2.PobierzGrupyConfig(session, filter);

                czyNadpisacPlatAuto = configImpOptima.GetValue<bool>(session, configImpOptimaV.nazwacbNadpisujPlatnosciAuto, configImpOptimaV.defaultcbNadpisujPlatnosciAuto, filter);

                // The place and the feature name for payment identification are read separately,
                // together with the on/off flag two lines below.
                _IdentyfikatorPlatnosciMiejsce = (EnumTools.IdentyfikatorPlatnosciMiejsce)configImpOptima.GetValue<int>(session, configImpOptimaV.nazwaIdentyfikacjaPlatnosciMiejsce, (int)configImpOptimaV.defaultIdentyfikacjaPlatnosciMiejsce, filter);

                _IdentyfikatorPlatnosciNazwaCechy = configImpOptima.GetValue<string>(session, configImpOptimaV.nazwaIdentyfikacjaPlatnosciNazwaCechy, configImpOptimaV.defaultIdentyfikacjaPlatnosciNazwaCechy, filter);

                _BoolIdentyfikatorPlatnosci = configImpOptima.GetValue<bool>(session, configImpOptimaV.nazwaBoolIdentyfikatorPlatnosci, configImpOptimaV.defaultBoolIdentyfikatorPlatnosci, filter);

                // The contractor identification and code-creation methods are both stored as
                // integers and cast to their enums.
                _IdentyfikacjaKontrahenta = (EnumTools.MetodyIdentyfikacjiKontrahent)configImpOptima.GetValue<int>(session, configImpOptimaV.nazwaIdentyfikacjaKontrahenta, (int)configImpOptimaV.defaultIdentyfikacjaKontrahenta, filter);

                _TworzeniaKoduKontrahenta = (EnumTools.MetodaTworzeniaKoduKontrahenta)configImpOptima.GetValue<int>(session, configImpOptimaV.nazwaTworzeniaKoduKontrahenta, (int)configImpOptimaV.defaultTworzeniaKoduKontrahenta, filter);

                // The contractor flags go into auto-properties whose setters are private. They are
                // assigned only here, so they stay false in a GeneralSetting instance.
                PominKontrahentaINC = configImpOptima.GetValue<bool>(session, configImpOptimaV.nazwaPominKontrahentaINC, configImpOptimaV.defaultPominKontrahentaINC, filter);

                ZablokowaniKontrahenci = configImpOptima.GetValue<bool>(session, configImpOptimaV.nazwaZablokowaniKontrahenci, configImpOptimaV.defaultZablokowaniKontrahenci, filter);

                PowiazaniKontrahenci = configImpOptima.GetValue<bool>(session, configImpOptimaV.nazwaPowiazaniKontrahenci, configImpOptimaV.defaultPowiazaniKontrahenci, filter);

                StandardNIPKontrahenci = configImpOptima.GetValue<bool>(session, configImpOptimaV.nazwaStandardNIPKontrahenci, configImpOptimaV.defaultStandardNIPKontrahenci, filter);

                AktualizujKontrahentow = configImpOptima.GetValue<bool>(session, configImpOptimaV.nazwaAktualizujKontrahentow, configImpOptimaV.defaultAktualizujKontrahentow, filter);     

                _BoolZaawansDef = configImpOptima.GetValue<bool>(session, configImpOptimaV.nazwaBoolZaawansDef, configImpOptimaV.defaultBoolZaawansDef, filter);

                // Two independent flags, read under the nazwaImportujSprzedaz and
                // nazwaImportujZakup settings.
                _BoolSprzedazEwidencja = configImpOptima.GetValue<bool>(session, configImpOptimaV.nazwaImportujSprzedaz, configImpOptimaV.defaultImportujSprzedaz, filter);
                _BoolZakupEwidencja = configImpOptima.GetValue<bool>(session, configImpOptimaV.nazwaImportujZakup, configImpOptimaV.defaultImportujZakup, filter);

                this._BoolUseOSS = configImpOptima.GetValue<bool>(session, configImpOptimaV.nazwacbUseOSS, configImpOptimaV.defaultcbUseOSS, filter);

                // "GENERAL"
                String _defDokS_General = configImpOptima.GetValue<string>(session, configImpOptimaV.nazwadefDokS_General, configImpOptimaV.defaultDokS_General, filter);
                // Each definition follows the same two steps: read its symbol from configuration,
                // then look it up through WgSymbolu in the session's DefDokumentow. Changing one
                // symbol setting changes only the definition paired with it.
                _SdefinicjaGeneral = CoreModule.GetInstance(session).DefDokumentow.WgSymbolu[_defDokS_General];
                String _defDokZ_General = configImpOptima.GetValue<string>(session, configImpOptimaV.nazwadefDokZ_General, configImpOptimaV.defaultDokZ_General, filter);
                _ZdefinicjaGeneral = CoreModule.GetInstance(session).DefDokumentow.WgSymbolu[_defDokZ_General];

                String _defDokS_General_K = configImpOptima.GetValue<string>(session, configImpOptimaV.nazwadefDokS_General_K, configImpOptimaV.defaultDokS_General_K, filter);
                _SdefinicjaGeneral_K = CoreModule.GetInstance(session).DefDokumentow.WgSymbolu[_defDokS_General_K];
                String _defDokZ_General_K = configImpOptima.GetValue<string>(session, configImpOptimaV.nazwadefDokZ_General_K, configImpOptimaV.defaultDokZ_General_K, filter);
                _ZdefinicjaGeneral_K = CoreModule.GetInstance(session).DefDokumentow.WgSymbolu[_defDokZ_General_K];

                // "MOSS"
                String _defDokS_MOSS = configImpOptima.GetValue<string>(session, configImpOptimaV.nazwadefDokS_MOSS, configImpOptimaV.defaultDokS_MOSS, filter);
                // MOSS group: the same symbol-then-lookup pattern, with its own setting names.
                _SdefinicjaMOSS = CoreModule.GetInstance(session).DefDokumentow.WgSymbolu[_defDokS_MOSS];
                String _defDokZ_MOSS = configImpOptima.GetValue<string>(session, configImpOptimaV.nazwadefDokZ_MOSS, configImpOptimaV.defaultDokZ_MOSS, filter);
                _ZdefinicjaMOSS = CoreModule.GetInstance(session).DefDokumentow.WgSymbolu[_defDokZ_MOSS];

                String _defDokS_MOSS_K = configImpOptima.GetValue<string>(session, configImpOptimaV.nazwadefDokS_MOSS_K, configImpOptimaV.defaultDokS_MOSS_K, filter);
                _SdefinicjaMOSS_K = CoreModule.GetInstance(session).DefDokumentow.WgSymbolu[_defDokS_MOSS_K];
                String _defDokZ_MOSS_K = configImpOptima.GetValue<string>(session, configImpOptimaV.nazwadefDokZ_MOSS_K, configImpOptimaV.defaultDokZ_MOSS_K, filter);
                _ZdefinicjaMOSS_K = CoreModule.GetInstance(session).DefDokumentow.WgSymbolu[_defDokZ_MOSS_K];

                // "PL"
                String _defDokS_PL = configImpOptima.GetValue<string>(session, configImpOptimaV.nazwadefDokS_PL, configImpOptimaV.defaultDokS_PL, filter);
                // PL group. Note the order: S, Z, S_K, then the two Zaliczkowa definitions, and
                // only then Z_K.
                _SdefinicjaPL = CoreModule.GetInstance(session).DefDokumentow.WgSymbolu[_defDokS_PL];
                String _defDokZ_PL = configImpOptima.GetValue<string>(session, configImpOptimaV.nazwadefDokZ_PL, configImpOptimaV.defaultDokZ_PL, filter);
                _ZdefinicjaPL = CoreModule.GetInstance(session).DefDokumentow.WgSymbolu[_defDokZ_PL];

                String _defDokS_PL_K = configImpOptima.GetValue<string>(session, configImpOptimaV.nazwadefDokS_PL_K, configImpOptimaV.defaultDokS_PL_K, filter);
                _SdefinicjaPL_K = CoreModule.GetInstance(session).DefDokumentow.WgSymbolu[_defDokS_PL_K];

                String _defDokS_PL_Zaliczkowa = configImpOptima.GetValue<string>(session, configImpOptimaV.nazwadefDokS_PL_Zaliczkowa, configImpOptimaV.defaultDokS_PL_Zaliczkowa, filter);
                _SdefinicjaPL_Zaliczkowa = CoreModule.GetInstance(session).DefDokumentow.WgSymbolu[_defDokS_PL_Zaliczkowa];

                String _defDokS_PL_Zaliczkowa_K = configImpOptima.GetValue<string>(session, configImpOptimaV.nazwadefDokS_PL_Zaliczkowa_K, configImpOptimaV.defaultDokS_PL_Zaliczkowa_K, filter);
                _SdefinicjaPL_Zaliczkowa_K = CoreModule.GetInstance(session).DefDokumentow.WgSymbolu[_defDokS_PL_Zaliczkowa_K];

                String _defDokZ_PL_K = configImpOptima.GetValue<string>(session, configImpOptimaV.nazwadefDokZ_PL_K, configImpOptimaV.defaultDokZ_PL_K, filter);
                _ZdefinicjaPL_K = CoreModule.GetInstance(session).DefDokumentow.WgSymbolu[_defDokZ_PL_K];

                // "INNE"
                String _defDokS_INNE = configImpOptima.GetValue<string>(session, configImpOptimaV.nazwadefDokS_INNE, configImpOptimaV.defaultDokS_INNE, filter);
                // INNE group: the same symbol-then-lookup pattern.
                _SdefinicjaINNE = CoreModule.GetInstance(session).DefDokumentow.WgSymbolu[_defDokS_INNE];
                String _defDokZ_INNE = configImpOptima.GetValue<string>(session, configImpOptimaV.nazwadefDokZ_INNE, configImpOptimaV.defaultDokZ_INNE, filter);
                _ZdefinicjaINNE = CoreModule.GetInstance(session).DefDokumentow.WgSymbolu[_defDokZ_INNE];
                // A standalone flag read inside the INNE block. It does not depend on the
                // definitions around it.
                this._zamienStatus = configImpOptima.GetValue<bool>(session, configImpOptimaV.nazwaZamienStatus, configImpOptimaV.defaultZamienStatus, filter);

                String _defDokS_INNE_K = configImpOptima.GetValue<string>(session, configImpOptimaV.nazwadefDokS_INNE_K, configImpOptimaV.defaultDokS_INNE_K, filter);
                _SdefinicjaINNE_K = CoreModule.GetInstance(session).DefDokumentow.WgSymbolu[_defDokS_INNE_K];
                String _defDokZ_INNE_K = configImpOptima.GetValue<string>(session, configImpOptimaV.nazwadefDokZ_INNE_K, configImpOptimaV.defaultDokZ_INNE_K, filter);
                _ZdefinicjaINNE_K = CoreModule.GetInstance(session).DefDokumentow.WgSymbolu[_defDokZ_INNE_K];

                // "EKSPORT"
                String _defDokS_EKSPORT = configImpOptima.GetValue<string>(session, configImpOptimaV.nazwadefDokS_EKSPORT, configImpOptimaV.defaultDokS_EKSPORT, filter);
                // EKSPORT group, the last of the definition lookups.
                _SdefinicjaEKSPORT = CoreModule.GetInstance(session).DefDokumentow.WgSymbolu[_defDokS_EKSPORT];
                String _defDokZ_EKSPORT = configImpOptima.GetValue<string>(session, configImpOptimaV.nazwadefDokZ_EKSPORT, configImpOptimaV.defaultDokZ_EKSPORT, filter);
                _ZdefinicjaEKSPORT = CoreModule.GetInstance(session).DefDokumentow.WgSymbolu[_defDokZ_EKSPORT];

                String _defDokS_EKSPORT_K = configImpOptima.GetValue<string>(session, configImpOptimaV.nazwadefDokS_EKSPORT_K, configImpOptimaV.defaultDokS_EKSPORT_K, filter);
                _SdefinicjaEKSPORT_K = CoreModule.GetInstance(session).DefDokumentow.WgSymbolu[_defDokS_EKSPORT_K];
                String _defDokZ_EKSPORT_K = configImpOptima.GetValue<string>(session, configImpOptimaV.nazwadefDokZ_EKSPORT_K, configImpOptimaV.defaultDokZ_EKSPORT_K, filter);
                _ZdefinicjaEKSPORT_K = CoreModule.GetInstance(session).DefDokumentow.WgSymbolu[_defDokZ_EKSPORT_K];

                // Kept as a code string. No contractor is looked up here.
                _DefaultKontrahentZakupowyKod = configImpOptima.GetValue<string>(session, configImpOptimaV.nazwaDefaultKontrahentZakupowyKod, configImpOptimaV.defaultDefaultKontrahentZakupowyKod, filter);

                // The last filter-dependent setting read before the general block.
                _CzyPodzialPlatnosciVATPLN = configImpOptima.GetValue<bool>(session, configImpOptimaV.nazwacbPodzialPlatVATPLN, configImpOptimaV.defaultcbPodzialPlatVATPLN, filter);
            }

            // These reads always use the GeneralSetting scope. A filtered instance therefore
            // carries the same visibility flags as a general one.
            _CzyWidocznyImportBsopt = configImpOptima.GetValue<bool>(session, configImpOptimaV.nazwaCzyWidocznyImportBsopt, configImpOptimaV.defaultCzyWidocznyImportBsopt, FiltryImporteraOptima.GeneralSetting);
            _CzyWidocznyImportOptima = configImpOptima.GetValue<bool>(session, configImpOptimaV.nazwaCzyWidocznyImportOptima, configImpOptimaV.defaultCzyWidocznyImportOptima, FiltryImporteraOptima.GeneralSetting);
            _CzyWidocznyImportComarchTXT = configImpOptima.GetValue<bool>(session, configImpOptimaV.nazwaCzyWidocznyImportComarchTXT, configImpOptimaV.defaultCzyWidocznyImportComarchTXT, FiltryImporteraOptima.GeneralSetting);
            _CzyWidocznyImportEwaTXT = configImpOptima.GetValue<bool>(session, configImpOptimaV.nazwaCzyWidocznyImportEwaTXT, configImpOptimaV.defaultCzyWidocznyImportEwaTXT, FiltryImporteraOptima.GeneralSetting);
            // The exchange-rate download flag is likewise read only from the GeneralSetting scope.
            _PobierzKursyImport = configImpOptima.GetValue<bool>(session, configImpOptimaV.nazwaPobierzKursyImport, configImpOptimaV.defaultPobierzKursyImport, FiltryImporteraOptima.GeneralSetting);

            // First read of the purchase-import visibility flag, taken from the GeneralSetting
            // scope.
            _CzyWidocznyImportOptimaZakup = configImpOptima.GetValue<bool>(session, configImpOptimaV.nazwaCzyWidocznyImportOptimaZakup, configImpOptimaV.defaultCzyWidocznyImportOptimaZakup, FiltryImporteraOptima.GeneralSetting);

            // Falls back to the OptimaZakup scope only when the general value is false. For
            // example, general false with OptimaZakup true gives true, while general true skips
            // the second read.
            if (!_CzyWidocznyImportOptimaZakup)
                _CzyWidocznyImportOptimaZakup = configImpOptima.GetValue<bool>(session, configImpOptimaV.nazwaCzyWidocznyImportOptimaZakup, configImpOptimaV.defaultCzyWidocznyImportOptimaZakup, FiltryImporteraOptima.OptimaZakup);
        }

        // config NaglowekEwidencji

        public NaglowekEwidencjiC NaglowekEwidencji { get; private set; }

        /// <summary>
        /// Like the other auto-properties below, its setter is used only in the constructor's
        /// filtered branch, so a GeneralSetting instance leaves it at its default.
        /// </summary>
        public bool BoolCzyUzywacEwidencji { get; private set; }

        /// <summary>
        /// Symbols read as plain strings. No lookup is done on them here.
        /// </summary>
        public string SymbolEwiPrzelew { get; private set; }

        public string SymbolEwiGotowka { get; private set; }

        public bool ZablokowaniKontrahenci { get; private set; }

        public bool PowiazaniKontrahenci { get; private set; }

        public bool PominKontrahentaINC { get; private set; }

        public bool StandardNIPKontrahenci { get; private set; }

        public bool AktualizujKontrahentow { get; private set; }

        // daty w dokumentach powstałych z Ewidencji VAT  
        private DataOperacjiEnum _DOEcbDataWplywu;

        /// <summary>
        /// Each date property exposes the cast enum value read in the filtered branch. A
        /// GeneralSetting instance gets the enum's zero value.
        /// </summary>
        public DataOperacjiEnum DOEcbDataWplywu { get => _DOEcbDataWplywu; }

        private DataOperacjiEnum _DOEcbDataDokumentu;

        public DataOperacjiEnum DOEcbDataDokumentu { get => _DOEcbDataDokumentu; }

        private DataOperacjiEnum _DOEcbDataOperacji;

        public DataOperacjiEnum DOEcbDataOperacji { get => _DOEcbDataOperacji; }

        private DataOperacjiEnum _DOEcbDataEwidencji;

        public DataOperacjiEnum DOEcbDataEwidencji { get => _DOEcbDataEwidencji; }

        private DataOperacjiEnum _DOEcbDataOkres;

        public DataOperacjiEnum DOEcbDataOkres { get => _DOEcbDataOkres; }

        private DataOperacjiEnum _DOEcbDataKurs;

        public DataOperacjiEnum DOEcbDataKurs { get => _DOEcbDataKurs; }

        // Konfiguracja tworzenie dokumentow
        private MapowanieDokumentow _TylkoDefiniowaneDokumenty;

        /// <summary>
        /// Read in the filtered branch with the integer-to-enum cast.
        /// </summary>
        public MapowanieDokumentow TylkoDefiniowaneDokumenty { get => _TylkoDefiniowaneDokumenty; }

        private List<MapowanieDefinicjeOptima> _MapowanieDefinicjeDok;

        /// <summary>
        /// Returns the stored list itself, so changes made by one caller are visible to every user
        /// of the shared instance.
        /// </summary>
        public List<MapowanieDefinicjeOptima> MapowanieDefinicjeDok { get => _MapowanieDefinicjeDok; }

        private bool _BoolOpisNadpiszPlik = false;

        /// <summary>
        /// Defaults to false, and is overwritten only in the filtered branch.
        /// </summary>
        public bool BoolOpisNadpiszPlik { get => _BoolOpisNadpiszPlik; }

        private string _OpisSprzedazGENERAL;

        /// <summary>
        /// The description properties only pass on the stored strings, which are null for a
        /// GeneralSetting instance.
        /// </summary>
        public string OpisSprzedazGENERAL { get => _OpisSprzedazGENERAL; }

        private string _OpisSprzedazGENERAL_K;

        public string OpisSprzedazGENERAL_K { get => _OpisSprzedazGENERAL_K; }

        private string _OpisZakupGENERAL;

        public string OpisZakupGENERAL { get => _OpisZakupGENERAL; }

        private string _OpisZakupGENERAL_K;

        public string OpisZakupGENERAL_K { get => _OpisZakupGENERAL_K; }

        private string _OpisSprzedazZaawansowaneMOSS;

        public string OpisSprzedazZaawansowaneMOSS { get => _OpisSprzedazZaawansowaneMOSS; }

        private string _OpisSprzedazZaawansowaneMOSS_K;

        public string OpisSprzedazZaawansowaneMOSS_K { get => _OpisSprzedazZaawansowaneMOSS_K; }

        private string _OpisZakupZaawansowaneMOSS;

        public string OpisZakupZaawansowaneMOSS { get => _OpisZakupZaawansowaneMOSS; }

        private string _OpisZakupZaawansowaneMOSS_K;

        public string OpisZakupZaawansowaneMOSS_K { get => _OpisZakupZaawansowaneMOSS_K; }

        private string _OpisSprzedazZaawansowanePL;

        public string OpisSprzedazZaawansowanePL { get => _OpisSprzedazZaawansowanePL; }

        private string _OpisSprzedazZaawansowanePL_K;

        public string OpisSprzedazZaawansowanePL_K { get => _OpisSprzedazZaawansowanePL_K; }

        private string _OpisSprzedazZaliczkaPL;

        public string OpisSprzedazZaliczkaPL { get => _OpisSprzedazZaliczkaPL; }

        private string _OpisSprzedazZaliczkaPL_K;

        public string OpisSprzedazZaliczkaPL_K { get => _OpisSprzedazZaliczkaPL_K; }

        private string _OpisZakupZaawansowanePL;

        public string OpisZakupZaawansowanePL { get => _OpisZakupZaawansowanePL; }

        private string _OpisZakupZaawansowanePL_K;

        public string OpisZakupZaawansowanePL_K { get => _OpisZakupZaawansowanePL_K; }

        private string _OpisSprzedazZaawansowaneINNE;

        public string OpisSprzedazZaawansowaneINNE { get => _OpisSprzedazZaawansowaneINNE; }

        private string _OpisSprzedazZaawansowaneINNE_K;

        public string OpisSprzedazZaawansowaneINNE_K { get => _OpisSprzedazZaawansowaneINNE_K; }

        private string _OpisZakupZaawansowaneINNE;

        public string OpisZakupZaawansowaneINNE { get => _OpisZakupZaawansowaneINNE; }

        private string _OpisZakupZaawansowaneINNE_K;

        public string OpisZakupZaawansowaneINNE_K { get => _OpisZakupZaawansowaneINNE_K; }

        private string _OpisSprzedazZaawansowaneEKSPORT;

        public string OpisSprzedazZaawansowaneEKSPORT { get => _OpisSprzedazZaawansowaneEKSPORT; }

        private string _OpisSprzedazZaawansowaneEKSPORT_K;

        public string OpisSprzedazZaawansowaneEKSPORT_K { get => _OpisSprzedazZaawansowaneEKSPORT_K; }

        private string _OpisZakupZaawansowaneEKSPORT;

        public string OpisZakupZaawansowaneEKSPORT { get => _OpisZakupZaawansowaneEKSPORT; }

        private string _OpisZakupZaawansowaneEKSPORT_K;

        public string OpisZakupZaawansowaneEKSPORT_K { get => _OpisZakupZaawansowaneEKSPORT_K; }
        // END Konfiguracja tworzenie dokumentow

        private string _DefaultKontrahentZakupowyKod;
        /// <summary>
        /// The code string read in the filtered branch, or null for a GeneralSetting instance.
        /// </summary>
        public string DefaultKontrahentZakupowyKod { get => _DefaultKontrahentZakupowyKod; }

        private bool _CzyWidocznyImportOptimaZakup;
        /// <summary>
        /// True if the flag is set in either the GeneralSetting or the OptimaZakup scope, as
        /// resolved at the end of the constructor.
        /// </summary>
        public bool CzyWidocznyImportOptimaZakup { get => _CzyWidocznyImportOptimaZakup; }

        private bool _CzyWidocznyImportOptima;
        /// <summary>
        /// This and the visibility flags below are filled for every instance, because they are read
        /// after the filtered branch.
        /// </summary>
        public bool CzyWidocznyImportOptima { get => _CzyWidocznyImportOptima; }

        private bool _CzyWidocznyImportBsopt;

        public bool CzyWidocznyImportBsopt { get => _CzyWidocznyImportBsopt; }

        private bool _CzyWidocznyImportComarchTXT;
        public bool CzyWidocznyImportComarchTXT { get => _CzyWidocznyImportComarchTXT; }

        private bool _CzyWidocznyImportEwaTXT;
        public bool CzyWidocznyImportEwaTXT { get => _CzyWidocznyImportEwaTXT; }

        private bool _PobierzKursyImport;
        /// <summary>
        /// Read only from the GeneralSetting scope. The filter passed to GetInstance does not
        /// affect it.
        /// </summary>
        public bool PobierzKursyImport { get => _PobierzKursyImport; }

        private bool _CzyPodzialPlatnosciVATPLN;
        /// <summary>
        /// Read in the filtered branch. A GeneralSetting instance reports false.
        /// </summary>
        public bool CzyPodzialPlatnosciVATPLN { get => _CzyPodzialPlatnosciVATPLN; }
    }
}
