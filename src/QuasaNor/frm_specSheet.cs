using System;
using System.Collections.Generic;
using Foundation;
using AppKit;

namespace QuasaNor
{
    /// <summary>
    /// Frm spec sheet.
    /// </summary>
    [Register("frm_specSheet")]
    public class frm_specSheet : NSWindow
    {
        private void Handle_WillClose(object sender, EventArgs e)
        {
            // Closing the window ends the modal session; without this the modal loop that showed
            // it would keep running.
            NSApplication.SharedApplication.StopModal();
        }
        /// <summary>
        /// Initializes a new instance of the <see cref="T:QuasaNor.frm_specSheet"></see> class.
        /// </summary>
        /// <param name="handle">Handle.</param>
        public frm_specSheet(IntPtr handle) : base(handle)
        {
        }
		/// <summary>
		/// Initializes a new instance of the <see cref="T:QuasaNor.frm_specSheet"/> class.
		/// </summary>
		/// <param name="coder">Coder.</param>
        [Export("initWithCoder:")]
        public frm_specSheet(NSCoder coder) : base(coder)
        {
        }
		/// <summary>
		/// Awakes from nib.
		/// </summary>
        public override void AwakeFromNib()
        {
            base.AwakeFromNib();
            // The close handler is attached before the table is filled, so the window can end its
            // modal session however it is closed.
            base.WillClose += Handle_WillClose;
            Listing();
        }
        /// <summary>
        /// Listing this instance.
        /// </summary>
        public void Listing()
        {
            // Each row's fields follow the column order element, area, pressure, flow, rejection,
            // concentration, salt, recovery, which the loop below reads by position.
            string[] row0 = {"SELSALIO SW 400 R", "400", "800", "9000", "99.85", "32,000", "NaCl", "8"};
            string[] row1 = { "SELSALIO SW 440 R", "440", "800", "9900", "99.85", "32,000", "NaCl", "8" };
            string[] row1_5 = { "SELSALIO SW 400 GR", "400", "800", "7500", "99.85", "32,000", "NaCl", "8" };
            string[] row2 = { "SELSALIO SW 440 GR", "440", "800", "8250", "99.85", "32,000", "NaCl", "8" };
            string[] row3 = { "SELSALIO SW 400 SR", "400", "800", "6000", "99.85", "32,000", "NaCl", "8" };
            string[] row4 = { "SELSALIO SW 440 SR", "440", "800", "6600", "99.85", "32,000", "NaCl", "8" };
            string[] row5 = { "SELSALIO SW 400 ES", "400", "800", "13700", "99.8", "32,000", "NaCl", "8" };
            string[] row6 = { "SELSALIO SW 440 ES", "440", "800", "15070", "99.8", "32,000", "NaCl", "8" };
            string[] row7 = { "SELSALIO BW 400 R", "400", "225", "10500", "99.6", "2,000", "NaCl", "15" };
            string[] row8 = { "SELSALIO BW 440 R", "440", "225", "11500", "99.6", "2,000", "NaCl", "15" };
            string[] row9 = { "SELSALIO BW 400 AFR", "400", "225", "10500", "99.6", "2,000", "NaCl", "15" };
            string[] row10 = { "SELSALIO BW 400 ES", "400", "150", "10500", "99.6", "2,000", "NaCl", "15" };
            string[] row11 = { "SELSALIO BW 440 ES", "440", "150", "11500", "99.6", "2,000", "NaCl", "15" };

            // Rows are shown in the order they are added here, not in variable name order; row1_5
            // sits between row1 and row2.
            List<string[]> list = new List<string[]>();
            list.Add(row0);
            list.Add(row1);
            list.Add(row1_5);
            list.Add(row2);
            list.Add(row3);
            list.Add(row4);
            list.Add(row5);
            list.Add(row6);
            list.Add(row7);
            list.Add(row8);
            list.Add(row9);
            list.Add(row10);
            list.Add(row11);

            List<ElementRow> elementlist = new List<ElementRow>();
            // Every row needs at least eight fields, or indexing item[7] throws.
            foreach(var item in list) {
                var el = new ElementRow();
                el.element = item[0];
                el.ActiveArea = item[1];
                el.Pressure = item[2];
                el.Flow = item[3];
                el.Rejection = item[4];
                el.Concentration = item[5];
                el.Salt = item[6];
                el.Recovery = item[7];
                elementlist.Add(el);
            }

            var source = new ElementDataSource();
            source.elementList = elementlist;
            // NSTableView does not hold a strong reference to its data source or delegate, so
            // these objects rely on something else keeping them alive.
            reportGrid.DataSource = source;

            var del = new ElementDataSourceDelegate(source);
            reportGrid.Delegate = del;
        }

        [Outlet]
        AppKit.NSTableView reportGrid { get; set; }

        void ReleaseDesignerOutlets()
        {
            if (reportGrid != null)
            {
                reportGrid.Dispose();
                reportGrid = null;
            }
        }

