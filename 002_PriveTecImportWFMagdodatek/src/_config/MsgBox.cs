/*
 * Builds, without displaying, a message box with the given text and icon under the fixed title
 * from StaticSetting; its OK handler returns null.
 */
using Soneta.Business.UI;
using System;

namespace PriveTec.ImportWFMag._dodatek._config
{
    public class MsgBox
    {
        public static MessageBoxInformation Show(string text, MessageBoxInformationType icon)
        {
            MessageBoxInformation m = new MessageBoxInformation(StaticSetting.NazwaOknaKomunikatu)
            {
                Text = text,
                Type = icon,
                OKHandler = () => null
            };
            return m;
        }

    }
}
