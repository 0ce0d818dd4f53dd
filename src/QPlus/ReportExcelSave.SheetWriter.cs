/*
 * Lays out a calculated Project as one GemBox worksheet and saves it: a header block, then five
 * sections for each used pass, then the warnings. All writers share _sheet and _row, the 0-based
 * row where the next write lands. Each helper writes at _row and moves it down, so the order of
 * calls in setProjectData is the order on the sheet. Titles go through writeTitle, header rows
 * through writeHeader and data rows through writeRow, whose fill alternates by index. Many writers
 * keep the CellRange they drew in a field of the class, and the last one written wins.
 */
using System;
using System.Collections.Generic;
using System.IO;
using GemBox.Spreadsheet;
using SoltaVo;

namespace QPlus
{
	/// <summary>
	/// The report writer: one worksheet laid out top to bottom, figures shown in the project's units.
	/// </summary>
	public partial class ReportExcelSave
	{
		/// <summary>
		/// Row order of the water analysis table. Every name except TDS is read by reflection as a
		/// public double field of each column's struct, so each name must match a field of
		/// _Ioncomposition and _AdjFeed exactly; TDS is computed instead.
		/// </summary>
		private static readonly string[] _ionNames = { "NH4", "Na", "K", "Mg", "Ca", "Sr", "Ba", "Fe", "F", "Cl", "SO4", "NO3", "Br", "CO3", "HCO3", "B", "PO4", "SiO2", "TDS", "pH" };
		/// <summary>
		/// Fill of title bands; _headerColor below fills header rows.
		/// </summary>
		private static readonly SpreadsheetColor _titleColor = SpreadsheetColor.FromArgb(155, 194, 230);
		private static readonly SpreadsheetColor _headerColor = SpreadsheetColor.FromArgb(189, 215, 238);
		/// <summary>
		/// Data rows with an even index get white and odd ones blue (see writeRow).
		/// </summary>
		private static readonly SpreadsheetColor _whiteRowColor = SpreadsheetColor.FromArgb(255, 255, 255);
		private static readonly SpreadsheetColor _blueRowColor = SpreadsheetColor.FromArgb(221, 235, 247);
		/// <summary>
		/// Index of column L: titles merge columns 0 to 11, the width loop sets 12 columns, and the
		/// stage table and warnings reach this far.
		/// </summary>
		private const int _lastColumn = 11;

		/// <summary>
		/// Set by setProjectData before any writer runs; every writer reads it.
		/// </summary>
		private ExcelWorksheet _sheet = null;
		/// <summary>
		/// Next 0-based row to write; each helper that writes advances it by one.
		/// </summary>
		private int _row = 0;

		/// <summary>
		/// Writes the report of a finished calculation: the project header (and the flow diagram image
		/// if setPDFImage gave one) above _startRow, then for each used pass its information, stage
		/// table, water analysis, within-vessel figures and solubility, then the warnings that the
		/// calculation's warning check left on the stages. Saves the workbook as .xlsx to fileName.
		/// </summary>
		public void setProjectData(Project project, string fileName)
		{
			// Kept for the private writers, which read nowUnit and passList from it.
			_project = project;
			ExcelFile excelFile = new ExcelFile();
			_sheet = excelFile.Worksheets.Add("Report");
			for (int column = 0; column <= _lastColumn; column++)
			{
				// Column A is 26 characters wide for labels and B to L are 14; GemBox widths are
				// in 1/256 of a character, so A gets 26 * 256 = 6656.
				_sheet.Columns[column].Width = (column == 0 ? 26 : 14) * 256;
			}

			// Each save starts at the top: the title lands on row 0 and the six label rows on rows
			// 1 to 6.
			_row = 0;
			writeTitle(project.ProjectName);
			// The second argument of writeRow is the colour index: 0, 2 and 4 are white, 1, 3 and
			// 5 are blue.
			writeRow(new object[] { "Project case", project.ProjectCase }, 0);
			writeRow(new object[] { "Customer", project.customerName }, 1);
			writeRow(new object[] { "Designed by", project.designedBy }, 2);
			writeRow(new object[] { "Date", DateTime.Now.ToString("yyyy-MM-dd HH:mm") }, 3);
			writeRow(new object[] { "Water source", project.FeedWaterSource.WaterSource.Name }, 4);
			writeRow(new object[] { "Program version", project.programVersion }, 5);
			// The picture is added only when a path was set and the file exists. Its corners are
			// 1-based Excel cell names. After the header _row is 7, so the picture starts at A9,
			// leaving 0-based row 7 blank, and ends at column L on 1-based row _startRow, the row
			// just above the first pass.
			if (_pfdImgPath != string.Empty && File.Exists(_pfdImgPath))
			{
				_sheet.Pictures.Add(_pfdImgPath, "A" + (_row + 2), "L" + _startRow);
			}

			// Passes start at the fixed _startRow whether or not there is a picture.
			_row = _startRow;
			for (int passIndex = 0; passIndex < project.passExportList.Count; passIndex++)
			{
				// passList and passExportList are read by the same index. An unused pass writes
				// nothing but its number is still counted: with pass 2 unused, the next title
				// reads pass 3.
				if (!project.passList[passIndex].usePass)
				{
					continue;
				}
				ProjectExportData data = project.passExportList[passIndex];
				// Order matters: writeWaterAnalysis reads the pH left by the previous pass's call
				// and stores this pass's permeate pH for the next one.
				writePassInformation(passIndex, data);
				writeStageTable(data);
				writeWaterAnalysis(passIndex, data);
				writeWithinVessels(passIndex, data);
				writeSolubility(data.solubility);
			}
			writeWarnings();

			excelFile.Save(fileName);
		}

