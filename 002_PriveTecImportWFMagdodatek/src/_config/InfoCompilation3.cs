/*
 * Exposes version details for display: Aktualizacja, Wersja and WersjaDzien pass through to
 * ToolsVersion, the last as the digit-only build date, and Opis returns a fixed description.
 */
using PriveTec.ImporterOptima._config.model;

namespace PriveTec.ImportWFMag._dodatek._config
{
    public class InfoCompilation3
    {
        public string Aktualizacja { get => ToolsVersion.PobierzDateKompilacji(); }

        public string Opis { get => PobierzOpis(); }

        public static string WersjaDzien { get => ToolsVersion.PobierzDateKompilacji(true).ToString(); }

        public string Wersja { get => ToolsVersion.PobierzWersje(); }

        private string PobierzOpis()
        {
            return "Menedżer dodatku";
        }


    }
}
