using Foundation;
using System.CodeDom.Compiler;

namespace QuasaNor
{
    [Register ("ucBatchCalculation_specificCase")]
    partial class ucBatchCalculation_specificCase
    {
        [Outlet]
        AppKit.NSComboBox cb_TDS1 { get; set; }

        [Outlet]
        AppKit.NSComboBox cb_TDS2 { get; set; }

        [Outlet]
        AppKit.NSComboBox cb_TDS3 { get; set; }

        [Outlet]
        AppKit.NSComboBox cb_TDS4 { get; set; }

        [Outlet]
        AppKit.NSComboBox cb_TDS5 { get; set; }

        [Outlet]
        AppKit.NSComboBox cb_TDS6 { get; set; }

        [Outlet]
        AppKit.NSComboBox cb_TDS7 { get; set; }

        [Outlet]
        AppKit.NSTextField lbl_condition1 { get; set; }

        [Outlet]
        AppKit.NSTextField lbl_condition2 { get; set; }

        [Outlet]
        AppKit.NSTextField lbl_condition3 { get; set; }

        [Outlet]
        AppKit.NSTextField lbl_condition4 { get; set; }

        [Outlet]
        AppKit.NSTextField lbl_condition5 { get; set; }

        [Outlet]
        AppKit.NSTextField lbl_condition6 { get; set; }

        [Outlet]
        AppKit.NSTextField lbl_condition7 { get; set; }

        [Outlet]
        AppKit.NSTextField lbl_flow { get; set; }

        [Outlet]
        AppKit.NSTextField lbl_flow1st { get; set; }

        [Outlet]
        AppKit.NSTextField lbl_flow2nd { get; set; }

        [Outlet]
        AppKit.NSTextField lbl_flow3rd { get; set; }

        [Outlet]
        AppKit.NSTextField lbl_flowBrine { get; set; }

        [Outlet]
        AppKit.NSTextField lbl_membrane1st { get; set; }

        [Outlet]
        AppKit.NSTextField lbl_membrane2nd { get; set; }

        [Outlet]
        AppKit.NSTextField lbl_membrane3rd { get; set; }

        [Outlet]
        AppKit.NSTextField lbl_membraneAge { get; set; }

        [Outlet]
        AppKit.NSTextField lbl_membraneBrine { get; set; }

        [Outlet]
        AppKit.NSTextField lbl_pH { get; set; }

        [Outlet]
        AppKit.NSTextField lbl_tds { get; set; }

        [Outlet]
        AppKit.NSTextField lbl_temperature { get; set; }

        [Outlet]
        BobsTextField txt_1flow1st { get; set; }

        [Outlet]
        BobsTextField txt_1flow2nd { get; set; }

        [Outlet]
        BobsTextField txt_1flow3rd { get; set; }

        [Outlet]
        BobsTextField txt_1flowBrine { get; set; }

        [Outlet]
        BobsTextField txt_1mem1st { get; set; }

        [Outlet]
        BobsTextField txt_1mem2nd { get; set; }

        [Outlet]
        BobsTextField txt_1mem3rd { get; set; }

        [Outlet]
        BobsTextField txt_1memBrine { get; set; }

        [Outlet]
        BobsTextField txt_1pH { get; set; }

        [Outlet]
        BobsTextField txt_1temperature { get; set; }

        [Outlet]
        BobsTextField txt_2flow1st { get; set; }

        [Outlet]
        BobsTextField txt_2flow2nd { get; set; }

        [Outlet]
        BobsTextField txt_2flow3rd { get; set; }

        [Outlet]
        BobsTextField txt_2flowBrine { get; set; }

        [Outlet]
        BobsTextField txt_2mem1st { get; set; }

        [Outlet]
        BobsTextField txt_2mem2nd { get; set; }

        [Outlet]
        BobsTextField txt_2mem3rd { get; set; }

        [Outlet]
        BobsTextField txt_2memBrine { get; set; }

        [Outlet]
        BobsTextField txt_2pH { get; set; }

