/*
 * Loads the text used by a spreadsheet report from two XML files under _appPath, and holds that
 * text alongside layout counters and empty cell-range slots as instance state. The constructor
 * sets the GemBox spreadsheet license and reads seven warning strings from WarningMessage.xml, or
 * shows "file not found" if that file is absent. It then calls setLanguageText, which replaces the
 * built-in English labels with values from Report.xml when that file exists. Both loaders read
 * attributes from the first lanStrings/lang element. Because all loading happens in the
 * constructor, the text fields hold their final values once the object is built.
 */
using System;
using System.IO;
using System.Xml;
using GemBox.Spreadsheet;

namespace QPlus
{
	/// <summary>
	/// Report excel save.
	/// </summary>
	public partial class ReportExcelSave
	{
		private bool _isAdmin = true;
		private double _oneCellHeight = 360;
		private int _startRow = 18;
		private double _rowSum = 0;
		private double _pageStartRow = 0;
		private int _lastPageCutRow = 0;

		#region 1. excel cell range - 0. passInformation
		/// <summary>
		/// Every CellRange slot below starts as null, so any code that formats through one must
		/// assign it first, or member access on it throws NullReferenceException.
		/// </summary>
		private CellRange _passInfo_Title_Range = null;
		private CellRange _passInfo_Range = null;
		#endregion

		#region 2. Stage Table Info Range
		private CellRange _stage_tableHeader_Range = null;
		private CellRange _stage_Table_whiteRow_Range = null;
		private CellRange _stage_Table_blueRow_Range = null;
		#endregion

		#region 5. Water Analysis
		private CellRange _waterAnalysis_Title_Range = null;
		private CellRange _waterAnalysis_TableHeader_Range = null;
		private CellRange _waterAnalysis_Table_whiteRow_Range = null;
		private CellRange _waterAnalysis_Table_blueRow_Range = null;
		private CellRange _waterAnalysis_all_Range = null;
		#endregion
		#region 6. Within Vessels
		private CellRange _vessels_Title_Range = null;
		private CellRange _vessels_TableHeader_Range = null;
		private CellRange _vessels_stageHeader_Range = null;
		private CellRange _vessels_Table_whiteRow_Range = null;
		private CellRange _vessels_Table_blueRow_Range = null;
		#endregion
		#region 7. Solubility
		private CellRange _solubility_Title_Range = null;
		private CellRange _solubility_TableHeader_Range = null;
		private CellRange _solubility_Table_whiteRow_Range = null;
		private CellRange _solubility_Table_blueRow_Range = null;
		private CellRange _solubility_allRange = null;
		#endregion
		#region 8. Warnings
		private CellRange _warnings_Title_Range = null;
		private CellRange _designWarnings_Title_Range = null;
		private CellRange _designWarnings_Range = null;
		private CellRange _stabilityWarnings_Title_Range = null;
		private CellRange _stabilityWarnings_Range = null;
		#endregion
		#region 4. System Summary Info
		private CellRange _systemSummary_Title_Range = null;
		private CellRange _systemSummary_TableHeader_Range = null;
		private CellRange _systemSummary_Table_whiteRow_Range = null;
		private CellRange _systemSummary_Table_blueRow_Range = null;

		private CellRange _waterAnalysisStage_Range = null;
		private CellRange _waterAnalysisStage_conc_Range = null;
		private CellRange _waterAnalysisStage_per_Range = null;
		private CellRange _waterAnalysisStage_composite_Range = null;
		private CellRange _waterAnalysisStage_blendedPermeate_Range = null;
		#endregion
		#region 9. Split Permeate Analysis
		private CellRange _1cell_Range = null;
		private CellRange _2cell_Range = null;
		private CellRange _3cell_Range = null;
		private CellRange _4cell_Range = null;
		private CellRange _5cell_Range = null;
		private CellRange _6cell_Range = null;

		private CellRange _splitPermeateAnalysis_Range = null;

		private CellRange _blendedFlow_Range = null;
		#endregion

		#region for bypass mode
		private CellRange _bypass_Range = null;
		#endregion
		private SoltaVo.Project _project = null;

		private string _langFileName = _appPath + "Report.xml";

