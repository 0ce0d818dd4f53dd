using System;

using AppKit;
using Foundation;

namespace QuasaNor
{
    /// <summary>
    /// Formatter of the numeric entry fields: the field takes only a number (digits, one point,
    /// a minus sign in front), so its DoubleValue reads a parsed value.
    /// </summary>
    public class NumberOnlyFormatter : NSFormatter
    {
        public NumberOnlyFormatter()
        {
        }

        /// <summary>
        /// True when text is a number or the start of one ("", "-", "." and "-." while typing).
        /// </summary>
        static bool isNumberText(string text)
        {
            int points = 0;
            for (int i = 0; i < text.Length; i++)
            {
                char c = text[i];
                if (c == '-' && i == 0)
                    continue;
                if (c == '.' && ++points == 1)
                    continue;
                if (c < '0' || c > '9')
                    return false;
            }
            return true;
        }

        public override string StringFor(NSObject value)
        {
            return value == null ? "" : value.ToString();
        }

        public override bool GetObjectValue(out NSObject obj, string str, out NSString error)
        {
            obj = new NSString(str);
            error = null;
            return isNumberText(str);
        }

        // Each edit of the field is checked here; a key that makes the text no number is refused.
        public override bool IsPartialStringValid(string partialString, out string newString, out NSString error)
        {
            newString = null;
            error = null;
            return isNumberText(partialString);
        }
    }
}