        [Outlet]
        BobsTextField txt_2temperature { get; set; }

        [Outlet]
        BobsTextField txt_3flow1st { get; set; }

        [Outlet]
        BobsTextField txt_3flow2nd { get; set; }

        [Outlet]
        BobsTextField txt_3flow3rd { get; set; }

        [Outlet]
        BobsTextField txt_3flowBrine { get; set; }

        [Outlet]
        BobsTextField txt_3mem1st { get; set; }

        [Outlet]
        BobsTextField txt_3mem2nd { get; set; }

        [Outlet]
        BobsTextField txt_3mem3rd { get; set; }

        [Outlet]
        BobsTextField txt_3memBrine { get; set; }

        [Outlet]
        BobsTextField txt_3pH { get; set; }

        [Outlet]
        BobsTextField txt_3temperature { get; set; }

        [Outlet]
        BobsTextField txt_4flow1st { get; set; }

        [Outlet]
        BobsTextField txt_4flow2nd { get; set; }

        [Outlet]
        BobsTextField txt_4flow3rd { get; set; }

        [Outlet]
        BobsTextField txt_4flowBrine { get; set; }

        [Outlet]
        BobsTextField txt_4mem1st { get; set; }

        [Outlet]
        BobsTextField txt_4mem2nd { get; set; }

        [Outlet]
        BobsTextField txt_4mem3rd { get; set; }

        [Outlet]
        BobsTextField txt_4memBrine { get; set; }

        [Outlet]
        BobsTextField txt_4pH { get; set; }

        [Outlet]
        BobsTextField txt_4temperature { get; set; }

        [Outlet]
        BobsTextField txt_5flow1st { get; set; }

        [Outlet]
        BobsTextField txt_5flow2nd { get; set; }

        [Outlet]
        BobsTextField txt_5flow3rd { get; set; }

        [Outlet]
        BobsTextField txt_5flowBrine { get; set; }

        [Outlet]
        BobsTextField txt_5mem1st { get; set; }

        [Outlet]
        BobsTextField txt_5mem2nd { get; set; }

        [Outlet]
        BobsTextField txt_5mem3rd { get; set; }

        [Outlet]
        BobsTextField txt_5memBrine { get; set; }

        [Outlet]
        BobsTextField txt_5pH { get; set; }

        [Outlet]
        BobsTextField txt_5temperature { get; set; }

        [Outlet]
        BobsTextField txt_6flow1st { get; set; }

        [Outlet]
        BobsTextField txt_6flow2nd { get; set; }

        [Outlet]
        BobsTextField txt_6flow3rd { get; set; }

        [Outlet]
        BobsTextField txt_6flowBrine { get; set; }

        [Outlet]
        BobsTextField txt_6mem1st { get; set; }

        [Outlet]
        BobsTextField txt_6mem2nd { get; set; }

        [Outlet]
        BobsTextField txt_6mem3rd { get; set; }

        [Outlet]
        BobsTextField txt_6memBrine { get; set; }

        [Outlet]
        BobsTextField txt_6pH { get; set; }

        [Outlet]
        BobsTextField txt_6temperature { get; set; }

        [Outlet]
        BobsTextField txt_7flow1st { get; set; }

        [Outlet]
        BobsTextField txt_7flow2nd { get; set; }

        [Outlet]
        BobsTextField txt_7flow3rd { get; set; }

        [Outlet]
        BobsTextField txt_7flowBrine { get; set; }

        [Outlet]
        BobsTextField txt_7mem1st { get; set; }

        [Outlet]
        BobsTextField txt_7mem2nd { get; set; }

        [Outlet]
        BobsTextField txt_7mem3rd { get; set; }

        [Outlet]
        BobsTextField txt_7memBrine { get; set; }

        [Outlet]
        BobsTextField txt_7pH { get; set; }

        [Outlet]
        BobsTextField txt_7temperature { get; set; }

