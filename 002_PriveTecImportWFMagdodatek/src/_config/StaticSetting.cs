/*
 * Constants for the add-in: a folder view name, the message box title and a compact date format.
 */
namespace PriveTec.ImportWFMag._dodatek._config
{
    public class StaticSetting
    {
        public const string FolderViewName = "PriveTec.ImportWFMag";

        public const string NazwaOknaKomunikatu = "PriveTec - pridarex Import WFMag";

        public const string FormatDateTime = "yyyyMMdd";

    }
}
