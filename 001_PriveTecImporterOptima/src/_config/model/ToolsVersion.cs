using System;
using System.Diagnostics;
using System.Reflection;

namespace PriveTec.ImporterOptima._config.model
{
    public class ToolsVersion
    {
        public static string Version = FileVersionInfo.GetVersionInfo(Assembly.GetExecutingAssembly().Location).ProductVersion;

        private static DateTime BuildDate
        {
            get
            {
                return new DateTime(2023, 12, 28);
            }
        }
        public static string PobierzWersje() => "Wersja: " + Version;

        public static string PobierzCopyrigth() => Assembly.GetExecutingAssembly().GetCustomAttribute<AssemblyCopyrightAttribute>()?.Copyright;

        public static string PobierzDateKompilacji(bool OnlyNumber = false)
        {

            // With OnlyNumber the date becomes eight digits in yyyyMMdd order; otherwise the
            // labelled form always shows a time of 00:00, because the fixed date carries no time
            // part.
            if (OnlyNumber) 
                return BuildDate.ToString("yyyyMMdd"); 
            else 
                return $"Aktualizacja: {BuildDate:yyyy-MM-dd HH:mm}";

        }
    }
}
