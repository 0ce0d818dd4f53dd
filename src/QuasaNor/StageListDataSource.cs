using System;
using Foundation;
using AppKit;
using System.Collections.Generic;
using SoltaVo;

namespace QuasaNor
{
	/// <summary>
	/// Stage list data source.
	/// </summary>
	public class StageListDataSource : NSTableViewDataSource
	{
        /// <summary>
        /// The products.
        /// </summary>
        public List<CProduct> products = new List<CProduct>();

        /// <summary>
        /// Initializes a new instance of the <see cref="QuasaNor.StageListDataSource"/> class.
        /// </summary>
        public StageListDataSource ()
		{
		}

        /// <summary>
        /// Gets the rows count.
        /// </summary>
        /// <returns>The rows count.</returns>
        /// <param name="tableView">Table view.</param>
        public override nint GetRowCount (NSTableView tableView)
		{
            // The table asks for this count before any rows, so the products list must be filled
            // before the table reloads.
            return (nint)products.Count;
        }
	}
}
