using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Runtime.CompilerServices;
using System.Text;
using PriveTec.ImporterOptima;
using PriveTec.ImporterOptima._config;
using PriveTec.ImporterOptima.ImportO;
using PriveTec.ImporterOptima.Model;
using Soneta.Business;
using Soneta.Business.ImpExp;
using Soneta.Core;
using Soneta.Config;
using Xunit;
using static PriveTec.ImporterOptima._config.model.EnumTools;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace PriveTec.Tests
{
    /// <summary>
    /// What the host does around the add-ons: Polish culture, its encodings, a Login of its own per
    /// test, and the files handed over as named streams.
    /// </summary>
    internal static class Host
    {
        [ModuleInitializer]
        internal static void Init()
        {
            CultureInfo.DefaultThreadCurrentCulture = CultureInfo.DefaultThreadCurrentUICulture = new CultureInfo("pl-PL");
            Encoding.RegisterProvider(CodePagesEncodingProvider.Instance);
        }

        public static NamedStream Plik(string text, string encoding = "utf-8")
            => new NamedStream("plik", Encoding.GetEncoding(encoding).GetBytes(text));

        public static string Dane(string name) => File.ReadAllText(Path.Combine(System.AppContext.BaseDirectory, "data", name));

        /// <summary>
        /// The host's part of a filter's file step: the data file handed over, the parameters query back.
        /// </summary>
        public static QueryContextInformation KrokPliku(ImportFilter filtr, string plik)
            => (QueryContextInformation)((QueryContextInformation)filtr.CreateReader10()).Answer(Plik(Dane(plik)));

        /// <summary>
        /// What the ImportWithParams* list entry points do past their licence check.
        /// </summary>
        public static ImportOptimaImportStat ZaLicencja(Login login, ImportOptimaParams prms, IEnumerable<RejestrIO> rejestry, List<KontrahentXML> kontrahenci)
        {
            var stats = new ImportOptimaImportStat();
            new ImportOptimaXmlDocument(new FileImportOptima { Session = login.CreateSession(false, true), Params = prms }).Save(stats, rejestry.ToList(), kontrahenci);
            return stats;
        }

        public static DokEwidencji[] Dokumenty(Login login) => CoreModule.GetInstance(login.CreateSession(true, false)).DokEwidencja.ToArray();

        public static void Ustaw<T>(Session session, FiltryImporteraOptima filter, string name, T value)
            => configImpOptima.SetValue(session, name, value, AttributeType._string, filter);

        /// <summary>
        /// The filter and the XML document as FileImportOptima.ImportWithParams joins them, past its
        /// licence check.
        /// </summary>
        public static ImportOptimaXmlDocument Wczytaj(Session session, ImportOptimaParams prms, NamedStream plik)
        {
            var filter = new FileImportOptima { Session = session, Params = prms };
            var doc = new ImportOptimaXmlDocument(filter);
            doc.ReadXml(doc.WczytajXml(plik));
            return doc;
        }
    }
}
