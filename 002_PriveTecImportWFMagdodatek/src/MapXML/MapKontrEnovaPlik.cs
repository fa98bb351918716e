/*
 * Pairs a contractor read from a file (its name, tax number and KontrahentXML) with a matched
 * Soneta Kontrahent, plus a mapping flag and a mapping type. The two static methods copy lists
 * field by field between this plain class and MapKontrEnovaPlik2, its session-bound counterpart.
 * Only the conversion to MapKontrEnovaPlik2 needs a Session, because that class's setters call
 * into it.
 */
using PriveTec.ImporterOptima.Model;
using Soneta.Business;
using Soneta.CRM;
using System.Collections.Generic;

namespace PriveTec.ImportWFMag._dodatek.MapXML
{
    public class MapKontrEnovaPlik
    {
        public KontrahentXML Kontrahent { get; set; }
        public string nazwaPlik { get; set; }
        public string nipPlik { get; set; }
        public Kontrahent KontrahentEnova { get; set; }
        public bool mapowanie { get; set; } = false;
        public Tools.MapKontrEnum TypMapowania { get; set; } = Tools.MapKontrEnum.brak;

        /// <summary>
        /// Display text is the name followed by the tax number in brackets, for example "Firma
        /// [1234567890]"; a null part shows as empty.
        /// </summary>
        public override string ToString()
        {
            return nazwaPlik + " [" + nipPlik + "]";
        }

        /// <summary>
        /// Konwersja listy MapKontrEnovaPlik do listy MapKontrEnovaPlik2
        /// </summary>
        public static List<MapKontrEnovaPlik2> CastToMapKontr2(Session session, List<MapKontrEnovaPlik> lista)
        {
            List<MapKontrEnovaPlik2> lista2 = new List<MapKontrEnovaPlik2>();
            foreach (MapKontrEnovaPlik m in lista)
            {
                // session must not be null, since every setter used in this initializer calls
                // session.InvokeChanged; the output keeps the input order.
                MapKontrEnovaPlik2 m2 = new MapKontrEnovaPlik2(session)
                {
                    nazwaPlik = m.nazwaPlik,
                    nipPlik = m.nipPlik,
                    Kontrahent = m.Kontrahent,
                    KontrahentEnova = m.KontrahentEnova,
                    mapowanie = m.mapowanie,
                    TypMapowania = m.TypMapowania
                };
                lista2.Add(m2);
            }
            return lista2;
        }

        /// <summary>
        /// Konwersja listy MapKontrEnovaPlik2 do listy MapKontrEnovaPlik
        /// </summary>
        public static List<MapKontrEnovaPlik> CastToMapKontr(List<MapKontrEnovaPlik2> lista)
        {
            List<MapKontrEnovaPlik> lista2 = new List<MapKontrEnovaPlik>();
            foreach (MapKontrEnovaPlik2 m in lista)
            {
                // Reverse copy of the same six values; no session is involved, and the order is
                // preserved.
                MapKontrEnovaPlik m2 = new MapKontrEnovaPlik
                {
                    nazwaPlik = m.nazwaPlik,
                    nipPlik = m.nipPlik,
                    Kontrahent = m.Kontrahent,
                    KontrahentEnova = m.KontrahentEnova,
                    mapowanie = m.mapowanie,
                    TypMapowania = m.TypMapowania
                };
                lista2.Add(m2);
            }
            return lista2;
        }
    }
}
