using PriveTec.ImporterOptima._config.model;
using PriveTec.ImporterOptima._config.model.mapowanieDefinicje;
using PriveTec.ImporterOptima.Model;
using Soneta.Business;
using Soneta.Config;
using System;
using System.Collections;
using System.Linq;
using static PriveTec.ImporterOptima._config.model.EnumTools;

namespace PriveTec.ImporterOptima._config
{
    /// <summary>
    /// Base of the importers' settings pages. Every value is kept in the host's configuration under
    /// the node of one filter, so the same name stays apart between importers.
    /// </summary>
    public class configImpOptima : ContextBase
    {
        public configImpOptima(Context context) : base(context)
        {
        }

        public FiltryImporteraOptima FiltrOptima { get; set; } = FiltryImporteraOptima.StandardOptima;

        /// <summary>
        /// The filter's configuration file name, or the member's name when it has none.
        /// </summary>
        private static string Wezel(FiltryImporteraOptima filter)
        {
            return NazwaPlikuKonfiguracyjnegoAttribute.GetFromEnum(filter)?.FileName ?? filter.ToString();
        }

        /// <summary>
        /// Gives def when nothing is stored under the name for this filter.
        /// </summary>
        public static T GetValue<T>(Session session, string name, T def, FiltryImporteraOptima filter)
        {
            object value = CfgManager.GetValue(session, Wezel(filter), name);
            return value == null ? def : (T)Convert.ChangeType(value, typeof(T));
        }

        public static void SetValue<T>(Session session, string name, T value, AttributeType type, FiltryImporteraOptima filter)
        {
            CfgManager.SetValue(session, Wezel(filter), name, value, type);
        }

        /// <summary>
        /// Saves the payment and definition mappings that the context holds for the filter, each
        /// list under the type its attribute names. Returns "Zapisano" when all were saved, else
        /// the failure's text.
        /// </summary>
        public static string ZapiszDoXmlStatic(Context cx, FiltryImporteraOptima filter)
        {
            string odp = "Zapisano";
            Type typPlatnosci = TypFiltraOptimaPlatnoscAttribute.GetFromEnum(filter)?.Type;
            if (typPlatnosci != null && cx[typPlatnosci] is IEnumerable platnosci)
                odp = MapowaniePlatnosci2.ZapiszGrupyConfig(platnosci.OfType<MapowaniePlatnosci>().ToList(), cx.Session, filter);

            Type typDefinicji = TypFiltraOptimaDefinicjaAttribute.GetFromEnum(filter)?.Type;
            if (odp == "Zapisano" && typDefinicji != null && cx[typDefinicji] is IEnumerable definicje)
                odp = MapowanieDefinicjeOptima2.ZapiszGrupyConfig(definicje.OfType<MapowanieDefinicjeOptima>().ToList(), cx.Session, filter);
            return odp;
        }
    }
}
