using Soneta.Core;
using System;
using System.Globalization;
using System.Linq;

namespace PriveTec.ImporterOptima.Model
{
    public static class Tools
    {
        /// <summary>
        /// "tak", "true" and "1", in any case, give true; anything else, null included, false.
        /// </summary>
        public static bool ParseToBool(string value)
        {
            return value != null && new[] { "tak", "true", "1" }.Contains(value.Trim().ToLower());
        }

        /// <summary>
        /// A voivodeship's name, in any case and with '-' or ' ' for '_'; an unknown one gives
        /// nieokreślone.
        /// </summary>
        public static Wojewodztwa ParseToWojewodztwa(string value)
        {
            string nazwa = value.Trim().Replace('-', '_').Replace(' ', '_');
            return Enum.GetValues<Wojewodztwa>().FirstOrDefault(w => string.Equals(w.ToString(), nazwa, StringComparison.OrdinalIgnoreCase));
        }

        /// <summary>
        /// A contractor with neither a name nor a NIP is the incidental one.
        /// </summary>
        public static bool CzyMaBycIncydentalny(string nazwa, string nip)
        {
            return string.IsNullOrWhiteSpace(nazwa) && string.IsNullOrWhiteSpace(nip);
        }

        public static DateTime ParseToDateTimeOptima(this string value, string format)
        {
            return DateTime.ParseExact(value.Trim(), format, CultureInfo.InvariantCulture);
        }
    }
}
