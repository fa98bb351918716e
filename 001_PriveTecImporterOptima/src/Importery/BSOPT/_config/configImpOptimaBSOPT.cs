/*
 * Keeps the BSOPT importer's settings on top of the shared Optima configuration. The constructor
 * sets FiltrOptima to BSOPT, and the private SetValue and GetValue pass that filter to the base
 * class's static helpers, so every value read or written through them is stored for this importer.
 */
using Soneta.Business;
using Soneta.Config;
using Soneta.Core;
using Soneta.Types;

namespace PriveTec.ImporterOptima.Importery.BSOPT._config
{
    public class configImpOptimaBSOPT : PriveTec.ImporterOptima._config.configImpOptima
    {
        public PriveTec.ImporterOptima._config.model.InfoCompilation info2 { get; set; }

        public configImpOptimaBSOPT(Context context) : base(context)
        {
            info2 = new PriveTec.ImporterOptima._config.model.InfoCompilation();

            this.FiltrOptima = PriveTec.ImporterOptima._config.model.EnumTools.FiltryImporteraOptima.BSOPT;
        }

        private void SetValue<T>(string name, T value, AttributeType type)
        {
            PriveTec.ImporterOptima._config.configImpOptima.SetValue<T>(this.Session, name, value, type, this.FiltrOptima);
        }

        private T GetValue<T>(string name, T def)
        {
            return PriveTec.ImporterOptima._config.configImpOptima.GetValue<T>(this.Session, name, def, this.FiltrOptima);
        }
    }
}
