/*
 * An ArrayList subclass that adds no members of its own.
 */
using System.Collections;

namespace PriveTec.ImportWFMag._dodatek.MapXML
{
    public class ArrayListMapKontr : ArrayList
    {
    }
}