		private void writePassInformation(int passIndex, ProjectExportData data)
		{
			CUnit unit = _project.nowUnit;
			string flow = " (" + Q_Conversion.flowConvert(unit.Flow) + ")";
			string pressure = " (" + unit.Pressure + ")";
			// Leaves one blank row between sections.
			_row++;
			_passInfo_Title_Range = writeTitle(_stringPass + " " + (passIndex + 1));
			int firstRow = _row;
			object[][] rows =
			{
				new object[] { "Feed flow" + flow, Q_Conversion.flowChangeForPrint(data.FeedFlow_gpd, unit.Flow, true) },
				new object[] { "Permeate flow" + flow, Q_Conversion.flowChangeForPrint(data.PermeateFlow_gpd, unit.Flow, true) },
				new object[] { "Concentrate flow" + flow, Q_Conversion.flowChangeForPrint(data.ConcentrateFlow_gpd, unit.Flow, true) },
				new object[] { "Recovery (%)", Math.Round(data.Recovery, 2) },
				new object[] { "Feed pressure" + pressure, Q_Conversion.pressureChangeForPrint(data.FeedPressure_psi, unit.Pressure, true) },
				new object[] { "Feed osmotic pressure" + pressure, Q_Conversion.pressureChangeForPrint(data.OsmoticPressureFeed_psi, unit.Pressure, true) },
				new object[] { "Concentrate osmotic pressure" + pressure, Q_Conversion.pressureChangeForPrint(data.OsmoticPressureConcentrate_psi, unit.Pressure, true) },
				new object[] { "Average NDP" + pressure, Q_Conversion.pressureChangeForPrint(data.AverageNDP_psi, unit.Pressure, true) },
				new object[] { "Average flux (" + unit.Flux + ")", Q_Conversion.fluxChangeForPrint(data.AverageFlux, unit.Flux, true) },
				new object[] { "Feed salinity (ppm)", Math.Round(data.Feedsalinity_ppm, 2) },
				new object[] { "Permeate TDS (ppm)", Math.Round(data.PermeateTDS_ppm, 2) },
				new object[] { "Specific energy (kWh/kgal)", Math.Round(data.SpecificEnergy_kwh, 2) },
				new object[] { "Pump efficiency (%)", Math.Round(data.PumpEfficiency_percent, 2) },
				new object[] { "Chemical dosing (mg/L)", Math.Round(data.ChemicalDosing, 2) },
				new object[] { "Number of elements", data.numberOfElementsCount },
				new object[] { "Membrane age (years)", _project.passList[passIndex].MembraneAge },
			};
			// i is also the colour index, so Feed flow is white, Permeate flow blue, and so on
			// down the 16 rows.
			for (int i = 0; i < rows.Length; i++)
			{
				writeRow(rows[i], i);
			}
			// _row - 1 is the last row written, so the range covers both label and value columns
			// of all 16 rows.
			_passInfo_Range = _sheet.Cells.GetSubrangeAbsolute(firstRow, 0, _row - 1, 1);
		}

