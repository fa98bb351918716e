/*
 * Holds one invoice line with every value kept as the raw text from the file, numbers included.
 * NumerFaktury links the line to its header.
 */
using System;

namespace PriveTec.ImporterOptima.Importery.BSOPT.Model {
    public class BSOPTFakturaWierszXML {

        public String IdPozycji { get; set; }  
        public String NumerFaktury { get; set; }  
        public String Nazwa { get; set; }  
        public String Jednostka { get; set; }
        public String Ilosc { get; set; }
        public String StawkaNetto { get; set; }
        public String SumaNetto { get; set; }
        public String StawkaPodatku { get; set; }

        /// <summary>
        /// The name must match the element name exactly and case-sensitively; unknown names are
        /// ignored. A repeated tag overwrites the earlier value.
        /// </summary>
        internal void GetTagNameValue(String name, String value) {
            if (name == "IdPozycji")
                this.IdPozycji = value;
            else if (name == "NumerFaktury")
                this.NumerFaktury = value;
            else if (name == "Nazwa")
                this.Nazwa = value;
            else if (name == "Jednostka")
                this.Jednostka = value;
            else if (name == "Ilosc")
                this.Ilosc = value;
            else if (name == "StawkaNetto")
                this.StawkaNetto = value;
            else if (name == "SumaNetto")
                this.SumaNetto = value;
            else if (name == "StawkaPodatku")
                this.StawkaPodatku = value;
        }
    }
}
