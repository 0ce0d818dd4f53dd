using System;
using System.Xml;

using AppKit;

namespace QuasaNor
{
    /// <summary>
    /// Puts the texts of a language file (the lanStrings/lang node of Resources/data/lang/default/*.xml)
    /// on the controls. Each text is the attribute of the node named by the key.
    /// </summary>
    public static class LanguageSupporter
    {
        /// <summary>
        /// The attribute key of node, or null when the node or the key is missing.
        /// </summary>
        static string getText(XmlNode node, string key)
        {
            if (node == null || node.Attributes == null || node.Attributes[key] == null)
                return null;
            return node.Attributes[key].Value;
        }

        /// <summary>
        /// Sets the label or field text (StringValue); a missing key leaves the nib text.
        /// </summary>
        public static void changeText(NSTextField control, XmlNode node, string key)
        {
            string text = getText(node, key);
            if (text != null)
                control.StringValue = text;
        }

        /// <summary>
        /// Sets the button (check box, radio) title; a missing key leaves the nib title.
        /// </summary>
        public static void changeText(NSButton control, XmlNode node, string key)
        {
            string text = getText(node, key);
            if (text != null)
                control.Title = text;
        }
    }
}