		private void writeStageTable(ProjectExportData data)
		{
			CUnit unit = _project.nowUnit;
			string flow = " (" + Q_Conversion.flowConvert(unit.Flow) + ")";
			string pressure = " (" + unit.Pressure + ")";
			_row++;
			// Twelve header cells, A to L, matching _lastColumn.
			_stage_tableHeader_Range = writeHeader(new object[] { _stringStage, "Vessels", "Elements", "Feed flow" + flow, "Permeate flow" + flow, "Concentrate flow" + flow,
				"Feed pressure" + pressure, "Concentrate pressure" + pressure, "Vessel pressure drop" + pressure, "Permeate back pressure" + pressure, "Average flux (" + unit.Flux + ")", "Permeate TDS (ppm)" });
			for (int i = 0; i < data.stageTableList.Count; i++)
			{
				StageTable st = data.stageTableList[i];
				// The ref fields end up holding the last white row and the last blue row. With
				// three stages, indexes 0 and 2 are white, so the white field holds stage 3's row
				// and the blue field stage 2's.
				writeRow(new object[] { st.stageNumber, st.numberOfVessels, st.numberOfElements,
					Q_Conversion.flowChangeForPrint(st.RoFeedFlow_gpd, unit.Flow, true),
					Q_Conversion.flowChangeForPrint(st.PermeateFlow_gpd, unit.Flow, true),
					Q_Conversion.flowChangeForPrint(st.ConcentrateFlow_gpd, unit.Flow, true),
					Q_Conversion.pressureChangeForPrint(st.ROFeedPressure_psi, unit.Pressure, true),
					Q_Conversion.pressureChangeForPrint(st.ConcentratePressure_psi, unit.Pressure, true),
					Q_Conversion.pressureChangeForPrint(st.VesselPressureDrop_psi, unit.Pressure, true),
					Q_Conversion.pressureChangeForPrint(st.PermeateBackPressure_psi, unit.Pressure, true),
					Q_Conversion.fluxChangeForPrint(st.AverageFlux_gfd, unit.Flux, true),
					Math.Round(st.PermeateTDS_ppm, 2) }, i, ref _stage_Table_whiteRow_Range, ref _stage_Table_blueRow_Range);
			}
		}

		/// <summary>
		/// One row per ion (mg/L), then TDS and pH, for the raw, conditioned and adjusted feed, the
		/// concentrate and the permeate. TDS is the sum of the ions (Q_Conversion.getTDS), as the
		/// calculation leaves it unset on the feeds. A later pass whose raw water has no pH shows the
		/// previous pass's permeate pH.
		/// </summary>
		private void writeWaterAnalysis(int passIndex, ProjectExportData data)
		{
			_row++;
			_waterAnalysis_Title_Range = writeTitle(_stringWaterAnalysis);
			int firstRow = _row;
			_waterAnalysis_TableHeader_Range = writeHeader(new object[] { "Ion (mg/L)", "Raw water", "Feed", "Adjusted feed", "Concentrate", "Permeate" });
			// Columns in order: raw water, conditioned feed, adjusted feed, concentrate and
			// permeate. They are boxed as object so that one loop can read them all by reflection.
			object[] columns = { data.Feed_original, data.Feed, data.AdjFeed, data.TConc, data.TPer };
			for (int i = 0; i < _ionNames.Length; i++)
			{
				object[] values = new object[columns.Length + 1];
				values[0] = _ionNames[i];
				for (int c = 0; c < columns.Length; c++)
				{
					// For any name but TDS, GetField finds the public field of that name on the
					// column's runtime type and the boxed value is unboxed to double; if the type
					// lacks the field, GetField returns null and the call throws. For TDS, the
					// adjusted feed uses the _AdjFeed overload of getTDS and every other column is
					// cast to _Ioncomposition, so those four must hold that type.
					double value = _ionNames[i] != "TDS" ? (double)columns[c].GetType().GetField(_ionNames[i]).GetValue(columns[c])
						: columns[c] is _AdjFeed adjFeed ? Q_Conversion.getTDS(adjFeed) : Q_Conversion.getTDS((_Ioncomposition)columns[c]);
					// Rounded to 3 places, so 7.6543 shows as 7.654.
					values[c + 1] = Math.Round(value, 3);
				}
				// The raw water pH cell takes the previous pass's permeate pH only from the second
				// pass on, only when the raw pH is 0 or below, and only when the stored pH is 0 or
				// more.
				if (_ionNames[i] == "pH" && passIndex > 0 && data.Feed_original.pH <= 0 && _pass2의rawWaterPH가없을경우를대비한이전패스의PermPH >= 0)
				{
					values[1] = Math.Round(_pass2의rawWaterPH가없을경우를대비한이전패스의PermPH, 3);
				}
				writeRow(values, i, ref _waterAnalysis_Table_whiteRow_Range, ref _waterAnalysis_Table_blueRow_Range);
			}
			// Stored after the rows, so this pass's test above still sees the earlier pass's
			// value, and the next pass written reads this one.
			_pass2의rawWaterPH가없을경우를대비한이전패스의PermPH = data.TPer.pH;
			// firstRow was taken before writeHeader, so the range includes the header row plus the
			// name column and the 5 data columns.
			_waterAnalysis_all_Range = _sheet.Cells.GetSubrangeAbsolute(firstRow, 0, _row - 1, columns.Length);
		}

