namespace QuasaNor
{
	[global::Foundation.Register("frm_designCondition")]
	partial class frm_designCondition
	{
		[global::Foundation.Outlet]
		AppKit.NSButton btn_amlt { get; set; }

		[global::Foundation.Outlet]
		AppKit.NSButton btn_cancel { get; set; }

		[global::Foundation.Outlet]
		AppKit.NSButton btn_edit { get; set; }

		[global::Foundation.Outlet]
		AppKit.NSButton btn_save { get; set; }

		[global::Foundation.Outlet]
		AppKit.NSComboBox cb_feedWaterSource { get; set; }

		[global::Foundation.Outlet]
		AppKit.NSTextField lbl_designCondition { get; set; }

		[global::Foundation.Outlet]
		AppKit.NSTextField lbl_designConditionTitle { get; set; }

		[global::Foundation.Outlet]
		AppKit.NSTextField lbl_feedWaterSource { get; set; }

		[global::Foundation.Outlet]
		AppKit.NSTextField lbl_flowLossPerYear { get; set; }

		[global::Foundation.Outlet]
		AppKit.NSTextField lbl_foulingFactor { get; set; }

		[global::Foundation.Outlet]
		AppKit.NSTextField lbl_membraneAge { get; set; }

		[global::Foundation.Outlet]
		AppKit.NSTextField lbl_safetyFactor { get; set; }

		[global::Foundation.Outlet]
		AppKit.NSTextField lbl_saltPassage { get; set; }

		[global::Foundation.Outlet]
		AppKit.NSButton radio_1stPass { get; set; }

		[global::Foundation.Outlet]
		AppKit.NSButton radio_2ndPass { get; set; }

		[global::Foundation.Outlet]
		AppKit.NSButton radio_3rdPass { get; set; }

		[global::Foundation.Outlet]
		BobsTextField txt_1stFlowLoss { get; set; }

		[global::Foundation.Outlet]
		BobsTextField txt_1stFoulingFactor { get; set; }

		[global::Foundation.Outlet]
		BobsTextField txt_1stMembraneAge { get; set; }

		[global::Foundation.Outlet]
		BobsTextField txt_1stSafetyFactor { get; set; }

		[global::Foundation.Outlet]
		BobsTextField txt_1stSaltPassage { get; set; }

		[global::Foundation.Outlet]
		BobsTextField txt_2ndFlowLoss { get; set; }

		[global::Foundation.Outlet]
		BobsTextField txt_2ndFoulingFactor { get; set; }

		[global::Foundation.Outlet]
		BobsTextField txt_2ndMembraneAge { get; set; }

		[global::Foundation.Outlet]
		BobsTextField txt_2ndSafetyFactor { get; set; }

		[global::Foundation.Outlet]
		BobsTextField txt_2ndSaltPassage { get; set; }

		[global::Foundation.Outlet]
		BobsTextField txt_3rdFlowLoss { get; set; }

		[global::Foundation.Outlet]
		BobsTextField txt_3rdFoulingFactor { get; set; }

		[global::Foundation.Outlet]
		BobsTextField txt_3rdMembraneAge { get; set; }

		[global::Foundation.Outlet]
		BobsTextField txt_3rdSafetyFactor { get; set; }

		[global::Foundation.Outlet]
		BobsTextField txt_3rdSaltPassage { get; set; }

		[global::Foundation.Action ("btnAMLT_Clicked:")]
		partial void btnAMLT_Clicked (global::Foundation.NSObject sender);

		[global::Foundation.Action ("btnCancel_Clicked:")]
		partial void btnCancel_Clicked (global::Foundation.NSObject sender);

		[global::Foundation.Action ("btnEdit_Clicked:")]
		partial void btnEdit_Clicked (global::Foundation.NSObject sender);

		[global::Foundation.Action ("btnSave_Clicked:")]
		partial void btnSave_Clicked (global::Foundation.NSObject sender);

		[global::Foundation.Action ("change_FeedWater:")]
		partial void change_FeedWater (global::Foundation.NSObject sender);

		[global::Foundation.Action ("selectPassNum:")]
		partial void selectPassNum (global::Foundation.NSObject sender);
		
