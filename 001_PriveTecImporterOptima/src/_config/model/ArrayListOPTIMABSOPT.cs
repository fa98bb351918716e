/*
 * Empty ArrayList subclass, named on BSOPT's TypFiltraOptimaPlatnosc attribute in EnumTools.
 */
using Soneta.Types;
using static PriveTec.ImporterOptima._config.model.EnumTools;

namespace PriveTec.ImporterOptima._config.model
{
    public class ArrayListOPTIMABSOPT : System.Collections.ArrayList
    {
    }
}
