// Plain replacement for GemBox.Spreadsheet handing work to ClosedXML: workbook, worksheets, columns and pictures.
using System.Collections.Generic;
using ClosedXML.Excel;

namespace GemBox.Spreadsheet
{
    public sealed class ExcelFile
    {
        internal readonly XLWorkbook Workbook = new XLWorkbook();

        public ExcelFile() { Worksheets = new ExcelWorksheetCollection(this); }

        public ExcelWorksheetCollection Worksheets { get; }

        /// <summary>Writes the workbook as .xlsx.</summary>
        public void Save(string fileName) { Workbook.SaveAs(fileName); }
    }

    public sealed class ExcelWorksheetCollection
    {
        private readonly ExcelFile _file;
        private readonly List<ExcelWorksheet> _sheets = new List<ExcelWorksheet>();

        internal ExcelWorksheetCollection(ExcelFile file) { _file = file; }

        public ExcelWorksheet this[int index] => _sheets[index];

        public ExcelWorksheet Add(string name)
        {
            ExcelWorksheet sheet = new ExcelWorksheet(_file.Workbook.AddWorksheet(name));
            _sheets.Add(sheet);
            return sheet;
        }
    }

    /// <summary>Rows and columns are zero-based as in GemBox; ClosedXML counts from one.</summary>
    public sealed class ExcelWorksheet
    {
        internal readonly IXLWorksheet Sheet;

        internal ExcelWorksheet(IXLWorksheet sheet)
        {
            Sheet = sheet;
            Cells = new CellRange(this, 0, 0, XLHelper.MaxRowNumber - 1, XLHelper.MaxColumnNumber - 1);
            Columns = new ExcelColumnCollection(this);
            Pictures = new ExcelPictureCollection(this);
        }

        public string Name => Sheet.Name;
        public CellRange Cells { get; }
        public ExcelColumnCollection Columns { get; }
        public ExcelPictureCollection Pictures { get; }
    }

    public sealed class ExcelColumnCollection
    {
        private readonly ExcelWorksheet _sheet;
        internal ExcelColumnCollection(ExcelWorksheet sheet) { _sheet = sheet; }
        public ExcelColumn this[int index] => new ExcelColumn(_sheet.Sheet.Column(index + 1));
    }

    public sealed class ExcelColumn
    {
        private readonly IXLColumn _column;
        internal ExcelColumn(IXLColumn column) { _column = column; }

        /// <summary>In 1/256 of a character, as GemBox counts it.</summary>
        public int Width
        {
            get { return (int)(_column.Width * 256); }
            set { _column.Width = value / 256.0; }
        }
    }

    public sealed class ExcelPictureCollection
    {
        private readonly ExcelWorksheet _sheet;
        internal ExcelPictureCollection(ExcelWorksheet sheet) { _sheet = sheet; }

        /// <summary>Places the image file between two cells named like "A1".</summary>
        public void Add(string fileName, string topLeftCell, string bottomRightCell)
        {
            _sheet.Sheet.AddPicture(fileName).MoveTo(_sheet.Sheet.Cell(topLeftCell), _sheet.Sheet.Cell(bottomRightCell));
        }
    }
}
