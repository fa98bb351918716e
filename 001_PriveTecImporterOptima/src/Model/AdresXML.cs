namespace PriveTec.ImporterOptima.Model
{
    /// <summary>
    /// One address of a contractor, as raw strings.
    /// </summary>
    public class AdresXML
    {
        public string STATUS { get; set; }
        public string NAZWA1 { get; set; }
        public string NAZWA2 { get; set; }
        public string NAZWA3 { get; set; }
        public string NIP_KRAJ { get; set; }
        public string NIP { get; set; }
        public string PESEL { get; set; }
        public string KRAJ { get; set; }
        public string WOJEWODZTWO { get; set; }
        public string POWIAT { get; set; }
        public string GMINA { get; set; }
        public string ULICA { get; set; }
        public string NR_DOMU { get; set; }
        public string NR_LOKALU { get; set; }
        public string MIASTO { get; set; }
        public string KOD_POCZTOWY { get; set; }
        public string POCZTA { get; set; }
        public string TELEFON1 { get; set; }
        public string FAX { get; set; }

        /// <summary>
        /// A child of an Optima file's ADRES is stored in the field of the same name; any other tag
        /// is ignored.
        /// </summary>
        internal void GetTagNameValue(string tagName, string value)
        {
            var pole = typeof(AdresXML).GetProperty(tagName);
            if (pole != null)
                pole.SetValue(this, value);
        }
    }

    public class GrupaXML
    {
        public string NAZWA { get; set; }
    }
}
