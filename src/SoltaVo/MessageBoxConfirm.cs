using System;

namespace SoltaVo
{
    public static partial class MessageBox
    {
        /// <summary>
        /// Asks a yes/no question: title becomes the bold heading, message the body text, yes and
        /// no the two buttons. Blocks in RunModal like Show; true when the user presses yes.
        /// </summary>
        public static bool confirm(string title, string message, string yes, string no)
        {
            using (var alert = new AppKit.NSAlert())
            {
                alert.AlertStyle = AppKit.NSAlertStyle.Warning;
                alert.MessageText = title;
                alert.InformativeText = message;
                alert.AddButton(yes);
                alert.AddButton(no);

                // The first button added answers 1000 (NSAlertFirstButtonReturn).
                return alert.RunModal() == 1000;
            }
        }
    }
}
