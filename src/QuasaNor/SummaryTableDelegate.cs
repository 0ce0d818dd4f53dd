/*
 * Supplies the cell views for a two-column file table and reports which row the user selects. Each
 * row's text comes from the shared SummaryTableDataSource list: the name column shows only the
 * part after the last '/', and the path column shows the full string. Selecting a row raises Click
 * with that row's string and then allows the selection.
 */
using System;

using AppKit;
using Foundation;

namespace QuasaNor
{
    public class SummaryTableDelegate : NSTableViewDelegate
    {
        #region Private Variables

        private const string CellIdentifier = "ProdCell";
        private SummaryTableDataSource DataSource;

        #endregion


        #region Constructors

        public SummaryTableDelegate()
        {
        }

        /// <summary>
        /// GetViewForItem and ShouldSelectRow both read rows from this data source, so a delegate
        /// built with the parameterless constructor has no list to read.
        /// </summary>
        public SummaryTableDelegate(SummaryTableDataSource datasource)
        {
            DataSource = datasource;
        }

        #endregion

        #region Override Methods

        // this is called when the table needs a view to display an item
        public override NSView GetViewForItem(NSTableView tableView, NSTableColumn tableColumn, nint row)
        {
            // cell identifier
            NSTextField view = (NSTextField)tableView.MakeView(CellIdentifier, this);
            // MakeView returns null when no reusable view has this identifier, so a read-only,
            // borderless, transparent label is built and tagged with the identifier for later
            // reuse.
            if (view == null)
            {
                view = new NSTextField();
                view.Identifier = CellIdentifier;
                view.BackgroundColor = NSColor.Clear;
                view.Bordered = false;
                view.Selectable = false;
                view.Editable = false;

            }
            // Columns are told apart by identifier, and any other column gets the view unchanged.
            // For example, 'a/b/report.txt' splits into three parts, so the name column shows
            // 'report.txt' and the path column the whole string; a string with no '/' shows the
            // same in both.
            switch (tableColumn.Identifier) {
                case "col_name":
                    string[] str = DataSource.files[(int)row].ToString().Split('/');
                    view.StringValue = str[str.Length - 1];
                    break;
                case "col_path":
                    view.StringValue = DataSource.files[(int)row].ToString();
                    break;
            }

            return view;
        }

        #region Click Event
        public event gridClickHandler Click;
        /// <summary>
        /// The handler only observes the selection, because the row is always allowed to be
        /// selected.
        /// </summary>
        public override bool ShouldSelectRow(NSTableView tableView, nint row)
        {
            if (Click != null)
                Click(DataSource.files[(int)row]);
            return true;
        }
        public delegate void gridClickHandler(string file);
        #endregion

        #endregion
    }
}