		void ReleaseDesignerOutlets ()
		{
			if (btn_amlt != null) {
				btn_amlt.Dispose ();
				btn_amlt = null;
			}

			if (btn_cancel != null) {
				btn_cancel.Dispose ();
				btn_cancel = null;
			}

			if (btn_edit != null) {
				btn_edit.Dispose ();
				btn_edit = null;
			}

			if (btn_save != null) {
				btn_save.Dispose ();
				btn_save = null;
			}

			if (cb_feedWaterSource != null) {
				cb_feedWaterSource.Dispose ();
				cb_feedWaterSource = null;
			}

			if (lbl_designCondition != null) {
				lbl_designCondition.Dispose ();
				lbl_designCondition = null;
			}

			if (lbl_feedWaterSource != null) {
				lbl_feedWaterSource.Dispose ();
				lbl_feedWaterSource = null;
			}

			if (lbl_flowLossPerYear != null) {
				lbl_flowLossPerYear.Dispose ();
				lbl_flowLossPerYear = null;
			}

			if (lbl_foulingFactor != null) {
				lbl_foulingFactor.Dispose ();
				lbl_foulingFactor = null;
			}

			if (lbl_membraneAge != null) {
				lbl_membraneAge.Dispose ();
				lbl_membraneAge = null;
			}

			if (lbl_safetyFactor != null) {
				lbl_safetyFactor.Dispose ();
				lbl_safetyFactor = null;
			}

			if (lbl_saltPassage != null) {
				lbl_saltPassage.Dispose ();
				lbl_saltPassage = null;
			}

			if (radio_1stPass != null) {
				radio_1stPass.Dispose ();
				radio_1stPass = null;
			}

			if (radio_2ndPass != null) {
				radio_2ndPass.Dispose ();
				radio_2ndPass = null;
			}

			if (radio_3rdPass != null) {
				radio_3rdPass.Dispose ();
				radio_3rdPass = null;
			}

			if (txt_1stFlowLoss != null) {
				txt_1stFlowLoss.Dispose ();
				txt_1stFlowLoss = null;
			}

			if (txt_1stFoulingFactor != null) {
				txt_1stFoulingFactor.Dispose ();
				txt_1stFoulingFactor = null;
			}

			if (txt_1stMembraneAge != null) {
				txt_1stMembraneAge.Dispose ();
				txt_1stMembraneAge = null;
			}

			if (txt_1stSafetyFactor != null) {
				txt_1stSafetyFactor.Dispose ();
				txt_1stSafetyFactor = null;
			}

			if (txt_1stSaltPassage != null) {
				txt_1stSaltPassage.Dispose ();
				txt_1stSaltPassage = null;
			}

			if (txt_2ndFlowLoss != null) {
				txt_2ndFlowLoss.Dispose ();
				txt_2ndFlowLoss = null;
			}

			if (txt_2ndFoulingFactor != null) {
				txt_2ndFoulingFactor.Dispose ();
				txt_2ndFoulingFactor = null;
			}

			if (txt_2ndMembraneAge != null) {
				txt_2ndMembraneAge.Dispose ();
				txt_2ndMembraneAge = null;
			}

			if (txt_2ndSafetyFactor != null) {
				txt_2ndSafetyFactor.Dispose ();
				txt_2ndSafetyFactor = null;
			}

			if (txt_2ndSaltPassage != null) {
				txt_2ndSaltPassage.Dispose ();
				txt_2ndSaltPassage = null;
			}

			if (txt_3rdFlowLoss != null) {
				txt_3rdFlowLoss.Dispose ();
				txt_3rdFlowLoss = null;
			}

			if (txt_3rdFoulingFactor != null) {
				txt_3rdFoulingFactor.Dispose ();
				txt_3rdFoulingFactor = null;
			}

			if (txt_3rdMembraneAge != null) {
				txt_3rdMembraneAge.Dispose ();
				txt_3rdMembraneAge = null;
			}

			if (txt_3rdSafetyFactor != null) {
				txt_3rdSafetyFactor.Dispose ();
				txt_3rdSafetyFactor = null;
			}

			if (txt_3rdSaltPassage != null) {
				txt_3rdSaltPassage.Dispose ();
				txt_3rdSaltPassage = null;
			}

			if (lbl_designConditionTitle != null) {
				lbl_designConditionTitle.Dispose ();
				lbl_designConditionTitle = null;
			}
		}
	}
}
