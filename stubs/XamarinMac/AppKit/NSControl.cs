// Plain stand-in for Xamarin.Mac's AppKit controls, with no drawing: each control keeps its
// value (text, state, items, selection) as plain state.
using System;
using System.Collections.Generic;
using System.Globalization;
using Foundation;

namespace AppKit
{
    public enum NSCellStateValue { Mixed = -1, Off = 0, On = 1 }
    public enum NSTextAlignment { Left = 0, Right = 1, Center = 2, Justified = 3, Natural = 4 }

    public class NSCell : NSObject
    {
        internal NSControl control;
        string title = "";
        public NSCellStateValue State { get; set; }
        /// <summary>A control's cell shows the control's text.</summary>
        public string Title
        {
            get { return control != null ? control.StringValue : title; }
            set { if (control != null) control.StringValue = value; else title = value; }
        }
    }

    public class NSActionCell : NSCell { }
    public class NSButtonCell : NSActionCell { }
    public class NSImageCell : NSCell { }
    public class NSTextFieldCell : NSActionCell { }
    public class NSComboBoxCell : NSTextFieldCell { }

    public class NSControl : NSView
    {
        NSCell cell;
        public NSControl() { }
        public NSControl(IntPtr handle) : base(handle) { }
        public NSControl(NSCoder coder) : base(coder) { }

        public string StringValue { get; set; } = "";
        /// <summary>The text read as a number (0 if it is none), as the host does.</summary>
        public double DoubleValue
        {
            get { double.TryParse(StringValue, NumberStyles.Float, CultureInfo.CurrentCulture, out double d); return d; }
            set { StringValue = value.ToString(CultureInfo.CurrentCulture); }
        }
        public bool Enabled { get; set; } = true;
        public NSTextAlignment Alignment { get; set; }
        public NSFormatter Formatter { get; set; }
        public NSCell Cell => cell ?? (cell = new NSCell { control = this });
    }

    public class NSTextField : NSControl
    {
        public NSTextField() { }
        public NSTextField(IntPtr handle) : base(handle) { }
        public NSTextField(NSCoder coder) : base(coder) { }

        public NSColor BackgroundColor { get; set; }
        public bool Bordered { get; set; }
        public bool Editable { get; set; } = true;
        public bool Selectable { get; set; } = true;
    }

    public class NSButton : NSControl
    {
        public NSButton() { }
        public NSButton(IntPtr handle) : base(handle) { }
        public NSButton(NSCoder coder) : base(coder) { }

        public NSCellStateValue State { get; set; }
        public string Title { get; set; } = "";
        public NSImage Image { get; set; }
        public bool Transparent { get; set; }
    }

    /// <summary>
    /// Keeps its items (the nib's and those the code adds) and selection; selecting an item sets the
    /// text and raises SelectionChanged. An index past the items is kept without text.
    /// </summary>
    public class NSComboBox : NSTextField
    {
        readonly List<NSObject> items = new List<NSObject>();
        public NSComboBox() { }
        public NSComboBox(IntPtr handle) : base(handle) { }
        public NSComboBox(NSCoder coder) : base(coder) { }

        public event EventHandler SelectionChanged;
        public nint SelectedIndex { get; private set; } = -1;
        public NSObject SelectedValue => SelectedIndex >= 0 && SelectedIndex < items.Count ? items[(int)SelectedIndex] : null;

        public void Add(NSObject value) { items.Add(value); }
        public void RemoveAll() { items.Clear(); SelectedIndex = -1; }

        /// <summary>As the host, raises SelectionChanged only when the selection moves.</summary>
        public void SelectItem(nint index)
        {
            bool moved = SelectedIndex != index;
            SelectedIndex = index;
            if (index >= 0 && index < items.Count)
                StringValue = items[(int)index].ToString();
            if (moved) SelectionChanged?.Invoke(this, EventArgs.Empty);
        }
    }

    public class NSDatePicker : NSControl
    {
        public NSDatePicker() { }
        public NSDatePicker(NSCoder coder) : base(coder) { }
        public NSDate DateValue { get; set; }
    }

    public class NSImageView : NSControl
    {
        public NSImageView() { }
        public NSImageView(NSCoder coder) : base(coder) { }
    }

    public class NSTableColumn : NSObject
    {
        public string Identifier { get; set; }
        public string Title { get; set; }
    }

    public class NSTableViewDataSource : NSObject
    {
        public virtual nint GetRowCount(NSTableView tableView) => 0;
    }

    public class NSTableViewDelegate : NSObject
    {
        public virtual NSView GetViewForItem(NSTableView tableView, NSTableColumn tableColumn, nint row) => null;
        public virtual bool ShouldSelectRow(NSTableView tableView, nint row) => true;
    }

    /// <summary>Keeps its columns, data source and delegate; with nothing drawn it asks them for no rows.</summary>
    public class NSTableView : NSControl
    {
        internal readonly List<NSTableColumn> Columns = new List<NSTableColumn>();
        public NSTableView() { }
        public NSTableView(NSCoder coder) : base(coder) { }
        public NSTableColumn[] TableColumns() => Columns.ToArray();
        public NSTableViewDataSource DataSource { get; set; }
        public NSTableViewDelegate Delegate { get; set; }
        /// <summary>No cell views come from a nib, so there is none to reuse.</summary>
        public NSView MakeView(string identifier, NSObject owner) => null;
    }
}
