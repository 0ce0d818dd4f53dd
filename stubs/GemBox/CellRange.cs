// Plain replacement for GemBox.Spreadsheet handing work to ClosedXML: cells, ranges and their style.
using System;
using ClosedXML.Excel;

namespace GemBox.Spreadsheet
{
    public class CellRange
    {
        private readonly ExcelWorksheet _sheet;

        internal CellRange(ExcelWorksheet sheet, int firstRow, int firstColumn, int lastRow, int lastColumn)
        {
            _sheet = sheet;
            FirstRowIndex = firstRow;
            FirstColumnIndex = firstColumn;
            LastRowIndex = lastRow;
            LastColumnIndex = lastColumn;
            Style = new CellStyle(this);
        }

        public int FirstRowIndex { get; }
        public int FirstColumnIndex { get; }
        public int LastRowIndex { get; }
        public int LastColumnIndex { get; }

        internal IXLRange Range => _sheet.Sheet.Range(FirstRowIndex + 1, FirstColumnIndex + 1, LastRowIndex + 1, LastColumnIndex + 1);

        /// <summary>Row and column relative to this range.</summary>
        public ExcelCell this[int row, int column] => new ExcelCell(_sheet.Sheet.Cell(FirstRowIndex + row + 1, FirstColumnIndex + column + 1));

        public CellRange GetSubrangeAbsolute(int firstRow, int firstColumn, int lastRow, int lastColumn)
        {
            return new CellRange(_sheet, firstRow, firstColumn, lastRow, lastColumn);
        }

        public bool Merged
        {
            get { return Range.IsMerged(); }
            set { if (value) Range.Merge(); else Range.Unmerge(); }
        }

        /// <summary>Sets the first cell, the one a merged range shows.</summary>
        public object Value
        {
            get { return this[0, 0].Value; }
            set { this[0, 0].Value = value; }
        }

        public CellStyle Style { get; }
    }

    public sealed class ExcelCell
    {
        private readonly IXLCell _cell;
        internal ExcelCell(IXLCell cell) { _cell = cell; }

        /// <summary>Strings stay text and numbers stay numbers; a number that is not finite is written as text.</summary>
        public object Value
        {
            get
            {
                XLCellValue v = _cell.Value;
                if (v.IsBlank) return null;
                if (v.IsNumber) return v.GetNumber();
                if (v.IsBoolean) return v.GetBoolean();
                if (v.IsDateTime) return v.GetDateTime();
                return v.ToString();
            }
            set
            {
                if (value == null) _cell.Value = Blank.Value;
                else if (value is string s) _cell.Value = s;
                else if (value is bool b) _cell.Value = b;
                else if (value is DateTime d) _cell.Value = d;
                else
                {
                    double n = Convert.ToDouble(value);
                    if (double.IsNaN(n) || double.IsInfinity(n)) _cell.Value = n.ToString();
                    else _cell.Value = n;
                }
            }
        }
    }

    public sealed class CellStyle
    {
        internal CellStyle(CellRange range)
        {
            Font = new ExcelFont(range);
            FillPattern = new FillPattern(range);
        }

        public ExcelFont Font { get; }
        public FillPattern FillPattern { get; }
    }

    public sealed class ExcelFont
    {
        public const int NormalWeight = 400;
        public const int BoldWeight = 700;

        private readonly CellRange _range;
        internal ExcelFont(CellRange range) { _range = range; }

        /// <summary>
        /// Only the bold flag is kept here: a weight of 700 or more sets bold and reads back as
        /// 700, and any lower weight reads back as 400, whereas GemBox keeps the weight itself.
        /// </summary>
        public int Weight
        {
            get { return _range.Range.Style.Font.Bold ? BoldWeight : NormalWeight; }
            set { _range.Range.Style.Font.Bold = value >= BoldWeight; }
        }
    }

    public sealed class FillPattern
    {
        private readonly CellRange _range;
        internal FillPattern(CellRange range) { _range = range; }

        public void SetSolid(SpreadsheetColor color)
        {
            _range.Range.Style.Fill.BackgroundColor = XLColor.FromArgb(color.R, color.G, color.B);
        }
    }

    public struct SpreadsheetColor
    {
        public byte R { get; private set; }
        public byte G { get; private set; }
        public byte B { get; private set; }

        public static SpreadsheetColor FromArgb(int red, int green, int blue)
        {
            return new SpreadsheetColor { R = (byte)red, G = (byte)green, B = (byte)blue };
        }
    }
}