        void ReleaseDesignerOutlets ()
        {
            if (cb_TDS1 != null) {
                cb_TDS1.Dispose ();
                cb_TDS1 = null;
            }

            if (cb_TDS2 != null) {
                cb_TDS2.Dispose ();
                cb_TDS2 = null;
            }

            if (cb_TDS3 != null) {
                cb_TDS3.Dispose ();
                cb_TDS3 = null;
            }

            if (cb_TDS4 != null) {
                cb_TDS4.Dispose ();
                cb_TDS4 = null;
            }

            if (cb_TDS5 != null) {
                cb_TDS5.Dispose ();
                cb_TDS5 = null;
            }

            if (cb_TDS7 != null) {
                cb_TDS7.Dispose ();
                cb_TDS7 = null;
            }

            if (cb_TDS6 != null) {
                cb_TDS6.Dispose ();
                cb_TDS6 = null;
            }

            if (lbl_condition1 != null) {
                lbl_condition1.Dispose ();
                lbl_condition1 = null;
            }

            if (lbl_condition2 != null) {
                lbl_condition2.Dispose ();
                lbl_condition2 = null;
            }

            if (lbl_condition3 != null) {
                lbl_condition3.Dispose ();
                lbl_condition3 = null;
            }

            if (lbl_condition4 != null) {
                lbl_condition4.Dispose ();
                lbl_condition4 = null;
            }

            if (lbl_condition5 != null) {
                lbl_condition5.Dispose ();
                lbl_condition5 = null;
            }

            if (lbl_condition6 != null) {
                lbl_condition6.Dispose ();
                lbl_condition6 = null;
            }

            if (lbl_condition7 != null) {
                lbl_condition7.Dispose ();
                lbl_condition7 = null;
            }

            if (lbl_flow != null) {
                lbl_flow.Dispose ();
                lbl_flow = null;
            }

            if (lbl_flow1st != null) {
                lbl_flow1st.Dispose ();
                lbl_flow1st = null;
            }

            if (lbl_flow2nd != null) {
                lbl_flow2nd.Dispose ();
                lbl_flow2nd = null;
            }

            if (lbl_flow3rd != null) {
                lbl_flow3rd.Dispose ();
                lbl_flow3rd = null;
            }

            if (lbl_flowBrine != null) {
                lbl_flowBrine.Dispose ();
                lbl_flowBrine = null;
            }

            if (lbl_membrane1st != null) {
                lbl_membrane1st.Dispose ();
                lbl_membrane1st = null;
            }

            if (lbl_membrane2nd != null) {
                lbl_membrane2nd.Dispose ();
                lbl_membrane2nd = null;
            }

            if (lbl_membrane3rd != null) {
                lbl_membrane3rd.Dispose ();
                lbl_membrane3rd = null;
            }

            if (lbl_membraneAge != null) {
                lbl_membraneAge.Dispose ();
                lbl_membraneAge = null;
            }

            if (lbl_membraneBrine != null) {
                lbl_membraneBrine.Dispose ();
                lbl_membraneBrine = null;
            }

            if (lbl_pH != null) {
                lbl_pH.Dispose ();
                lbl_pH = null;
            }

            if (lbl_tds != null) {
                lbl_tds.Dispose ();
                lbl_tds = null;
            }

            if (lbl_temperature != null) {
                lbl_temperature.Dispose ();
                lbl_temperature = null;
            }

            if (txt_1flow1st != null) {
                txt_1flow1st.Dispose ();
                txt_1flow1st = null;
            }

            if (txt_1flow2nd != null) {
                txt_1flow2nd.Dispose ();
                txt_1flow2nd = null;
            }

            if (txt_1flow3rd != null) {
                txt_1flow3rd.Dispose ();
                txt_1flow3rd = null;
            }

            if (txt_1flowBrine != null) {
                txt_1flowBrine.Dispose ();
                txt_1flowBrine = null;
            }

            if (txt_1mem1st != null) {
                txt_1mem1st.Dispose ();
                txt_1mem1st = null;
            }

            if (txt_1mem2nd != null) {
                txt_1mem2nd.Dispose ();
                txt_1mem2nd = null;
            }

            if (txt_1mem3rd != null) {
                txt_1mem3rd.Dispose ();
                txt_1mem3rd = null;
            }

            if (txt_1memBrine != null) {
                txt_1memBrine.Dispose ();
                txt_1memBrine = null;
            }

            if (txt_1pH != null) {
                txt_1pH.Dispose ();
                txt_1pH = null;
            }

            if (txt_1temperature != null) {
                txt_1temperature.Dispose ();
                txt_1temperature = null;
            }

            if (txt_2flow1st != null) {
                txt_2flow1st.Dispose ();
                txt_2flow1st = null;
            }

            if (txt_2flow2nd != null) {
                txt_2flow2nd.Dispose ();
                txt_2flow2nd = null;
            }

            if (txt_2flow3rd != null) {
                txt_2flow3rd.Dispose ();
                txt_2flow3rd = null;
            }

            if (txt_2flowBrine != null) {
                txt_2flowBrine.Dispose ();
                txt_2flowBrine = null;
            }

            if (txt_2mem1st != null) {
                txt_2mem1st.Dispose ();
                txt_2mem1st = null;
            }

            if (txt_2mem2nd != null) {
                txt_2mem2nd.Dispose ();
                txt_2mem2nd = null;
            }

            if (txt_2mem3rd != null) {
                txt_2mem3rd.Dispose ();
                txt_2mem3rd = null;
            }

            if (txt_2memBrine != null) {
                txt_2memBrine.Dispose ();
                txt_2memBrine = null;
            }

            if (txt_2pH != null) {
                txt_2pH.Dispose ();
                txt_2pH = null;
            }

            if (txt_2temperature != null) {
                txt_2temperature.Dispose ();
                txt_2temperature = null;
            }

            if (txt_3flow1st != null) {
                txt_3flow1st.Dispose ();
                txt_3flow1st = null;
            }

            if (txt_3flow2nd != null) {
                txt_3flow2nd.Dispose ();
                txt_3flow2nd = null;
            }

            if (txt_3flow3rd != null) {
                txt_3flow3rd.Dispose ();
                txt_3flow3rd = null;
            }

            if (txt_3flowBrine != null) {
                txt_3flowBrine.Dispose ();
                txt_3flowBrine = null;
            }

            if (txt_3mem1st != null) {
                txt_3mem1st.Dispose ();
                txt_3mem1st = null;
            }

            if (txt_3mem2nd != null) {
                txt_3mem2nd.Dispose ();
                txt_3mem2nd = null;
            }

            if (txt_3mem3rd != null) {
                txt_3mem3rd.Dispose ();
                txt_3mem3rd = null;
            }

            if (txt_3memBrine != null) {
                txt_3memBrine.Dispose ();
                txt_3memBrine = null;
            }

            if (txt_3pH != null) {
                txt_3pH.Dispose ();
                txt_3pH = null;
            }

            if (txt_3temperature != null) {
                txt_3temperature.Dispose ();
                txt_3temperature = null;
            }

            if (txt_4flow1st != null) {
                txt_4flow1st.Dispose ();
                txt_4flow1st = null;
            }

            if (txt_4flow2nd != null) {
                txt_4flow2nd.Dispose ();
                txt_4flow2nd = null;
            }

            if (txt_4flow3rd != null) {
                txt_4flow3rd.Dispose ();
                txt_4flow3rd = null;
            }

            if (txt_4flowBrine != null) {
                txt_4flowBrine.Dispose ();
                txt_4flowBrine = null;
            }

            if (txt_4mem1st != null) {
                txt_4mem1st.Dispose ();
                txt_4mem1st = null;
            }

            if (txt_4mem2nd != null) {
                txt_4mem2nd.Dispose ();
                txt_4mem2nd = null;
            }

            if (txt_4mem3rd != null) {
                txt_4mem3rd.Dispose ();
                txt_4mem3rd = null;
            }

            if (txt_4memBrine != null) {
                txt_4memBrine.Dispose ();
                txt_4memBrine = null;
            }

            if (txt_4pH != null) {
                txt_4pH.Dispose ();
                txt_4pH = null;
            }

            if (txt_4temperature != null) {
                txt_4temperature.Dispose ();
                txt_4temperature = null;
            }

            if (txt_5flow1st != null) {
                txt_5flow1st.Dispose ();
                txt_5flow1st = null;
            }

            if (txt_5flow2nd != null) {
                txt_5flow2nd.Dispose ();
                txt_5flow2nd = null;
            }

            if (txt_5flow3rd != null) {
                txt_5flow3rd.Dispose ();
                txt_5flow3rd = null;
            }

            if (txt_5flowBrine != null) {
                txt_5flowBrine.Dispose ();
                txt_5flowBrine = null;
            }

            if (txt_5mem1st != null) {
                txt_5mem1st.Dispose ();
                txt_5mem1st = null;
            }

            if (txt_5mem2nd != null) {
                txt_5mem2nd.Dispose ();
                txt_5mem2nd = null;
            }

            if (txt_5mem3rd != null) {
                txt_5mem3rd.Dispose ();
                txt_5mem3rd = null;
            }

            if (txt_5memBrine != null) {
                txt_5memBrine.Dispose ();
                txt_5memBrine = null;
            }

            if (txt_5pH != null) {
                txt_5pH.Dispose ();
                txt_5pH = null;
            }

            if (txt_5temperature != null) {
                txt_5temperature.Dispose ();
                txt_5temperature = null;
            }

            if (txt_6flow1st != null) {
                txt_6flow1st.Dispose ();
                txt_6flow1st = null;
            }

            if (txt_6flow2nd != null) {
                txt_6flow2nd.Dispose ();
                txt_6flow2nd = null;
            }

            if (txt_6flow3rd != null) {
                txt_6flow3rd.Dispose ();
                txt_6flow3rd = null;
            }

            if (txt_6flowBrine != null) {
                txt_6flowBrine.Dispose ();
                txt_6flowBrine = null;
            }

            if (txt_6mem1st != null) {
                txt_6mem1st.Dispose ();
                txt_6mem1st = null;
            }

            if (txt_6mem2nd != null) {
                txt_6mem2nd.Dispose ();
                txt_6mem2nd = null;
            }

            if (txt_6mem3rd != null) {
                txt_6mem3rd.Dispose ();
                txt_6mem3rd = null;
            }

            if (txt_6memBrine != null) {
                txt_6memBrine.Dispose ();
                txt_6memBrine = null;
            }

            if (txt_6pH != null) {
                txt_6pH.Dispose ();
                txt_6pH = null;
            }

            if (txt_6temperature != null) {
                txt_6temperature.Dispose ();
                txt_6temperature = null;
            }

            if (txt_7flow1st != null) {
                txt_7flow1st.Dispose ();
                txt_7flow1st = null;
            }

            if (txt_7flow2nd != null) {
                txt_7flow2nd.Dispose ();
                txt_7flow2nd = null;
            }

            if (txt_7flow3rd != null) {
                txt_7flow3rd.Dispose ();
                txt_7flow3rd = null;
            }

            if (txt_7flowBrine != null) {
                txt_7flowBrine.Dispose ();
                txt_7flowBrine = null;
            }

            if (txt_7mem1st != null) {
                txt_7mem1st.Dispose ();
                txt_7mem1st = null;
            }

            if (txt_7mem2nd != null) {
                txt_7mem2nd.Dispose ();
                txt_7mem2nd = null;
            }

            if (txt_7mem3rd != null) {
                txt_7mem3rd.Dispose ();
                txt_7mem3rd = null;
            }

            if (txt_7memBrine != null) {
                txt_7memBrine.Dispose ();
                txt_7memBrine = null;
            }

            if (txt_7pH != null) {
                txt_7pH.Dispose ();
                txt_7pH = null;
            }

            if (txt_7temperature != null) {
                txt_7temperature.Dispose ();
                txt_7temperature = null;
            }
        }
    }
}
