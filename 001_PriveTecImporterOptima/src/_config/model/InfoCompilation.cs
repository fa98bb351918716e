using PriveTec.ImporterOptima._config.model;
using Soneta.Business;
using Soneta.Business.UI;

namespace PriveTec.ImporterOptima._config.model
{
    /// <summary>
    /// Version information for display. Each property is computed on every read, not cached.
    /// </summary>
    public class InfoCompilation
    {
        public string Wersja { get { return ToolsVersion.PobierzWersje(); } }

        public string Aktualizacja { get { return ToolsVersion.PobierzDateKompilacji(false); } }

        /// <summary>
        /// Unlike the others this one is static, so it can be read without an instance.
        /// </summary>
        public static string WersjaDzien { get { return ToolsVersion.PobierzDateKompilacji(true); } }

        public string Copyright { get { return ToolsVersion.PobierzCopyrigth(); } }
    }
}
