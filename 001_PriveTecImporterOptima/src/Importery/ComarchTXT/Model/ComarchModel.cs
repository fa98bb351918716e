/*
 * Parses a Comarch delimited text export into one ComarchModel per line, with each of the line's
 * columns held as a string. Each property carries a ComarchProperty attribute whose number is the
 * 1-based column it comes from. The constructor and GetComarchProperty both find properties by
 * that number through reflection, not by name. ImportComarchList splits the text into lines and
 * builds a model from each one. The converter then reads plain fields by name and the repeated tax
 * groups by position. Nothing is parsed or checked here, so dates and amounts stay as text.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using System.Text.RegularExpressions;

namespace PriveTec.ImporterOptima.Importery.ComarchTXT.Model
{
    public class ComarchModel
    {
        /// <summary>
        /// Column numbers run from 1 to 132 with no gaps, one per property, and the constructor
        /// fills them in order, so a line with fewer fields leaves the later properties null.
        /// </summary>
        [ComarchProperty(1)]
        public string ID { get; set; }
        [ComarchProperty(2)]
        public string GRUPA { get; set; }
        [ComarchProperty(3)]
        public string DATA_TR { get; set; }
        [ComarchProperty(4)]
        public string DATA_WYST { get; set; }
        [ComarchProperty(5)]
        public string IK { get; set; }
        [ComarchProperty(6)]
        public string DOKUMENT { get; set; }
        [ComarchProperty(7)]
        public string KOREKTA_DO { get; set; }

        [ComarchProperty(8)]
        public string TYP { get; set; }

        [ComarchProperty(9)]
        public string KOREKTA { get; set; }

        [ComarchProperty(10)]
        public string ZAKUP { get; set; }

        [ComarchProperty(11)]
        public string ODLICZENIA { get; set; }

        [ComarchProperty(12)]
        public string KASA { get; set; }

        [ComarchProperty(13)]
        public string KON { get; set; }

        [ComarchProperty(14)]
        public string K_NAZWA1 { get; set; }

        [ComarchProperty(15)]
        public string K_NAZWA2 { get; set; }

        [ComarchProperty(16)]
        public string K_ADRES1 { get; set; }

        [ComarchProperty(17)]
        public string K_KODP { get; set; }

        [ComarchProperty(18)]
        public string K_MIASTO { get; set; }

        [ComarchProperty(19)]
        public string NIP { get; set; }

        [ComarchProperty(20)]
        public string KONTO { get; set; }

        [ComarchProperty(21)]
        public string FIN { get; set; }

        [ComarchProperty(22)]
        public string EXPORT { get; set; }

        [ComarchProperty(23)]
        public string ID_O { get; set; }

        [ComarchProperty(24)]
        public string KOD_O { get; set; }

        [ComarchProperty(25)]
        public string OPIS { get; set; }

        /// <summary>
        /// The numbers follow the column order of the export, not the names, so NETTO1 to NETTO5
        /// are followed by VAT3 to VAT5 only.
        /// </summary>
        [ComarchProperty(26)]
        public string NETTO1 { get; set; }

        [ComarchProperty(27)]
        public string NETTO2 { get; set; }

        [ComarchProperty(28)]
        public string NETTO3 { get; set; }

        [ComarchProperty(29)]
        public string NETTO4 { get; set; }

        [ComarchProperty(30)]
        public string NETTO5 { get; set; }

        [ComarchProperty(31)]
        public string VAT3 { get; set; }
        [ComarchProperty(32)]
        public string VAT4 { get; set; }
        [ComarchProperty(33)]
        public string VAT5 { get; set; }
        [ComarchProperty(34)]
        public string ST5 { get; set; }
        [ComarchProperty(35)]
        public string USLUGI { get; set; }
        [ComarchProperty(36)]
        public string PRODUKCJA { get; set; }
        [ComarchProperty(37)]
        public string ROZLICZONO { get; set; }
        [ComarchProperty(38)]
        public string PLATNOSC { get; set; }
        [ComarchProperty(39)]
        public string TERMIN { get; set; }
        [ComarchProperty(40)]
        public string BRUTTO { get; set; }
        [ComarchProperty(41)]
        public string ZAPLATA { get; set; }
        [ComarchProperty(42)]
        public string ID_FPP { get; set; }
        [ComarchProperty(43)]
        public string NR_FPP { get; set; }
        [ComarchProperty(44)]
        public string WARTOSC_Z { get; set; }
        [ComarchProperty(45)]
        public string CLO { get; set; }
        [ComarchProperty(46)]
        public string AKCYZA { get; set; }
        [ComarchProperty(47)]
        public string POD_IMP { get; set; }
        [ComarchProperty(48)]
        public string USER { get; set; }
        [ComarchProperty(49)]
        public string KAUCJA { get; set; }
        /// <summary>
        /// NETTO6, NETTO7, VAT6 and VAT7 sit at 50 to 53, after USER and KAUCJA rather than next to
        /// NETTO5, and a lookup by number must use these positions.
        /// </summary>
        [ComarchProperty(50)]
        public string NETTO6 { get; set; }
        [ComarchProperty(51)]
        public string NETTO7 { get; set; }
        [ComarchProperty(52)]
        public string VAT6 { get; set; }
        [ComarchProperty(53)]
        public string VAT7 { get; set; }
        [ComarchProperty(54)]
        public string X1 { get; set; }
        [ComarchProperty(55)]
        public string X2 { get; set; }
        [ComarchProperty(56)]
        public string X3 { get; set; }
        [ComarchProperty(57)]
        public string X4 { get; set; }
        [ComarchProperty(58)]
        public string X5 { get; set; }
        [ComarchProperty(59)]
        public string WARTOSC_S { get; set; }
        [ComarchProperty(60)]
        public string VAT_S { get; set; }

        /// <summary>
        /// Positions 61 to 132 form 18 groups of four in a fixed order: flag, rate, net and VAT.
        /// Group n starts at 61 + 4 × (n − 1), so FLAGA_3 is 69 and VAT_3 is 72. The converter
        /// steps through the groups by this rule.
        /// </summary>
        [ComarchProperty(61)]
        public string FLAGA_1 { get; set; }
        [ComarchProperty(62)]
        public string STAWKA_1 { get; set; }
        [ComarchProperty(63)]
        public string NETTO_1 { get; set; }
        [ComarchProperty(64)]
        public string VAT_1 { get; set; }

        [ComarchProperty(65)]
        public string FLAGA_2 { get; set; }
        [ComarchProperty(66)]
        public string STAWKA_2 { get; set; }
        [ComarchProperty(67)]
        public string NETTO_2 { get; set; }
        [ComarchProperty(68)]
        public string VAT_2 { get; set; }

        [ComarchProperty(69)]
        public string FLAGA_3 { get; set; }
        [ComarchProperty(70)]
        public string STAWKA_3 { get; set; }
        [ComarchProperty(71)]
        public string NETTO_3 { get; set; }
        [ComarchProperty(72)]
        public string VAT_3 { get; set; }


        [ComarchProperty(73)]
        public string FLAGA_4 { get; set; }
        [ComarchProperty(74)]
        public string STAWKA_4 { get; set; }
        [ComarchProperty(75)]
        public string NETTO_4 { get; set; }
        [ComarchProperty(76)]
        public string VAT_4 { get; set; }
        [ComarchProperty(77)]
        public string FLAGA_5 { get; set; }
        [ComarchProperty(78)]
        public string STAWKA_5 { get; set; }
        [ComarchProperty(79)]
        public string NETTO_5 { get; set; }
        [ComarchProperty(80)]
        public string VAT_5 { get; set; }
        [ComarchProperty(81)]
        public string FLAGA_6 { get; set; }
        [ComarchProperty(82)]
        public string STAWKA_6 { get; set; }
        [ComarchProperty(83)]
        public string NETTO_6 { get; set; }
        [ComarchProperty(84)]
        public string VAT_6 { get; set; }
        [ComarchProperty(85)]
        public string FLAGA_7 { get; set; }
        [ComarchProperty(86)]
        public string STAWKA_7 { get; set; }
        [ComarchProperty(87)]
        public string NETTO_7 { get; set; }
        [ComarchProperty(88)]
        public string VAT_7 { get; set; }
        [ComarchProperty(89)]
        public string FLAGA_8 { get; set; }
        [ComarchProperty(90)]
        public string STAWKA_8 { get; set; }
        [ComarchProperty(91)]
        public string NETTO_8 { get; set; }
        [ComarchProperty(92)]
        public string VAT_8 { get; set; }
        [ComarchProperty(93)]
        public string FLAGA_9 { get; set; }
        [ComarchProperty(94)]
        public string STAWKA_9 { get; set; }
        [ComarchProperty(95)]
        public string NETTO_9 { get; set; }
        [ComarchProperty(96)]
        public string VAT_9 { get; set; }
        [ComarchProperty(97)]
        public string FLAGA_10 { get; set; }
        [ComarchProperty(98)]
        public string STAWKA_10 { get; set; }
        [ComarchProperty(99)]
        public string NETTO_10 { get; set; }
        [ComarchProperty(100)]
        public string VAT_10 { get; set; }
        [ComarchProperty(101)]
        public string FLAGA_11 { get; set; }
        [ComarchProperty(102)]
        public string STAWKA_11 { get; set; }
        [ComarchProperty(103)]
        public string NETTO_11 { get; set; }
        [ComarchProperty(104)]
        public string VAT_11 { get; set; }
        [ComarchProperty(105)]
        public string FLAGA_12 { get; set; }
        [ComarchProperty(106)]
        public string STAWKA_12 { get; set; }
        [ComarchProperty(107)]
        public string NETTO_12 { get; set; }
        [ComarchProperty(108)]
        public string VAT_12 { get; set; }
        [ComarchProperty(109)]
        public string FLAGA_13 { get; set; }
        [ComarchProperty(110)]
        public string STAWKA_13 { get; set; }
        [ComarchProperty(111)]
        public string NETTO_13 { get; set; }
        [ComarchProperty(112)]
        public string VAT_13 { get; set; }
        [ComarchProperty(113)]
        public string FLAGA_14 { get; set; }
        [ComarchProperty(114)]
        public string STAWKA_14 { get; set; }
        [ComarchProperty(115)]
        public string NETTO_14 { get; set; }
        [ComarchProperty(116)]
        public string VAT_14 { get; set; }
        [ComarchProperty(117)]
        public string FLAGA_15 { get; set; }
        [ComarchProperty(118)]
        public string STAWKA_15 { get; set; }
        [ComarchProperty(119)]
        public string NETTO_15 { get; set; }
        [ComarchProperty(120)]
        public string VAT_15 { get; set; }
        [ComarchProperty(121)]
        public string FLAGA_16 { get; set; }
        [ComarchProperty(122)]
        public string STAWKA_16 { get; set; }
        [ComarchProperty(123)]
        public string NETTO_16 { get; set; }
        [ComarchProperty(124)]
        public string VAT_16 { get; set; }
        [ComarchProperty(125)]
        public string FLAGA_17 { get; set; }
        [ComarchProperty(126)]
        public string STAWKA_17 { get; set; }
        [ComarchProperty(127)]
        public string NETTO_17 { get; set; }
        [ComarchProperty(128)]
        public string VAT_17 { get; set; }
        [ComarchProperty(129)]
        public string FLAGA_18 { get; set; }
        [ComarchProperty(130)]
        public string STAWKA_18 { get; set; }
        [ComarchProperty(131)]
        public string NETTO_18 { get; set; }
        [ComarchProperty(132)]
        public string VAT_18 { get; set; }

        /// <summary>
        /// Fills properties by column position. Both ',' and ';' count as separators, except inside
        /// a quoted value. A line with more than 133 fields makes SetComarchProperty find no
        /// property and throw.
        /// </summary>
        public ComarchModel(string line)
        {
            // A ',' or ';' counts as a separator only when an even number of quotes follows it up
            // to the end of the line, which means it lies outside quotes. For example, 1;"A, B";x;
            // splits into 1, "A, B", x and an empty final piece.
            var values = Regex.Split(line, "[,;](?=(?:[^\"]*\"[^\"]*\")*[^\"]*$)").ToList();
            // Drops the piece after the last separator, so a line must end with a separator. The
            // '\r' left by CRLF line ends falls into that piece and is dropped with it. If a line
            // has no final separator, its last real field is lost instead. An empty line gives one
            // empty piece, which is removed, so no property is set.
            values.RemoveAt(values.Count-1);
            // The position is i + 1 because column numbers start at 1 while the list starts at 0.
            for (int i = 0; i < values.Count; i++)
                this.SetComarchProperty(i + 1, values[i]);
        }

        public static List<ComarchModel> ImportComarchList(string fullText)
        {
            var returnString = fullText;
            // Splitting on '\n' alone leaves any '\r' on the line; the constructor removes it
            // along with the final field.
            var lines = returnString.Split('\n').ToList();
            // Removes whatever follows the last newline. That is empty when the text ends with a
            // newline, but it is the last record itself when it doesn't. Empty text gives an empty
            // list.
            lines.RemoveAt(lines.Count - 1);
            var returnList = new List<ComarchModel>();
            // A blank line in the middle still produces a model, with every property null.
            lines.ForEach(line => returnList.Add(new ComarchModel(line)));
            return returnList;
        }

        /// <summary>
        /// Scans all public properties on every call and picks the one whose attribute number
        /// matches. When nothing matches, property stays null and SetValue throws.
        /// </summary>
        private void SetComarchProperty(int lp, string value)
        {
            var property = GetType().GetProperties()
             .Where(p => p.GetCustomAttribute<ComarchPropertyAttribute>().LP == lp)
             .FirstOrDefault();

            // Removes every double quote, not only the enclosing pair: "A, B" becomes A, B, and a
            // doubled quote inside a value disappears completely.
            property.SetValue(this, value.Replace("\"", ""));
        }

        /// <summary>
        /// The read-side counterpart of SetComarchProperty, used to walk the numbered groups. A
        /// property that a short line never filled returns an empty string rather than null, so
        /// callers can compare it with literals. An unknown number throws.
        /// </summary>
        public string GetComarchProperty(int lp)
        {
            var property = GetType().GetProperties()
             .Where(p => p.GetCustomAttribute<ComarchPropertyAttribute>().LP == lp)
             .FirstOrDefault();
            if(property.GetValue(this) != null)
            {
                return property.GetValue(this).ToString();
            }
            else
            {
                return "";
            }
           
        }

  
    }
}
