using System;
using System.Collections.Generic;

using AppKit;
using Foundation;
using SoltaVo;

namespace QuasaNor
{
    /// <summary>
    /// Rows of the products (element types) table: one row per item of products.
    /// </summary>
    public class ProductsTableDataSource : NSTableViewDataSource
    {
        public List<products> products = new List<products>();

        public ProductsTableDataSource()
        {
        }

        // The table asks for this count before any rows, so the list is filled before the table
        // reloads.
        public override nint GetRowCount(NSTableView tableView)
        {
            return (nint)products.Count;
        }
    }
}
