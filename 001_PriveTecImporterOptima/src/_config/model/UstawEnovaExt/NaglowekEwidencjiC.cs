/*
 * Builds the VAT obligation settings for one importer filter. The constructor reads two
 * independent setting pairs from configImpOptima: a mode and a GUID string for a definition, with
 * a separate pair for the _Z variant. A definition object is resolved from the EwidencjaVat module
 * only when its mode is WartoscStala. In every other case, and whenever that resolution fails, the
 * matching definition property stays null.
 */
using Soneta.Business;

namespace PriveTec.ImporterOptima._config.model.UstawEnovaExt
{
    public class NaglowekEwidencjiC
    {

        public EnumTools.DefinicjaPOV cDefinicjaPOV { get; private set; }
        public Soneta.EwidencjaVat.DefinicjaPowstaniaObowiazkuVAT cDefinicjaPOVAT { get; private set; }
        public EnumTools.DefinicjaPOV cDefinicjaPOV_Z { get; private set; }
        public Soneta.EwidencjaVat.DefinicjaPowstaniaObowiazkuVAT cDefinicjaPOVAT_Z { get; private set; }

        #region Konc
        public NaglowekEwidencjiC(Session session, EnumTools.FiltryImporteraOptima filter)
        {


            // The mode and the GUID text are each read with their own stored-or-default value for
            // this filter. The text matters only in the WartoscStala branch below; in every other
            // mode it is ignored.
            this.cDefinicjaPOV = (EnumTools.DefinicjaPOV)configImpOptima.GetValue<int>(session, configImpOptimaV.nazwacDefinicjaPOV, (int)configImpOptimaV.defaultcDefinicjaPOV, filter);
            string definicjaPOVAT = configImpOptima.GetValue<string>(session, configImpOptimaV.nazwadefDefinicjaPOVAT_conf, configImpOptimaV.defaultdefDefinicjaPOVAT_conf, filter);


            if (this.cDefinicjaPOV == EnumTools.DefinicjaPOV.WartoscStala)
            {
                // A malformed GUID string makes the Guid constructor throw. Any exception from
                // that parse or from the lookup is swallowed and leaves the definition null, so
                // the constructor itself never fails here.
                try
                {
                    this.cDefinicjaPOVAT = Soneta.EwidencjaVat.EwidencjaVatModule.GetInstance(session).DefinicjePOVAT[new System.Guid(definicjaPOVAT)];
                }
                catch
                {
                    this.cDefinicjaPOVAT = null;
                }
            }


            // The same sequence runs for the _Z pair, and its result does not depend on whether
            // the first pair resolved.
            this.cDefinicjaPOV_Z = (EnumTools.DefinicjaPOV)configImpOptima.GetValue<int>(session, configImpOptimaV.nazwacDefinicjaPOV_Z, (int)configImpOptimaV.defaultcDefinicjaPOV_Z, filter);
            string definicjaPOVAT_Z = configImpOptima.GetValue<string>(session, configImpOptimaV.nazwadefDefinicjaPOVAT_Z_conf, configImpOptimaV.defaultdefDefinicjaPOVAT_Z_conf, filter);


            if (this.cDefinicjaPOV_Z == EnumTools.DefinicjaPOV.WartoscStala)
            {
                try
                {
                    this.cDefinicjaPOVAT_Z = Soneta.EwidencjaVat.EwidencjaVatModule.GetInstance(session).DefinicjePOVAT[new System.Guid(definicjaPOVAT_Z)];
                }
                catch
                {
                    this.cDefinicjaPOVAT_Z = null;
                }
            }

        }
        #endregion
    }
}
