using System;
using System.Collections.Generic;

using AppKit;
using Foundation;

namespace QuasaNor
{
    /// <summary>
    /// Cells of an edit window's table (a No column and a name column); selecting a row hands its
    /// item to the window through Click. The edit windows' delegates differ only in their list and
    /// in the column identifiers, which in the nib are the names of the window's column outlets.
    /// </summary>
    public abstract class ListTableDelegate<T> : NSTableViewDelegate
    {
        private const string CellIdentifier = "ProdCell";
        private readonly Func<List<T>> _rows;
        private readonly Func<T, string> _no;
        private readonly Func<T, string> _name;
        private readonly string[] _noColumns;
        private readonly string[] _nameColumns;

        protected ListTableDelegate(Func<List<T>> rows, Func<T, string> no, Func<T, string> name, string[] noColumns, string[] nameColumns)
        {
            _rows = rows;
            _no = no;
            _name = name;
            _noColumns = noColumns;
            _nameColumns = nameColumns;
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

            if (Array.IndexOf(_noColumns, tableColumn.Identifier) >= 0)
            {
                view.StringValue = _no(_rows()[(int)row]);
                view.Alignment = NSTextAlignment.Right;
            }
            else if (Array.IndexOf(_nameColumns, tableColumn.Identifier) >= 0)
            {
                view.StringValue = _name(_rows()[(int)row]);
                view.Alignment = NSTextAlignment.Left;
            }

            return view;
        }

        #region Click Event
        public delegate void gridClickHandler(T item);
        public event gridClickHandler Click;

        // Selecting a row is the click: the window gets the row's item to edit.
        public override bool ShouldSelectRow(NSTableView tableView, nint row)
        {
            if (Click != null)
                Click(_rows()[(int)row]);
            return true;
        }
        #endregion
    }
}