		/// <summary>
		/// Per stage, one row per element position along the vessel, as the element information
		/// window lists them.
		/// </summary>
		private void writeWithinVessels(int passIndex, ProjectExportData data)
		{
			CUnit unit = _project.nowUnit;
			string flow = " (" + Q_Conversion.flowConvert(unit.Flow) + ")";
			string pressure = " (" + unit.Pressure + ")";
			_row++;
			_vessels_Title_Range = writeTitle(_stringWithinVessels);
			// Stages are matched by index s between stageTableList and the pass's StageList.
			for (int s = 0; s < data.stageTableList.Count; s++)
			{
				StageTable st = data.stageTableList[s];
				List<string> elements = new List<string>();
				// Each product repeats its name product.Length times, giving one name per
				// position: a product of Length 3 followed by one of Length 2 gives five entries,
				// positions 1 to 5.
				foreach (CProduct product in _project.passList[passIndex].StageList[s].ElementList)
				{
					for (int i = 0; i < product.Length; i++)
					{
						elements.Add(product.ProductName);
					}
				}
				// Each stage writes its own title and header, so these two range fields end up
				// holding the last stage's.
				_vessels_stageHeader_Range = writeTitle(_stringStage + " " + st.stageNumber);
				_vessels_TableHeader_Range = writeHeader(new object[] { "Element", "Position", "Feed flow" + flow, "Permeate flow" + flow, "Flux (" + unit.Flux + ")", "Recovery (%)",
					"Pressure drop" + pressure, "NDP" + pressure, "Polarization", "Feed salinity (ppm)", "Permeate salinity (ppm)" });
				// The row count comes from ROFeedFlowList; the names and the other per-element
				// lists are read at the same index, and the colour index restarts at 0 for each
				// stage.
				for (int i = 0; i < st.ROFeedFlowList.Count; i++)
				{
					writeRow(new object[] { elements[i], i + 1,
						Q_Conversion.flowChangeForPrint(st.ROFeedFlowList[i], unit.Flow, true),
						Q_Conversion.flowChangeForPrint(st.PermeateFlowList[i], unit.Flow, true),
						Q_Conversion.fluxChangeForPrint(st.FluxList[i], unit.Flux, true),
						Math.Round(st.ElementRecoveryList[i], 2),
						Q_Conversion.pressureChangeForPrint(st.PressuredropList[i], unit.Pressure, true),
						Q_Conversion.pressureChangeForPrint(st.NetDrivingPressureList[i], unit.Pressure, true),
						Math.Round(st.PolarizationList[i], 2),
						Math.Round(st.FeedSalinityList[i], 2),
						Math.Round(st.PermeateSalinityList[i], 2) }, i, ref _vessels_Table_whiteRow_Range, ref _vessels_Table_blueRow_Range);
				}
			}
		}

		private void writeSolubility(Solubility solubility)
		{
			_row++;
			_solubility_Title_Range = writeTitle(_stringSolubility);
			int firstRow = _row;
			_solubility_TableHeader_Range = writeHeader(new object[] { "", "Feed", "Concentrate" });
			object[][] rows =
			{
				new object[] { "LSI", Math.Round(solubility.Feed_LSI, 2), Math.Round(solubility.Concentrate_LSI, 2) },
				new object[] { "Stiff & Davis index", Math.Round(solubility.Feed_StiffDavisIndex, 2), Math.Round(solubility.Concentrate_StiffDavisIndex, 2) },
				new object[] { "CaSO4 (%)", Math.Round(solubility.Feed_CaSO4_percent, 2), Math.Round(solubility.Concentrate_CaSO4_percent, 2) },
				new object[] { "SrSO4 (%)", Math.Round(solubility.Feed_SrSO4_percent, 2), Math.Round(solubility.Concentrate_SrSO4_percent, 2) },
				new object[] { "BaSO4 (%)", Math.Round(solubility.Feed_BaSO4_percent, 2), Math.Round(solubility.Concentrate_BaSO4_percent, 2) },
				new object[] { "CaF2 (%)", Math.Round(solubility.Feed_CaF2_percent, 2), Math.Round(solubility.Concentrate_CaF2_percent, 2) },
				new object[] { "SiO2 (%)", Math.Round(solubility.Feed_SiO2_percent, 2), Math.Round(solubility.Concentrate_SiO2_percent, 2) },
			};
			for (int i = 0; i < rows.Length; i++)
			{
				writeRow(rows[i], i, ref _solubility_Table_whiteRow_Range, ref _solubility_Table_blueRow_Range);
			}
			// Three columns, header row included.
			_solubility_allRange = _sheet.Cells.GetSubrangeAbsolute(firstRow, 0, _row - 1, 2);
		}

