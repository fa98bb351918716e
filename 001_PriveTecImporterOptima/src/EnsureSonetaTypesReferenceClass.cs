/*
 * Declares a static FromTo field, so this code references the Soneta.Types assembly.
 */
using System.Xml.Serialization;
using Soneta.Business;
using Soneta.Business.UI;
using Soneta.Types;

namespace PriveTec.ImporterOptima
{
    public static class EnsureSonetaTypesReferenceClass
    {
        private static readonly Soneta.Types.FromTo EnsureSonetaTypesReferenceVariable;
    }
}