		/// <summary>
		/// These English defaults are used when Report.xml is absent. setLanguageText replaces all
		/// sixteen _string* labels, but it never touches _rawWaterBlending, which keeps this value
		/// either way.
		/// </summary>
		private string _stringPass = "Pass";
		private string _stringStage = "Stage";
		private string _stringSystem = "System";
		private string _stringBlendedFlow = "Blended Flow";
		private string _stringWaterAnalysis = "Water Analysis";
		private string _stringWithinVessels = "Within Vessels";
		private string _stringSolubility = "Solubility";
		private string _stringWarnings = "Warnings";
		private string _rawWaterBlending = "Raw water inflow";
		private string _stringSplitPermeateAnalysis = "Split Permeate Analysis";
		private string _stringFeedEnd = "Feed end";
		private string _stringTailEnd = "Tail End";
		private string _stringFeedEndProductFlow = "Feed End Product Flow";
		private string _stringByPassEndProductFlow = "By-Pass End Product Flow";
		private string _stringProductFlow = "Product Flow";
		private string _stringBrineRecirculation = "Brine Recirculation:";
		private string _stringPermeateRecirculation = "Permeate Recirculation:";

		/// <summary>
		/// Setting XmlResolver to null stops Load from fetching external DTDs or entities
		/// referenced by Report.xml.
		/// </summary>
		private XmlDocument _xdoc = new XmlDocument { XmlResolver = null };
		private string _lastMessage = string.Empty;

		/// <summary>
		/// These five stay empty strings unless Report.xml is found; unlike the labels above, they
		/// have no English fallback.
		/// </summary>
		private string _stringRawWaterBlending01 = string.Empty;
		private string _stringRawWaterBlending02 = string.Empty;
		private string _stringRawWaterBlending03 = string.Empty;
		private string _stringRawWaterBlending04 = string.Empty;
		private string _stringRawWaterBlending05 = string.Empty;

		/// <summary>
		/// Eleven slots are filled by setLanguageText from Message_line01 through Message_line11
		/// into indexes 0 to 10. Without Report.xml every element stays null rather than empty.
		/// </summary>
		private string[] _lastMessages = new string[11];

		/// <summary>
		/// Overrides the label, message and raw-water-blending fields only when Report.xml exists;
		/// otherwise the defaults above remain. Each value is read through Attributes[name].Value,
		/// so a file lacking the lanStrings/lang element or any one named attribute throws
		/// NullReferenceException partway through. Fields assigned before that point are updated,
		/// and later ones keep their defaults.
		/// </summary>
		private void setLanguageText()
		{

			if (File.Exists(_langFileName))
			{
				_xdoc.Load(_langFileName);

				XmlNode Node = _xdoc.SelectSingleNode("lanStrings/lang");

				_stringPass = Node.Attributes["Pass"].Value.ToString();
				_stringStage = Node.Attributes["Stage"].Value.ToString();
				_stringSystem = Node.Attributes["System"].Value.ToString();
				_stringWaterAnalysis = Node.Attributes["WaterAnalysis"].Value.ToString();
				_stringWithinVessels = Node.Attributes["WithinVessels"].Value.ToString();
				_stringSolubility = Node.Attributes["Solubility"].Value.ToString();
				_stringWarnings = Node.Attributes["Warnings"].Value.ToString();
				_stringBlendedFlow = Node.Attributes["BlendedFlow"].Value.ToString();

				_stringSplitPermeateAnalysis = Node.Attributes["SplitPermeateAnalysis"].Value.ToString();
				_stringFeedEnd = Node.Attributes["FeedEnd"].Value.ToString();
				_stringTailEnd = Node.Attributes["TailEnd"].Value.ToString();
				_stringFeedEndProductFlow = Node.Attributes["FeedEndProductFlow"].Value.ToString();
				_stringByPassEndProductFlow = Node.Attributes["ByPassEndProductFlow"].Value.ToString();
				_stringProductFlow = Node.Attributes["ProductFlow"].Value.ToString();
				_stringBrineRecirculation = Node.Attributes["BrineRecirculation"].Value.ToString();
				_stringPermeateRecirculation = Node.Attributes["PermeateRecirculation"].Value.ToString();
				// The single Message attribute goes to _lastMessage, separate from the eleven
				// per-line messages read next.
				_lastMessage = Node.Attributes["Message"].Value.ToString();

				_lastMessages[0] = Node.Attributes["Message_line01"].Value.ToString();
				_lastMessages[1] = Node.Attributes["Message_line02"].Value.ToString();
				_lastMessages[2] = Node.Attributes["Message_line03"].Value.ToString();
				_lastMessages[3] = Node.Attributes["Message_line04"].Value.ToString();
				_lastMessages[4] = Node.Attributes["Message_line05"].Value.ToString();
				_lastMessages[5] = Node.Attributes["Message_line06"].Value.ToString();
				_lastMessages[6] = Node.Attributes["Message_line07"].Value.ToString();
				_lastMessages[7] = Node.Attributes["Message_line08"].Value.ToString();
				_lastMessages[8] = Node.Attributes["Message_line09"].Value.ToString();
				_lastMessages[9] = Node.Attributes["Message_line10"].Value.ToString();
				_lastMessages[10] = Node.Attributes["Message_line11"].Value.ToString();

				_stringRawWaterBlending01 = Node.Attributes["RawWaterBlending01"].Value.ToString();
				_stringRawWaterBlending02 = Node.Attributes["RawWaterBlending02"].Value.ToString();
				_stringRawWaterBlending03 = Node.Attributes["RawWaterBlending03"].Value.ToString();
				_stringRawWaterBlending04 = Node.Attributes["RawWaterBlending04"].Value.ToString();
				_stringRawWaterBlending05 = Node.Attributes["RawWaterBlending05"].Value.ToString();
			}
		}

