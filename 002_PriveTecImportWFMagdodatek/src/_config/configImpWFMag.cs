/*
 * Specialises the Optima import configuration for the WFMag filter: the constructor fills info3
 * and sets FiltrOptima to ImportWFMag, and the private SetValue and GetValue wrappers forward to
 * the static configImpOptima versions with the current Session and that filter, so reads and
 * writes through them are scoped to the WFMag settings.
 */
using Soneta.Business;
using Soneta.Business.Licence;
using Soneta.Config;
using Soneta.Types;

using PriveTec.ImportWFMag._dodatek.Model;
using PriveTec.ImportWFMag._dodatek.Zakładka;

using PriveTec.ImporterOptima.ImportO;
using PriveTec.ImporterOptima.Model;
using PriveTec.ImporterOptima._config.model;
using PriveTec.ImporterOptima._config;
using static PriveTec.ImporterOptima._config.model.EnumTools;
using PriveTec.ImportWFMag._dodatek._config;
using static PriveTec.ImportWFMag._dodatek.Zakładka.ImpWFMagExtenderPage;
using PriveTec.ImportWFMag._dodatek.MapXML;

namespace PriveTec.ImportWFMag._dodatek._config
{
    public class configImpWFMag : configImpOptima
    {
        public InfoCompilation3 info3 { get; set; }

        public configImpWFMag(Context context ) :base(context)
        {


            info3 = new InfoCompilation3();
            // Both wrappers pass FiltrOptima on, so it has to be set here before any value is read
            // or written.
            base.FiltrOptima = FiltryImporteraOptima.ImportWFMag;

        }
        private void SetValue<T>(string name, T value, AttributeType type)
        {
            configImpOptima.SetValue(Session, name, value, type, FiltrOptima);
        }

        private T GetValue<T>(string name, T def)
        {
            return configImpOptima.GetValue(Session, name, def, FiltrOptima);
        }
    }
}
