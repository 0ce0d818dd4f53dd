/*
 * Runs the full water-treatment calculation for the current project, checks the results against
 * design limits and saves an Excel report. It first maps element product numbers from the edited
 * product list, loads warning text from an XML file and builds one normal and one "Small" set of
 * warning limits for each feed-water category. Each enabled pass is then calculated in order with
 * Q_Calculate against _Project, and its flows, feed composition and permeate pH are captured; any
 * calculation error or exception clears results, hides the loading indicator on a new thread and
 * returns. Without recirculation the method goes straight to warnings, ion checks and the report.
 * With recirculation it runs three cycles on a deep copy of the project, blending recirculated
 * permeate or concentrate loads into each pass feed by flow-weighted averages. It then copies that
 * project back, restores the first-run pass flows and finishes the same way.
 */
using System;
using System.IO;
using System.Linq;
using System.Threading;
using AppKit;
using Foundation;
using SoltaVo;
namespace QuasaNor
{
	public partial class ucProjectController : NSViewController
	{
		/// <summary>
		/// The filename argument arrives as an object. When it is not string.Empty the report goes
		/// to that path and the method returns early: before warnings and ion checks in the
		/// non-recirculation branch, and after warnings and flow restoration in the recirculation
		/// branch. Otherwise the report gets a tick-based name. The method reads and writes
		/// _Project, the warning text fields, warning_filter and warning_filter4, _calculatingNow,
		/// _excelFileName and _Recir_Flow_Sum.
		/// </summary>
		private void START_CALCULATION(object filename)
		{
			// The pass loop indexes passList[0] to passList[2] directly, so the project must hold
			// three pass entries even when passes 2 and 3 are switched off. The same holds for the
			// many direct passList[1] and passList[2] reads further down.
			for (int passIndex = 0; passIndex <= 2; passIndex++)
			{
				for (int stageIndex = 0; stageIndex <= _Project.passList[passIndex].StageList.Count - 1; stageIndex++)
				{
					for (int elementIndex = 0; elementIndex <= Enumerable.Count(_Project.passList[passIndex].StageList[stageIndex].ElementList) - 1; elementIndex++)
					{
						SoltaVo.CProduct element = _Project.passList[passIndex].StageList[stageIndex].ElementList[elementIndex];
						// An element whose ProductName equals the productsName of an entry in
						// editProductList takes that entry's No as its ProductNumebr; elements
						// with no match keep their number. With duplicate names the first matching
						// entry wins, because First is used. For example, an element "X" and an
						// edit entry "X" with No 5 gives ProductNumebr 5.
						if (Enumerable.Count(Enumerable.Where(_Project.editProductList, (products z) => z.productsName == element.ProductName)) > 0)
						{
							Console.WriteLine("같은제품이름 찾음:" + element.ProductName);
							Console.WriteLine("원래제품번호:" + _Project.passList[passIndex].StageList[stageIndex].ElementList[elementIndex].ProductNumebr.ToString());
							products editedProduct = Enumerable.First(Enumerable.Where(_Project.editProductList, (products z) => z.productsName == element.ProductName));
							_Project.passList[passIndex].StageList[stageIndex].ElementList[elementIndex].ProductNumebr = editedProduct.No;
						}
					}
				}
			}
			// The warning message file is read from lang/default under the startup path. Seven
			// attributes are read from the lanStrings/lang node. If any attribute is absent, the
			// indexer yields null and reading .Value throws, and nothing here catches that.
			_warning_langFileName = Application.StartupPath + "/lang/default/WarningMessage.xml";
			if (File.Exists(_warning_langFileName))
			{
				_warXdoc.Load(_warning_langFileName);
				System.Xml.XmlNode langNode = _warXdoc.SelectSingleNode("lanStrings/lang");
				_warning_fluxOver = langNode.Attributes["FluxOver"].Value;
				_warning_recoveryOver = langNode.Attributes["RecoveryOver"].Value;
				_warning_concOver = langNode.Attributes["ConcentrationPolarizationOver"].Value;
				_warning_ElementDeltaP = langNode.Attributes["ElementDeltaP"].Value;
				_Warning_PressureDeltaP = langNode.Attributes["PressureDeltaP"].Value;
				_warning_concMin = langNode.Attributes["ConcentrateMinimum"].Value;
				_warning_FeedOver = langNode.Attributes["FeedOver"].Value;
			}
			else
			{
				// When the file is missing, only the not-found message is shown and the warning
				// strings keep whatever values they already had; the calculation still continues.
				MessageBox.Show(_NotFount);
			}
			// Limit sets for RO-permeate feed water. The normal sets all share the same feed-flow
			// cap and the 50 and 15 pressure-drop caps. Each "Small" set below repeats its normal
			// twin's flux, recovery, pressure and polarization limits and differs only in the
			// maximum feed flow and the minimum concentrate flow. One normal and one small set are
			// later picked by feed-water name and handed to warningCheck.
			SoltaVo.WarningProperty roPermWarning = new SoltaVo.WarningProperty();
			roPermWarning.MaximumElementFlux = 28.0;
			roPermWarning.MaximumElementRecovery = 30.0;
			roPermWarning.MaximumElementFeedFlow = 107978.535;
			roPermWarning.MinimumElementConcentrageFlow = 14397.14;
			roPermWarning.Maximum_P_perVessel = 50.0;
			roPermWarning.Maximum_P_erElement = 15.0;
			roPermWarning.MaxPolarizationIndex = 1.305;
			// Brackish well-water limits. Compared with the RO-permeate set, flux (25 vs 28),
			// recovery (20 vs 30) and polarization (1.205 vs 1.305) are lower and the minimum
			// concentrate flow is higher.
			SoltaVo.WarningProperty brackishWellWarning = new SoltaVo.WarningProperty();
			brackishWellWarning.MaximumElementFlux = 25.0;
			brackishWellWarning.MaximumElementRecovery = 20.0;
			brackishWellWarning.MaximumElementFeedFlow = 107978.535;
			brackishWellWarning.MinimumElementConcentrageFlow = 18716.28;
			brackishWellWarning.Maximum_P_perVessel = 50.0;
			brackishWellWarning.Maximum_P_erElement = 15.0;
			brackishWellWarning.MaxPolarizationIndex = 1.205;
			// Brackish surface-water limits: flux 19 and recovery 16, with a higher minimum
			// concentrate flow than the well-water set.
			SoltaVo.WarningProperty brackishSurfaceWarning = new SoltaVo.WarningProperty();
			brackishSurfaceWarning.MaximumElementFlux = 19.0;
			brackishSurfaceWarning.MaximumElementRecovery = 16.0;
			brackishSurfaceWarning.MaximumElementFeedFlow = 107978.535;
			brackishSurfaceWarning.MinimumElementConcentrageFlow = 20155.99;
			brackishSurfaceWarning.Maximum_P_perVessel = 50.0;
			brackishSurfaceWarning.Maximum_P_erElement = 15.0;
			brackishSurfaceWarning.MaxPolarizationIndex = 1.205;
			// Seawater well limits share the brackish well minimum concentrate flow, with flux 21
			// and recovery 16.
			SoltaVo.WarningProperty seawaterWellWarning = new SoltaVo.WarningProperty();
			seawaterWellWarning.MaximumElementFlux = 21.0;
			seawaterWellWarning.MaximumElementRecovery = 16.0;
			seawaterWellWarning.MaximumElementFeedFlow = 107978.535;
			seawaterWellWarning.MinimumElementConcentrageFlow = 18716.28;
			seawaterWellWarning.Maximum_P_perVessel = 50.0;
			seawaterWellWarning.Maximum_P_erElement = 15.0;
			seawaterWellWarning.MaxPolarizationIndex = 1.205;
			// Seawater open-intake limits match the brackish surface set except for recovery,
			// which is 14 instead of 16.
			SoltaVo.WarningProperty seawaterSurfaceWarning = new SoltaVo.WarningProperty();
			seawaterSurfaceWarning.MaximumElementFlux = 19.0;
			seawaterSurfaceWarning.MaximumElementRecovery = 14.0;
			seawaterSurfaceWarning.MaximumElementFeedFlow = 107978.535;
			seawaterSurfaceWarning.MinimumElementConcentrageFlow = 20155.99;
			seawaterSurfaceWarning.Maximum_P_perVessel = 50.0;
			seawaterSurfaceWarning.Maximum_P_erElement = 15.0;
			seawaterSurfaceWarning.MaxPolarizationIndex = 1.205;
			// Conventional tertiary wastewater gets the lowest flux (14) and recovery (12) caps.
			// Its minimum concentrate flow is shared with the MF/UF set below.
			SoltaVo.WarningProperty wasteConvWarning = new SoltaVo.WarningProperty();
			wasteConvWarning.MaximumElementFlux = 14.0;
			wasteConvWarning.MaximumElementRecovery = 12.0;
			wasteConvWarning.MaximumElementFeedFlow = 107978.535;
			wasteConvWarning.MinimumElementConcentrageFlow = 21595.71;
			wasteConvWarning.Maximum_P_perVessel = 50.0;
			wasteConvWarning.Maximum_P_erElement = 15.0;
			wasteConvWarning.MaxPolarizationIndex = 1.205;
			// Tertiary wastewater after MF/UF sits between the conventional waste set and the
			// surface-water sets: flux 16, recovery 13.
			SoltaVo.WarningProperty wasteMfUfWarning = new SoltaVo.WarningProperty();
			wasteMfUfWarning.MaximumElementFlux = 16.0;
			wasteMfUfWarning.MaximumElementRecovery = 13.0;
			wasteMfUfWarning.MaximumElementFeedFlow = 107978.535;
			wasteMfUfWarning.MinimumElementConcentrageFlow = 21595.71;
			wasteMfUfWarning.Maximum_P_perVessel = 50.0;
			wasteMfUfWarning.Maximum_P_erElement = 15.0;
			wasteMfUfWarning.MaxPolarizationIndex = 1.205;
			// The small sets all use the lower feed-flow cap 23035.4208. Their minimum concentrate
			// flows are 2880 for RO permeate, 5760 for conventional waste and 4230 for every other
			// category.
			SoltaVo.WarningProperty roPermWarningSmall = new SoltaVo.WarningProperty();
			roPermWarningSmall.MaximumElementFlux = 28.0;
			roPermWarningSmall.MaximumElementRecovery = 30.0;
			roPermWarningSmall.MaximumElementFeedFlow = 23035.4208;
			roPermWarningSmall.MinimumElementConcentrageFlow = 2880.0;
			roPermWarningSmall.Maximum_P_perVessel = 50.0;
			roPermWarningSmall.Maximum_P_erElement = 15.0;
			roPermWarningSmall.MaxPolarizationIndex = 1.305;
			SoltaVo.WarningProperty brackishWellWarningSmall = new SoltaVo.WarningProperty();
			brackishWellWarningSmall.MaximumElementFlux = 25.0;
			brackishWellWarningSmall.MaximumElementRecovery = 20.0;
			brackishWellWarningSmall.MaximumElementFeedFlow = 23035.4208;
			brackishWellWarningSmall.MinimumElementConcentrageFlow = 4230.0;
			brackishWellWarningSmall.Maximum_P_perVessel = 50.0;
			brackishWellWarningSmall.Maximum_P_erElement = 15.0;
			brackishWellWarningSmall.MaxPolarizationIndex = 1.205;
			SoltaVo.WarningProperty brackishSurfaceWarningSmall = new SoltaVo.WarningProperty();
			brackishSurfaceWarningSmall.MaximumElementFlux = 19.0;
			brackishSurfaceWarningSmall.MaximumElementRecovery = 16.0;
			brackishSurfaceWarningSmall.MaximumElementFeedFlow = 23035.4208;
			brackishSurfaceWarningSmall.MinimumElementConcentrageFlow = 4230.0;
			brackishSurfaceWarningSmall.Maximum_P_perVessel = 50.0;
			brackishSurfaceWarningSmall.Maximum_P_erElement = 15.0;
			brackishSurfaceWarningSmall.MaxPolarizationIndex = 1.205;
			SoltaVo.WarningProperty seawaterWellWarningSmall = new SoltaVo.WarningProperty();
			seawaterWellWarningSmall.MaximumElementFlux = 21.0;
			seawaterWellWarningSmall.MaximumElementRecovery = 16.0;
			seawaterWellWarningSmall.MaximumElementFeedFlow = 23035.4208;
			seawaterWellWarningSmall.MinimumElementConcentrageFlow = 4230.0;
			seawaterWellWarningSmall.Maximum_P_perVessel = 50.0;
			seawaterWellWarningSmall.Maximum_P_erElement = 15.0;
			seawaterWellWarningSmall.MaxPolarizationIndex = 1.205;
			SoltaVo.WarningProperty seawaterSurfaceWarningSmall = new SoltaVo.WarningProperty();
			seawaterSurfaceWarningSmall.MaximumElementFlux = 19.0;
			seawaterSurfaceWarningSmall.MaximumElementRecovery = 14.0;
			seawaterSurfaceWarningSmall.MaximumElementFeedFlow = 23035.4208;
			seawaterSurfaceWarningSmall.MinimumElementConcentrageFlow = 4230.0;
			seawaterSurfaceWarningSmall.Maximum_P_perVessel = 50.0;
			seawaterSurfaceWarningSmall.Maximum_P_erElement = 15.0;
			seawaterSurfaceWarningSmall.MaxPolarizationIndex = 1.205;
			// The conventional-waste small set has the highest minimum concentrate flow of the
			// small sets, while the MF/UF small set uses the common 4230.
			SoltaVo.WarningProperty wasteConvWarningSmall = new SoltaVo.WarningProperty();
			wasteConvWarningSmall.MaximumElementFlux = 14.0;
			wasteConvWarningSmall.MaximumElementRecovery = 12.0;
			wasteConvWarningSmall.MaximumElementFeedFlow = 23035.4208;
			wasteConvWarningSmall.MinimumElementConcentrageFlow = 5760.0;
			wasteConvWarningSmall.Maximum_P_perVessel = 50.0;
			wasteConvWarningSmall.Maximum_P_erElement = 15.0;
			wasteConvWarningSmall.MaxPolarizationIndex = 1.205;
			SoltaVo.WarningProperty wasteMfUfWarningSmall = new SoltaVo.WarningProperty();
			wasteMfUfWarningSmall.MaximumElementFlux = 16.0;
			wasteMfUfWarningSmall.MaximumElementRecovery = 13.0;
			wasteMfUfWarningSmall.MaximumElementFeedFlow = 23035.4208;
			wasteMfUfWarningSmall.MinimumElementConcentrageFlow = 4230.0;
			wasteMfUfWarningSmall.Maximum_P_perVessel = 50.0;
			wasteMfUfWarningSmall.Maximum_P_erElement = 15.0;
			wasteMfUfWarningSmall.MaxPolarizationIndex = 1.205;
			// The highest pass index that warnings are checked for. It starts at pass 1 only and
			// is raised to 1 or 2 from the usePass flags before the warning loops.
			int lastPassIndex = 0;
			// These stay as blank WarningProperty objects if the feed-water name matches none of
			// the categories; warningCheck then receives them unfilled.
			SoltaVo.WarningProperty selectedWarning = new SoltaVo.WarningProperty();
			SoltaVo.WarningProperty selectedWarningSmall = new SoltaVo.WarningProperty();
			// Snapshots of each pass's flows and recovery, taken right after its first
			// calculation. The recirculation cycles use them as base flows, and they are written
			// back into _Project at the end of the recirculation branch. They stay 0 for passes
			// that are not enabled.
			double pass1Permeate = 0.0;
			double pass1Recovery = 0.0;
			double pass1Feed = 0.0;
			double pass1Concentrate = 0.0;
			double pass2Permeate = 0.0;
			double pass2Recovery = 0.0;
			double pass2Feed = 0.0;
			double pass2Concentrate = 0.0;
			double pass3Permeate = 0.0;
			double pass3Recovery = 0.0;
			double pass3Feed = 0.0;
			double pass3Concentrate = 0.0;
			// Permeate pH of passes 1 and 2, used as the pH of the fresh share when blending feeds
			// for passes 2 and 3 with recirculation before the pump.
			double pass1PermeatePh = 0.0;
			double pass2PermeatePh = 0.0;
			// Adjusted feed and raw feed compositions per pass, taken from the first calculation.
			// A pass that is not calculated leaves its pair at the zero-valued default.
			_AdjFeed adjFeed1 = default(_AdjFeed);
			_AdjFeed adjFeed2 = default(_AdjFeed);
			_AdjFeed adjFeed3 = default(_AdjFeed);
			_Ioncomposition feed1 = default(_Ioncomposition);
			_Ioncomposition feed2 = default(_Ioncomposition);
			_Ioncomposition feed3 = default(_Ioncomposition);
			// Only pass 1's list is tested. When it is empty, all three passes get eight zero
			// inter-stage pressure losses (indices 0 to 7) before any calculation runs.
			if (_Project.passList[0].InterStagePressureLossList.Count <= 0)
			{
				for (int lossIndex = 0; lossIndex <= 7; lossIndex++)
				{
					_Project.passList[0].InterStagePressureLossList.Add(0.0);
					_Project.passList[1].InterStagePressureLossList.Add(0.0);
					_Project.passList[2].InterStagePressureLossList.Add(0.0);
				}
			}
			// passExportList is rebuilt on every run: one fresh entry for pass 1, plus one for
			// each of passes 2 and 3 whose usePass is set. Entries are appended in order, and the
			// reads below index the list by pass number.
			_Project.passExportList.Clear();
			_Project.passExportList.Add(new SoltaVo.ProjectExportData());
			if (_Project.passList.Count > 1 && _Project.passList[1].usePass)
			{
				_Project.passExportList.Add(new SoltaVo.ProjectExportData());
			}
			if (_Project.passList.Count > 2 && _Project.passList[2].usePass)
			{
				_Project.passExportList.Add(new SoltaVo.ProjectExportData());
			}
			// Set when any calculated pass has recirculation switched on; it chooses between the
			// direct finish and the recirculation cycles.
			bool useRecirculation = false;
			// The step marker records how far the pass-1 block got and is appended to the error
			// text. For example, "PASS 1:<message>/6" means the exception came while reading
			// AdjFeed from the export entry.
			string step = "1";
			try
			{
				// Constructing Q_Calculate performs the pass calculation: _Project is passed by
				// ref, and pass 1's flows and export data are read back from it right afterwards.
				// calculation.Feed is the pass-1 feed composition used later as the fresh-feed
				// baseline.
				SoltaVo.Q_Calculate calculation = new SoltaVo.Q_Calculate(ref _Project, 0);
				step = "2";
				pass1Permeate = _Project.passList[0].PermeateFlow;
				step = "3";
				pass1Recovery = _Project.passList[0].Recovery;
				step = "4";
				pass1Feed = _Project.passList[0].FeedFlow;
				step = "5";
				pass1Concentrate = _Project.passList[0].ConcentrateFlow;
				step = "6";
				adjFeed1 = _Project.passExportList[0].AdjFeed;
				step = "7";
				feed1 = calculation.Feed;
				step = "8";
				step = "9";
				pass1PermeatePh = _Project.passExportList[0].TPer.pH;
				// The error flag is tested only after the results have been read. On error,
				// results are cleared, hideloading runs on its own thread and the method ends
				// without reaching any later pass.
				if (calculation._IsCalculateError)
				{
					step = "10";
					clearResult();
					new Thread(new ThreadStart(hideloading)).Start();
					return;
				}
			}
			catch (Exception ex)
			{
				// Any exception in the pass-1 block ends the run with a message naming the pass
				// and the step reached, after starting hideloading.
				MessageBox.Show("PASS 1:" + ex.Message + "/" + step);
				new Thread(new ThreadStart(hideloading)).Start();
				return;
			}
			// The recirculation flag for pass 1 is read even though pass 1 is always calculated;
			// passes 2 and 3 only add to it when enabled.
			if (_Project.passList[0].RecirculationInfo.UseRecirculation)
			{
				useRecirculation = true;
			}
			if (_Project.passList.Count > 1 && _Project.passList[1].usePass)
			{
				if (_Project.passList[1].RecirculationInfo.UseRecirculation)
				{
					useRecirculation = true;
				}
				try
				{
					// Pass 2 is calculated the same way against _Project with index 1, and its
					// snapshots feed the pass-2 recirculation blending later.
					SoltaVo.Q_Calculate calculation = new SoltaVo.Q_Calculate(ref _Project, 1);
					pass2Permeate = _Project.passList[1].PermeateFlow;
					pass2Recovery = _Project.passList[1].Recovery;
					pass2Feed = _Project.passList[1].FeedFlow;
					pass2Concentrate = _Project.passList[1].ConcentrateFlow;
					adjFeed2 = _Project.passExportList[1].AdjFeed;
					feed2 = calculation.Feed;
					if (calculation._IsCalculateError)
					{
						clearResult();
						new Thread(new ThreadStart(hideloading)).Start();
						return;
					}
					// With a partial permeate split on pass 1, pass 2's feed composition is taken
					// from pass 1's Per_TotalPPM3 instead of the calculator's Feed. This value is
					// the one used as feed2 when blending pass 2 later.
					if (_Project.passList[0].PermeateSplitInfo.Partial > 0.0)
					{
						feed2 = _Project.passList[0].Per_TotalPPM3;
					}
					pass2PermeatePh = _Project.passExportList[1].TPer.pH;
				}
				catch (Exception ex)
				{
					MessageBox.Show("PASS 2:" + ex.Message);
					new Thread(new ThreadStart(hideloading)).Start();
					return;
				}
			}
			if (_Project.passList.Count > 2 && _Project.passList[2].usePass)
			{
				if (_Project.passList[2].RecirculationInfo.UseRecirculation)
				{
					useRecirculation = true;
				}
				try
				{
					// For pass 3 the error flag is tested before any result is read, so an errored
					// pass 3 leaves the pass-3 snapshots at zero before returning.
					SoltaVo.Q_Calculate calculation = new SoltaVo.Q_Calculate(ref _Project, 2);
					if (calculation._IsCalculateError)
					{
						clearResult();
						new Thread(new ThreadStart(hideloading)).Start();
						return;
					}
					pass3Permeate = _Project.passList[2].PermeateFlow;
					pass3Recovery = _Project.passList[2].Recovery;
					pass3Feed = _Project.passList[2].FeedFlow;
					pass3Concentrate = _Project.passList[2].ConcentrateFlow;
					adjFeed3 = _Project.passExportList[1].QFlowDataList[Enumerable.Count(_Project.passExportList[1].QFlowDataList) - 1].AdjFeed;
					feed3 = calculation.Feed;
					// With a partial permeate split on pass 2, pass 3's feed composition comes
					// from pass 2's Per_TotalPPM3.
					if (_Project.passList[1].PermeateSplitInfo.Partial > 0.0)
					{
						feed3 = _Project.passList[1].Per_TotalPPM3;
					}
				}
				catch (Exception ex)
				{
					MessageBox.Show("PASS 3:" + ex.Message);
					new Thread(new ThreadStart(hideloading)).Start();
					return;
				}
			}
			// Console diagnostics only. They read passExportList[1], which is out of range when
			// only pass 1 is enabled. The empty catch absorbs that, so the calculation carries on.
			try
			{
				Console.WriteLine("AdjFeed 1");
				Console.WriteLine(string.Join(Environment.NewLine + "\t", Q_Math.PrintProperties(adjFeed1)));
				Console.WriteLine("Per_2P");
				Console.WriteLine(string.Join(Environment.NewLine + "\t", Q_Math.PrintProperties(_Project.passExportList[1].TPer)));
				Console.WriteLine("Conc_2P");
				Console.WriteLine(string.Join(Environment.NewLine + "\t", Q_Math.PrintProperties(_Project.passExportList[1].TConc)));
				Console.WriteLine("_global_Total_P3");
				Console.WriteLine(pass3Permeate);
			}
			catch
			{
			}
			// No pass recirculates: the first-run results in _Project are final.
			if (!useRecirculation)
			{
				// A non-empty filename saves the report to that path and returns immediately. In
				// that case no warnings, ion checks, messages or UI updates are produced.
				if (!(filename == string.Empty))
				{
					QPlus.ReportExcelSave reportExcelSave = new QPlus.ReportExcelSave();
					reportExcelSave.setProjectData(_Project, filename.ToString());
					return;
				}
				// lastPassIndex ends as the highest enabled pass, with pass 3 overriding pass 2.
				// For example, usePass on pass 3 only gives 2, and the loop then also visits
				// passIndex 1.
				if (_Project.passList[1].usePass)
				{
					lastPassIndex = 1;
				}
				if (_Project.passList[2].usePass)
				{
					lastPassIndex = 2;
				}
				warning_filter = string.Empty;
				// The category is chosen by substring matches on the lowercased water-source name.
				// The tests run in sequence, so a later match overwrites an earlier one. For
				// example, "Brackish Well Water" contains "well water" and selects the brackish
				// well sets with filter "BrackishWell". warning_filter is reset to empty first,
				// but warning_filter4 is not, so it keeps its previous value when nothing matches.
				if (_Project.FeedWaterSource.WaterSource.Name.ToLower().IndexOf("ro permeate") > -1)
				{
					selectedWarning = roPermWarning;
					selectedWarningSmall = roPermWarningSmall;
					warning_filter = "RoPerm";
					warning_filter4 = "RoPerm";
				}
				if (_Project.FeedWaterSource.WaterSource.Name.ToLower().IndexOf("well water") > -1)
				{
					selectedWarning = brackishWellWarning;
					selectedWarningSmall = brackishWellWarningSmall;
					warning_filter = "BrackishWell";
					warning_filter4 = "BrackishWell";
				}
				if (_Project.FeedWaterSource.WaterSource.Name.ToLower().IndexOf("surface water") > -1)
				{
					selectedWarning = brackishSurfaceWarning;
					selectedWarningSmall = brackishSurfaceWarningSmall;
					warning_filter = "BrackisSurface";
					warning_filter4 = "BrackisSurface";
				}
				if (_Project.FeedWaterSource.WaterSource.Name.ToLower().IndexOf("seawater-well") > -1)
				{
					selectedWarning = seawaterWellWarning;
					selectedWarningSmall = seawaterWellWarningSmall;
					warning_filter = "SeawaterWell";
					warning_filter4 = "SeawaterWell";
				}
				if (_Project.FeedWaterSource.WaterSource.Name.ToLower().IndexOf("seawater-open") > -1)
				{
					selectedWarning = seawaterSurfaceWarning;
					selectedWarningSmall = seawaterSurfaceWarningSmall;
					warning_filter = "SeawaterSurface";
					warning_filter4 = "SeawaterSurface";
				}
				if (_Project.FeedWaterSource.WaterSource.Name.ToLower().IndexOf("waste tertiary mf/uf") > -1)
				{
					selectedWarning = wasteMfUfWarning;
					selectedWarningSmall = wasteMfUfWarningSmall;
					warning_filter = "WasteTertiaryMFUF";
					warning_filter4 = "WasteTertiaryMFUF";
				}
				if (_Project.FeedWaterSource.WaterSource.Name.ToLower().IndexOf("waste tertiary conv") > -1)
				{
					selectedWarning = wasteConvWarning;
					selectedWarningSmall = wasteConvWarningSmall;
					warning_filter = "WasteTertiaryConv";
					warning_filter4 = "WasteTertiaryConv";
				}
				// Pass 1 is checked against the source-water limits; every later pass is switched
				// to the RO-permeate limits whatever the source water. warningCheck runs once per
				// stage table, with the pass's StageList entry at the same position.
				for (int passIndex = 0; passIndex <= lastPassIndex; passIndex++)
				{
					if (passIndex > 0)
					{
						selectedWarning = roPermWarning;
						selectedWarningSmall = roPermWarningSmall;
						warning_filter = "RoPerm";
						warning_filter4 = "RoPerm";
					}
					// stageIndex is advanced before use so it starts at 0. StageList must hold at
					// least as many stages as the export has stage tables, or the indexer throws.
					int stageIndex = -1;
					foreach (SoltaVo.StageTable stageTable in _Project.passExportList[passIndex].stageTableList)
					{
						stageIndex++;
						SoltaVo.CStage stage = _Project.passList[passIndex].StageList[stageIndex];
						warningCheck(passIndex, stageIndex, stageTable, selectedWarning, selectedWarningSmall, ref _Project, stage, warning_filter);
					}
				}
				// _calculatingNow is raised around the control refresh and lowered again at the
				// end. The returns taken when an ion check fails leave it raised.
				_calculatingNow = true;
				updateProjectBoxAllControls();
				// The admin version skips ion validation and only shows the finished message when
				// _showFinishedMessage is set. Other versions run the project-wide ion check, then
				// checkIonList on each enabled pass's export data.
				if (isAdminVersion)
				{
					if (_showFinishedMessage)
					{
						MessageBox.Show(_CalculationFinished);
					}
					showReportButton();
				}
				else if (!CheckProjectResultIonCheck20201227(_Project))
				{
					// The suffix tells which check failed: (0) for the project-wide check, (1) to
					// (3) for the pass number. Each failure shows the cancel state and returns
					// without saving a report.
					MessageBox.Show(_IonCalculation + "(0)");
					showCancelState();
					updateProjectBoxAllControls();
					return;
				}
				else
				{
					SoltaVo.ProjectExportData exportData1 = _Project.passExportList[0];
					if (!checkIonList(exportData1))
					{
						MessageBox.Show(_IonCalculation + "(1)");
						showCancelState();
						updateProjectBoxAllControls();
						return;
					}
					if (_Project.passList[1].usePass)
					{
						SoltaVo.ProjectExportData exportData2 = _Project.passExportList[1];
						if (!checkIonList(exportData2))
						{
							MessageBox.Show(_IonCalculation + "(2)");
							showCancelState();
							updateProjectBoxAllControls();
							return;
						}
					}
					if (_Project.passList[2].usePass)
					{
						SoltaVo.ProjectExportData exportData3 = _Project.passExportList[2];
						if (!checkIonList(exportData3))
						{
							MessageBox.Show(_IonCalculation + "(3)");
							showCancelState();
							return;
						}
					}
					showReportButton();
				}
				_calculatingNow = false;
				// The report file name is the current tick count, so each run writes a new file.
				// For example, ticks 638000000000000000 give "638000000000000000.xlsx". The name
				// is kept in _excelFileName after the report is saved.
				QPlus.ReportExcelSave reportExcelSave2 = new QPlus.ReportExcelSave();
				_excelFileName = DateTime.Now.Ticks.ToString() + ".xlsx";
				reportExcelSave2.setProjectData(_Project, _excelFileName);
				MessageBox.Show(_CalculationFinished);
				// The canvas view is captured after the report is written, and the controls and
				// report button are refreshed once more.
				_ucCanvas.View.capture();
				updateProjectBoxAllControls();
				showReportButton();
				return;
			}
			// From here on at least one pass recirculates. The debug print reads the last export
			// entry's total permeate.
			Console.WriteLine("Feed print===");
			Console.WriteLine(string.Join(Environment.NewLine, Q_Math.PrintProperties(_Project.passExportList[_Project.passExportList.Count - 1].TPer)));
			Console.WriteLine("Feed end===");
			SoltaVo.Project project = new SoltaVo.Project();
			_Ioncomposition passFeed = default(_Ioncomposition);
			// The cycles work on a deep copy, so the pass calculations inside the loop update
			// project and its export data, not _Project. The copy is moved back into _Project only
			// after all cycles have completed.
			project = DeepCopy<SoltaVo.Project>(_Project);
			_AdjFeed recirAdjFeed1 = default(_AdjFeed);
			_AdjFeed recirAdjFeed2 = default(_AdjFeed);
			_AdjFeed recirAdjFeed3 = default(_AdjFeed);
			_Ioncomposition recirPer1 = default(_Ioncomposition);
			_Ioncomposition recirPer2 = default(_Ioncomposition);
			_Ioncomposition recirPer3 = default(_Ioncomposition);
			_Ioncomposition recirConc1 = default(_Ioncomposition);
			_Ioncomposition recirConc2 = default(_Ioncomposition);
			_Ioncomposition recirConc3 = default(_Ioncomposition);
			double recirPermeate1 = 0.0;
			double recirPermeate2 = 0.0;
			double recirPermeate3 = 0.0;
			double recirConcentrate1 = 0.0;
			double recirConcentrate2 = 0.0;
			double recirConcentrate3 = 0.0;
			// Initial recirculated flow: pass 1 concentrate (any target), pass 2 and pass 3
			// concentrate aimed at pass 1, and pass 1 permeate. Percent values scale the pass
			// flow; other values are taken as flows. For example, ConcentrateFlow 20 with
			// Concentrate 25 percent adds 5, while an absolute 3 adds 3. Each cycle later
			// overwrites the field with the sum of the per-pass RecirFlow_for_PFD values.
			_Recir_Flow_Sum = 0.0;
			if (_Project.passList[0].RecirculationInfo.Concentrate > 0.0)
			{
				if (_Project.passList[0].RecirculationInfo.ConcentrateValueType == SoltaVo.ValueType.percent)
				{
					_Recir_Flow_Sum += _Project.passList[0].ConcentrateFlow * _Project.passList[0].RecirculationInfo.Concentrate / 100.0;
				}
				else
				{
					_Recir_Flow_Sum += _Project.passList[0].RecirculationInfo.Concentrate;
				}
			}
			if (_Project.passList[1].RecirculationInfo.Concentrate > 0.0 && _Project.passList[1].RecirculationInfo.targetPassNumber == 1)
			{
				if (_Project.passList[1].RecirculationInfo.ConcentrateValueType == SoltaVo.ValueType.percent)
				{
					_Recir_Flow_Sum += _Project.passList[1].ConcentrateFlow * _Project.passList[1].RecirculationInfo.Concentrate / 100.0;
				}
				else
				{
					_Recir_Flow_Sum += _Project.passList[1].RecirculationInfo.Concentrate;
				}
			}
			if (_Project.passList[2].RecirculationInfo.Concentrate > 0.0 && _Project.passList[2].RecirculationInfo.targetPassNumber == 1)
			{
				if (_Project.passList[2].RecirculationInfo.ConcentrateValueType == SoltaVo.ValueType.percent)
				{
					_Recir_Flow_Sum += _Project.passList[2].ConcentrateFlow * _Project.passList[2].RecirculationInfo.Concentrate / 100.0;
				}
				else
				{
					_Recir_Flow_Sum += _Project.passList[2].RecirculationInfo.Concentrate;
				}
			}
			if (_Project.passList[0].RecirculationInfo.Permeate > 0.0)
			{
				if (_Project.passList[0].RecirculationInfo.PermeateValueType == SoltaVo.ValueType.percent)
				{
					_Recir_Flow_Sum += _Project.passList[0].PermeateFlow * _Project.passList[0].RecirculationInfo.Permeate / 100.0;
				}
				else
				{
					_Recir_Flow_Sum += _Project.passList[0].RecirculationInfo.Permeate;
				}
			}
			// cycle runs 2, 3 and 4, three iterations, and both cycle and cycleCount are passed to
			// each recirculation calculation. Every cycle reads stream compositions from the last
			// QFlowDataList entry of the copy, so each cycle blends from the previous cycle's
			// results.
			int cycleCount = 4;
			for (int cycle = 2; cycle <= cycleCount; cycle++)
			{
				// Per-cycle accumulators. The Ph values are pH×flow sums and the Load fields are
				// ion×flow sums. Step2 and Flow hold recirculated flow counted inside the existing
				// feed (before the pump). recirFlowSum totals recirculated concentrate, and
				// recirFlowAfterPump totals flow added on top of the feed (after the pump).
				double pass1to1Ph = 0.0;
				double pass2to1Ph = 0.0;
				double pass3to1Ph = 0.0;
				double pass2to2Ph = 0.0;
				double pass3to2Ph = 0.0;
				double pass1to1Flow = 0.0;
				double pass2to1Flow = 0.0;
				double pass3to1Flow = 0.0;
				double pass2to2Flow = 0.0;
				double pass3to2Flow = 0.0;
				_Feed pass1to1Load = default(_Feed);
				_Feed pass2to1Load = default(_Feed);
				_Feed pass3to1Load = default(_Feed);
				_Feed pass2to2Load = default(_Feed);
				_Feed pass3to2Load = default(_Feed);
				_Feed pass3to3Load = default(_Feed);
				double ratio1 = 0.0;
				double ratio2 = 0.0;
				double ratio3 = 0.0;
				double pass1to1Step2 = 0.0;
				double pass2to1Step2 = 0.0;
				double pass3to1Step2 = 0.0;
				double pass2to2Step2 = 0.0;
				double pass3to2Step2 = 0.0;
				double pass3to3Step2 = 0.0;
				double feedPh = 0.0;
				bool recirToPass1 = false;
				bool recirToPass2 = false;
				double recirFlowSum = 0.0;
				double recirFlowAfterPump = 0.0;
				// passIndex selects which pass's recirculation settings and export data each block
				// reads; it is reassigned before every block.
				int passIndex = 0;
				SoltaVo.beforeAfterPump pumpPosition = SoltaVo.beforeAfterPump.none;
				// Recirculation from pass 1 back to pass 1. A positive Permeate setting takes
				// precedence and the concentrate settings are then ignored. The permeate branches
				// fill Step2 and Flow but add nothing to recirFlowSum or recirFlowAfterPump and
				// leave pumpPosition unchanged.
				if (project.passList[passIndex].RecirculationInfo.UseRecirculation && project.passList[passIndex].RecirculationInfo.targetPassNumber == 1)
				{
					recirToPass1 = true;
					if (project.passList[passIndex].RecirculationInfo.Permeate > 0.0)
					{
						if (project.passList[passIndex].RecirculationInfo.PermeateValueType == SoltaVo.ValueType.percent)
						{
							// Percent permeate: recirculated flow = pass1Permeate × ratio / 100,
							// and each load = concentration × that flow. For example, Na 10,
							// pass1Permeate 100 and ratio 20 give a flow of 20 and an Na load of
							// 200.
							_Ioncomposition per = project.passExportList[passIndex].QFlowDataList[Enumerable.Count(project.passExportList[passIndex].QFlowDataList) - 1].Per;
							ratio1 = project.passList[passIndex].RecirculationInfo.Permeate;
							pass1to1Ph = per.pH * pass1Permeate * ratio1 / 100.0;
							pass1to1Load.NH4 = per.NH4 * pass1Permeate * ratio1 / 100.0;
							pass1to1Load.Na = per.Na * pass1Permeate * ratio1 / 100.0;
							pass1to1Load.K = per.K * pass1Permeate * ratio1 / 100.0;
							pass1to1Load.Mg = per.Mg * pass1Permeate * ratio1 / 100.0;
							pass1to1Load.Ca = per.Ca * pass1Permeate * ratio1 / 100.0;
							pass1to1Load.Sr = per.Sr * pass1Permeate * ratio1 / 100.0;
							pass1to1Load.Ba = per.Ba * pass1Permeate * ratio1 / 100.0;
							pass1to1Load.Fe = per.Fe * pass1Permeate * ratio1 / 100.0;
							pass1to1Load.F = per.F * pass1Permeate * ratio1 / 100.0;
							pass1to1Load.Cl = per.Cl * pass1Permeate * ratio1 / 100.0;
							pass1to1Load.SO4 = per.SO4 * pass1Permeate * ratio1 / 100.0;
							pass1to1Load.NO3 = per.NO3 * pass1Permeate * ratio1 / 100.0;
							pass1to1Load.Br = per.Br * pass1Permeate * ratio1 / 100.0;
							pass1to1Load.CO3 = per.CO3 * pass1Permeate * ratio1 / 100.0;
							pass1to1Load.HCO3 = per.HCO3 * pass1Permeate * ratio1 / 100.0;
							pass1to1Load.B = per.B * pass1Permeate * ratio1 / 100.0;
							pass1to1Load.PO4 = per.PO4 * pass1Permeate * ratio1 / 100.0;
							pass1to1Load.SiO2 = per.SiO2 * pass1Permeate * ratio1 / 100.0;
							pass1to1Load.TDS = per.TDS * pass1Permeate * ratio1 / 100.0;
							pass1to1Step2 = pass1Permeate * ratio1 / 100.0;
							pass1to1Flow = pass1Permeate * ratio1 / 100.0;
						}
						else
						{
							// Absolute permeate: the configured value is the recirculated flow
							// itself, so loads are concentration × value.
							_Ioncomposition per = project.passExportList[passIndex].QFlowDataList[Enumerable.Count(project.passExportList[passIndex].QFlowDataList) - 1].Per;
							ratio1 = project.passList[passIndex].RecirculationInfo.Permeate;
							pass1to1Ph = per.pH * ratio1;
							pass1to1Load.NH4 = per.NH4 * ratio1;
							pass1to1Load.Na = per.Na * ratio1;
							pass1to1Load.K = per.K * ratio1;
							pass1to1Load.Mg = per.Mg * ratio1;
							pass1to1Load.Ca = per.Ca * ratio1;
							pass1to1Load.Sr = per.Sr * ratio1;
							pass1to1Load.Ba = per.Ba * ratio1;
							pass1to1Load.Fe = per.Fe * ratio1;
							pass1to1Load.F = per.F * ratio1;
							pass1to1Load.Cl = per.Cl * ratio1;
							pass1to1Load.SO4 = per.SO4 * ratio1;
							pass1to1Load.NO3 = per.NO3 * ratio1;
							pass1to1Load.Br = per.Br * ratio1;
							pass1to1Load.CO3 = per.CO3 * ratio1;
							pass1to1Load.HCO3 = per.HCO3 * ratio1;
							pass1to1Load.B = per.B * ratio1;
							pass1to1Load.PO4 = per.PO4 * ratio1;
							pass1to1Load.SiO2 = per.SiO2 * ratio1;
							pass1to1Load.pH = per.pH * ratio1;
							pass1to1Load.TDS = per.TDS * ratio1;
							pass1to1Step2 = ratio1;
							pass1to1Flow = ratio1;
						}
					}
					else if (project.passList[passIndex].RecirculationInfo.ConcentrateValueType == SoltaVo.ValueType.percent)
					{
						// Percent concentrate: flow = Qc of the last QFlowDataList entry × ratio /
						// 100, added to recirFlowSum. For example, Qc 40 at 25 percent gives 10.
						// The loads use the concentrate composition of that same entry.
						_Ioncomposition conc = project.passExportList[passIndex].QFlowDataList[Enumerable.Count(project.passExportList[passIndex].QFlowDataList) - 1].Conc;
						ratio1 = project.passList[passIndex].RecirculationInfo.Concentrate;
						double recirFlow = project.passExportList[passIndex].QFlowDataList[Enumerable.Count(project.passExportList[passIndex].QFlowDataList) - 1].Qc * ratio1 / 100.0;
						recirFlowSum += recirFlow;
						pass1to1Ph = conc.pH * recirFlow;
						pass1to1Load.NH4 = conc.NH4 * recirFlow;
						pass1to1Load.Na = conc.Na * recirFlow;
						pass1to1Load.K = conc.K * recirFlow;
						pass1to1Load.Mg = conc.Mg * recirFlow;
						pass1to1Load.Ca = conc.Ca * recirFlow;
						pass1to1Load.Sr = conc.Sr * recirFlow;
						pass1to1Load.Ba = conc.Ba * recirFlow;
						pass1to1Load.Fe = conc.Fe * recirFlow;
						pass1to1Load.F = conc.F * recirFlow;
						pass1to1Load.Cl = conc.Cl * recirFlow;
						pass1to1Load.SO4 = conc.SO4 * recirFlow;
						pass1to1Load.NO3 = conc.NO3 * recirFlow;
						pass1to1Load.Br = conc.Br * recirFlow;
						pass1to1Load.CO3 = conc.CO3 * recirFlow;
						pass1to1Load.HCO3 = conc.HCO3 * recirFlow;
						pass1to1Load.B = conc.B * recirFlow;
						pass1to1Load.PO4 = conc.PO4 * recirFlow;
						pass1to1Load.SiO2 = conc.SiO2 * recirFlow;
						pass1to1Load.pH = conc.pH * recirFlow;
						pass1to1Load.TDS = conc.TDS * recirFlow;
						// Before the pump, the recirculated flow is treated as part of the
						// existing feed (Step2 and Flow) and is subtracted from the fresh share
						// later. After the pump, Step2 and Flow stay 0 and the flow goes to
						// recirFlowAfterPump, which enlarges the total feed and the divisor.
						if (project.passList[passIndex].RecirculationInfo.pumpBeforeAfter == SoltaVo.beforeAfterPump.before)
						{
							pumpPosition = SoltaVo.beforeAfterPump.before;
							pass1to1Step2 = recirFlow;
							pass1to1Flow = recirFlow;
						}
						else
						{
							pumpPosition = SoltaVo.beforeAfterPump.after;
							pass1to1Step2 = 0.0;
							pass1to1Flow = 0.0;
							recirFlowAfterPump += recirFlow;
						}
					}
					else
					{
						// Absolute concentrate: the configured value is the flow and is added to
						// recirFlowSum directly; the pump handling matches the percent case.
						_Ioncomposition conc = project.passExportList[passIndex].QFlowDataList[Enumerable.Count(project.passExportList[passIndex].QFlowDataList) - 1].Conc;
						ratio1 = project.passList[passIndex].RecirculationInfo.Concentrate;
						recirFlowSum += ratio1;
						pass1to1Ph = conc.pH * ratio1;
						pass1to1Load.NH4 = conc.NH4 * ratio1;
						pass1to1Load.Na = conc.Na * ratio1;
						pass1to1Load.K = conc.K * ratio1;
						pass1to1Load.Mg = conc.Mg * ratio1;
						pass1to1Load.Ca = conc.Ca * ratio1;
						pass1to1Load.Sr = conc.Sr * ratio1;
						pass1to1Load.Ba = conc.Ba * ratio1;
						pass1to1Load.Fe = conc.Fe * ratio1;
						pass1to1Load.F = conc.F * ratio1;
						pass1to1Load.Cl = conc.Cl * ratio1;
						pass1to1Load.SO4 = conc.SO4 * ratio1;
						pass1to1Load.NO3 = conc.NO3 * ratio1;
						pass1to1Load.Br = conc.Br * ratio1;
						pass1to1Load.CO3 = conc.CO3 * ratio1;
						pass1to1Load.HCO3 = conc.HCO3 * ratio1;
						pass1to1Load.B = conc.B * ratio1;
						pass1to1Load.PO4 = conc.PO4 * ratio1;
						pass1to1Load.SiO2 = conc.SiO2 * ratio1;
						pass1to1Load.pH = conc.pH * ratio1;
						pass1to1Load.TDS = conc.TDS * ratio1;
						if (project.passList[passIndex].RecirculationInfo.pumpBeforeAfter == SoltaVo.beforeAfterPump.before)
						{
							pumpPosition = SoltaVo.beforeAfterPump.before;
							pass1to1Step2 = ratio1;
							pass1to1Flow = ratio1;
						}
						else
						{
							pumpPosition = SoltaVo.beforeAfterPump.after;
							pass1to1Step2 = 0.0;
							pass1to1Flow = 0.0;
							recirFlowAfterPump += ratio1;
						}
					}
				}
				// Recirculation from pass 2 to pass 1, built exactly like the pass-1 block with
				// ratio2, pass2Permeate and pass 2's export data. The test also requires pass 2 to
				// be enabled.
				passIndex = 1;
				if (project.passList[passIndex].usePass && project.passList.Count > 1 && project.passList[passIndex].RecirculationInfo.UseRecirculation && project.passList[passIndex].RecirculationInfo.targetPassNumber == 1)
				{
					recirToPass1 = true;
					if (project.passList[passIndex].RecirculationInfo.Permeate > 0.0)
					{
						if (project.passList[passIndex].RecirculationInfo.PermeateValueType == SoltaVo.ValueType.percent)
						{
							_Ioncomposition per = project.passExportList[passIndex].QFlowDataList[Enumerable.Count(project.passExportList[passIndex].QFlowDataList) - 1].Per;
							ratio2 = project.passList[passIndex].RecirculationInfo.Permeate;
							pass2to1Ph = per.pH * pass2Permeate * ratio2 / 100.0;
							pass2to1Load.NH4 = per.NH4 * pass2Permeate * ratio2 / 100.0;
							pass2to1Load.Na = per.Na * pass2Permeate * ratio2 / 100.0;
							pass2to1Load.K = per.K * pass2Permeate * ratio2 / 100.0;
							pass2to1Load.Mg = per.Mg * pass2Permeate * ratio2 / 100.0;
							pass2to1Load.Ca = per.Ca * pass2Permeate * ratio2 / 100.0;
							pass2to1Load.Sr = per.Sr * pass2Permeate * ratio2 / 100.0;
							pass2to1Load.Ba = per.Ba * pass2Permeate * ratio2 / 100.0;
							pass2to1Load.Fe = per.Fe * pass2Permeate * ratio2 / 100.0;
							pass2to1Load.F = per.F * pass2Permeate * ratio2 / 100.0;
							pass2to1Load.Cl = per.Cl * pass2Permeate * ratio2 / 100.0;
							pass2to1Load.SO4 = per.SO4 * pass2Permeate * ratio2 / 100.0;
							pass2to1Load.NO3 = per.NO3 * pass2Permeate * ratio2 / 100.0;
							pass2to1Load.Br = per.Br * pass2Permeate * ratio2 / 100.0;
							pass2to1Load.CO3 = per.CO3 * pass2Permeate * ratio2 / 100.0;
							pass2to1Load.HCO3 = per.HCO3 * pass2Permeate * ratio2 / 100.0;
							pass2to1Load.B = per.B * pass2Permeate * ratio2 / 100.0;
							pass2to1Load.PO4 = per.PO4 * pass2Permeate * ratio2 / 100.0;
							pass2to1Load.SiO2 = per.SiO2 * pass2Permeate * ratio2 / 100.0;
							pass2to1Load.pH = per.pH * pass2Permeate * ratio2 / 100.0;
							pass2to1Load.TDS = per.TDS * pass2Permeate * ratio2 / 100.0;
							pass2to1Step2 = pass2Permeate * ratio2 / 100.0;
							pass2to1Flow = pass2Permeate * ratio2 / 100.0;
						}
						else
						{
							_Ioncomposition per = project.passExportList[passIndex].QFlowDataList[Enumerable.Count(project.passExportList[passIndex].QFlowDataList) - 1].Per;
							ratio2 = project.passList[passIndex].RecirculationInfo.Permeate;
							pass2to1Ph = per.pH * ratio2;
							pass2to1Load.NH4 = per.NH4 * ratio2;
							pass2to1Load.Na = per.Na * ratio2;
							pass2to1Load.K = per.K * ratio2;
							pass2to1Load.Mg = per.Mg * ratio2;
							pass2to1Load.Ca = per.Ca * ratio2;
							pass2to1Load.Sr = per.Sr * ratio2;
							pass2to1Load.Ba = per.Ba * ratio2;
							pass2to1Load.Fe = per.Fe * ratio2;
							pass2to1Load.F = per.F * ratio2;
							pass2to1Load.Cl = per.Cl * ratio2;
							pass2to1Load.SO4 = per.SO4 * ratio2;
							pass2to1Load.NO3 = per.NO3 * ratio2;
							pass2to1Load.Br = per.Br * ratio2;
							pass2to1Load.CO3 = per.CO3 * ratio2;
							pass2to1Load.HCO3 = per.HCO3 * ratio2;
							pass2to1Load.B = per.B * ratio2;
							pass2to1Load.PO4 = per.PO4 * ratio2;
							pass2to1Load.SiO2 = per.SiO2 * ratio2;
							pass2to1Load.pH = per.pH * ratio2;
							pass2to1Load.TDS = per.TDS * ratio2;
							pass2to1Step2 = ratio2;
							pass2to1Flow = ratio2;
						}
					}
					else if (project.passList[passIndex].RecirculationInfo.ConcentrateValueType == SoltaVo.ValueType.percent)
					{
						_Ioncomposition conc = project.passExportList[passIndex].QFlowDataList[Enumerable.Count(project.passExportList[passIndex].QFlowDataList) - 1].Conc;
						ratio2 = project.passList[passIndex].RecirculationInfo.Concentrate;
						double recirFlow = project.passExportList[passIndex].QFlowDataList[Enumerable.Count(project.passExportList[passIndex].QFlowDataList) - 1].Qc * ratio2 / 100.0;
						recirFlowSum += recirFlow;
						pass2to1Ph = conc.pH * recirFlow;
						pass2to1Load.NH4 = conc.NH4 * recirFlow;
						pass2to1Load.Na = conc.Na * recirFlow;
						pass2to1Load.K = conc.K * recirFlow;
						pass2to1Load.Mg = conc.Mg * recirFlow;
						pass2to1Load.Ca = conc.Ca * recirFlow;
						pass2to1Load.Sr = conc.Sr * recirFlow;
						pass2to1Load.Ba = conc.Ba * recirFlow;
						pass2to1Load.Fe = conc.Fe * recirFlow;
						pass2to1Load.F = conc.F * recirFlow;
						pass2to1Load.Cl = conc.Cl * recirFlow;
						pass2to1Load.SO4 = conc.SO4 * recirFlow;
						pass2to1Load.NO3 = conc.NO3 * recirFlow;
						pass2to1Load.Br = conc.Br * recirFlow;
						pass2to1Load.CO3 = conc.CO3 * recirFlow;
						pass2to1Load.HCO3 = conc.HCO3 * recirFlow;
						pass2to1Load.B = conc.B * recirFlow;
						pass2to1Load.PO4 = conc.PO4 * recirFlow;
						pass2to1Load.SiO2 = conc.SiO2 * recirFlow;
						pass2to1Load.pH = conc.pH * recirFlow;
						pass2to1Load.TDS = conc.TDS * recirFlow;
						if (project.passList[passIndex].RecirculationInfo.pumpBeforeAfter == SoltaVo.beforeAfterPump.before)
						{
							pumpPosition = SoltaVo.beforeAfterPump.before;
							pass2to1Step2 = recirFlow;
							pass2to1Flow = recirFlow;
						}
						else
						{
							pumpPosition = SoltaVo.beforeAfterPump.after;
							pass2to1Step2 = 0.0;
							pass2to1Flow = 0.0;
							recirFlowAfterPump += recirFlow;
						}
					}
					else
					{
						_Ioncomposition conc = project.passExportList[passIndex].QFlowDataList[Enumerable.Count(project.passExportList[passIndex].QFlowDataList) - 1].Conc;
						ratio2 = project.passList[passIndex].RecirculationInfo.Concentrate;
						recirFlowSum += ratio2;
						pass2to1Ph = conc.pH * ratio2;
						pass2to1Load.NH4 = conc.NH4 * ratio2;
						pass2to1Load.Na = conc.Na * ratio2;
						pass2to1Load.K = conc.K * ratio2;
						pass2to1Load.Mg = conc.Mg * ratio2;
						pass2to1Load.Ca = conc.Ca * ratio2;
						pass2to1Load.Sr = conc.Sr * ratio2;
						pass2to1Load.Ba = conc.Ba * ratio2;
						pass2to1Load.Fe = conc.Fe * ratio2;
						pass2to1Load.F = conc.F * ratio2;
						pass2to1Load.Cl = conc.Cl * ratio2;
						pass2to1Load.SO4 = conc.SO4 * ratio2;
						pass2to1Load.NO3 = conc.NO3 * ratio2;
						pass2to1Load.Br = conc.Br * ratio2;
						pass2to1Load.CO3 = conc.CO3 * ratio2;
						pass2to1Load.HCO3 = conc.HCO3 * ratio2;
						pass2to1Load.B = conc.B * ratio2;
						pass2to1Load.PO4 = conc.PO4 * ratio2;
						pass2to1Load.SiO2 = conc.SiO2 * ratio2;
						pass2to1Load.pH = conc.pH * ratio2;
						pass2to1Load.TDS = conc.TDS * ratio2;
						if (project.passList[passIndex].RecirculationInfo.pumpBeforeAfter == SoltaVo.beforeAfterPump.before)
						{
							pumpPosition = SoltaVo.beforeAfterPump.before;
							pass2to1Step2 = ratio2;
							pass2to1Flow = ratio2;
						}
						else
						{
							pumpPosition = SoltaVo.beforeAfterPump.after;
							pass2to1Step2 = 0.0;
							pass2to1Flow = 0.0;
							recirFlowAfterPump += ratio2;
						}
					}
				}
				// Recirculation from pass 3 to pass 1, same scheme with ratio3 and pass 3's data.
				// pumpPosition is shared by all three source blocks, so the last block that sets
				// it decides the blending formula used below.
				passIndex = 2;
				if (project.passList.Count > 2 && project.passList[passIndex].RecirculationInfo.UseRecirculation && project.passList[passIndex].RecirculationInfo.targetPassNumber == 1)
				{
					recirToPass1 = true;
					if (project.passList[passIndex].RecirculationInfo.Permeate > 0.0)
					{
						if (project.passList[passIndex].RecirculationInfo.PermeateValueType == SoltaVo.ValueType.percent)
						{
							_Ioncomposition per = project.passExportList[passIndex].QFlowDataList[Enumerable.Count(project.passExportList[passIndex].QFlowDataList) - 1].Per;
							ratio3 = project.passList[passIndex].RecirculationInfo.Permeate;
							pass3to1Ph = per.pH * pass3Permeate * ratio3 / 100.0;
							pass3to1Load.NH4 = per.NH4 * pass3Permeate * ratio3 / 100.0;
							pass3to1Load.Na = per.Na * pass3Permeate * ratio3 / 100.0;
							pass3to1Load.K = per.K * pass3Permeate * ratio3 / 100.0;
							pass3to1Load.Mg = per.Mg * pass3Permeate * ratio3 / 100.0;
							pass3to1Load.Ca = per.Ca * pass3Permeate * ratio3 / 100.0;
							pass3to1Load.Sr = per.Sr * pass3Permeate * ratio3 / 100.0;
							pass3to1Load.Ba = per.Ba * pass3Permeate * ratio3 / 100.0;
							pass3to1Load.Fe = per.Fe * pass3Permeate * ratio3 / 100.0;
							pass3to1Load.F = per.F * pass3Permeate * ratio3 / 100.0;
							pass3to1Load.Cl = per.Cl * pass3Permeate * ratio3 / 100.0;
							pass3to1Load.SO4 = per.SO4 * pass3Permeate * ratio3 / 100.0;
							pass3to1Load.NO3 = per.NO3 * pass3Permeate * ratio3 / 100.0;
							pass3to1Load.Br = per.Br * pass3Permeate * ratio3 / 100.0;
							pass3to1Load.CO3 = per.CO3 * pass3Permeate * ratio3 / 100.0;
							pass3to1Load.HCO3 = per.HCO3 * pass3Permeate * ratio3 / 100.0;
							pass3to1Load.B = per.B * pass3Permeate * ratio3 / 100.0;
							pass3to1Load.PO4 = per.PO4 * pass3Permeate * ratio3 / 100.0;
							pass3to1Load.SiO2 = per.SiO2 * pass3Permeate * ratio3 / 100.0;
							pass3to1Load.pH = per.pH * pass3Permeate * ratio3 / 100.0;
							pass3to1Load.TDS = per.TDS * pass3Permeate * ratio3 / 100.0;
							pass3to1Step2 = pass3Permeate * ratio3 / 100.0;
							pass3to1Flow = pass3Permeate * ratio3 / 100.0;
						}
						else
						{
							_Ioncomposition per = project.passExportList[passIndex].QFlowDataList[Enumerable.Count(project.passExportList[passIndex].QFlowDataList) - 1].Per;
							ratio3 = project.passList[passIndex].RecirculationInfo.Permeate;
							pass3to1Ph = per.pH * ratio3;
							pass3to1Load.NH4 = per.NH4 * ratio3;
							pass3to1Load.Na = per.Na * ratio3;
							pass3to1Load.K = per.K * ratio3;
							pass3to1Load.Mg = per.Mg * ratio3;
							pass3to1Load.Ca = per.Ca * ratio3;
							pass3to1Load.Sr = per.Sr * ratio3;
							pass3to1Load.Ba = per.Ba * ratio3;
							pass3to1Load.Fe = per.Fe * ratio3;
							pass3to1Load.F = per.F * ratio3;
							pass3to1Load.Cl = per.Cl * ratio3;
							pass3to1Load.SO4 = per.SO4 * ratio3;
							pass3to1Load.NO3 = per.NO3 * ratio3;
							pass3to1Load.Br = per.Br * ratio3;
							pass3to1Load.CO3 = per.CO3 * ratio3;
							pass3to1Load.HCO3 = per.HCO3 * ratio3;
							pass3to1Load.B = per.B * ratio3;
							pass3to1Load.PO4 = per.PO4 * ratio3;
							pass3to1Load.SiO2 = per.SiO2 * ratio3;
							pass3to1Load.TDS = per.TDS * ratio3;
							pass3to1Step2 = ratio3;
							pass3to1Flow = ratio3;
						}
					}
					else if (project.passList[passIndex].RecirculationInfo.ConcentrateValueType == SoltaVo.ValueType.percent)
					{
						_Ioncomposition conc = project.passExportList[passIndex].QFlowDataList[Enumerable.Count(project.passExportList[passIndex].QFlowDataList) - 1].Conc;
						ratio3 = project.passList[passIndex].RecirculationInfo.Concentrate;
						double recirFlow = project.passExportList[passIndex].QFlowDataList[Enumerable.Count(project.passExportList[passIndex].QFlowDataList) - 1].Qc * ratio3 / 100.0;
						recirFlowSum += recirFlow;
						pass3to1Ph = conc.pH * recirFlow;
						pass3to1Load.NH4 = conc.NH4 * recirFlow;
						pass3to1Load.Na = conc.Na * recirFlow;
						pass3to1Load.K = conc.K * recirFlow;
						pass3to1Load.Mg = conc.Mg * recirFlow;
						pass3to1Load.Ca = conc.Ca * recirFlow;
						pass3to1Load.Sr = conc.Sr * recirFlow;
						pass3to1Load.Ba = conc.Ba * recirFlow;
						pass3to1Load.Fe = conc.Fe * recirFlow;
						pass3to1Load.F = conc.F * recirFlow;
						pass3to1Load.Cl = conc.Cl * recirFlow;
						pass3to1Load.SO4 = conc.SO4 * recirFlow;
						pass3to1Load.NO3 = conc.NO3 * recirFlow;
						pass3to1Load.Br = conc.Br * recirFlow;
						pass3to1Load.CO3 = conc.CO3 * recirFlow;
						pass3to1Load.HCO3 = conc.HCO3 * recirFlow;
						pass3to1Load.B = conc.B * recirFlow;
						pass3to1Load.PO4 = conc.PO4 * recirFlow;
						pass3to1Load.SiO2 = conc.SiO2 * recirFlow;
						pass3to1Load.pH = conc.pH * recirFlow;
						pass3to1Load.TDS = conc.TDS * recirFlow;
						if (project.passList[passIndex].RecirculationInfo.pumpBeforeAfter == SoltaVo.beforeAfterPump.before)
						{
							pumpPosition = SoltaVo.beforeAfterPump.before;
							pass3to1Step2 = recirFlow;
							pass3to1Flow = recirFlow;
						}
						else
						{
							pumpPosition = SoltaVo.beforeAfterPump.after;
							pass3to1Step2 = 0.0;
							pass3to1Flow = 0.0;
							recirFlowAfterPump += recirFlow;
						}
					}
					else
					{
						_Ioncomposition conc = project.passExportList[passIndex].QFlowDataList[Enumerable.Count(project.passExportList[passIndex].QFlowDataList) - 1].Conc;
						ratio3 = project.passList[passIndex].RecirculationInfo.Concentrate;
						recirFlowSum += ratio3;
						pass3to1Ph = conc.pH * ratio3;
						pass3to1Load.NH4 = conc.NH4 * ratio3;
						pass3to1Load.Na = conc.Na * ratio3;
						pass3to1Load.K = conc.K * ratio3;
						pass3to1Load.Mg = conc.Mg * ratio3;
						pass3to1Load.Ca = conc.Ca * ratio3;
						pass3to1Load.Sr = conc.Sr * ratio3;
						pass3to1Load.Ba = conc.Ba * ratio3;
						pass3to1Load.Fe = conc.Fe * ratio3;
						pass3to1Load.F = conc.F * ratio3;
						pass3to1Load.Cl = conc.Cl * ratio3;
						pass3to1Load.SO4 = conc.SO4 * ratio3;
						pass3to1Load.NO3 = conc.NO3 * ratio3;
						pass3to1Load.Br = conc.Br * ratio3;
						pass3to1Load.CO3 = conc.CO3 * ratio3;
						pass3to1Load.HCO3 = conc.HCO3 * ratio3;
						pass3to1Load.B = conc.B * ratio3;
						pass3to1Load.PO4 = conc.PO4 * ratio3;
						pass3to1Load.SiO2 = conc.SiO2 * ratio3;
						pass3to1Load.pH = conc.pH * ratio3;
						pass3to1Load.TDS = conc.TDS * ratio3;
						if (project.passList[passIndex].RecirculationInfo.pumpBeforeAfter == SoltaVo.beforeAfterPump.before)
						{
							pumpPosition = SoltaVo.beforeAfterPump.before;
							pass3to1Step2 = ratio3;
							pass3to1Flow = ratio3;
						}
						else
						{
							pumpPosition = SoltaVo.beforeAfterPump.after;
							pass3to1Step2 = 0.0;
							pass3to1Flow = 0.0;
							recirFlowAfterPump += ratio3;
						}
					}
				}
				// Pass-1 totals start from the first-run permeate and recovery with feed and
				// concentrate at 0. Flowrate receives all four by ref, and totalFeed is read
				// afterwards as the pass-1 feed used in the before-pump blend.
				double totalPermeate = pass1Permeate;
				double totalRecovery = pass1Recovery;
				double totalFeed = 0.0;
				double totalConcentrate = 0.0;
				// Console output only; the printed values are not used further.
				Console.WriteLine(string.Format("_global_Total_F:{0}/pass1to1_step2:{1}/pass2to1_step2:{2}/pass3to1_step2:{3}", new object[]
				{
					pass1Feed,
					pass1to1Step2,
					pass2to1Step2,
					pass3to1Step2
				}));
				Console.WriteLine(string.Format("Total_P:{0}/Rec:{1}/Total_F:{2}/Total_C:{3}", new object[]
				{
					totalPermeate,
					totalRecovery,
					totalFeed,
					totalConcentrate
				}));
				// Flowrate fills the totals from the permeate and recovery passed in; totalFeed
				// after this call is the divisor of the before-pump blend.
				SoltaVo.Q_Functions.Flowrate(ref totalPermeate, ref totalRecovery, ref totalFeed, ref totalConcentrate);
				Console.WriteLine(string.Format("Total_P:{0}/Rec:{1}/Total_F:{2}/Total_C:{3}", new object[]
				{
					totalPermeate,
					totalRecovery,
					totalFeed,
					totalConcentrate
				}));
				// Only when some pass recirculates into pass 1 is its feed re-blended. Otherwise
				// the raw pass-1 feed and the design pH are used unchanged.
				if (recirToPass1)
				{
					// Before-pump mass balance: concentration = (recirculated loads + (totalFeed −
					// recirFlowSum) × feed1 concentration) / totalFeed. For example, totalFeed
					// 100, recirFlowSum 10, feed1 Na 500 and a recirculated Na load of 10×800 =
					// 8000 give (8000 + 90×500) / 100 = 530. TDS is set to 0 here.
					if (pumpPosition == SoltaVo.beforeAfterPump.before)
					{
						Console.WriteLine();
						Console.WriteLine();
						Console.WriteLine("pass1 pump 전후:" + pumpPosition.ToString());
						// feedPh blends the design-condition pH with the recirculated pH×flow
						// terms, while passFeed.pH below blends feed1.pH with the recirculated pH
						// loads.
						feedPh = (pass1to1Ph + pass2to1Ph + pass3to1Ph + (totalFeed - recirFlowSum) * _Project.DesignCondition.ph) / totalFeed;
						Console.WriteLine("pH:" + feedPh.ToString());
						Console.WriteLine();
						Console.WriteLine();
						Console.WriteLine();
						Console.WriteLine();
						passFeed.TDS = 0.0;
						passFeed.NH4 = (pass1to1Load.NH4 + pass2to1Load.NH4 + pass3to1Load.NH4 + (totalFeed - recirFlowSum) * feed1.NH4) / totalFeed;
						passFeed.Na = (pass1to1Load.Na + pass2to1Load.Na + pass3to1Load.Na + (totalFeed - recirFlowSum) * feed1.Na) / totalFeed;
						passFeed.K = (pass1to1Load.K + pass2to1Load.K + pass3to1Load.K + (totalFeed - recirFlowSum) * feed1.K) / totalFeed;
						passFeed.Mg = (pass1to1Load.Mg + pass2to1Load.Mg + pass3to1Load.Mg + (totalFeed - recirFlowSum) * feed1.Mg) / totalFeed;
						passFeed.Ca = (pass1to1Load.Ca + pass2to1Load.Ca + pass3to1Load.Ca + (totalFeed - recirFlowSum) * feed1.Ca) / totalFeed;
						passFeed.Sr = (pass1to1Load.Sr + pass2to1Load.Sr + pass3to1Load.Sr + (totalFeed - recirFlowSum) * feed1.Sr) / totalFeed;
						passFeed.Ba = (pass1to1Load.Ba + pass2to1Load.Ba + pass3to1Load.Ba + (totalFeed - recirFlowSum) * feed1.Ba) / totalFeed;
						passFeed.Fe = (pass1to1Load.Fe + pass2to1Load.Fe + pass3to1Load.Fe + (totalFeed - recirFlowSum) * feed1.Fe) / totalFeed;
						passFeed.F = (pass1to1Load.F + pass2to1Load.F + pass3to1Load.F + (totalFeed - recirFlowSum) * feed1.F) / totalFeed;
						passFeed.Cl = (pass1to1Load.Cl + pass2to1Load.Cl + pass3to1Load.Cl + (totalFeed - recirFlowSum) * feed1.Cl) / totalFeed;
						passFeed.SO4 = (pass1to1Load.SO4 + pass2to1Load.SO4 + pass3to1Load.SO4 + (totalFeed - recirFlowSum) * feed1.SO4) / totalFeed;
						passFeed.NO3 = (pass1to1Load.NO3 + pass2to1Load.NO3 + pass3to1Load.NO3 + (totalFeed - recirFlowSum) * feed1.NO3) / totalFeed;
						passFeed.Br = (pass1to1Load.Br + pass2to1Load.Br + pass3to1Load.Br + (totalFeed - recirFlowSum) * feed1.Br) / totalFeed;
						passFeed.CO3 = (pass1to1Load.CO3 + pass2to1Load.CO3 + pass3to1Load.CO3 + (totalFeed - recirFlowSum) * feed1.CO3) / totalFeed;
						passFeed.HCO3 = (pass1to1Load.HCO3 + pass2to1Load.HCO3 + pass3to1Load.HCO3 + (totalFeed - recirFlowSum) * feed1.HCO3) / totalFeed;
						passFeed.B = (pass1to1Load.B + pass2to1Load.B + pass3to1Load.B + (totalFeed - recirFlowSum) * feed1.B) / totalFeed;
						passFeed.PO4 = (pass1to1Load.PO4 + pass2to1Load.PO4 + pass3to1Load.PO4 + (totalFeed - recirFlowSum) * feed1.PO4) / totalFeed;
						passFeed.SiO2 = (pass1to1Load.SiO2 + pass2to1Load.SiO2 + pass3to1Load.SiO2 + (totalFeed - recirFlowSum) * feed1.SiO2) / totalFeed;
						passFeed.pH = (pass1to1Load.pH + pass2to1Load.pH + pass3to1Load.pH + (totalFeed - recirFlowSum) * feed1.pH) / totalFeed;
					}
					else
					{
						// After-pump mass balance: the fresh share (pass1Feed minus before-pump
						// flows) at the adjusted pass-1 feed composition, plus the recirculated
						// loads, divided by pass1Feed plus the after-pump flow. For example,
						// pass1Feed 100, after-pump flow 10, Na load 8000 and adjFeed1 Na 500 give
						// (8000 + 100×500) / 110 ≈ 527.3.
						feedPh = (pass1to1Ph + pass2to1Ph + pass3to1Ph + (pass1Feed - pass1to1Flow - pass2to1Flow - pass3to1Flow) * _Project.DesignCondition.ph) / (pass1Feed + recirFlowSum);
						passFeed.NH4 = (pass1to1Load.NH4 + pass2to1Load.NH4 + pass3to1Load.NH4 + (pass1Feed - pass1to1Step2 - pass2to1Step2 - pass3to1Step2) * adjFeed1.NH4) / (pass1Feed + recirFlowSum);
						passFeed.Na = (pass1to1Load.Na + pass2to1Load.Na + pass3to1Load.Na + (pass1Feed - pass1to1Step2 - pass2to1Step2 - pass3to1Step2) * adjFeed1.Na) / (pass1Feed + recirFlowAfterPump);
						passFeed.K = (pass1to1Load.K + pass2to1Load.K + pass3to1Load.K + (pass1Feed - pass1to1Step2 - pass2to1Step2 - pass3to1Step2) * adjFeed1.K) / (pass1Feed + recirFlowAfterPump);
						passFeed.Mg = (pass1to1Load.Mg + pass2to1Load.Mg + pass3to1Load.Mg + (pass1Feed - pass1to1Step2 - pass2to1Step2 - pass3to1Step2) * adjFeed1.Mg) / (pass1Feed + recirFlowAfterPump);
						passFeed.Ca = (pass1to1Load.Ca + pass2to1Load.Ca + pass3to1Load.Ca + (pass1Feed - pass1to1Step2 - pass2to1Step2 - pass3to1Step2) * adjFeed1.Ca) / (pass1Feed + recirFlowAfterPump);
						passFeed.Sr = (pass1to1Load.Sr + pass2to1Load.Sr + pass3to1Load.Sr + (pass1Feed - pass1to1Step2 - pass2to1Step2 - pass3to1Step2) * adjFeed1.Sr) / (pass1Feed + recirFlowAfterPump);
						passFeed.Ba = (pass1to1Load.Ba + pass2to1Load.Ba + pass3to1Load.Ba + (pass1Feed - pass1to1Step2 - pass2to1Step2 - pass3to1Step2) * adjFeed1.Ba) / (pass1Feed + recirFlowAfterPump);
						passFeed.Fe = (pass1to1Load.Fe + pass2to1Load.Fe + pass3to1Load.Fe + (pass1Feed - pass1to1Step2 - pass2to1Step2 - pass3to1Step2) * adjFeed1.Fe) / (pass1Feed + recirFlowAfterPump);
						passFeed.F = (pass1to1Load.F + pass2to1Load.F + pass3to1Load.F + (pass1Feed - pass1to1Step2 - pass2to1Step2 - pass3to1Step2) * adjFeed1.F) / (pass1Feed + recirFlowAfterPump);
						passFeed.Cl = (pass1to1Load.Cl + pass2to1Load.Cl + pass3to1Load.Cl + (pass1Feed - pass1to1Step2 - pass2to1Step2 - pass3to1Step2) * adjFeed1.Cl) / (pass1Feed + recirFlowAfterPump);
						passFeed.SO4 = (pass1to1Load.SO4 + pass2to1Load.SO4 + pass3to1Load.SO4 + (pass1Feed - pass1to1Step2 - pass2to1Step2 - pass3to1Step2) * adjFeed1.SO4) / (pass1Feed + recirFlowAfterPump);
						passFeed.NO3 = (pass1to1Load.NO3 + pass2to1Load.NO3 + pass3to1Load.NO3 + (pass1Feed - pass1to1Step2 - pass2to1Step2 - pass3to1Step2) * adjFeed1.NO3) / (pass1Feed + recirFlowAfterPump);
						passFeed.Br = (pass1to1Load.Br + pass2to1Load.Br + pass3to1Load.Br + (pass1Feed - pass1to1Step2 - pass2to1Step2 - pass3to1Step2) * adjFeed1.Br) / (pass1Feed + recirFlowAfterPump);
						passFeed.CO3 = (pass1to1Load.CO3 + pass2to1Load.CO3 + pass3to1Load.CO3 + (pass1Feed - pass1to1Step2 - pass2to1Step2 - pass3to1Step2) * adjFeed1.CO3) / (pass1Feed + recirFlowAfterPump);
						passFeed.HCO3 = (pass1to1Load.HCO3 + pass2to1Load.HCO3 + pass3to1Load.HCO3 + (pass1Feed - pass1to1Step2 - pass2to1Step2 - pass3to1Step2) * adjFeed1.HCO3) / (pass1Feed + recirFlowAfterPump);
						passFeed.B = (pass1to1Load.B + pass2to1Load.B + pass3to1Load.B + (pass1Feed - pass1to1Step2 - pass2to1Step2 - pass3to1Step2) * adjFeed1.B) / (pass1Feed + recirFlowAfterPump);
						passFeed.PO4 = (pass1to1Load.PO4 + pass2to1Load.PO4 + pass3to1Load.PO4 + (pass1Feed - pass1to1Step2 - pass2to1Step2 - pass3to1Step2) * adjFeed1.PO4) / (pass1Feed + recirFlowAfterPump);
						passFeed.SiO2 = (pass1to1Load.SiO2 + pass2to1Load.SiO2 + pass3to1Load.SiO2 + (pass1Feed - pass1to1Step2 - pass2to1Step2 - pass3to1Step2) * adjFeed1.SiO2) / (pass1Feed + recirFlowAfterPump);
						passFeed.pH = (pass1to1Load.pH + pass2to1Load.pH + pass3to1Load.pH + (pass1Feed - pass1to1Step2 - pass2to1Step2 - pass3to1Step2) * adjFeed1.pH) / (pass1Feed + recirFlowAfterPump);
						passFeed.TDS = (pass1to1Load.TDS + pass2to1Load.TDS + pass3to1Load.TDS + (pass1Feed - pass1to1Step2 - pass2to1Step2 - pass3to1Step2) * adjFeed1.TDS) / (pass1Feed + recirFlowAfterPump);
					}
				}
				else
				{
					// Without recirculation into pass 1, the feed is the first run's pass-1 feed
					// and the pH is the design condition pH.
					feedPh = project.DesignCondition.ph;
					passFeed = feed1;
					Console.WriteLine(string.Join(Environment.NewLine, Q_Math.PrintProperties(passFeed)));
				}
				Console.WriteLine("Recirculation에 들어간 1pass의  Feed print===");
				Console.WriteLine(string.Join(Environment.NewLine, Q_Math.PrintProperties(passFeed)));
				Console.WriteLine("<pH>:" + feedPh.ToString());
				Console.WriteLine("Total_P:" + totalPermeate.ToString());
				Console.WriteLine("Rec:" + totalRecovery.ToString());
				Console.WriteLine("Total_F:" + totalFeed.ToString());
				Console.WriteLine("Total_C:" + totalConcentrate.ToString());
				// Pass 1 is calculated with no simple split. The same variable then carries the
				// pass-1 split ratio into the pass-2 and pass-3 calls.
				double simpleSplitRatio = 0.0;
				Console.WriteLine("simpleSplit_Ratio:" + simpleSplitRatio.ToString());
				double blendingApply = 0.0;
				double partialSplit = 0.0;
				// Pass-1 total feed is the first-run feed plus any after-pump recirculation;
				// permeate is kept, and recovery and concentrate are cleared for Flowrate to fill.
				totalPermeate = pass1Permeate;
				totalRecovery = 0.0;
				totalFeed = pass1Feed + recirFlowAfterPump;
				totalConcentrate = 0.0;
				SoltaVo.Q_Functions.Flowrate(ref totalPermeate, ref totalRecovery, ref totalFeed, ref totalConcentrate);
				// This Q_Calculate overload recalculates pass 1 of the copy with the blended feed
				// and pH. It returns the adjusted feed, permeate, concentrate and flows through
				// the ref arguments. An error ends the whole run the same way as in the first
				// pass.
				if (new SoltaVo.Q_Calculate(ref recirAdjFeed1, ref blendingApply, ref partialSplit, ref recirPer1, ref recirConc1, ref recirPermeate1, ref recirConcentrate1, ref project, 0, passFeed, feedPh, totalPermeate, totalRecovery, totalFeed, totalConcentrate, simpleSplitRatio, cycle, cycleCount)._IsCalculateError)
				{
					clearResult();
					new Thread(new ThreadStart(hideloading)).Start();
					return;
				}
				// The pass-1 recirculated concentrate flow is stored for the flow diagram, and
				// both sums are cleared so the pass-2 blocks start from zero.
				project.passList[0].RecirFlow_for_PFD = recirFlowSum;
				recirFlowSum = 0.0;
				recirFlowAfterPump = 0.0;
				// Pass-2 totals use pass 2's stored recovery. The default feed is pass 1's
				// totalPermeate as left by the Flowrate call before the pass-1 calculation.
				totalRecovery = project.passList[1].Recovery;
				totalFeed = totalPermeate;
				simpleSplitRatio = 0.0;
				// The simple-split gate reads _Project, but the values come from the copy.
				// Percent: the remaining fraction of pass-1 permeate feeds pass 2, so 80 at 25
				// percent gives 60.
				if (_Project.passList[0].PermeateSplitInfo.Simple > 0.0)
				{
					if (project.passList[0].PermeateSplitInfo.SimpleValueType == SoltaVo.ValueType.percent)
					{
						simpleSplitRatio = project.passList[0].PermeateSplitInfo.Simple;
						totalFeed = project.passList[0].PermeateFlow * (1.0 - simpleSplitRatio / 100.0);
						Console.WriteLine("Total_F:" + totalFeed.ToString());
					}
					else
					{
						// An absolute split is turned into a percentage of pass-1 permeate first.
						// For example, Simple 20 with PermeateFlow 80 gives 25 percent and a feed
						// of 60. A PermeateFlow of 0 makes the division non-finite.
						simpleSplitRatio = project.passList[0].PermeateSplitInfo.Simple * 100.0 / project.passList[0].PermeateFlow;
						totalFeed = project.passList[0].PermeateFlow * (1.0 - simpleSplitRatio / 100.0);
						Console.WriteLine("Total_F:" + totalFeed.ToString());
					}
				}
				Console.WriteLine("simple split Ratio =" + simpleSplitRatio.ToString());
				// A partial split replaces the feed with pass-1 permeate minus the split flow. For
				// example, 80 with 10 percent gives 72, and an absolute 5 gives 75.
				if (project.passList[0].PermeateSplitInfo.Partial > 0.0)
				{
					double permeateFlow = project.passList[0].PermeateFlow;
					double splitFlow = 0.0;
					if (project.passList[0].PermeateSplitInfo.PartialValueType == SoltaVo.ValueType.percent)
					{
						splitFlow = permeateFlow * (project.passList[0].PermeateSplitInfo.Partial / 100.0);
					}
					else
					{
						splitFlow = project.passList[0].PermeateSplitInfo.Partial;
					}
					totalFeed = permeateFlow - splitFlow;
				}
				// Permeate and concentrate are cleared so that Flowrate fills them from the
				// recovery and feed set above.
				totalPermeate = 0.0;
				totalConcentrate = 0.0;
				Console.WriteLine(string.Format("Total_P:{0}/Rec:{1}/Total_F:{2}/Total_C:{3}", new object[]
				{
					totalPermeate,
					totalRecovery,
					totalFeed,
					totalConcentrate
				}));
				SoltaVo.Q_Functions.Flowrate(ref totalPermeate, ref totalRecovery, ref totalFeed, ref totalConcentrate);
				Console.WriteLine(string.Format("Total_P:{0}/Rec:{1}/Total_F:{2}/Total_C:{3}", new object[]
				{
					totalPermeate,
					totalRecovery,
					totalFeed,
					totalConcentrate
				}));
				// Pass 2 is recalculated only when enabled. Otherwise pass 2 is skipped, and its
				// diagram flow is still set to the (zeroed) recirFlowSum.
				if (project.passList[1].usePass)
				{
					if (project.passList.Count > 1 && project.passList[1].usePass)
					{
						SoltaVo.beforeAfterPump pass2PumpPosition = SoltaVo.beforeAfterPump.none;
						passIndex = 1;
						// Recirculation from pass 2 back to pass 2, with the same precedence and
						// pump rules as the pass-1 blocks but with pass2PumpPosition.
						if (project.passList.Count > 1 && project.passList[passIndex].RecirculationInfo.UseRecirculation && project.passList[passIndex].RecirculationInfo.targetPassNumber == 2)
						{
							recirToPass2 = true;
							if (project.passList[passIndex].RecirculationInfo.Permeate > 0.0)
							{
								if (project.passList[passIndex].RecirculationInfo.PermeateValueType == SoltaVo.ValueType.percent)
								{
									_Ioncomposition per = project.passExportList[passIndex].QFlowDataList[Enumerable.Count(project.passExportList[passIndex].QFlowDataList) - 1].Per;
									ratio2 = project.passList[passIndex].RecirculationInfo.Permeate;
									pass2to2Ph = per.pH * pass2Permeate * ratio2 / 100.0;
									pass2to2Load.NH4 = per.NH4 * pass2Permeate * ratio2 / 100.0;
									pass2to2Load.Na = per.Na * pass2Permeate * ratio2 / 100.0;
									pass2to2Load.K = per.K * pass2Permeate * ratio2 / 100.0;
									pass2to2Load.Mg = per.Mg * pass2Permeate * ratio2 / 100.0;
									pass2to2Load.Ca = per.Ca * pass2Permeate * ratio2 / 100.0;
									pass2to2Load.Sr = per.Sr * pass2Permeate * ratio2 / 100.0;
									pass2to2Load.Ba = per.Ba * pass2Permeate * ratio2 / 100.0;
									pass2to2Load.Fe = per.Fe * pass2Permeate * ratio2 / 100.0;
									pass2to2Load.Cl = per.Cl * pass2Permeate * ratio2 / 100.0;
									pass2to2Load.SO4 = per.SO4 * pass2Permeate * ratio2 / 100.0;
									pass2to2Load.NO3 = per.NO3 * pass2Permeate * ratio2 / 100.0;
									pass2to2Load.Br = per.Br * pass2Permeate * ratio2 / 100.0;
									pass2to2Load.CO3 = per.CO3 * pass2Permeate * ratio2 / 100.0;
									pass2to2Load.HCO3 = per.HCO3 * pass2Permeate * ratio2 / 100.0;
									pass2to2Load.B = per.B * pass2Permeate * ratio2 / 100.0;
									pass2to2Load.PO4 = per.PO4 * pass2Permeate * ratio2 / 100.0;
									pass2to2Load.SiO2 = per.SiO2 * pass2Permeate * ratio2 / 100.0;
									pass2to2Load.pH = per.pH * pass2Permeate * ratio2 / 100.0;
									pass2to2Load.TDS = per.TDS * pass2Permeate * ratio2 / 100.0;
									pass2to2Step2 = pass2Permeate * ratio2 / 100.0;
									pass2to2Flow = pass2Permeate * ratio2 / 100.0;
								}
								else
								{
									// The absolute-permeate case takes the composition from the
									// export's total permeate (TPer), replacing the value first
									// read from the last QFlowDataList entry.
									_Ioncomposition per = project.passExportList[passIndex].QFlowDataList[Enumerable.Count(project.passExportList[passIndex].QFlowDataList) - 1].Per;
									per = project.passExportList[passIndex].TPer;
									ratio2 = project.passList[passIndex].RecirculationInfo.Permeate;
									pass2to2Ph = per.pH * ratio2;
									pass2to2Load.NH4 = per.NH4 * ratio2;
									pass2to2Load.Na = per.Na * ratio2;
									pass2to2Load.K = per.K * ratio2;
									pass2to2Load.Mg = per.Mg * ratio2;
									pass2to2Load.Ca = per.Ca * ratio2;
									pass2to2Load.Sr = per.Sr * ratio2;
									pass2to2Load.Ba = per.Ba * ratio2;
									pass2to2Load.Fe = per.Fe * ratio2;
									pass2to2Load.Cl = per.Cl * ratio2;
									Console.WriteLine(string.Format("R_ratio_2:{0}/Per__.Cl:{1}/pass2to2_step1.Cl:{2}", ratio2, per.Cl, pass2to2Load.Cl));
									pass2to2Load.SO4 = per.SO4 * ratio2;
									pass2to2Load.NO3 = per.NO3 * ratio2;
									pass2to2Load.Br = per.Br * ratio2;
									pass2to2Load.CO3 = per.CO3 * ratio2;
									pass2to2Load.HCO3 = per.HCO3 * ratio2;
									pass2to2Load.B = per.B * ratio2;
									pass2to2Load.PO4 = per.PO4 * ratio2;
									pass2to2Load.SiO2 = per.SiO2 * ratio2;
									pass2to2Load.pH = per.pH * ratio2;
									pass2to2Load.TDS = per.TDS * ratio2;
									pass2to2Step2 = ratio2;
									pass2to2Flow = ratio2;
								}
							}
							else if (project.passList[passIndex].RecirculationInfo.ConcentrateValueType == SoltaVo.ValueType.percent)
							{
								_Ioncomposition conc = project.passExportList[passIndex].QFlowDataList[Enumerable.Count(project.passExportList[passIndex].QFlowDataList) - 1].Conc;
								ratio2 = project.passList[passIndex].RecirculationInfo.Concentrate;
								double recirFlow = project.passExportList[passIndex].QFlowDataList[Enumerable.Count(project.passExportList[passIndex].QFlowDataList) - 1].Qc * ratio2 / 100.0;
								recirFlowSum += recirFlow;
								pass2to2Ph = conc.pH * recirFlow;
								pass2to2Load.NH4 = conc.NH4 * recirFlow;
								pass2to2Load.Na = conc.Na * recirFlow;
								pass2to2Load.K = conc.K * recirFlow;
								pass2to2Load.Mg = conc.Mg * recirFlow;
								pass2to2Load.Ca = conc.Ca * recirFlow;
								pass2to2Load.Sr = conc.Sr * recirFlow;
								pass2to2Load.Ba = conc.Ba * recirFlow;
								pass2to2Load.Fe = conc.Fe * recirFlow;
								pass2to2Load.Cl = conc.Cl * recirFlow;
								pass2to2Load.SO4 = conc.SO4 * recirFlow;
								pass2to2Load.NO3 = conc.NO3 * recirFlow;
								pass2to2Load.Br = conc.Br * recirFlow;
								pass2to2Load.CO3 = conc.CO3 * recirFlow;
								pass2to2Load.HCO3 = conc.HCO3 * recirFlow;
								pass2to2Load.B = conc.B * recirFlow;
								pass2to2Load.PO4 = conc.PO4 * recirFlow;
								pass2to2Load.SiO2 = conc.SiO2 * recirFlow;
								pass2to2Load.pH = conc.pH * recirFlow;
								pass2to2Load.TDS = conc.TDS * recirFlow;
								if (project.passList[passIndex].RecirculationInfo.pumpBeforeAfter == SoltaVo.beforeAfterPump.before)
								{
									pass2PumpPosition = SoltaVo.beforeAfterPump.before;
									pass2to2Step2 = recirFlow;
									pass2to2Flow = recirFlow;
								}
								else
								{
									pass2PumpPosition = SoltaVo.beforeAfterPump.after;
									pass2to2Step2 = 0.0;
									pass2to2Flow = 0.0;
									recirFlowAfterPump += recirFlow;
								}
							}
							else
							{
								_Ioncomposition conc = project.passExportList[passIndex].QFlowDataList[Enumerable.Count(project.passExportList[passIndex].QFlowDataList) - 1].Conc;
								ratio2 = project.passList[passIndex].RecirculationInfo.Concentrate;
								recirFlowSum += ratio2;
								pass2to2Ph = conc.pH * ratio2;
								pass2to2Load.NH4 = conc.NH4 * ratio2;
								pass2to2Load.Na = conc.Na * ratio2;
								pass2to2Load.K = conc.K * ratio2;
								pass2to2Load.Mg = conc.Mg * ratio2;
								pass2to2Load.Ca = conc.Ca * ratio2;
								pass2to2Load.Sr = conc.Sr * ratio2;
								pass2to2Load.Ba = conc.Ba * ratio2;
								pass2to2Load.Fe = conc.Fe * ratio2;
								pass2to2Load.Cl = conc.Cl * ratio2;
								pass2to2Load.SO4 = conc.SO4 * ratio2;
								pass2to2Load.NO3 = conc.NO3 * ratio2;
								pass2to2Load.Br = conc.Br * ratio2;
								pass2to2Load.CO3 = conc.CO3 * ratio2;
								pass2to2Load.HCO3 = conc.HCO3 * ratio2;
								pass2to2Load.B = conc.B * ratio2;
								pass2to2Load.PO4 = conc.PO4 * ratio2;
								pass2to2Load.SiO2 = conc.SiO2 * ratio2;
								pass2to2Load.pH = conc.pH * ratio2;
								pass2to2Load.TDS = conc.TDS * ratio2;
								if (project.passList[passIndex].RecirculationInfo.pumpBeforeAfter == SoltaVo.beforeAfterPump.before)
								{
									pass2PumpPosition = SoltaVo.beforeAfterPump.before;
									pass2to2Step2 = ratio2;
									pass2to2Flow = ratio2;
								}
								else
								{
									pass2PumpPosition = SoltaVo.beforeAfterPump.after;
									pass2to2Step2 = 0.0;
									pass2to2Flow = 0.0;
									recirFlowAfterPump += ratio2;
								}
							}
						}
						// Recirculation from pass 3 into pass 2. It requires pass 3 to be enabled,
						// uses pass 3's total permeate for permeate recirculation, and shares
						// pass2PumpPosition with the block above.
						passIndex = 2;
						if (project.passList.Count > 2 && project.passList[2].usePass && project.passList[passIndex].RecirculationInfo.UseRecirculation && project.passList[passIndex].RecirculationInfo.targetPassNumber == 2)
						{
							recirToPass2 = true;
							if (project.passList[passIndex].RecirculationInfo.Permeate > 0.0)
							{
								if (project.passList[passIndex].RecirculationInfo.PermeateValueType == SoltaVo.ValueType.percent)
								{
									_Ioncomposition per = project.passExportList[passIndex].QFlowDataList[Enumerable.Count(project.passExportList[passIndex].QFlowDataList) - 1].Per;
									per = project.passExportList[passIndex].TPer;
									ratio3 = project.passList[passIndex].RecirculationInfo.Permeate;
									pass3to2Ph = per.pH * pass3Permeate * ratio3 / 100.0;
									pass3to2Load.NH4 = per.NH4 * pass3Permeate * ratio3 / 100.0;
									pass3to2Load.Na = per.Na * pass3Permeate * ratio3 / 100.0;
									pass3to2Load.K = per.K * pass3Permeate * ratio3 / 100.0;
									pass3to2Load.Mg = per.Mg * pass3Permeate * ratio3 / 100.0;
									pass3to2Load.Ca = per.Ca * pass3Permeate * ratio3 / 100.0;
									pass3to2Load.Sr = per.Sr * pass3Permeate * ratio3 / 100.0;
									pass3to2Load.Ba = per.Ba * pass3Permeate * ratio3 / 100.0;
									pass3to2Load.Fe = per.Fe * pass3Permeate * ratio3 / 100.0;
									pass3to2Load.Cl = per.Cl * pass3Permeate * ratio3 / 100.0;
									pass3to2Load.SO4 = per.SO4 * pass3Permeate * ratio3 / 100.0;
									pass3to2Load.NO3 = per.NO3 * pass3Permeate * ratio3 / 100.0;
									pass3to2Load.Br = per.Br * pass3Permeate * ratio3 / 100.0;
									pass3to2Load.CO3 = per.CO3 * pass3Permeate * ratio3 / 100.0;
									pass3to2Load.HCO3 = per.HCO3 * pass3Permeate * ratio3 / 100.0;
									pass3to2Load.B = per.B * pass3Permeate * ratio3 / 100.0;
									pass3to2Load.PO4 = per.PO4 * pass3Permeate * ratio3 / 100.0;
									pass3to2Load.SiO2 = per.SiO2 * pass3Permeate * ratio3 / 100.0;
									pass3to2Load.pH = per.pH * pass3Permeate * ratio3 / 100.0;
									pass3to2Load.TDS = per.TDS * pass3Permeate * ratio3 / 100.0;
									pass3to2Step2 = pass3Permeate * ratio3 / 100.0;
									pass3to2Flow = pass3Permeate * ratio3 / 100.0;
								}
								else
								{
									_Ioncomposition per = project.passExportList[passIndex].QFlowDataList[Enumerable.Count(project.passExportList[passIndex].QFlowDataList) - 1].Per;
									per = project.passExportList[passIndex].TPer;
									ratio3 = project.passList[passIndex].RecirculationInfo.Permeate;
									pass3to2Ph = per.pH * ratio3;
									pass3to2Load.NH4 = per.NH4 * ratio3;
									pass3to2Load.Na = per.Na * ratio3;
									pass3to2Load.K = per.K * ratio3;
									pass3to2Load.Mg = per.Mg * ratio3;
									pass3to2Load.Ca = per.Ca * ratio3;
									pass3to2Load.Sr = per.Sr * ratio3;
									pass3to2Load.Ba = per.Ba * ratio3;
									pass3to2Load.Fe = per.Fe * ratio3;
									pass3to2Load.Cl = per.Cl * ratio3;
									pass3to2Load.SO4 = per.SO4 * ratio3;
									pass3to2Load.NO3 = per.NO3 * ratio3;
									pass3to2Load.Br = per.Br * ratio3;
									pass3to2Load.CO3 = per.CO3 * ratio3;
									pass3to2Load.HCO3 = per.HCO3 * ratio3;
									pass3to2Load.B = per.B * ratio3;
									pass3to2Load.PO4 = per.PO4 * ratio3;
									pass3to2Load.SiO2 = per.SiO2 * ratio3;
									pass3to2Load.pH = per.pH * ratio3;
									pass3to2Load.TDS = per.TDS * ratio3;
									pass3to2Step2 = ratio3;
									pass3to2Flow = ratio3;
								}
							}
							else if (project.passList[passIndex].RecirculationInfo.ConcentrateValueType == SoltaVo.ValueType.percent)
							{
								_Ioncomposition conc = project.passExportList[passIndex].QFlowDataList[Enumerable.Count(project.passExportList[passIndex].QFlowDataList) - 1].Conc;
								ratio3 = project.passList[passIndex].RecirculationInfo.Concentrate;
								double recirFlow = project.passExportList[passIndex].QFlowDataList[Enumerable.Count(project.passExportList[passIndex].QFlowDataList) - 1].Qc * ratio3 / 100.0;
								recirFlowSum += recirFlow;
								pass3to2Ph = conc.pH * recirFlow;
								pass3to2Load.NH4 = conc.NH4 * recirFlow;
								pass3to2Load.Na = conc.Na * recirFlow;
								pass3to2Load.K = conc.K * recirFlow;
								pass3to2Load.Mg = conc.Mg * recirFlow;
								pass3to2Load.Ca = conc.Ca * recirFlow;
								pass3to2Load.Sr = conc.Sr * recirFlow;
								pass3to2Load.Ba = conc.Ba * recirFlow;
								pass3to2Load.Fe = conc.Fe * recirFlow;
								pass3to2Load.Cl = conc.Cl * recirFlow;
								pass3to2Load.SO4 = conc.SO4 * recirFlow;
								pass3to2Load.NO3 = conc.NO3 * recirFlow;
								pass3to2Load.Br = conc.Br * recirFlow;
								pass3to2Load.CO3 = conc.CO3 * recirFlow;
								pass3to2Load.HCO3 = conc.HCO3 * recirFlow;
								pass3to2Load.B = conc.B * recirFlow;
								pass3to2Load.PO4 = conc.PO4 * recirFlow;
								pass3to2Load.SiO2 = conc.SiO2 * recirFlow;
								pass3to2Load.pH = conc.pH * recirFlow;
								pass3to2Load.TDS = conc.TDS * recirFlow;
								if (project.passList[passIndex].RecirculationInfo.pumpBeforeAfter == SoltaVo.beforeAfterPump.before)
								{
									pass2PumpPosition = SoltaVo.beforeAfterPump.before;
									pass3to2Step2 = recirFlow;
									pass3to2Flow = recirFlow;
								}
								else
								{
									pass2PumpPosition = SoltaVo.beforeAfterPump.after;
									pass3to2Step2 = 0.0;
									pass3to2Flow = 0.0;
									recirFlowAfterPump += recirFlow;
								}
							}
							else
							{
								_Ioncomposition conc = project.passExportList[passIndex].QFlowDataList[Enumerable.Count(project.passExportList[passIndex].QFlowDataList) - 1].Conc;
								ratio3 = project.passList[passIndex].RecirculationInfo.Concentrate;
								recirFlowSum += ratio3;
								pass3to2Ph = conc.pH * ratio3;
								pass3to2Load.NH4 = conc.NH4 * ratio3;
								pass3to2Load.Na = conc.Na * ratio3;
								pass3to2Load.K = conc.K * ratio3;
								pass3to2Load.Mg = conc.Mg * ratio3;
								pass3to2Load.Ca = conc.Ca * ratio3;
								pass3to2Load.Sr = conc.Sr * ratio3;
								pass3to2Load.Ba = conc.Ba * ratio3;
								pass3to2Load.Fe = conc.Fe * ratio3;
								pass3to2Load.Cl = conc.Cl * ratio3;
								pass3to2Load.SO4 = conc.SO4 * ratio3;
								pass3to2Load.NO3 = conc.NO3 * ratio3;
								pass3to2Load.Br = conc.Br * ratio3;
								pass3to2Load.CO3 = conc.CO3 * ratio3;
								pass3to2Load.HCO3 = conc.HCO3 * ratio3;
								pass3to2Load.B = conc.B * ratio3;
								pass3to2Load.PO4 = conc.PO4 * ratio3;
								pass3to2Load.SiO2 = conc.SiO2 * ratio3;
								pass3to2Load.pH = conc.pH * ratio3;
								pass3to2Load.TDS = conc.TDS * ratio3;
								if (project.passList[passIndex].RecirculationInfo.pumpBeforeAfter == SoltaVo.beforeAfterPump.before)
								{
									pass2PumpPosition = SoltaVo.beforeAfterPump.before;
									pass3to2Step2 = ratio3;
									pass3to2Flow = ratio3;
								}
								else
								{
									pass2PumpPosition = SoltaVo.beforeAfterPump.after;
									pass3to2Step2 = 0.0;
									pass3to2Flow = 0.0;
									recirFlowAfterPump += ratio3;
								}
							}
						}
						// Pass-2 feed blending, with feed2 as the fresh composition before the
						// pump and adjFeed2 after it; the fresh-stream pH is pass 1's permeate pH
						// or the same value blended.
						if (recirToPass2)
						{
							if (pass2PumpPosition == SoltaVo.beforeAfterPump.before)
							{
								// Before the pump, the pass-2 feed is the first-run feed plus the
								// recirculated flows, and Flowrate is given that feed. The
								// concentration is then (loads + (stageFeed − recirFlowSum) ×
								// feed2) / stageFeed.
								double stagePermeate = pass2Permeate;
								double stageRecovery = pass2Recovery;
								double stageFeed = pass2Feed + (pass2to2Flow + pass3to2Flow);
								double stageConcentrate = pass2Concentrate;
								SoltaVo.Q_Functions.Flowrate(ref stagePermeate, ref stageRecovery, ref stageFeed, ref stageConcentrate);
								feedPh = (pass2to2Ph + pass3to2Ph + (stageFeed - recirFlowSum) * pass1PermeatePh) / stageFeed;
								passFeed.NH4 = (pass2to2Load.NH4 + pass3to2Load.NH4 + (stageFeed - recirFlowSum) * feed2.NH4) / stageFeed;
								passFeed.Na = (pass2to2Load.Na + pass3to2Load.Na + (stageFeed - recirFlowSum) * feed2.Na) / stageFeed;
								passFeed.K = (pass2to2Load.K + pass3to2Load.K + (stageFeed - recirFlowSum) * feed2.K) / stageFeed;
								passFeed.Mg = (pass2to2Load.Mg + pass3to2Load.Mg + (stageFeed - recirFlowSum) * feed2.Mg) / stageFeed;
								passFeed.Ca = (pass2to2Load.Ca + pass3to2Load.Ca + (stageFeed - recirFlowSum) * feed2.Ca) / stageFeed;
								passFeed.Sr = (pass2to2Load.Sr + pass3to2Load.Sr + (stageFeed - recirFlowSum) * feed2.Sr) / stageFeed;
								passFeed.Ba = (pass2to2Load.Ba + pass3to2Load.Ba + (stageFeed - recirFlowSum) * feed2.Ba) / stageFeed;
								passFeed.Fe = (pass2to2Load.Fe + pass3to2Load.Fe + (stageFeed - recirFlowSum) * feed2.Fe) / stageFeed;
								passFeed.F = (pass2to2Load.F + pass3to2Load.F + (stageFeed - recirFlowSum) * feed2.F) / stageFeed;
								passFeed.Cl = (pass2to2Load.Cl + pass3to2Load.Cl + (stageFeed - recirFlowSum) * feed2.Cl) / stageFeed;
								passFeed.SO4 = (pass2to2Load.SO4 + pass3to2Load.SO4 + (stageFeed - recirFlowSum) * feed2.SO4) / stageFeed;
								passFeed.NO3 = (pass2to2Load.NO3 + pass3to2Load.NO3 + (stageFeed - recirFlowSum) * feed2.NO3) / stageFeed;
								passFeed.Br = (pass2to2Load.Br + pass3to2Load.Br + (stageFeed - recirFlowSum) * feed2.Br) / stageFeed;
								passFeed.CO3 = (pass2to2Load.CO3 + pass3to2Load.CO3 + (stageFeed - recirFlowSum) * feed2.CO3) / stageFeed;
								passFeed.HCO3 = (pass2to2Load.HCO3 + pass3to2Load.HCO3 + (stageFeed - recirFlowSum) * feed2.HCO3) / stageFeed;
								passFeed.B = (pass2to2Load.B + pass3to2Load.B + (stageFeed - recirFlowSum) * feed2.B) / stageFeed;
								passFeed.PO4 = (pass2to2Load.PO4 + pass3to2Load.PO4 + (stageFeed - recirFlowSum) * feed2.PO4) / stageFeed;
								passFeed.SiO2 = (pass2to2Load.SiO2 + pass3to2Load.SiO2 + (stageFeed - recirFlowSum) * feed2.SiO2) / stageFeed;
								passFeed.pH = (pass2to2Load.pH + pass3to2Load.pH + (stageFeed - recirFlowSum) * feed2.pH) / stageFeed;
								passFeed.TDS = (pass2to2Load.TDS + pass3to2Load.TDS + (stageFeed - recirFlowSum) * feed2.TDS) / stageFeed;
							}
							else
							{
								// After the pump, the divisor is pass2Feed plus the after-pump
								// flow, and the fresh share is pass2Feed minus the before-pump
								// flows at the adjusted pass-2 feed composition.
								feedPh = (pass2to2Ph + pass3to2Ph + (pass2Feed - pass2to2Flow - pass3to2Flow) * pass1PermeatePh) / (pass2Feed + recirFlowAfterPump);
								Console.WriteLine(string.Format("(pass2to2_step1.Cl{0} +", pass2to2Load.Cl) + string.Format(" pass3to2_step1.Cl({0}) + (_global_Total_F2({1}) - ", pass3to2Load.Cl, pass2Feed) + string.Format("pass2to2_step2({0}) - pass3to2_step2({1})) * _global_AdjFeed2.Cl({2})) / ", pass2to2Step2, pass3to2Step2, adjFeed2.Cl) + string.Format("(_global_Total_F2({0}) + Recir_Flow_Sum_for_After({1}));", pass2Feed, recirFlowAfterPump));
								passFeed.NH4 = (pass2to2Load.NH4 + pass3to2Load.NH4 + (pass2Feed - pass2to2Step2 - pass3to2Step2) * adjFeed2.NH4) / (pass2Feed + recirFlowAfterPump);
								passFeed.Na = (pass2to2Load.Na + pass3to2Load.Na + (pass2Feed - pass2to2Step2 - pass3to2Step2) * adjFeed2.Na) / (pass2Feed + recirFlowAfterPump);
								passFeed.K = (pass2to2Load.K + pass3to2Load.K + (pass2Feed - pass2to2Step2 - pass3to2Step2) * adjFeed2.K) / (pass2Feed + recirFlowAfterPump);
								passFeed.Mg = (pass2to2Load.Mg + pass3to2Load.Mg + (pass2Feed - pass2to2Step2 - pass3to2Step2) * adjFeed2.Mg) / (pass2Feed + recirFlowAfterPump);
								passFeed.Ca = (pass2to2Load.Ca + pass3to2Load.Ca + (pass2Feed - pass2to2Step2 - pass3to2Step2) * adjFeed2.Ca) / (pass2Feed + recirFlowAfterPump);
								passFeed.Sr = (pass2to2Load.Sr + pass3to2Load.Sr + (pass2Feed - pass2to2Step2 - pass3to2Step2) * adjFeed2.Sr) / (pass2Feed + recirFlowAfterPump);
								passFeed.Ba = (pass2to2Load.Ba + pass3to2Load.Ba + (pass2Feed - pass2to2Step2 - pass3to2Step2) * adjFeed2.Ba) / (pass2Feed + recirFlowAfterPump);
								passFeed.Fe = (pass2to2Load.Fe + pass3to2Load.Fe + (pass2Feed - pass2to2Step2 - pass3to2Step2) * adjFeed2.Fe) / (pass2Feed + recirFlowAfterPump);
								passFeed.F = (pass2to2Load.F + pass3to2Load.F + (pass2Feed - pass2to2Step2 - pass3to2Step2) * adjFeed2.F) / (pass2Feed + recirFlowAfterPump);
								passFeed.Cl = (pass2to2Load.Cl + pass3to2Load.Cl + (pass2Feed - pass2to2Step2 - pass3to2Step2) * adjFeed2.Cl) / (pass2Feed + recirFlowAfterPump);
								passFeed.SO4 = (pass2to2Load.SO4 + pass3to2Load.SO4 + (pass2Feed - pass2to2Step2 - pass3to2Step2) * adjFeed2.SO4) / (pass2Feed + recirFlowAfterPump);
								passFeed.NO3 = (pass2to2Load.NO3 + pass3to2Load.NO3 + (pass2Feed - pass2to2Step2 - pass3to2Step2) * adjFeed2.NO3) / (pass2Feed + recirFlowAfterPump);
								passFeed.Br = (pass2to2Load.Br + pass3to2Load.Br + (pass2Feed - pass2to2Step2 - pass3to2Step2) * adjFeed2.Br) / (pass2Feed + recirFlowAfterPump);
								passFeed.CO3 = (pass2to2Load.CO3 + pass3to2Load.CO3 + (pass2Feed - pass2to2Step2 - pass3to2Step2) * adjFeed2.CO3) / (pass2Feed + recirFlowAfterPump);
								passFeed.HCO3 = (pass2to2Load.HCO3 + pass3to2Load.HCO3 + (pass2Feed - pass2to2Step2 - pass3to2Step2) * adjFeed2.HCO3) / (pass2Feed + recirFlowAfterPump);
								passFeed.B = (pass2to2Load.B + pass3to2Load.B + (pass2Feed - pass2to2Step2 - pass3to2Step2) * adjFeed2.B) / (pass2Feed + recirFlowAfterPump);
								passFeed.PO4 = (pass2to2Load.PO4 + pass3to2Load.PO4 + (pass2Feed - pass2to2Step2 - pass3to2Step2) * adjFeed2.PO4) / (pass2Feed + recirFlowAfterPump);
								passFeed.SiO2 = (pass2to2Load.SiO2 + pass3to2Load.SiO2 + (pass2Feed - pass2to2Step2 - pass3to2Step2) * adjFeed2.SiO2) / (pass2Feed + recirFlowAfterPump);
								passFeed.pH = (pass2to2Load.pH + pass3to2Load.pH + (pass2Feed - pass2to2Step2 - pass3to2Step2) * adjFeed2.pH) / (pass2Feed + recirFlowAfterPump);
								passFeed.TDS = (pass2to2Load.TDS + pass3to2Load.TDS + (pass2Feed - pass2to2Step2 - pass3to2Step2) * adjFeed2.TDS) / (pass2Feed + recirFlowAfterPump);
							}
						}
						else
						{
							// Without recirculation into pass 2, its feed is pass 1's total
							// permeate from the copy as just recalculated, with the design pH.
							Console.WriteLine("2pass recirculation 이 없을 때");
							int sourcePass = 0;
							feedPh = project.DesignCondition.ph;
							passFeed.NH4 = project.passExportList[sourcePass].TPer.NH4;
							passFeed.Na = project.passExportList[sourcePass].TPer.Na;
							passFeed.K = project.passExportList[sourcePass].TPer.K;
							passFeed.Mg = project.passExportList[sourcePass].TPer.Mg;
							passFeed.Ca = project.passExportList[sourcePass].TPer.Ca;
							passFeed.Sr = project.passExportList[sourcePass].TPer.Sr;
							passFeed.Ba = project.passExportList[sourcePass].TPer.Ba;
							passFeed.Fe = project.passExportList[sourcePass].TPer.Fe;
							passFeed.F = project.passExportList[sourcePass].TPer.F;
							passFeed.Cl = project.passExportList[sourcePass].TPer.Cl;
							passFeed.SO4 = project.passExportList[sourcePass].TPer.SO4;
							passFeed.NO3 = project.passExportList[sourcePass].TPer.NO3;
							passFeed.Br = project.passExportList[sourcePass].TPer.Br;
							passFeed.CO3 = project.passExportList[sourcePass].TPer.CO3;
							passFeed.HCO3 = project.passExportList[sourcePass].TPer.HCO3;
							passFeed.B = project.passExportList[sourcePass].TPer.B;
							passFeed.PO4 = project.passExportList[sourcePass].TPer.PO4;
							passFeed.SiO2 = project.passExportList[sourcePass].TPer.SiO2;
							passFeed.pH = project.passExportList[sourcePass].TPer.pH;
							passFeed.TDS = project.passExportList[sourcePass].TPer.TDS;
							// A partial split on pass 1 replaces the whole composition with pass
							// 1's Per_TotalPPM3 from the copy.
							if (project.passList[sourcePass].PermeateSplitInfo.Partial > 0.0)
							{
								passFeed = project.passList[sourcePass].Per_TotalPPM3;
							}
						}
						Console.WriteLine("2pass 로 갈 Feed print===");
						Console.WriteLine(string.Join(Environment.NewLine, Q_Math.PrintProperties(passFeed)));
						Console.WriteLine("<pH>:" + feedPh.ToString());
						// Pass-2 totals mirror pass 1: first-run permeate, first-run feed plus
						// after-pump flow, and recovery and concentrate left to Flowrate. The
						// pass-1 simple-split ratio is passed with them.
						totalPermeate = pass2Permeate;
						totalRecovery = 0.0;
						totalFeed = pass2Feed + recirFlowAfterPump;
						totalConcentrate = 0.0;
						SoltaVo.Q_Functions.Flowrate(ref totalPermeate, ref totalRecovery, ref totalFeed, ref totalConcentrate);
						// Recalculates pass 2 of the copy; the results land in the recirculation
						// output variables printed below.
						if (new SoltaVo.Q_Calculate(ref recirAdjFeed2, ref blendingApply, ref partialSplit, ref recirPer2, ref recirConc2, ref recirPermeate2, ref recirConcentrate2, ref project, 1, passFeed, feedPh, totalPermeate, totalRecovery, totalFeed, totalConcentrate, simpleSplitRatio, cycle, cycleCount)._IsCalculateError)
						{
							clearResult();
							new Thread(new ThreadStart(hideloading)).Start();
							return;
						}
						Console.WriteLine("Recirculation 한번 돌았을때 #####################################");
						Console.WriteLine("AdjFeed 2");
						Console.WriteLine(string.Join(Environment.NewLine + "\t", Q_Math.PrintProperties(recirAdjFeed2)));
						Console.WriteLine("Per_2P");
						Console.WriteLine(string.Join(Environment.NewLine + "\t", Q_Math.PrintProperties(recirPer2)));
						Console.WriteLine("Conc_2P");
						Console.WriteLine(string.Join(Environment.NewLine + "\t", Q_Math.PrintProperties(recirConc2)));
						Console.WriteLine("_global_Total_P3");
						Console.WriteLine(recirPermeate2);
						Console.WriteLine("Total_C_2P");
						Console.WriteLine(recirConcentrate2);
					}
					// Pass 2's diagram flow is recirFlowSum, which is 0 when pass 2 is disabled
					// because the sum was cleared after pass 1.
					project.passList[1].RecirFlow_for_PFD = recirFlowSum;
				}
				// Pass-3 totals use pass 3's stored recovery and default to totalPermeate as left
				// by the last Flowrate call before the pass-2 calculation.
				totalRecovery = project.passList[2].Recovery;
				totalFeed = totalPermeate;
				simpleSplitRatio = 0.0;
				// Pass 2's simple split sets pass 3's feed from pass-2 permeate, using the same
				// percent and absolute rules as for pass 1.
				if (_Project.passList[1].PermeateSplitInfo.Simple > 0.0)
				{
					if (project.passList[1].PermeateSplitInfo.SimpleValueType == SoltaVo.ValueType.percent)
					{
						simpleSplitRatio = project.passList[1].PermeateSplitInfo.Simple;
						totalFeed = project.passList[1].PermeateFlow * (1.0 - simpleSplitRatio / 100.0);
						Console.WriteLine("Total_F:" + totalFeed.ToString());
					}
					else
					{
						simpleSplitRatio = project.passList[1].PermeateSplitInfo.Simple * 100.0 / project.passList[1].PermeateFlow;
						totalFeed = project.passList[1].PermeateFlow * (1.0 - simpleSplitRatio / 100.0);
						Console.WriteLine("Total_F:" + totalFeed.ToString());
					}
				}
				Console.WriteLine("simple split Ratio =" + simpleSplitRatio.ToString());
				if (project.passList[0].PermeateSplitInfo.Partial > 0.0)
				{
					double permeateFlow = project.passList[0].PermeateFlow;
					double splitFlow = 0.0;
					if (project.passList[0].PermeateSplitInfo.PartialValueType == SoltaVo.ValueType.percent)
					{
						splitFlow = permeateFlow * (project.passList[0].PermeateSplitInfo.Partial / 100.0);
					}
					else
					{
						splitFlow = project.passList[0].PermeateSplitInfo.Partial;
					}
					totalFeed = permeateFlow - splitFlow;
				}
				// The sums are cleared again so that only recirculation aimed at pass 3 counts
				// toward its blend and diagram flow.
				totalPermeate = 0.0;
				totalConcentrate = 0.0;
				recirFlowSum = 0.0;
				recirFlowAfterPump = 0.0;
				Console.WriteLine(string.Format("Total_P:{0}/Rec:{1}/Total_F:{2}/Total_C:{3}", new object[]
				{
					totalPermeate,
					totalRecovery,
					totalFeed,
					totalConcentrate
				}));
				SoltaVo.Q_Functions.Flowrate(ref totalPermeate, ref totalRecovery, ref totalFeed, ref totalConcentrate);
				Console.WriteLine(string.Format("Total_P:{0}/Rec:{1}/Total_F:{2}/Total_C:{3}", new object[]
				{
					totalPermeate,
					totalRecovery,
					totalFeed,
					totalConcentrate
				}));
				// Pass 3 exists only when the list has a third entry, and it is recalculated only
				// when enabled.
				if (project.passList.Count > 2)
				{
					SoltaVo.beforeAfterPump pass3PumpPosition = SoltaVo.beforeAfterPump.none;
					if (project.passList[2].usePass)
					{
						passIndex = 2;
						// Recirculation from pass 3 back to pass 3. Only loads and Step2 are kept,
						// with no separate pH or Flow totals. The blend below is chosen by
						// recirToPass2, which is also true when pass 2 received recirculation
						// earlier in this cycle.
						if (project.passList[passIndex].RecirculationInfo.UseRecirculation && project.passList[passIndex].RecirculationInfo.targetPassNumber == 3)
						{
							recirToPass2 = true;
							if (project.passList[passIndex].RecirculationInfo.Permeate > 0.0)
							{
								if (project.passList[passIndex].RecirculationInfo.PermeateValueType == SoltaVo.ValueType.percent)
								{
									_Ioncomposition per = project.passExportList[passIndex].QFlowDataList[Enumerable.Count(project.passExportList[passIndex].QFlowDataList) - 1].Per;
									ratio3 = project.passList[passIndex].RecirculationInfo.Permeate;
									pass3to3Load.NH4 = per.NH4 * pass3Permeate * ratio3 / 100.0;
									pass3to3Load.Na = per.Na * pass3Permeate * ratio3 / 100.0;
									pass3to3Load.K = per.K * pass3Permeate * ratio3 / 100.0;
									pass3to3Load.Mg = per.Mg * pass3Permeate * ratio3 / 100.0;
									pass3to3Load.Ca = per.Ca * pass3Permeate * ratio3 / 100.0;
									pass3to3Load.Sr = per.Sr * pass3Permeate * ratio3 / 100.0;
									pass3to3Load.Ba = per.Ba * pass3Permeate * ratio3 / 100.0;
									pass3to3Load.Fe = per.Fe * pass3Permeate * ratio3 / 100.0;
									pass3to3Load.Cl = per.Cl * pass3Permeate * ratio3 / 100.0;
									pass3to3Load.SO4 = per.SO4 * pass3Permeate * ratio3 / 100.0;
									pass3to3Load.NO3 = per.NO3 * pass3Permeate * ratio3 / 100.0;
									pass3to3Load.Br = per.Br * pass3Permeate * ratio3 / 100.0;
									pass3to3Load.CO3 = per.CO3 * pass3Permeate * ratio3 / 100.0;
									pass3to3Load.HCO3 = per.HCO3 * pass3Permeate * ratio3 / 100.0;
									pass3to3Load.B = per.B * pass3Permeate * ratio3 / 100.0;
									pass3to3Load.PO4 = per.PO4 * pass3Permeate * ratio3 / 100.0;
									pass3to3Load.SiO2 = per.SiO2 * pass3Permeate * ratio3 / 100.0;
									pass3to3Load.pH = per.pH * pass3Permeate * ratio3 / 100.0;
									pass3to3Load.TDS = per.TDS * pass3Permeate * ratio3 / 100.0;
									pass3to3Step2 = pass3Permeate * ratio3 / 100.0;
								}
								else
								{
									_Ioncomposition per = project.passExportList[passIndex].QFlowDataList[Enumerable.Count(project.passExportList[passIndex].QFlowDataList) - 1].Per;
									ratio3 = project.passList[passIndex].RecirculationInfo.Permeate;
									pass3to3Load.NH4 = per.NH4 * ratio3;
									pass3to3Load.Na = per.Na * ratio3;
									pass3to3Load.K = per.K * ratio3;
									pass3to3Load.Mg = per.Mg * ratio3;
									pass3to3Load.Ca = per.Ca * ratio3;
									pass3to3Load.Sr = per.Sr * ratio3;
									pass3to3Load.Ba = per.Ba * ratio3;
									pass3to3Load.Fe = per.Fe * ratio3;
									pass3to3Load.Cl = per.Cl * ratio3;
									pass3to3Load.SO4 = per.SO4 * ratio3;
									pass3to3Load.NO3 = per.NO3 * ratio3;
									pass3to3Load.Br = per.Br * ratio3;
									pass3to3Load.CO3 = per.CO3 * ratio3;
									pass3to3Load.HCO3 = per.HCO3 * ratio3;
									pass3to3Load.B = per.B * ratio3;
									pass3to3Load.PO4 = per.PO4 * ratio3;
									pass3to3Load.SiO2 = per.SiO2 * ratio3;
									pass3to3Load.pH = per.pH * ratio3;
									pass3to3Load.TDS = per.TDS * ratio3;
									pass3to3Step2 = ratio3;
								}
							}
							else if (project.passList[passIndex].RecirculationInfo.ConcentrateValueType == SoltaVo.ValueType.percent)
							{
								_Ioncomposition conc = project.passExportList[passIndex].QFlowDataList[Enumerable.Count(project.passExportList[passIndex].QFlowDataList) - 1].Conc;
								ratio3 = project.passList[passIndex].RecirculationInfo.Concentrate;
								double recirFlow = project.passExportList[passIndex].QFlowDataList[Enumerable.Count(project.passExportList[passIndex].QFlowDataList) - 1].Qc * ratio3 / 100.0;
								recirFlowSum += recirFlow;
								pass3to3Load.NH4 = conc.NH4 * recirFlow;
								pass3to3Load.Na = conc.Na * recirFlow;
								pass3to3Load.K = conc.K * recirFlow;
								pass3to3Load.Mg = conc.Mg * recirFlow;
								pass3to3Load.Ca = conc.Ca * recirFlow;
								pass3to3Load.Sr = conc.Sr * recirFlow;
								pass3to3Load.Ba = conc.Ba * recirFlow;
								pass3to3Load.Fe = conc.Fe * recirFlow;
								pass3to3Load.Cl = conc.Cl * recirFlow;
								pass3to3Load.SO4 = conc.SO4 * recirFlow;
								pass3to3Load.NO3 = conc.NO3 * recirFlow;
								pass3to3Load.Br = conc.Br * recirFlow;
								pass3to3Load.CO3 = conc.CO3 * recirFlow;
								pass3to3Load.HCO3 = conc.HCO3 * recirFlow;
								pass3to3Load.B = conc.B * recirFlow;
								pass3to3Load.PO4 = conc.PO4 * recirFlow;
								pass3to3Load.SiO2 = conc.SiO2 * recirFlow;
								pass3to3Load.pH = conc.pH * recirFlow;
								pass3to3Load.TDS = conc.TDS * recirFlow;
								if (project.passList[passIndex].RecirculationInfo.pumpBeforeAfter == SoltaVo.beforeAfterPump.before)
								{
									pass3PumpPosition = SoltaVo.beforeAfterPump.before;
									pass3to3Step2 = recirFlow;
								}
								else
								{
									pass3PumpPosition = SoltaVo.beforeAfterPump.after;
									pass3to3Step2 = 0.0;
									recirFlowAfterPump += recirFlow;
								}
							}
							else
							{
								_Ioncomposition conc = project.passExportList[passIndex].QFlowDataList[Enumerable.Count(project.passExportList[passIndex].QFlowDataList) - 1].Conc;
								ratio3 = project.passList[passIndex].RecirculationInfo.Concentrate;
								recirFlowSum += ratio3;
								pass3to3Load.NH4 = conc.NH4 * ratio3;
								pass3to3Load.Na = conc.Na * ratio3;
								pass3to3Load.K = conc.K * ratio3;
								pass3to3Load.Mg = conc.Mg * ratio3;
								pass3to3Load.Ca = conc.Ca * ratio3;
								pass3to3Load.Sr = conc.Sr * ratio3;
								pass3to3Load.Ba = conc.Ba * ratio3;
								pass3to3Load.Fe = conc.Fe * ratio3;
								pass3to3Load.Cl = conc.Cl * ratio3;
								pass3to3Load.SO4 = conc.SO4 * ratio3;
								pass3to3Load.NO3 = conc.NO3 * ratio3;
								pass3to3Load.Br = conc.Br * ratio3;
								pass3to3Load.CO3 = conc.CO3 * ratio3;
								pass3to3Load.HCO3 = conc.HCO3 * ratio3;
								pass3to3Load.B = conc.B * ratio3;
								pass3to3Load.PO4 = conc.PO4 * ratio3;
								pass3to3Load.SiO2 = conc.SiO2 * ratio3;
								pass3to3Load.pH = conc.pH * ratio3;
								pass3to3Load.TDS = conc.TDS * ratio3;
								if (project.passList[passIndex].RecirculationInfo.pumpBeforeAfter == SoltaVo.beforeAfterPump.before)
								{
									pass3PumpPosition = SoltaVo.beforeAfterPump.before;
									pass3to3Step2 = ratio3;
								}
								else
								{
									pass3PumpPosition = SoltaVo.beforeAfterPump.after;
									pass3to3Step2 = 0.0;
									recirFlowAfterPump += ratio3;
								}
							}
						}
						// Pass-3 blending uses feed3 and pass 2's permeate pH before the pump, and
						// adjFeed3 with the design pH after it.
						if (recirToPass2)
						{
							if (pass3PumpPosition == SoltaVo.beforeAfterPump.before)
							{
								// Before the pump, the pass-3 feed is the first-run feed plus the
								// before-pump recirculated flow, and Flowrate is given that feed
								// before the mass balance.
								double stagePermeate = pass3Permeate;
								double stageRecovery = pass3Recovery;
								double baseFeed = pass3Feed;
								double stageFeed = baseFeed + pass3to3Step2;
								double stageConcentrate = pass3Concentrate;
								SoltaVo.Q_Functions.Flowrate(ref stagePermeate, ref stageRecovery, ref stageFeed, ref stageConcentrate);
								feedPh = (pass3to3Load.pH + (stageFeed - recirFlowSum) * pass2PermeatePh) / stageFeed;
								passFeed.NH4 = (pass3to3Load.NH4 + (stageFeed - recirFlowSum) * feed3.NH4) / stageFeed;
								passFeed.Na = (pass3to3Load.Na + (stageFeed - recirFlowSum) * feed3.Na) / stageFeed;
								passFeed.K = (pass3to3Load.K + (stageFeed - recirFlowSum) * feed3.K) / stageFeed;
								passFeed.Mg = (pass3to3Load.Mg + (stageFeed - recirFlowSum) * feed3.Mg) / stageFeed;
								passFeed.Ca = (pass3to3Load.Ca + (stageFeed - recirFlowSum) * feed3.Ca) / stageFeed;
								passFeed.Sr = (pass3to3Load.Sr + (stageFeed - recirFlowSum) * feed3.Sr) / stageFeed;
								passFeed.Ba = (pass3to3Load.Ba + (stageFeed - recirFlowSum) * feed3.Ba) / stageFeed;
								passFeed.Fe = (pass3to3Load.Fe + (stageFeed - recirFlowSum) * feed3.Fe) / stageFeed;
								passFeed.F = (pass3to3Load.F + (stageFeed - recirFlowSum) * feed3.F) / stageFeed;
								passFeed.Cl = (pass3to3Load.Cl + (stageFeed - recirFlowSum) * feed3.Cl) / stageFeed;
								passFeed.SO4 = (pass3to3Load.SO4 + (stageFeed - recirFlowSum) * feed3.SO4) / stageFeed;
								passFeed.NO3 = (pass3to3Load.NO3 + (stageFeed - recirFlowSum) * feed3.NO3) / stageFeed;
								passFeed.Br = (pass3to3Load.Br + (stageFeed - recirFlowSum) * feed3.Br) / stageFeed;
								passFeed.CO3 = (pass3to3Load.CO3 + (stageFeed - recirFlowSum) * feed3.CO3) / stageFeed;
								passFeed.HCO3 = (pass3to3Load.HCO3 + (stageFeed - recirFlowSum) * feed3.HCO3) / stageFeed;
								passFeed.B = (pass3to3Load.B + (stageFeed - recirFlowSum) * feed3.B) / stageFeed;
								passFeed.PO4 = (pass3to3Load.PO4 + (stageFeed - recirFlowSum) * feed3.PO4) / stageFeed;
								passFeed.SiO2 = (pass3to3Load.SiO2 + (stageFeed - recirFlowSum) * feed3.SiO2) / stageFeed;
								passFeed.pH = (pass3to3Load.pH + (stageFeed - recirFlowSum) * feed3.pH) / stageFeed;
								passFeed.TDS = (pass3to3Load.TDS + baseFeed * feed3.TDS) / stageFeed;
							}
							else
							{
								// After the pump, the fresh share is pass3Feed minus the
								// before-pump flow, and the divisor is pass3Feed plus the
								// after-pump flow.
								feedPh = (pass3to3Load.pH + (pass3Feed - pass3to3Step2) * _Project.DesignCondition.ph) / (pass3Feed + recirFlowAfterPump);
								passFeed.NH4 = (pass3to3Load.NH4 + (pass3Feed - pass3to3Step2) * adjFeed3.NH4) / (pass3Feed + recirFlowAfterPump);
								passFeed.Na = (pass3to3Load.Na + (pass3Feed - pass3to3Step2) * adjFeed3.Na) / (pass3Feed + recirFlowAfterPump);
								passFeed.K = (pass3to3Load.K + (pass3Feed - pass3to3Step2) * adjFeed3.K) / (pass3Feed + recirFlowAfterPump);
								passFeed.Mg = (pass3to3Load.Mg + (pass3Feed - pass3to3Step2) * adjFeed3.Mg) / (pass3Feed + recirFlowAfterPump);
								passFeed.Ca = (pass3to3Load.Ca + (pass3Feed - pass3to3Step2) * adjFeed3.Ca) / (pass3Feed + recirFlowAfterPump);
								passFeed.Sr = (pass3to3Load.Sr + (pass3Feed - pass3to3Step2) * adjFeed3.Sr) / (pass3Feed + recirFlowAfterPump);
								passFeed.Ba = (pass3to3Load.Ba + (pass3Feed - pass3to3Step2) * adjFeed3.Ba) / (pass3Feed + recirFlowAfterPump);
								passFeed.Fe = (pass3to3Load.Fe + (pass3Feed - pass3to3Step2) * adjFeed3.Fe) / (pass3Feed + recirFlowAfterPump);
								passFeed.F = (pass3to3Load.F + (pass3Feed - pass3to3Step2) * adjFeed3.F) / (pass3Feed + recirFlowAfterPump);
								passFeed.Cl = (pass3to3Load.Cl + (pass3Feed - pass3to3Step2) * adjFeed3.Cl) / (pass3Feed + recirFlowAfterPump);
								passFeed.SO4 = (pass3to3Load.SO4 + (pass3Feed - pass3to3Step2) * adjFeed3.SO4) / (pass3Feed + recirFlowAfterPump);
								passFeed.NO3 = (pass3to3Load.NO3 + (pass3Feed - pass3to3Step2) * adjFeed3.NO3) / (pass3Feed + recirFlowAfterPump);
								passFeed.Br = (pass3to3Load.Br + (pass3Feed - pass3to3Step2) * adjFeed3.Br) / (pass3Feed + recirFlowAfterPump);
								passFeed.CO3 = (pass3to3Load.CO3 + (pass3Feed - pass3to3Step2) * adjFeed3.CO3) / (pass3Feed + recirFlowAfterPump);
								passFeed.HCO3 = (pass3to3Load.HCO3 + (pass3Feed - pass3to3Step2) * adjFeed3.HCO3) / (pass3Feed + recirFlowAfterPump);
								passFeed.B = (pass3to3Load.B + (pass3Feed - pass3to3Step2) * adjFeed3.B) / (pass3Feed + recirFlowAfterPump);
								passFeed.PO4 = (pass3to3Load.PO4 + (pass3Feed - pass3to3Step2) * adjFeed3.PO4) / (pass3Feed + recirFlowAfterPump);
								passFeed.SiO2 = (pass3to3Load.SiO2 + (pass3Feed - pass3to3Step2) * adjFeed3.SiO2) / (pass3Feed + recirFlowAfterPump);
								passFeed.pH = (pass3to3Load.pH + (pass3Feed - pass3to3Step2) * adjFeed3.pH) / (pass3Feed + recirFlowAfterPump);
								passFeed.TDS = (pass3to3Load.TDS + (pass3Feed - pass3to3Step2) * adjFeed3.TDS) / (pass3Feed + recirFlowAfterPump);
							}
						}
						else
						{
							// Without a pass-3 blend, the feed is pass 2's total permeate from the
							// copy, or Per_TotalPPM3 under a partial split on pass 2, with the
							// design pH.
							int sourcePass = 1;
							feedPh = project.DesignCondition.ph;
							passFeed.NH4 = project.passExportList[sourcePass].TPer.NH4;
							passFeed.Na = project.passExportList[sourcePass].TPer.Na;
							passFeed.K = project.passExportList[sourcePass].TPer.K;
							passFeed.Mg = project.passExportList[sourcePass].TPer.Mg;
							passFeed.Ca = project.passExportList[sourcePass].TPer.Ca;
							passFeed.Sr = project.passExportList[sourcePass].TPer.Sr;
							passFeed.Ba = project.passExportList[sourcePass].TPer.Ba;
							passFeed.Fe = project.passExportList[sourcePass].TPer.Fe;
							passFeed.F = project.passExportList[sourcePass].TPer.F;
							passFeed.Cl = project.passExportList[sourcePass].TPer.Cl;
							passFeed.SO4 = project.passExportList[sourcePass].TPer.SO4;
							passFeed.NO3 = project.passExportList[sourcePass].TPer.NO3;
							passFeed.Br = project.passExportList[sourcePass].TPer.Br;
							passFeed.CO3 = project.passExportList[sourcePass].TPer.CO3;
							passFeed.HCO3 = project.passExportList[sourcePass].TPer.HCO3;
							passFeed.B = project.passExportList[sourcePass].TPer.B;
							passFeed.PO4 = project.passExportList[sourcePass].TPer.PO4;
							passFeed.SiO2 = project.passExportList[sourcePass].TPer.SiO2;
							passFeed.pH = project.passExportList[sourcePass].TPer.pH;
							passFeed.TDS = project.passExportList[sourcePass].TPer.TDS;
							if (project.passList[sourcePass].PermeateSplitInfo.Partial > 0.0)
							{
								passFeed = project.passList[sourcePass].Per_TotalPPM3;
							}
						}
						Console.WriteLine("3pass 로 갈 Feed print===");
						Console.WriteLine(string.Join(Environment.NewLine, Q_Math.PrintProperties(passFeed)));
						Console.WriteLine("<pH>:" + feedPh.ToString());
						// Pass-3 totals: first-run permeate, and feed plus after-pump flow.
						totalPermeate = pass3Permeate;
						totalRecovery = 0.0;
						totalFeed = pass3Feed + recirFlowAfterPump;
						totalConcentrate = 0.0;
						// Recalculates pass 3 of the copy; an error aborts the run.
						if (new SoltaVo.Q_Calculate(ref recirAdjFeed3, ref blendingApply, ref partialSplit, ref recirPer3, ref recirConc3, ref recirPermeate3, ref recirConcentrate3, ref project, 2, passFeed, feedPh, totalPermeate, totalRecovery, totalFeed, totalConcentrate, simpleSplitRatio, cycle, cycleCount)._IsCalculateError)
						{
							clearResult();
							new Thread(new ThreadStart(hideloading)).Start();
							return;
						}
					}
				}
				// After each cycle, _Recir_Flow_Sum becomes the sum of the three per-pass diagram
				// flows, replacing the initial estimate.
				project.passList[2].RecirFlow_for_PFD = recirFlowSum;
				_Recir_Flow_Sum = project.passList[0].RecirFlow_for_PFD + project.passList[1].RecirFlow_for_PFD + project.passList[2].RecirFlow_for_PFD;
				Console.WriteLine("");
				Console.WriteLine("");
				Console.WriteLine("");
				Console.WriteLine("");
				Console.WriteLine("");
				Console.WriteLine(string.Format("[[[[[[[[[ {0} Cycle ENDED ]]]]]]]]]]]]]]]]]]]]]]]]]]]]]]]]]]]]]]]]]]", cycle));
				Console.WriteLine("");
				Console.WriteLine("");
				Console.WriteLine("");
				Console.WriteLine("");
				Console.WriteLine("");
			}
			// Console dump of the recirculation results after the last cycle.
			Console.WriteLine("다 돌았다 =======================================================");
			Console.WriteLine("AdjFeed");
			Console.WriteLine(string.Join(Environment.NewLine + "\t", Q_Math.PrintProperties(recirAdjFeed1)));
			Console.WriteLine("Per2");
			Console.WriteLine(string.Join(Environment.NewLine + "\t", Q_Math.PrintProperties(recirPer2)));
			Console.WriteLine("Conc2");
			Console.WriteLine(string.Join(Environment.NewLine + "\t", Q_Math.PrintProperties(recirConc2)));
			Console.WriteLine("Total_P_2:" + recirPermeate2.ToString());
			Console.WriteLine("Total_C_2:" + recirConcentrate2.ToString());
			Console.WriteLine("다 돌았다 =======================================================");
			Console.WriteLine("AdjFeed");
			Console.WriteLine(string.Join(Environment.NewLine + "\t", Q_Math.PrintProperties(recirAdjFeed1)));
			Console.WriteLine("Per2");
			Console.WriteLine(string.Join(Environment.NewLine + "\t", Q_Math.PrintProperties(recirPer2)));
			Console.WriteLine("Conc2");
			Console.WriteLine(string.Join(Environment.NewLine + "\t", Q_Math.PrintProperties(recirConc2)));
			Console.WriteLine("Total_P_2:" + recirPermeate2.ToString());
			Console.WriteLine("Total_C_2:" + recirConcentrate2.ToString());
			// The recirculated results replace _Project through a second deep copy, so later edits
			// do not reach the working copy.
			_Project = DeepCopy<SoltaVo.Project>(project);
			if (_Project.passList[1].usePass)
			{
				lastPassIndex = 1;
			}
			if (_Project.passList[2].usePass)
			{
				lastPassIndex = 2;
			}
			// The same feed-water matching and per-pass warning loop as in the non-recirculation
			// branch, now run on the recalculated project.
			warning_filter = string.Empty;
			if (_Project.FeedWaterSource.WaterSource.Name.ToLower().IndexOf("ro permeate") > -1)
			{
				selectedWarning = roPermWarning;
				selectedWarningSmall = roPermWarningSmall;
				warning_filter = "RoPerm";
				warning_filter4 = "RoPerm";
			}
			if (_Project.FeedWaterSource.WaterSource.Name.ToLower().IndexOf("well water") > -1)
			{
				selectedWarning = brackishWellWarning;
				selectedWarningSmall = brackishWellWarningSmall;
				warning_filter = "BrackishWell";
				warning_filter4 = "BrackishWell";
			}
			if (_Project.FeedWaterSource.WaterSource.Name.ToLower().IndexOf("surface water") > -1)
			{
				selectedWarning = brackishSurfaceWarning;
				selectedWarningSmall = brackishSurfaceWarningSmall;
				warning_filter = "BrackisSurface";
				warning_filter4 = "BrackisSurface";
			}
			if (_Project.FeedWaterSource.WaterSource.Name.ToLower().IndexOf("seawater-well") > -1)
			{
				selectedWarning = seawaterWellWarning;
				selectedWarningSmall = seawaterWellWarningSmall;
				warning_filter = "SeawaterWell";
				warning_filter4 = "SeawaterWell";
			}
			if (_Project.FeedWaterSource.WaterSource.Name.ToLower().IndexOf("seawater-open") > -1)
			{
				selectedWarning = seawaterSurfaceWarning;
				selectedWarningSmall = seawaterSurfaceWarningSmall;
				warning_filter = "SeawaterSurface";
				warning_filter4 = "SeawaterSurface";
			}
			if (_Project.FeedWaterSource.WaterSource.Name.ToLower().IndexOf("waste tertiary mf/uf") > -1)
			{
				selectedWarning = wasteMfUfWarning;
				selectedWarningSmall = wasteMfUfWarningSmall;
				warning_filter = "WasteTertiaryMFUF";
				warning_filter4 = "WasteTertiaryMFUF";
			}
			if (_Project.FeedWaterSource.WaterSource.Name.ToLower().IndexOf("waste tertiary conv") > -1)
			{
				selectedWarning = wasteConvWarning;
				selectedWarningSmall = wasteConvWarningSmall;
				warning_filter = "WasteTertiaryConv";
				warning_filter4 = "WasteTertiaryConv";
			}
			// Passes after the first again use the RO-permeate limits.
			for (int passIndex = 0; passIndex <= lastPassIndex; passIndex++)
			{
				if (passIndex > 0)
				{
					selectedWarning = roPermWarning;
					selectedWarningSmall = roPermWarningSmall;
					warning_filter = "RoPerm";
					warning_filter4 = "RoPerm";
				}
				int stageIndex = -1;
				foreach (SoltaVo.StageTable stageTable in _Project.passExportList[passIndex].stageTableList)
				{
					stageIndex++;
					warningCheck(passIndex, stageIndex, stageTable, selectedWarning, selectedWarningSmall, ref _Project, _Project.passList[passIndex].StageList[stageIndex], warning_filter);
				}
			}
			// Pass-level flows and recoveries are reset to the first-run snapshots, overwriting
			// whatever the cycle calculations left in the copy. Disabled passes receive zeros.
			_Project.passList[0].PermeateFlow = pass1Permeate;
			_Project.passList[0].Recovery = pass1Recovery;
			_Project.passList[0].FeedFlow = pass1Feed;
			_Project.passList[0].ConcentrateFlow = pass1Concentrate;
			_Project.passList[1].PermeateFlow = pass2Permeate;
			_Project.passList[1].Recovery = pass2Recovery;
			_Project.passList[1].FeedFlow = pass2Feed;
			_Project.passList[1].ConcentrateFlow = pass2Concentrate;
			_Project.passList[2].PermeateFlow = pass3Permeate;
			_Project.passList[2].Recovery = pass3Recovery;
			_Project.passList[2].FeedFlow = pass3Feed;
			_Project.passList[2].ConcentrateFlow = pass3Concentrate;
			// _calculatingNow is raised for the control refresh; it is lowered on the filename
			// return and at the end.
			_calculatingNow = true;
			updateProjectBoxAllControls();
			// A non-empty filename saves the report and returns, after warnings and flow
			// restoration but before ion checks and messages.
			if (!(filename == string.Empty))
			{
				QPlus.ReportExcelSave reportExcelSave = new QPlus.ReportExcelSave();
				reportExcelSave.setProjectData(_Project, filename.ToString());
				_calculatingNow = false;
				return;
			}
			// The admin version only shows the optional finished message and the report button.
			if (isAdminVersion)
			{
				if (_showFinishedMessage)
				{
					MessageBox.Show(_CalculationFinished);
				}
				showReportButton();
			}
			else
			{
				// Other versions check each enabled pass's ion data, then the project-wide ion
				// check, then each pass again. A failure shows a message and returns without a
				// report, and only the project-wide failure shows the cancel state.
				SoltaVo.ProjectExportData exportData1 = _Project.passExportList[0];
				if (!checkIonList(exportData1))
				{
					MessageBox.Show(_IonCalculation2);
					return;
				}
				if (_Project.passList[1].usePass)
				{
					SoltaVo.ProjectExportData exportData2 = _Project.passExportList[1];
					if (!checkIonList(exportData2))
					{
						MessageBox.Show(_IonCalculation2);
						return;
					}
				}
				if (_Project.passList[2].usePass)
				{
					SoltaVo.ProjectExportData exportData3 = _Project.passExportList[2];
					if (!checkIonList(exportData3))
					{
						MessageBox.Show(_IonCalculation2);
						return;
					}
				}
				// The project-wide ion check on the restored project; its failure reports "(0)" as
				// in the direct branch.
				if (!CheckProjectResultIonCheck20201227(_Project))
				{
					MessageBox.Show(_IonCalculation + "(0)");
					showCancelState();
					return;
				}
				if (!checkIonList(exportData1))
				{
					MessageBox.Show("step1");
					MessageBox.Show(_IonCalculation2);
					return;
				}
				if (_Project.passList[1].usePass)
				{
					SoltaVo.ProjectExportData exportData2 = _Project.passExportList[1];
					if (!checkIonList(exportData2))
					{
						MessageBox.Show(_IonCalculation2);
						return;
					}
				}
				if (_Project.passList[2].usePass)
				{
					SoltaVo.ProjectExportData exportData3 = _Project.passExportList[2];
					if (!checkIonList(exportData3))
					{
						MessageBox.Show(_IonCalculation2);
						return;
					}
				}
				showReportButton();
				showReportButton();
			}
			// On success a tick-named report is saved, the finished message is shown, the canvas
			// is captured and the controls are refreshed.
			_calculatingNow = false;
			QPlus.ReportExcelSave reportExcelSave3 = new QPlus.ReportExcelSave();
			_excelFileName = DateTime.Now.Ticks.ToString() + ".xlsx";
			reportExcelSave3.setProjectData(_Project, _excelFileName);
			MessageBox.Show(_CalculationFinished);
			_ucCanvas.View.capture();
			updateProjectBoxAllControls();
		}
	}
}
