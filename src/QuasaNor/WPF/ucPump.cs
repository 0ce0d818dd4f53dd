/*
 * Shows one pass's feed flow, feed pressure and specific energy on the process diagram, with
 * localized captions. The owner sets name first, which yields the zero-based _passIndex, then
 * calls setParent, which reads that pass from the parent's project and fills the three value
 * fields in the project's current units. setLanguageNode can be called on its own to relabel the
 * captions from an XML language node.
 */
using System;
using System.Runtime.InteropServices;
using System.Xml;

using AppKit;
using Foundation;

using SoltaVo;

namespace QuasaNor.WPF
{
    [Register("ucPump")]
    public class ucPump : NSView
    {
        private ucProjectController _parent;

        public int _passIndex = -1;

        private string _name = string.Empty;

        public ucPump (IntPtr handle) : base (handle)
        {
            Initialize ();
        }

        [Export ("initWithCoder:")]
        public ucPump (NSCoder coder) : base (coder)
        {
            Initialize ();
        }
  
        void Initialize ()
        {

        }

        public void setLanguageNode(XmlNode node){

            // A null node leaves all three captions as they are.
            if (node == null){
                return;
            }

            LanguageSupporter.changeText(lblFeed, node, "Main_Diagram_1stPass_FeedFlow");
            LanguageSupporter.changeText(lblPressure, node,"Main_Diagram_1stPass_Pressure");
            LanguageSupporter.changeText(lblSEC, node,"Main_Diagram_1stPass_SpecificEnergyConsumption");

        }

        public void setParent (ucProjectController p)
        {
            _parent = p;

            // The text is the converted flow rounded to two decimals followed by the unit text
            // from flowConvert; for example 12.3456 becomes 12.35 before the unit is appended.
            txtFeed.StringValue = Math.Round (Q_Conversion.flowChangeForPrint( _parent._Project.passList [_passIndex].FeedFlow ,_parent._Project.nowUnit.Flow, false), 2) + Q_Conversion.flowConvert (_parent._Project.nowUnit.Flow);

            // On the first pass with no ERD set, the field shows the pass's PermeateFlow instead,
            // overwriting the FeedFlow text just written.
            if (_passIndex == 0 && _parent._Project.ERD.type == ERDType.None) {
                txtFeed.StringValue = Math.Round(Q_Conversion.flowChangeForPrint(_parent._Project.passList[_passIndex].PermeateFlow, _parent._Project.nowUnit.Flow, false), 2) + Q_Conversion.flowConvert(_parent._Project.nowUnit.Flow);
          
            }
            // Pressure and energy come from passExportList rather than passList; an exception in
            // either block leaves that field's text as it was.
            try {

                txt_psi.StringValue = Math.Round (Q_Conversion.pressureChangeForPrint (_parent._Project.passExportList [_passIndex].FeedPressure_psi, 
                    _parent._Project.nowUnit.Pressure, false),2) + _parent._Project.nowUnit.Pressure.ToString ();
            }
            catch (Exception ex) {               
            }

            try {

                // With a gpd or gpm flow unit the stored energy is shown per Kgal; otherwise it is
                // divided by 3.785011355034065 and labelled per m3, so 7.57002271 shows as 2.
                if (_parent._Project.nowUnit.Flow == FlowType.gpd ||
                    _parent._Project.nowUnit.Flow == FlowType.gpm) {

                    txt_SEC.StringValue = Math.Round (_parent._Project.passExportList [_passIndex].SpecificEnergy_kwh, 2) + "kwh/Kgal";
                } else {
                    txt_SEC.StringValue = Math.Round (_parent._Project.passExportList [_passIndex].SpecificEnergy_kwh / 3.785011355034065, 2) + "kwh/m3";
                }

            } catch (Exception ex) {
                
            }
        }

        public string name{
            get { return _name;}
            set{ 
                _name = value;
                // Example: "pass1_pump" yields "1" and index 0.
                _passIndex = int.Parse(_name.Split('_')[0].Replace("pass", "")) - 1;
                 
            }
         }

        [Outlet]
        private NSTextField lblFeed { get; set; }

        [Outlet]
        private NSTextField lblPressure { get; set; }

        [Outlet]
        private NSTextField lblSEC { get; set; }

        [Outlet]
        private NSTextField txt_psi { get; set; }

        [Outlet]
        private NSTextField txt_SEC { get; set; }

        [Outlet]
        private NSTextField txtFeed { get; set; }
      
        /// <summary>
        /// Disposes each outlet that is set and clears it to null.
        /// </summary>
        void ReleaseDesignerOutlets()
        {
            if (this.txt_psi != null) {
                this.txt_psi.Dispose ();
                this.txt_psi = null;
            }

            if (this.txt_SEC != null) {
                this.txt_SEC.Dispose ();
                this.txt_SEC = null;
            }

            if (this.txtFeed != null) {
                this.txtFeed.Dispose ();
                this.txtFeed = null;
            }

            if (this.lblFeed != null) {
                this.lblFeed.Dispose ();
                this.lblFeed = null;
            }

            if (this.lblPressure != null) {
                this.lblPressure.Dispose ();
                this.lblPressure = null;
            }

            if (this.lblSEC != null) {
                this.lblSEC.Dispose ();
                this.lblSEC = null;
            }
        }
    }
}
