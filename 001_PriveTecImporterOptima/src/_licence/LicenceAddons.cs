/*
 * Seven public entry points each pass one fixed module name to Check, which asks the host's
 * AddonLicence and throws when that module is not licensed.
 */
using Soneta.Business;
using Soneta.Business.Licence;
using System;

namespace PriveTec.ImporterOptima._licence
{
    /// <summary>
    /// Every import asks the host whether its add-on module is licensed and stops here when it is
    /// not.
    /// </summary>
    public static class LicenceAddons
    {
        public static void CheckLicence(Context cx) => Check(cx, "PriveTec.ImporterOptima");
        public static void CheckLicenceDBF(Context cx) => Check(cx, "PriveTec.ImporterOptima.DBF");
        public static void CheckLicenceSubiekt(Context cx) => Check(cx, "PriveTec.ImporterOptima.Subiekt");
        public static void CheckLicenceWFMag(Context cx) => Check(cx, "PriveTec.ImporterOptima.WFMag");
        public static void CheckLicenceComarchTxt(Context cx) => Check(cx, "PriveTec.ImporterOptima.ComarchTxt");
        public static void CheckLicenceBSOPT(Context cx) => Check(cx, "PriveTec.ImporterOptima.BSOPT");
        public static void CheckLicenceEwaTxt(Context cx) => Check(cx, "PriveTec.ImporterOptima.EwaTxt");

        private static void Check(Context cx, string modul)
        {
            // Nothing is returned: a caller learns the answer only by whether an Exception reaches
            // it, and its message ends with the module name, e.g. "Brak licencji na moduł
            // PriveTec.ImporterOptima.DBF".
            if (!AddonLicence.IsLicensed(cx, modul))
                throw new Exception("Brak licencji na moduł " + modul);
        }
    }
}
