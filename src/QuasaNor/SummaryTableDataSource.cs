using System;
using System.Collections.Generic;

using AppKit;
using Foundation;

namespace QuasaNor
{
    /// <summary>
    /// Table data source over a plain list of paths; SummaryTableDelegate indexes the same list by
    /// row, one entry per row.
    /// </summary>
    public class SummaryTableDataSource : NSTableViewDataSource
    {
        #region Data

        // this data source just wraps a list
        public List<string> files = new List<string>();

        #endregion


        #region Constructors

        public SummaryTableDataSource()
        {
        }

        #endregion


        #region Override Methods

        // this is called automatically when the table needs to know how many rows to draw.
        public override nint GetRowCount(NSTableView tableView)
        {
            return files.Count;
        }

        #endregion

    }
}
