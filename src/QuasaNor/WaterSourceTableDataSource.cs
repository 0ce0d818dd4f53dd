using System;
using System.Collections.Generic;

using AppKit;
using Foundation;
using SoltaVo;

namespace QuasaNor
{
    /// <summary>
    /// Rows of the water sources table: one row per item of waterSources.
    /// </summary>
    public class WaterSourceTableDataSource : NSTableViewDataSource
    {
        public List<waterSource> waterSources = new List<waterSource>();

        public WaterSourceTableDataSource()
        {
        }

        // The table asks for this count before any rows, so the list is filled before the table
        // reloads.
        public override nint GetRowCount(NSTableView tableView)
        {
            return (nint)waterSources.Count;
        }
    }
}
