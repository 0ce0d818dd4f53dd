using System;

using AppKit;
using Foundation;
using SoltaVo;

namespace QuasaNor
{
    /// <summary>
    /// Cells of the products (element types) table (No and name columns); selecting a row hands its item to the
    /// window through Click.
    /// </summary>
    public class ProductsTableDelegate : NSTableViewDelegate
    {
        private const string CellIdentifier = "ProdCell";
        private ProductsTableDataSource DataSource;

        public ProductsTableDelegate()
        {
        }

        public ProductsTableDelegate(ProductsTableDataSource datasource)
        {
            DataSource = datasource;
        }

        public override NSView GetViewForItem(NSTableView tableView, NSTableColumn tableColumn, nint row)
        {
            // Reuses a cell made before, else makes a plain read-only label.
            NSTextField view = (NSTextField)tableView.MakeView(CellIdentifier, this);
            if (view == null)
            {
                view = new NSTextField();
                view.Identifier = CellIdentifier;
                view.BackgroundColor = NSColor.Clear;
                view.Bordered = false;
                view.Selectable = false;
                view.Editable = false;
            }

            // The column identifiers in the nib are the names of the window's column outlets.
            switch (tableColumn.Identifier)
            {
                case "no":
                    view.StringValue = DataSource.products[(int)row].No.ToString();
                    view.Alignment = NSTextAlignment.Right;
                    break;
                case "col_productName":
                case "name":
                    view.StringValue = DataSource.products[(int)row].productsName;
                    view.Alignment = NSTextAlignment.Left;
                    break;
            }

            return view;
        }

        #region Click Event
        public delegate void gridClickHandler(products item);
        public event gridClickHandler Click;

        // Selecting a row is the click: the window gets the row's item to edit.
        public override bool ShouldSelectRow(NSTableView tableView, nint row)
        {
            if (Click != null)
                Click(DataSource.products[(int)row]);
            return true;
        }
        #endregion
    }
}
