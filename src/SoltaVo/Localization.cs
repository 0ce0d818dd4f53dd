using System;
using System.IO;
using System.Xml;

namespace SoltaVo.Localization
{
    /// <summary>
    /// Texts of the report's warning messages, read from the language file of the warnings
    /// (lang/default/WarningMessage.xml, the lanStrings/lang node): the attribute named by the key.
    /// </summary>
    public static class Language
    {
        private static string _langFile = AppDomain.CurrentDomain.BaseDirectory.Replace("MonoBundle/", "") + "/Resources/data/lang/default/WarningMessage.xml";
        private static XmlNode _node;
        private static bool _loaded;

        /// <summary>
        /// The language text of key, or defaultText when the file or the key is missing.
        /// </summary>
        public static string extractText(string key, string defaultText)
        {
            if (!_loaded)
            {
                _loaded = true;
                if (File.Exists(_langFile))
                {
                    XmlDocument xdoc = new XmlDocument();
                    xdoc.Load(_langFile);
                    _node = xdoc.SelectSingleNode("lanStrings/lang");
                }
            }
            if (_node == null || _node.Attributes[key] == null)
                return defaultText;
            return _node.Attributes[key].Value;
        }
    }
}