		/// <summary>
		/// The messages the warning check (warningCheck) left on each stage, then the closing message
		/// lines of the language file.
		/// </summary>
		private void writeWarnings()
		{
			_row++;
			_warnings_Title_Range = writeTitle(_stringWarnings);
			// A one-cell header. firstRow is taken after it, so _designWarnings_Range covers the
			// messages only.
			_designWarnings_Title_Range = writeHeader(new object[] { "Design warnings" });
			int firstRow = _row;
			int count = 0;
			for (int passIndex = 0; passIndex < _project.passExportList.Count; passIndex++)
			{
				if (!_project.passList[passIndex].usePass)
				{
					continue;
				}
				for (int s = 0; s < _project.passList[passIndex].StageList.Count; s++)
				{
					foreach (string message in _project.passList[passIndex].StageList[s].warningMsgs)
					{
						// Each line gives the pass label and number, the stage label and 1-based
						// stage number, then the message. count++ runs across all passes, so
						// colours keep alternating from one stage to the next.
						writeRow(new object[] { _stringPass + " " + (passIndex + 1) + " " + _stringStage + " " + (s + 1) + ": " + message }, count++);
					}
				}
			}
			// With no message written, the range field is left as it was.
			if (count > 0)
			{
				_designWarnings_Range = _sheet.Cells.GetSubrangeAbsolute(firstRow, 0, _row - 1, _lastColumn);
			}
			_row++;
			if (_lastMessage != string.Empty)
			{
				// Closing lines all use index 0, so all of them are white.
				writeRow(new object[] { _lastMessage }, 0);
			}
			foreach (string line in _lastMessages)
			{
				if (!string.IsNullOrEmpty(line))
				{
					writeRow(new object[] { line }, 0);
				}
			}
		}

		/// <summary>A bold, filled line merged across the report's width.</summary>
		private CellRange writeTitle(string text)
		{
			// Spans columns 0 to _lastColumn on the current row and is merged into one cell.
			CellRange range = _sheet.Cells.GetSubrangeAbsolute(_row, 0, _row, _lastColumn);
			range.Merged = true;
			range.Value = text;
			range.Style.Font.Weight = ExcelFont.BoldWeight;
			range.Style.FillPattern.SetSolid(_titleColor);
			_row++;
			return range;
		}

		private CellRange writeHeader(object[] values)
		{
			// As wide as values: one value fills only column A, while twelve fill A to L.
			CellRange range = putValues(values);
			range.Style.Font.Weight = ExcelFont.BoldWeight;
			range.Style.FillPattern.SetSolid(_headerColor);
			return range;
		}

		/// <summary>Table rows alternate white and blue; the last row of each colour is kept in its field.</summary>
		private void writeRow(object[] values, int index, ref CellRange whiteRow, ref CellRange blueRow)
		{
			CellRange range = writeRow(values, index);
			if (index % 2 == 0)
			{
				whiteRow = range;
			}
			else
			{
				blueRow = range;
			}
		}

		private CellRange writeRow(object[] values, int index)
		{
			CellRange range = putValues(values);
			range.Style.FillPattern.SetSolid(index % 2 == 0 ? _whiteRowColor : _blueRowColor);
			return range;
		}

		private CellRange putValues(object[] values)
		{
			// Every row writer goes through here. The range runs from column 0 to values.Length -
			// 1 on _row, and _row advances once the cells are filled.
			CellRange range = _sheet.Cells.GetSubrangeAbsolute(_row, 0, _row, values.Length - 1);
			for (int column = 0; column < values.Length; column++)
			{
				range[0, column].Value = values[column];
			}
			_row++;
			return range;
		}
	}
}
