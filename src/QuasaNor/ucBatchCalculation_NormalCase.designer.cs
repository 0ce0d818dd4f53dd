using Foundation;
using System.CodeDom.Compiler;

namespace QuasaNor
{
	[Register("ucBatchCalculation_normalCase")]
	partial class ucBatchCalculation_normalCase
	{
		[Outlet]
		AppKit.NSTextField lbl_endPoint { get; set; }

		[Outlet]
		AppKit.NSTextField lbl_feedPh { get; set; }

		[Outlet]
		AppKit.NSTextField lbl_feedTemperature { get; set; }

		[Outlet]
		AppKit.NSTextField lbl_flow1st { get; set; }

		[Outlet]
		AppKit.NSTextField lbl_flow2nd { get; set; }

		[Outlet]
		AppKit.NSTextField lbl_flow3rd { get; set; }

		[Outlet]
		AppKit.NSTextField lbl_flowBrine { get; set; }

		[Outlet]
		AppKit.NSTextField lbl_flowParameter { get; set; }

		[Outlet]
		AppKit.NSTextField lbl_increment { get; set; }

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
		AppKit.NSTextField lbl_startPoint { get; set; }

		[Outlet]
		AppKit.NSButton radio_flow { get; set; }

		[Outlet]
		AppKit.NSButton radio_membranege { get; set; }

		[Outlet]
		AppKit.NSButton radio_ph { get; set; }

		[Outlet]
		AppKit.NSButton radio_temp { get; set; }

		[Outlet]
		BobsTextField txt_endFlow1st { get; set; }

		[Outlet]
		BobsTextField txt_endFlow2nd { get; set; }

		[Outlet]
		BobsTextField txt_endFlow3rd { get; set; }

		[Outlet]
		BobsTextField txt_endFlowBrine { get; set; }

		[Outlet]
		BobsTextField txt_endMem1st { get; set; }

		[Outlet]
		BobsTextField txt_endMem2nd { get; set; }

		[Outlet]
		BobsTextField txt_endMem3rd { get; set; }

		[Outlet]
		BobsTextField txt_endMemBrine { get; set; }

		[Outlet]
		BobsTextField txt_endPh { get; set; }

		[Outlet]
		BobsTextField txt_endTemperature { get; set; }

		[Outlet]
		BobsTextField txt_increFlow1st { get; set; }

		[Outlet]
		BobsTextField txt_increFlow2nd { get; set; }

		[Outlet]
		BobsTextField txt_increFlow3rd { get; set; }

		[Outlet]
		BobsTextField txt_increFlowBrine { get; set; }

		[Outlet]
		BobsTextField txt_increMem1st { get; set; }

		[Outlet]
		BobsTextField txt_increMem2nd { get; set; }

		[Outlet]
		BobsTextField txt_increMem3rd { get; set; }

		[Outlet]
		BobsTextField txt_increMemBrine { get; set; }

		[Outlet]
		BobsTextField txt_increPh { get; set; }

		[Outlet]
		BobsTextField txt_increTemperature { get; set; }

		[Outlet]
		BobsTextField txt_startFlow1st { get; set; }

		[Outlet]
		BobsTextField txt_startFlow2nd { get; set; }

		[Outlet]
		BobsTextField txt_startFlow3rd { get; set; }

		[Outlet]
		BobsTextField txt_startFlowBrine { get; set; }

		[Outlet]
		BobsTextField txt_startMem1st { get; set; }

		[Outlet]
		BobsTextField txt_startMem2nd { get; set; }

		[Outlet]
		BobsTextField txt_startMem3rd { get; set; }

		[Outlet]
		BobsTextField txt_startMemBrine { get; set; }

		[Outlet]
		BobsTextField txt_startPh { get; set; }

		[Outlet]
		BobsTextField txt_startTemperature { get; set; }

		[Action("radio_flow_clicked:")]
		partial void radio_flow_clicked(NSObject sender);

		[Action("radio_membraneAge_clicked:")]
		partial void radio_membraneAge_clicked(NSObject sender);

		[Action("radio_ph_clicked:")]
		partial void radio_ph_clicked(NSObject sender);

		[Action("radio_temp_clicked:")]
		partial void radio_temp_clicked(NSObject sender);

