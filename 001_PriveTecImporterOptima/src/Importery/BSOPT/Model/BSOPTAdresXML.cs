/*
 * Holds one invoice address as strings. GetTagNameValue stores a value under the property whose
 * name equals the element name exactly, including case. Any other name is ignored, and unset parts
 * stay null.
 */
using System;

namespace PriveTec.ImporterOptima.Importery.BSOPT.Model {
    public class BSOPTAdresXML {

        public String Kraj { get; set; }
        public String KodPocztowy { get; set; }
        public String Miasto { get; set; }
        public String Ulica { get; set; }
        public String NrDomu { get; set; }
        public String NrLokalu { get; set; }

        internal void GetTagNameValue(String name, String value) {
            if (name == "Kraj")
                this.Kraj = value;
            else if (name == "KodPocztowy")
                this.KodPocztowy = value;
            else if (name == "Miasto")
                this.Miasto = value;
            else if (name == "Ulica")
                this.Ulica = value;
            else if (name == "NrDomu")
                this.NrDomu = value;
            else if (name == "NrLokalu")
                this.NrLokalu = value;
        }
    }
}