        /// <summary>
        /// Element data source.
        /// </summary>
        public class ElementDataSource : NSTableViewDataSource
        {
			/// <summary>
            /// The element list.
            /// </summary>
            public List<ElementRow> elementList = new List<ElementRow>();
			/// <summary>
			/// Initializes a new instance of the <see cref="T:QuasaNor.frm_specSheet.ElementDataSource"/> class.
			/// </summary>
            public ElementDataSource()
            {
            }
			/// <summary>
			/// Gets the rows count.
			/// </summary>
			/// <returns>The rows count.</returns>
			/// <param name="tableView">Table view.</param>
            public override nint GetRowCount(NSTableView tableView)
            {
                // The table asks for this count before any rows, so elementList must be filled
                // before the table reloads.
                return (nint)elementList.Count;
            }
        }

        /// <summary>
        /// Element data source delegate.
        /// </summary>
        public class ElementDataSourceDelegate : NSTableViewDelegate
        {
			private const string CellIdentifier = "ProdCell";
            private ElementDataSource DataSource;

			/// <summary>
			/// Initializes a new instance of the <see cref="T:QuasaNor.frm_specSheet.ElementDataSourceDelegate"/> class.
			/// </summary>
            public ElementDataSourceDelegate()
			{
			}

			/// <summary>
			/// Initializes a new instance of the <see cref="T:QuasaNor.frm_specSheet.ElementDataSourceDelegate"/> class.
			/// </summary>
			/// <param name="datasource">Datasource.</param>
            public ElementDataSourceDelegate(ElementDataSource datasource) {
                DataSource = datasource;
            }

            public override NSView GetViewForItem(NSTableView tableView, NSTableColumn tableColumn, nint row) {
                // This pattern allows you reuse existing views when they are no-longer in use.
                // If the returned view is null, you instance up a new view
                // If a non-null view is returned, you modify it enough to reflect the new data
                NSTextField view = (NSTextField)tableView.MakeView(CellIdentifier, this);
                // Only a newly made cell is styled; a reused cell keeps its earlier styling.
                if (view == null)
                {
                    view = new NSTextField();
                    view.Identifier = CellIdentifier;
                    view.BackgroundColor = NSColor.Clear;
                    view.Bordered = false;
                    view.Selectable = false;
                    view.Editable = false;
                }
                // Setup view based on the column selected
                try
                {
                    // Columns are matched by their visible title, so renaming a header in the nib
                    // makes that column stop showing its data.
                    switch (tableColumn.Title)
                    {
                        case "Element":
                            view.StringValue = DataSource.elementList[(int)row].element;
                            break;
                        // The header text, including any units, must match exactly.
                        case "Active Area (ft2)":
                            view.StringValue = DataSource.elementList[(int)row].ActiveArea;
                            break;
                        case "Pressure (psi)":
                            view.StringValue = DataSource.elementList[(int)row].Pressure;
                            break;
                        case "Flow (GPD)":
                            view.StringValue = DataSource.elementList[(int)row].Flow;
                            break;
                        case "Rejection (%)":
                            view.StringValue = DataSource.elementList[(int)row].Rejection;
                            break;
                        case "Concentration (ppm)":
                            view.StringValue = DataSource.elementList[(int)row].Concentration;
                            break;
                        case "Salt":
                            view.StringValue = DataSource.elementList[(int)row].Salt;
                            break;
                        case "Recovery (%)":
                            view.StringValue = DataSource.elementList[(int)row].Recovery;
                            break;
                    }
                }
                catch {

                }

                // Any error is swallowed and the cell is returned with whatever text it held
                // before, which for a new cell is empty.
                return view;
            }

            /// <summary>
            /// Should the select row.
            /// </summary>
            /// <returns><c>true</c>, if select row was shoulded, <c>false</c> otherwise.</returns>
            /// <param name="tableView">Table view.</param>
            /// <param name="row">Row.</param>
            public override bool ShouldSelectRow(NSTableView tableView, nint row)
            {
                // Every row is selectable, and selecting one has no further effect.
                return true;
            }
        }
        /// <summary>
        /// Element row.
        /// </summary>
        public class ElementRow {
			/// <summary>
            /// The element.
            /// </summary>
            public string element = "";
			/// <summary>
			/// The active area.
			/// </summary>
            public string ActiveArea = "";
			/// <summary>
			/// The pressure.
			/// </summary>
            public string Pressure = "";
			/// <summary>
			/// The flow.
			/// </summary>
            public string Flow = "";
			/// <summary>
			/// The rejection.
			/// </summary>
            public string Rejection = "";
			/// <summary>
			/// The concentration.
			/// </summary>
            public string Concentration = "";
			/// <summary>
			/// The salt.
			/// </summary>
            public string Salt = "";
			/// <summary>
			/// The recovery.
			/// </summary>
            public string Recovery = "";
			/// <summary>
			/// All fields start as empty strings, so a row that is never filled shows blank cells
			/// rather than throwing on null.
			/// </summary>
			public ElementRow() {}
        }
    }
}