		void ReleaseDesignerOutlets()
		{
			if (lbl_endPoint != null) {
				lbl_endPoint.Dispose();
				lbl_endPoint = null;
			}

			if (lbl_feedPh != null) {
				lbl_feedPh.Dispose();
				lbl_feedPh = null;
			}

			if (lbl_feedTemperature != null) {
				lbl_feedTemperature.Dispose();
				lbl_feedTemperature = null;
			}

			if (lbl_flow1st != null) {
				lbl_flow1st.Dispose();
				lbl_flow1st = null;
			}

			if (lbl_flow2nd != null) {
				lbl_flow2nd.Dispose();
				lbl_flow2nd = null;
			}

			if (lbl_flow3rd != null) {
				lbl_flow3rd.Dispose();
				lbl_flow3rd = null;
			}

			if (lbl_flowBrine != null) {
				lbl_flowBrine.Dispose();
				lbl_flowBrine = null;
			}

			if (lbl_flowParameter != null) {
				lbl_flowParameter.Dispose();
				lbl_flowParameter = null;
			}

			if (lbl_increment != null) {
				lbl_increment.Dispose();
				lbl_increment = null;
			}

			if (lbl_membrane1st != null) {
				lbl_membrane1st.Dispose();
				lbl_membrane1st = null;
			}

			if (lbl_membrane2nd != null) {
				lbl_membrane2nd.Dispose();
				lbl_membrane2nd = null;
			}

			if (lbl_membrane3rd != null) {
				lbl_membrane3rd.Dispose();
				lbl_membrane3rd = null;
			}

			if (lbl_membraneAge != null) {
				lbl_membraneAge.Dispose();
				lbl_membraneAge = null;
			}

			if (lbl_membraneBrine != null) {
				lbl_membraneBrine.Dispose();
				lbl_membraneBrine = null;
			}

			if (lbl_startPoint != null) {
				lbl_startPoint.Dispose();
				lbl_startPoint = null;
			}

			if (txt_endFlow1st != null) {
				txt_endFlow1st.Dispose();
				txt_endFlow1st = null;
			}

			if (txt_endFlow2nd != null) {
				txt_endFlow2nd.Dispose();
				txt_endFlow2nd = null;
			}

			if (txt_endFlow3rd != null) {
				txt_endFlow3rd.Dispose();
				txt_endFlow3rd = null;
			}

			if (txt_endFlowBrine != null) {
				txt_endFlowBrine.Dispose();
				txt_endFlowBrine = null;
			}

			if (txt_endMem1st != null) {
				txt_endMem1st.Dispose();
				txt_endMem1st = null;
			}

			if (txt_endMem2nd != null) {
				txt_endMem2nd.Dispose();
				txt_endMem2nd = null;
			}

			if (txt_endMem3rd != null) {
				txt_endMem3rd.Dispose();
				txt_endMem3rd = null;
			}

			if (txt_endMemBrine != null) {
				txt_endMemBrine.Dispose();
				txt_endMemBrine = null;
			}

			if (txt_endPh != null) {
				txt_endPh.Dispose();
				txt_endPh = null;
			}

			if (txt_endTemperature != null) {
				txt_endTemperature.Dispose();
				txt_endTemperature = null;
			}

			if (txt_increFlow1st != null) {
				txt_increFlow1st.Dispose();
				txt_increFlow1st = null;
			}

			if (txt_increFlow2nd != null) {
				txt_increFlow2nd.Dispose();
				txt_increFlow2nd = null;
			}

			if (txt_increFlow3rd != null) {
				txt_increFlow3rd.Dispose();
				txt_increFlow3rd = null;
			}

			if (txt_increFlowBrine != null) {
				txt_increFlowBrine.Dispose();
				txt_increFlowBrine = null;
			}

			if (txt_increMem1st != null) {
				txt_increMem1st.Dispose();
				txt_increMem1st = null;
			}

			if (txt_increMem2nd != null) {
				txt_increMem2nd.Dispose();
				txt_increMem2nd = null;
			}

			if (txt_increMem3rd != null) {
				txt_increMem3rd.Dispose();
				txt_increMem3rd = null;
			}

			if (txt_increMemBrine != null) {
				txt_increMemBrine.Dispose();
				txt_increMemBrine = null;
			}

			if (txt_increPh != null) {
				txt_increPh.Dispose();
				txt_increPh = null;
			}

			if (txt_increTemperature != null) {
				txt_increTemperature.Dispose();
				txt_increTemperature = null;
			}

			if (txt_startFlow1st != null) {
				txt_startFlow1st.Dispose();
				txt_startFlow1st = null;
			}

			if (txt_startFlow2nd != null) {
				txt_startFlow2nd.Dispose();
				txt_startFlow2nd = null;
			}

			if (txt_startFlow3rd != null) {
				txt_startFlow3rd.Dispose();
				txt_startFlow3rd = null;
			}

			if (txt_startFlowBrine != null) {
				txt_startFlowBrine.Dispose();
				txt_startFlowBrine = null;
			}

			if (txt_startMem1st != null) {
				txt_startMem1st.Dispose();
				txt_startMem1st = null;
			}

			if (txt_startMem2nd != null) {
				txt_startMem2nd.Dispose();
				txt_startMem2nd = null;
			}

			if (txt_startMem3rd != null) {
				txt_startMem3rd.Dispose();
				txt_startMem3rd = null;
			}

			if (txt_startMemBrine != null) {
				txt_startMemBrine.Dispose();
				txt_startMemBrine = null;
			}

			if (txt_startPh != null) {
				txt_startPh.Dispose();
				txt_startPh = null;
			}

			if (txt_startTemperature != null) {
				txt_startTemperature.Dispose();
				txt_startTemperature = null;
			}

			if (radio_temp != null) {
				radio_temp.Dispose();
				radio_temp = null;
			}

			if (radio_ph != null) {
				radio_ph.Dispose();
				radio_ph = null;
			}

			if (radio_membranege != null) {
				radio_membranege.Dispose();
				radio_membranege = null;
			}

			if (radio_flow != null) {
				radio_flow.Dispose();
				radio_flow = null;
			}
		}
	}
}
