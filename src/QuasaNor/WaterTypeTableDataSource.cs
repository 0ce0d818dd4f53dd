using System;
using System.Collections.Generic;

using AppKit;
using Foundation;
using SoltaVo;

namespace QuasaNor
{
    /// <summary>
    /// Rows of the water types table: one row per item of waterTypes.
    /// </summary>
    public class WaterTypeTableDataSource : NSTableViewDataSource
    {
        public List<waterType> waterTypes = new List<waterType>();

        public WaterTypeTableDataSource()
        {
        }

        // The table asks for this count before any rows, so the list is filled before the table
        // reloads.
        public override nint GetRowCount(NSTableView tableView)
        {
            return (nint)waterTypes.Count;
        }
    }
}
