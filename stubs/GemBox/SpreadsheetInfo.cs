// Plain replacement for GemBox.Spreadsheet handing work to ClosedXML: the library's licence key call.
namespace GemBox.Spreadsheet
{
    public static class SpreadsheetInfo
    {
        /// <summary>GemBox's own key call. ClosedXML needs no key, so nothing is checked or kept.</summary>
        public static void SetLicense(string serialKey) { }
    }
}
