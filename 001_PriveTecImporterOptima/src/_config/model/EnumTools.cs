/*
 * Gathers the importer's enums inside one class. FiltryImporteraOptima tags each import variant
 * with attributes: a TypFiltraOptimaPlatnosc key, a TypFiltraOptimaDefinicja key, optional
 * ArrayList types and a configuration file name. The other enums give the allowed values for
 * settings whose keys and defaults live in configImpOptimaV.
 */
using PriveTec.ImporterOptima._config.model.mapowanieDefinicje;

namespace PriveTec.ImporterOptima._config.model
{
    /// <summary>
    /// This class only contains the enums; callers reach them as EnumTools.X or through using
    /// static.
    /// </summary>
    public class EnumTools
    {
        //config enum

        public enum FiltryImporteraOptima
        {
            /// <summary>
            /// Member values are implicit by position, from GeneralSetting = 0 to ImportWFMag = 10,
            /// so inserting or reordering a member renumbers every member after it. GeneralSetting
            /// carries only a configuration file name and no filter attributes.
            /// </summary>
            [Model.NazwaPlikuKonfiguracyjnego("PridarexImporterGeneral")]
            GeneralSetting,

            /// <summary>
            /// The full pattern: a Platnosc key with ArrayListOPTIMA, a Definicja key with
            /// ArrayListDefMapOPTIMA, and a configuration file name.
            /// </summary>
            [Model.TypFiltraOptimaPlatnosc("enova365erpitImportertOptimaMapPlat_JSON", typeof(ArrayListOPTIMA))]
            [Model.TypFiltraOptimaDefinicja("enova365erpitImportertDefinicjaMap_JSON", typeof(ArrayListDefMapOPTIMA))]
            [Model.NazwaPlikuKonfiguracyjnego("PridarexImporterOptima")]
            StandardOptima,

            [Model.TypFiltraOptimaPlatnosc("enova365erpitImportertOptimaMapPlatDBF_JSON", typeof(ArrayListOPTIMADBF))]
            [Model.TypFiltraOptimaDefinicja("enova365erpitImportertDefinicjaMapDBF_JSON", typeof(ArrayListDefMapOPTIMADBF))]
            [Model.NazwaPlikuKonfiguracyjnego("PridarexImporterOptimaDBF")]
            DbfOptima,

            /// <summary>
            /// Shares its enum's name and both keys with SubiektOptima, but gives no list types and
            /// no file name.
            /// </summary>
            [Model.TypFiltraOptimaPlatnosc("enova365erpitImportertOptimaMapPlatSubiektOptima_JSON")]
            [Model.TypFiltraOptimaDefinicja("enova365erpitImporterDefinicjaSubiektOptima_JSON")]
            FiltryImporteraOptima,

            [Model.TypFiltraOptimaPlatnosc("enova365erpitImportertOptimaMapPlatWFMag_JSON", typeof(ArrayListOPTIMAWFMag))]
            [Model.TypFiltraOptimaDefinicja("enova365erpitImportertDefinicjaMapWFMag_JSON", typeof(ArrayListDefMapOPTIMAWFMag))]
            [Model.NazwaPlikuKonfiguracyjnego("PridarexImporterOptimaWFMag")]
            WFMagOptima,

            [Model.TypFiltraOptimaPlatnosc("enova365erpitImportertOptimaMapPlatWFMagOptima_JSON", typeof(ArrayListOPTIMAComarchTxt))]
            [Model.TypFiltraOptimaDefinicja("enova365erpitImporterDefinicjaComarchTxtOptima_JSON", typeof(ArrayListDefMapOPTIMAComarchTxt))]
            [Model.NazwaPlikuKonfiguracyjnego("PridarexImporterComarchTxt")]
            ComarchTxtOptima,

            /// <summary>
            /// Carries keys only, with no list types and no file name.
            /// </summary>
            [Model.TypFiltraOptimaPlatnosc("enova365erpitImportertOptimaMapPlatOptimaZakup_JSON")]
            [Model.TypFiltraOptimaDefinicja("enova365erpitImporterDefinicjaOptimaZakup_JSON")]
            OptimaZakup,

