using System;
using Foundation;
using AppKit;
using SoltaVo;

namespace QuasaNor
{
	/// <summary>
	/// Stage list delegate.
	/// </summary>
	public class StageListDelegate : NSTableViewDelegate
	{
        /// <summary>
        /// Cells made below get this identifier, so MakeView can hand them back for reuse.
        /// </summary>
        private const string CellIdentifier = "ProdCell";
        private StageListDataSource DataSource;

        /// <summary>
        /// Initializes a new instance of the <see cref="QuasaNor.StageListDelegate"/> class.
        /// </summary>
        public StageListDelegate()
        {
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="QuasaNor.StageListDelegate"/> class.
        /// </summary>
        /// <param name="datasource">Datasource.</param>
        public StageListDelegate(StageListDataSource datasource)
        {
            DataSource = datasource;
        }

        /// <summary>
        /// Gets the view for item.
        /// </summary>
        /// <returns>The view for item.</returns>
        /// <param name="tableView">Table view.</param>
        /// <param name="tableColumn">Table column.</param>
        /// <param name="row">Row.</param>
        public override NSView GetViewForItem (NSTableView tableView, NSTableColumn tableColumn, nint row)
        {
            // This pattern allows you reuse existing views when they are no-longer in use.
            // If the returned view is null, you instance up a new view
            // If a non-null view is returned, you modify it enough to reflect the new data
            NSTextField view = (NSTextField)tableView.MakeView (CellIdentifier, this);
            // Only a newly made cell is styled; a reused cell keeps the styling it got when it was
            // first made.
            if (view == null) {
                view = new NSTextField ();
                view.Identifier = CellIdentifier;
                // A clear, borderless, read-only field makes the text look like a plain label
                // rather than an input box.
                view.BackgroundColor = NSColor.Clear;
                view.Bordered = false;
                view.Selectable = false;
                view.Editable = false;
            }

            // Setup view based on the column selected
            switch (tableColumn.Identifier) {
            	case "col0":
                    view.StringValue = DataSource.products[(int)row].ProductName;
                    break;
                case "col1":
                    // This throws if the product's TestCondition is null.
                    view.StringValue = DataSource.products[(int)row].TestCondition.Name;
                    break;
                case "col2":
                    // Rounded to two decimals and given a unit suffix, for example 9000.456
                    // becomes "9000.46gpd", with no space before the unit.
                    view.StringValue = Math.Round(DataSource.products[(int)row].ElementPermeateFlow_gpd,2).ToString() + "gpd";
                    // Alignment is set only in the numeric cases, so a reused cell keeps whatever
                    // alignment it had last.
                    view.Alignment = NSTextAlignment.Right;
                    break;
                case "col3":
                    view.StringValue = Math.Round(DataSource.products[(int)row].ActiveArea_ft2,2).ToString() + "ft²";
                    view.Alignment = NSTextAlignment.Right;
                    break;
                case "col4":
                    view.StringValue = Math.Round(DataSource.products[(int)row].Rejection_percent,2).ToString() + "%";
                	view.Alignment = NSTextAlignment.Right;
                    break;
                case "col5":
                    view.StringValue = Math.Round(DataSource.products[(int)row].BoronRejection_percent,2).ToString() + "%";
                	view.Alignment = NSTextAlignment.Right;
                    break;
            }

            return view;
        }

        /// <summary>
        /// Gridclick handler.
        /// </summary>
        public delegate void gridClickHandler(CProduct pd);
		/// <summary>
		/// Occurs when click.
		/// </summary>
        public event gridClickHandler Click;

        /// <summary>
        /// Should the select row.
        /// </summary>
        /// <returns><c>true</c>, if select row was shoulded, <c>false</c> otherwise.</returns>
        /// <param name="tableView">Table view.</param>
        /// <param name="row">Row.</param>
        public override bool ShouldSelectRow(NSTableView tableView, nint row)
        {
            // Selection is used as the click signal: the handler runs before the row is selected,
            // and again each time the same row is chosen.
            Click?.Invoke(DataSource.products[(int)row]);
            // Selection is always allowed, whether or not any handler is attached.
            return true;
        }
    }
}