		private double _pass2의rawWaterPH가없을경우를대비한이전패스의PermPH = -1;

		private string _savePdfPathName = string.Empty;
		/// <summary>
		/// The warning texts stay empty unless WarningMessage.xml loads in the constructor; there
		/// is no English fallback for them.
		/// </summary>
		private string _warning_fluxOver = string.Empty;
		private string _warning_recoveryOver = string.Empty;
		private string _warning_concOver = string.Empty;
		private string _warning_ElementDeltaP = string.Empty;
		private string _Warning_PressureDeltaP = string.Empty;
		private string _warning_concMin = string.Empty;
		private string _warning_FeedOver = string.Empty;
		private string _warning_langFileName = string.Empty;

		private XmlDocument _warXdoc = new XmlDocument { XmlResolver = null };


		/// <summary>
		/// Loads the warning text first, then the report labels. Both files are resolved against
		/// _appPath, so they must sit under that path to be found.
		/// </summary>
		public ReportExcelSave()
		{
			// GemBox requires SetLicense before any spreadsheet object is created, so this call
			// comes first, ahead of any workbook use by this instance.
			SpreadsheetInfo.SetLicense("YOUR-LICENSE-KEY");

			_warning_langFileName = _appPath + "WarningMessage.xml";

			if (File.Exists(_warning_langFileName))
			{
				_warXdoc.Load(_warning_langFileName);

				// Same lookup shape as setLanguageText: a missing lang element or any of the seven
				// attributes throws NullReferenceException here, which escapes the constructor and
				// leaves no instance.
				XmlNode Node = _warXdoc.SelectSingleNode("lanStrings/lang");

				_warning_fluxOver = Node.Attributes["FluxOver"].Value.ToString();
				_warning_recoveryOver = Node.Attributes["RecoveryOver"].Value.ToString();
				_warning_concOver = Node.Attributes["ConcentrationPolarizationOver"].Value.ToString();
				_warning_ElementDeltaP = Node.Attributes["ElementDeltaP"].Value.ToString();
				_Warning_PressureDeltaP = Node.Attributes["PressureDeltaP"].Value.ToString();
				_warning_concMin = Node.Attributes["ConcentrateMinimum"].Value.ToString();
				_warning_FeedOver = Node.Attributes["FeedOver"].Value.ToString();
			}
			else
			{
				// A missing warning file only shows a message; construction continues with empty
				// warning strings.
				SoltaVo.MessageBox.Show("file not found");
			}

			// Runs on both branches and does its own existence check on Report.xml, so a missing
			// warning file does not stop the labels from loading.
			setLanguageText();
		}


		private string _pfdImgPath = string.Empty;
	}
}
