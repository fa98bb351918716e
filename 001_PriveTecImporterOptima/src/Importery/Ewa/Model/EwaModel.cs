using System.Collections.Generic;
using System.Linq;

namespace PriveTec.ImporterOptima.Importery.Ewa.Model
{
    /// <summary>
    /// One record of the Ewa text export: 31 fields split on ';', numbered from 1, with nothing
    /// after the last. Fields 11 to 16 are not read; 17 to 31 hold one VAT rate each as
    /// "code:net:vat".
    /// </summary>
    public class EwaModel
    {
        private readonly string[] pola;

        public EwaModel(string line)
        {
            pola = line.TrimEnd('\r').Split(';');
        }

        public string Rodzaj => GetEwaProperty(1);
        public string NrFaktury => GetEwaProperty(2);
        public string DataWystawienia => GetEwaProperty(3);
        public string TerminZaplaty => GetEwaProperty(4);
        public string KodKontrahenta => GetEwaProperty(5);
        public string Kontrahent => GetEwaProperty(6);
        public string Nip => GetEwaProperty(7);
        public string AdresUlica => GetEwaProperty(8);
        public string AdresKodPocztowy => GetEwaProperty(9);
        public string AdresMiasto => GetEwaProperty(10);

        /// <summary>
        /// A field past the end of a short line reads as "".
        /// </summary>
        public string GetEwaProperty(int lp)
        {
            return lp <= pola.Length ? pola[lp - 1] : "";
        }

        /// <summary>
        /// One record a line; blank lines are skipped.
        /// </summary>
        public static List<EwaModel> ImportEwaList(string fullText)
        {
            return fullText.Split('\n').Where(line => line.Trim().Length > 0).Select(line => new EwaModel(line)).ToList();
        }
    }
}