            [Model.TypFiltraOptimaPlatnosc("enova365erpitImportertOptimaMapPlatSubiektOptima_JSON")]
            [Model.TypFiltraOptimaDefinicja("enova365erpitImporterDefinicjaSubiektOptima_JSON")]
            [Model.NazwaPlikuKonfiguracyjnego("PridarexImporterOptimaSubiekt")]
            SubiektOptima,

            [Model.TypFiltraOptimaPlatnosc("enova365erpitImportertOptimaMapPlatBSOPT_JSON", typeof(ArrayListOPTIMABSOPT))]
            [Model.TypFiltraOptimaDefinicja("enova365erpitImporterDefinicjaBSOPT_JSON", typeof(ArrayListDefMapOPTIMABSOPT))]
            [Model.NazwaPlikuKonfiguracyjnego("PridarexImporterBSOPT")]
            BSOPT,

            [Model.TypFiltraOptimaPlatnosc("enova365erpitImportertOptimaMapPlatEwaTxtOptima_JSON", typeof(ArrayListOPTIMAEwaTxt))]
            [Model.TypFiltraOptimaDefinicja("enova365erpitImporterDefinicjaEwaTxtOptima_JSON", typeof(ArrayListDefMapOPTIMAEwaTxt))]
            [Model.NazwaPlikuKonfiguracyjnego("PridarexImporterEwaTxt")]
            EwaTxtOptima,

            /// <summary>
            /// Reuses WFMagOptima's two list types under its own keys and file name.
            /// </summary>
            [Model.TypFiltraOptimaPlatnosc("enova365erpitImportertOptimaMapPlatImportWFMag_JSON", typeof(ArrayListOPTIMAWFMag))]
            [Model.TypFiltraOptimaDefinicja("enova365erpitImporterDefinicjaImportWFMag_JSON", typeof(ArrayListDefMapOPTIMAWFMag))]
            [Model.NazwaPlikuKonfiguracyjnego("PridarexImportWFMag")]
            ImportWFMag
        }

        /// <summary>
        /// Orderings of Kod, Nip and Nazwa; configImpOptimaV defaults to KodNipNazwa.
        /// </summary>
        public enum MetodyIdentyfikacjiKontrahent
        {
            Kod,
            KodNip,
            KodNipNazwa,
            Nip,
            NipKod,
            NipKodNazwa,
            NipNazwa,
            NipNazwaKod

        }
        /// <summary>
        /// configImpOptimaV defaults to PlikCiete.
        /// </summary>
        public enum MetodaTworzeniaKoduKontrahenta
        {
            DomyslnyEnova,
            Plik,
            PlikCiete,
            PlikNIP

        }

        public enum ObslugaPlatnosci
        {
            Standard,

            Schemat1
        }

        /// <summary>
        /// Each choice pairs with a free string setting in configImpOptimaV,
        /// nazwadefDefinicjaPOVAT_conf and its _Z twin; the default is Standard.
        /// </summary>
        public enum DefinicjaPOV
        {
            Standard,

            WgDefinicjiDokumentu,

            WartoscStala
        }

        /// <summary>
        /// configImpOptimaV defaults to Brak.
        /// </summary>
        public enum MapowanieDokumentow
        {
            Brak,
            Definiowane,
            PominWyjatki
        }

        /// <summary>
        /// Six categories, each with a _K twin, matching the defDok and Opis key groups in
        /// configImpOptimaV.
        /// </summary>
        public enum DefinicjeDokTypKonf
        {
            GENERAL,
            GENERAL_K,
            MOSS,
            MOSS_K,
            PL,
            PL_K,
            INNE,
            INNE_K,
            EKSPORT,
            EKSPORT_K,
            ZALICZKA,
            ZALICZKA_K

        }

        /// <summary>
        /// Choices for the six date settings in configImpOptimaV.
        /// </summary>
        public enum DataOperacjiEnum
        {
            DataOperacji,
            DataWystawienia,
            DataBiezaca
        }

        public enum IdentyfikatorPlatnosciMiejsce
        {
            dokEwidencja,
            dokPlatnosc
        }

        public enum MetodaImportuEwidencji
        {
            Domyslna,
            SubiektDoSubiekt
        }
    }
}
