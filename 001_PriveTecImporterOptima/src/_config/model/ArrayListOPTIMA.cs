/*
 * Empty ArrayList subclass, named on StandardOptima's TypFiltraOptimaPlatnosc attribute in
 * EnumTools.
 */
using PriveTec.ImporterOptima.Model;
using Soneta.Types;
using static PriveTec.ImporterOptima._config.model.EnumTools;

namespace PriveTec.ImporterOptima._config.model
{
    public class ArrayListOPTIMA : System.Collections.ArrayList
    {
    }
}
