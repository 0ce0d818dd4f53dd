using System;
using System.Collections.Generic;

using AppKit;
using Foundation;
using SoltaVo;

namespace QuasaNor
{
    /// <summary>
    /// Rows of the test conditions table: one row per item of editConditions.
    /// </summary>
    public class TestConditionTableDataSource : NSTableViewDataSource
    {
        public List<editCondition> editConditions = new List<editCondition>();

        public TestConditionTableDataSource()
        {
        }

        // The table asks for this count before any rows, so the list is filled before the table
        // reloads.
        public override nint GetRowCount(NSTableView tableView)
        {
            return (nint)editConditions.Count;
        }
    }
}
