/*
 * Configuration for the ComarchTxt importer. It keeps configImpOptima's behaviour but sets the
 * filter to ComarchTxtOptima, so the private SetValue and GetValue helpers read and write settings
 * under that filter in the current Session.
 */
using PriveTec.ImporterOptima._config;
using PriveTec.ImporterOptima._config.model;
using Soneta.Business;
using Soneta.Config;
using Soneta.CRM;

namespace PriveTec.ImporterOptima.Importery.ComarchTXT._config
{
    public class configImpComarchTxt : configImpOptima
    {
        public InfoCompilation info3 { get; set; }

        public configImpComarchTxt(Context context) : base(context)
        {
            info3 = new InfoCompilation();
            FiltrOptima = EnumTools.FiltryImporteraOptima.ComarchTxtOptima;
        }

        void SetValue<T>(string name, T value, AttributeType type) => configImpOptima.SetValue<T>(Session, name, value, type, FiltrOptima);
        T GetValue<T>(string name, T def) => configImpOptima.GetValue<T>(Session, name, def, FiltrOptima);
    }
}
