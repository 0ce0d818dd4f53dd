/*
 * Resets the shared project model to a blank new project, loads and saves the editable product,
 * water source, test condition and water type lists as JSON files, and checks one stage's
 * per-element results against warning limits. NewProject rebuilds passes 1 and 2, resets pass 0 in
 * part, then calls loadEditDatasFromFile so the project's edit lists match the files again. Every
 * save method writes its list and then reloads all four lists, so the in-memory lists always
 * reflect what is on disk after a successful save. addWaterTypeIfNotExist uses that load and save
 * pair to insert or update the current feed water type. warningCheck fills per-element error flag
 * lists on a StageTable and copies the stage's warning messages into the project.
 */
using System.Collections.Generic;
using AppKit;
using Foundation;

using System;
using System.Linq;
using System.Xml;
using System.Xml.Serialization;


using System.IO;
using System.IO.Compression;

using Newtonsoft.Json;
using SoltaVo;

namespace QuasaNor
{
    public partial class ucProjectController : NSViewController
    {
        /// <summary>
        /// Rebuilds the project in place, not as a new object, so anything holding _Project sees
        /// the reset. It needs passList and passExportList to have at least three entries, since
        /// indexes 0 to 2 are written. When update is false, only the model is reset and both UI
        /// refresh calls are skipped.
        /// </summary>
        public void NewProject(bool update = true)
        {
            // Clearing the selected path means a later save will not silently overwrite the
            // previously opened file.
            _mainParent._selectedFilePath = string.Empty;

            // defaultSetup runs first, so every explicit reset below overrides whatever it
            // assigns.
            _Project.defaultSetup();


            _Project.ProjectName = string.Empty;
            _Project.ProjectCase = string.Empty;

            _Project.customerName = string.Empty;
            _Project.designedBy = string.Empty;

            _Project.DesignCondition.useFeed = false;
            _Project.DesignCondition.usePermeate = false;
            _Project.DesignCondition.useRecovery = false;
            _Project.DesignCondition.useConcentrate = false;
            _Project.DesignCondition.usePermeate2 = false;
            _Project.DesignCondition.useRecovery2 = false;
            _Project.DesignCondition.useConcentrate2 = false;
            _Project.DesignCondition.usePermeate3 = false;
            _Project.DesignCondition.useRecovery3 = false;
            _Project.DesignCondition.useConcentrate3 = false;

            if (update)
            {
                // Runs before the data reset so the flowrate boxes are enabled again after a
                // previous project may have disabled some of them.
                _viewLeft.View.AllEnableFlowrateBoxes();
            }

            //用水データに代入する項目データ
            _Project.FeedWaterSource.WaterType.Name = string.Empty;
            // All ion concentrations go to zero, so a new project starts with an empty feed water
            // analysis.
            _Project.FeedWaterSource.WaterType.NH4.ppm = 0;
            _Project.FeedWaterSource.WaterType.Na.ppm = 0;
            _Project.FeedWaterSource.WaterType.K.ppm = 0;
            _Project.FeedWaterSource.WaterType.Mg.ppm = 0;
            _Project.FeedWaterSource.WaterType.Ca.ppm = 0;
            _Project.FeedWaterSource.WaterType.Sr.ppm = 0;
            _Project.FeedWaterSource.WaterType.Ba.ppm = 0;
            _Project.FeedWaterSource.WaterType.F.ppm = 0;
            _Project.FeedWaterSource.WaterType.Cl.ppm = 0;
            _Project.FeedWaterSource.WaterType.SO4.ppm = 0;
            _Project.FeedWaterSource.WaterType.NO3.ppm = 0;
            _Project.FeedWaterSource.WaterType.CO3.ppm = 0;
            _Project.FeedWaterSource.WaterType.HCO3.ppm = 0;
            _Project.FeedWaterSource.WaterType.B.ppm = 0;
            _Project.FeedWaterSource.WaterType.Br.ppm = 0;
            _Project.FeedWaterSource.WaterType.SiO2.ppm = 0;

            // Pass 0 keeps its existing stage list; only its tank info and export data are
            // replaced, while passes 1 and 2 below are rebuilt from scratch.
            _Project.passList[0].TankInfo = new SoltaVo.CTankInfo();
            _Project.passExportList[0] = new SoltaVo.ProjectExportData();


            _Project.RawWaterBlending = 0.0;


            // Pass 1 is replaced with a fresh CPass and given default aging values: 5.0 for flow
            // loss and salt passage increase per year, age 0, fouling 0 and safety factor 1.
            _Project.passList[1] = new SoltaVo.CPass();

            _Project.passList[1].FlowLossPerYear = 5.0;
            _Project.passList[1].SaltPassageIncreasePerYear = 5.0;
            _Project.passList[1].MembraneAge = 0;
            _Project.passList[1].FoulingFactor = 0;
            _Project.passList[1].SafetyFactor = 1;

            // Each rebuilt pass gets exactly one stage holding one default element, so later code
            // that indexes StageList[0] and ElementList[0] finds an entry.
            var stage1 = new SoltaVo.CStage();
            
            var element1 = new SoltaVo.CProduct();
            stage1.ElementList.Add(element1);
            _Project.passList[1].StageList.Add(stage1);

            _Project.passList[1].Chemical = new SoltaVo.CChemical();
            _Project.passList[1].RecirculationInfo = new SoltaVo.CRecirculation();
            _Project.passList[1].PermeateSplitInfo = new SoltaVo.CPermeateSplit();
            _Project.passList[1].TankInfo = new SoltaVo.CTankInfo();

            _Project.passExportList[1] = new SoltaVo.ProjectExportData();


            // Pass 2 gets the same defaults and layout as pass 1.
            _Project.passList[2] = new SoltaVo.CPass();

            _Project.passList[2].FlowLossPerYear = 5.0;
            _Project.passList[2].SaltPassageIncreasePerYear = 5.0;
            _Project.passList[2].MembraneAge = 0;
            _Project.passList[2].FoulingFactor = 0;
            _Project.passList[2].SafetyFactor = 1;

            var stage2 = new SoltaVo.CStage();
           
            var element2 = new SoltaVo.CProduct();
            stage2.ElementList.Add(element2);
            _Project.passList[2].StageList.Add(stage2);

            _Project.passList[2].Chemical = new SoltaVo.CChemical();
            _Project.passList[2].RecirculationInfo = new SoltaVo.CRecirculation();
            _Project.passList[2].PermeateSplitInfo = new SoltaVo.CPermeateSplit();
            _Project.passList[2].TankInfo = new SoltaVo.CTankInfo();

            _Project.passExportList[2] = new SoltaVo.ProjectExportData();


            _Project.DesignCondition.useConcentrate = false;
            _Project.DesignCondition.useConcentrate2 = false;
            _Project.DesignCondition.useConcentrate3 = false;
            _Project.DesignCondition.useFeed = false;
            _Project.DesignCondition.usePermeate = false;
            _Project.DesignCondition.usePermeate2 = false;
            _Project.DesignCondition.usePermeate3 = false;
            _Project.DesignCondition.useRecovery = false;
            _Project.DesignCondition.useRecovery2 = false;
            _Project.DesignCondition.useRecovery3 = false;

            _Project.batchCalculation = new SoltaVo.CBatchCalculation();

            _Project.fileName = string.Empty;

            // Pass 0's Chemical object is reused rather than replaced, so it must already be
            // non-null here; its chemical type, target pH and use flag are cleared.
            _Project.passList[0].Chemical.Chemical = SoltaVo.ChemicalType.None;
            _Project.passList[0].Chemical.TargetpH = 0.0;
            _Project.passList[0].Chemical.useChemical = false;

            _Project.passList[1].Chemical.Chemical = SoltaVo.ChemicalType.None;
            _Project.passList[1].Chemical.TargetpH = 0.0;
            _Project.passList[1].Chemical.useChemical = false;


            _Project.passList[2].Chemical.Chemical = SoltaVo.ChemicalType.None;
            _Project.passList[2].Chemical.TargetpH = 0.0;
            _Project.passList[2].Chemical.useChemical = false;


            // All three passes get a new recirculation object, including pass 0, which was not
            // rebuilt above.
            _Project.passList[0].RecirculationInfo = new SoltaVo.CRecirculation();
            _Project.passList[1].RecirculationInfo = new SoltaVo.CRecirculation();
            _Project.passList[2].RecirculationInfo = new SoltaVo.CRecirculation();

            // Reloads the edit lists from their files, so unsaved in-memory list edits from the
            // previous project are dropped.
            loadEditDatasFromFile();

            if (update)
            {
                updateProjectBoxAllControls();
            }
        }

        /// <summary>
        /// Runs only defaultSetup and shows the exception message in a dialog if it throws, so
        /// callers never see the exception.
        /// </summary>
        private void setNewProjectInfo()
        {
            try
            {
                _Project.defaultSetup();

            }
            catch (Exception e)
            {
                MessageBox.Show(e.Message);


            }
        }

        /// <summary>
        /// Each list loads in its own try block, so a missing or unreadable file for one list does
        /// not stop the other three. On failure the assignment is skipped, so that project list
        /// keeps its previous value and the user sees the exception message.
        /// </summary>
        public void loadEditDatasFromFile()
        {
            try
            {
                _Project.editProductList = loadProductList();
            }
            catch (Exception e)
            {
                MessageBox.Show(e.Message);
            }

            try
            {
                _Project.editWaterSourceList = loadWaterSourceList();
            }
            catch (Exception e)
            {
                MessageBox.Show(e.Message);
            }

            try
            {
                _Project.editConditionList = loadConditionList();
            }
            catch (Exception e)
            {
                MessageBox.Show(e.Message);
            }

            try
            {
                _Project.editWaterTypeList = loadWaterTypeList();
            }
            catch (Exception e)
            {
                MessageBox.Show(e.Message);
            }
        }
        /// <summary>
        /// Loads the water type list from JSON and removes entries whose name matches the
        /// "SelectWaterType" title of any installed language. This keeps the combo box placeholder
        /// text from appearing as a real water type.
        /// </summary>
        public List<SoltaVo.waterType> loadWaterTypeList()
        {

            List<string> nameCheckList = new List<string>();

            // Each language file is optional; a missing file is skipped. If a file exists but
            // lacks the lang node or the attribute, the lookup throws, and the exception reaches
            // the caller.
            string langFile = System.IO.Path.Combine(Application.StartupPath, "lang/English/ComboboxTitles.xml");
            if (System.IO.File.Exists(langFile))
            {
                XmlDocument xmldoc = new XmlDocument();
                xmldoc.Load(langFile);
                XmlNode rootNode = xmldoc.SelectSingleNode("lanStrings/lang");
                nameCheckList.Add(rootNode.Attributes["SelectWaterType"].Value);

            }
            langFile = System.IO.Path.Combine(Application.StartupPath, "lang/Español/ComboboxTitles.xml");
            if (System.IO.File.Exists(langFile))
            {
                XmlDocument xmldoc = new XmlDocument();
                xmldoc.Load(langFile);
                XmlNode rootNode = xmldoc.SelectSingleNode("lanStrings/lang");
                nameCheckList.Add(rootNode.Attributes["SelectWaterType"].Value);

            }
            langFile = System.IO.Path.Combine(Application.StartupPath, "lang/中文/ComboboxTitles.xml");
            if (System.IO.File.Exists(langFile))
            {
                XmlDocument xmldoc = new XmlDocument();
                xmldoc.Load(langFile);
                XmlNode rootNode = xmldoc.SelectSingleNode("lanStrings/lang");
                nameCheckList.Add(rootNode.Attributes["SelectWaterType"].Value);

            }
            langFile = System.IO.Path.Combine(Application.StartupPath, "lang/한국어/ComboboxTitles.xml");
            if (System.IO.File.Exists(langFile))
            {
                XmlDocument xmldoc = new XmlDocument();
                xmldoc.Load(langFile);
                XmlNode rootNode = xmldoc.SelectSingleNode("lanStrings/lang");
                nameCheckList.Add(rootNode.Attributes["SelectWaterType"].Value);

            }


            // A missing or unreadable list file throws here; loadEditDatasFromFile catches it and
            // keeps the old list.
            var nList1 = JsonConvert.DeserializeObject<List<SoltaVo.waterType>>(File.ReadAllText(_waterTypeListBin));
            var removeItemList = new List<SoltaVo.waterType>();
            // Matches are gathered first and removed in a second loop, because removing from
            // nList1 while enumerating it with foreach would throw.
            foreach (var item in nList1)
            {
                // The name comparison is exact and case-sensitive, so a water type named "select
                // water type" is kept when the title is "Select Water Type".
                if (nameCheckList.Where(x => x == item.Name).Count() > 0)
                {
                    removeItemList.Add(item);
                }


            }

            foreach (var item in removeItemList)
            {
                nList1.Remove(item);
            }

            return nList1;
        }
        /// <summary>
        /// Each loader reads its whole file as JSON text. Any read or parse error propagates to
        /// loadEditDatasFromFile.
        /// </summary>
        private List<products> loadProductList()
        {
            var nList1 = JsonConvert.DeserializeObject<List<products>>(File.ReadAllText(_productListBin));
            return nList1;
        }

        private List<SoltaVo.editCondition> loadConditionList()
        {
            var nList1 = JsonConvert.DeserializeObject<List<SoltaVo.editCondition>>(File.ReadAllText(_TestConditionListBin));
            return nList1;

        }

        public List<SoltaVo.waterSource> loadWaterSourceList()
        {
            var nList1 = JsonConvert.DeserializeObject<List<SoltaVo.waterSource>>(File.ReadAllText(_windowWaterSourceListBin));
            return nList1;


        }

        /// <summary>
        /// Writes the list as JSON and then reloads all four edit lists. The project therefore
        /// holds the deserialized result of what was written, not the list instance passed in.
        /// </summary>
        public void saveWaterSourceListDataToBinary(List<SoltaVo.waterSource> waterSourceList)
        {
            try
            {

                    var saveData = JsonConvert.SerializeObject(waterSourceList);
                    File.WriteAllText(_windowWaterSourceListBin, saveData);
                    loadEditDatasFromFile();
 

            }
            catch (Exception e)
            {
                MessageBox.Show(e.Message);
            }

        }


        /// <summary>
        /// Same write-then-reload pattern as the other save methods. Errors are prefixed with the
        /// method name in the dialog so the user can tell which save failed.
        /// </summary>
        internal void saveTestConditionDataToBinary(List<SoltaVo.editCondition> editConditionList)
        {


            try
            {

                var saveData = JsonConvert.SerializeObject(editConditionList);
                File.WriteAllText(_TestConditionListBin, saveData);
                loadEditDatasFromFile();
            }
            catch (Exception e)
            {
                MessageBox.Show("saveTestConditionDataToBinary" + e.Message);
            }
        }


        /// <summary>
        /// Overwrites the product list file completely with the given list; nothing is merged with
        /// existing file content.
        /// </summary>
        internal void saveProductDataToBinary(List<products> productList)
        {
            try
            {
                var saveData = JsonConvert.SerializeObject(productList);
                File.WriteAllText(_productListBin, saveData);
                loadEditDatasFromFile();

            }
            catch (Exception e)
            {
                MessageBox.Show("saveProductDataToBinary" + e.Message);
            }

        }

        /// <summary>
        /// The blink methods only forward to the canvas to highlight the matching part of the flow
        /// diagram.
        /// </summary>
        public void blink_chemicalInjection()
        {
            _ucCanvas.blinkInjection();
        }

        public void blink_split()
        {
            // A split highlights both the simple and the partial split drawings on the canvas.
            _ucCanvas.blinkSimple();
            _ucCanvas.blinkPartial();
        }

        public void blink_recirculation()
        {
            _ucCanvas.blinkRecirculation();
        }

        public void blink_boostPressure()
        {
            _ucCanvas.blinkBoostPressure();

        }
        public void blink_backPressure()
        {
            _ucCanvas.blinkBackPressure();

        }
        /// <summary>
        /// A new controller is created on every call. RunModalForWindow blocks this method until
        /// the modal session ends, so code after the call runs only once the window is closed.
        /// </summary>
        public void showERDwindow()
        {
            _windowERD = new frm_ERDController();
            _windowERD.Window.setParent(this);
            NSApplication.SharedApplication.RunModalForWindow(_windowERD.Window);
         
        }
        public void showRawWater()
        {
            _windowRawWaterBlending = new frm_rawWaterBlendingController();
            _windowRawWaterBlending.Window.setParent(this);
            NSApplication.SharedApplication.RunModalForWindow(_windowRawWaterBlending.Window);
        }

        public void showUnitWindow()
        {
            _windowUnits = new frm_unitsController();
            _windowUnits.Window.setParent(this);
            NSApplication.SharedApplication.RunModalForWindow(_windowUnits.Window);
        }

        /// <summary>
        /// Used by addWaterTypeIfNotExist. The reload at the end makes editWaterTypeList the
        /// freshly loaded and filtered list, so placeholder-named entries are dropped again.
        /// </summary>
        public void saveWaterTypeDataToBinary(List<SoltaVo.waterType> waterTypeList)
        {
            try
            {

                var saveData = JsonConvert.SerializeObject(waterTypeList);
                File.WriteAllText(_waterTypeListBin, saveData);
                loadEditDatasFromFile();

            }
            catch (Exception e)
            {
                MessageBox.Show("saveWaterTypeDataToBinary" + e.Message);
            }
        }

        /// <summary>
        /// Saves the current feed water type into the stored water type list: it adds the type when
        /// no entry has its name, and otherwise updates the ion data of the entry with that name.
        /// Blank names are ignored.
        /// </summary>
        public void addWaterTypeIfNotExist()
        {

            Console.WriteLine("addWaterTypeIfNotExist");
            var waterSourceName = string.Empty;
            try
            {
                // Any null along the chain is swallowed, which leaves the name empty, so the
                // method returns below.
                waterSourceName = _Project.FeedWaterSource.WaterType.Name;
            }
            catch
            {
                //empty
            }

            if (waterSourceName == null)
            {
                return;
            }

            // Only spaces are stripped before the emptiness test, so a name made of spaces alone
            // counts as blank and nothing is saved.
            if (waterSourceName.Replace(" ", "") == "" || waterSourceName.Replace(" ", "") == string.Empty)
            {
                return;
            }
            var isExist = 0;
            // Counts exact-name matches in the in-memory list, which decides between the add and
            // update paths.
            foreach (var v in _Project.editWaterTypeList)
            {
                if (v.Name == waterSourceName && v.Name != "")
                {
                    Console.WriteLine("waterType exist:" + v.Name);
                    isExist++;
                }
            }

            Console.WriteLine("checkCount:" + isExist);

            if (isExist == 0)
            {
                // The list is reloaded from file before it is changed, so the change is applied to
                // the stored version rather than to in-memory edits.
                loadEditDatasFromFile();
                var newWaterType = new SoltaVo.waterType();
                newWaterType = _Project.FeedWaterSource.WaterType;
                newWaterType.Name = waterSourceName;
                // The new entry's No is one above the largest existing No, or 1 for an empty list;
                // for example, existing Nos 1, 2 and 5 give 6.
                var serialNo = _Project.editWaterTypeList.Any() ? _Project.editWaterTypeList.Max(x => x.No) : 0;
                serialNo++;
                newWaterType.No = serialNo;
                _Project.editWaterTypeList.Add(newWaterType);
                saveWaterTypeDataToBinary(_Project.editWaterTypeList);
            }
            else
            {
                // update

                loadEditDatasFromFile();

                if (_Project.editWaterTypeList.Where(x => x.Name == waterSourceName).Count() > 0)
                {
                    // Each ion, the ion list and the TDS are copied onto the first entry with this
                    // name. The entry's name and No stay unchanged, and later duplicates with the
                    // same name are not touched.
                    _Project.editWaterTypeList.Where(x => x.Name == waterSourceName).First().NH4 = _Project.FeedWaterSource.WaterType.NH4;
                    _Project.editWaterTypeList.Where(x => x.Name == waterSourceName).First().Na = _Project.FeedWaterSource.WaterType.Na;
                    _Project.editWaterTypeList.Where(x => x.Name == waterSourceName).First().K = _Project.FeedWaterSource.WaterType.K;
                    _Project.editWaterTypeList.Where(x => x.Name == waterSourceName).First().Mg = _Project.FeedWaterSource.WaterType.Mg;
                    _Project.editWaterTypeList.Where(x => x.Name == waterSourceName).First().Ca = _Project.FeedWaterSource.WaterType.Ca;
                    _Project.editWaterTypeList.Where(x => x.Name == waterSourceName).First().Sr = _Project.FeedWaterSource.WaterType.Sr;
                    _Project.editWaterTypeList.Where(x => x.Name == waterSourceName).First().Ba = _Project.FeedWaterSource.WaterType.Ba;
                    _Project.editWaterTypeList.Where(x => x.Name == waterSourceName).First().F = _Project.FeedWaterSource.WaterType.F;
                    _Project.editWaterTypeList.Where(x => x.Name == waterSourceName).First().Cl = _Project.FeedWaterSource.WaterType.Cl;
                    _Project.editWaterTypeList.Where(x => x.Name == waterSourceName).First().SO4 = _Project.FeedWaterSource.WaterType.SO4;
                    _Project.editWaterTypeList.Where(x => x.Name == waterSourceName).First().NO3 = _Project.FeedWaterSource.WaterType.NO3;
                    _Project.editWaterTypeList.Where(x => x.Name == waterSourceName).First().CO3 = _Project.FeedWaterSource.WaterType.CO3;
                    _Project.editWaterTypeList.Where(x => x.Name == waterSourceName).First().HCO3 = _Project.FeedWaterSource.WaterType.HCO3;
                    _Project.editWaterTypeList.Where(x => x.Name == waterSourceName).First().B = _Project.FeedWaterSource.WaterType.B;
                    _Project.editWaterTypeList.Where(x => x.Name == waterSourceName).First().Br = _Project.FeedWaterSource.WaterType.Br;
                    _Project.editWaterTypeList.Where(x => x.Name == waterSourceName).First().SiO2 = _Project.FeedWaterSource.WaterType.SiO2;
                    _Project.editWaterTypeList.Where(x => x.Name == waterSourceName).First().IonList = _Project.FeedWaterSource.WaterType.IonList;
                    _Project.editWaterTypeList.Where(x => x.Name == waterSourceName).First().TDS = _Project.FeedWaterSource.WaterType.TDS;

                }
                else
                {
                    // This path adds the entry without assigning a new No, unlike the add path
                    // above.
                    var newWaterType = new SoltaVo.waterType();
                    newWaterType = _Project.FeedWaterSource.WaterType;
                    newWaterType.Name = waterSourceName;


                    _Project.editWaterTypeList.Add(newWaterType);

                }


                saveWaterTypeDataToBinary(_Project.editWaterTypeList);
            }

            // A final reload and a full control refresh show the saved list in the project box.
            loadEditDatasFromFile();
            updateProjectBoxAllControls();






        }

        /// <summary>
        /// Copies by a Json.NET round trip, so only members that Json.NET serializes and
        /// deserializes survive in the copy.
        /// </summary>
        public static T DeepCopy<T>(T other)
        {
            using (MemoryStream ms = new MemoryStream())
            {

                return JsonConvert.DeserializeObject<T>(JsonConvert.SerializeObject(other));
            }
        }

        /// <summary>
        /// Checks every element of one stage against the warning limits and records the results on
        /// st and on the matching stage in p. It fills per-element error flags, collects messages
        /// once each, and sets the warning state. Elements with ElementSize 4.0 use the warning4
        /// limits; all others use warning.
        /// </summary>
        private void warningCheck(int pi, int si, SoltaVo.StageTable st, SoltaVo.WarningProperty warning, SoltaVo.WarningProperty warning4, ref SoltaVo.Project p, SoltaVo.CStage stageForElement, string watertype)
        {
            var productList = new List<SoltaVo.CProduct>();

            // Each product is repeated Length times so that index i lines up with the i-th element
            // position in the stage's result lists. For example, two products with Length 3 give
            // six entries, and i = 4 maps to the second product. The result lists must not be
            // longer than this list, or productList[i] throws.
            foreach (SoltaVo.CProduct product in stageForElement.ElementList)
            {
                for (int i = 0; i < product.Length; i++)
                {
                    productList.Add(product);
                }
            }
            int passIndex = pi;
            int stageIndex = si;
            List<string> warningMsgs = new List<string>();

            var warningCount = 0;
            // The flag lists are cleared and refilled, so each holds one flag per element.
            st.FluxErrList.Clear();
            st.ElementRecoveryErrList.Clear();
            st.PressureDropErrList.Clear();
            st.PolarizationErrList.Clear();
            st.ROFeedFlowErrList.Clear();

            // Pass 0 names the feed water source in messages; later passes are fed by permeate, so
            // they use "RO Permeate".
            var feedWaterTypeNameWithoutStageError = p.FeedWaterSource.WaterSource.Name;
            if (passIndex > 0)
            {
                feedWaterTypeNameWithoutStageError = "RO Permeate";
            }

            // Iterates over the feed flow list's count. FluxList, ElementRecoveryList,
            // PermeateFlowList, PolarizationList and PressuredropList must have at least that many
            // entries.
            for (int i = 0; i < st.ROFeedFlowList.Count; i++)
            {
                var _product = productList[i];
                var _warning = warning;
                if (_product.ElementSize == 4.0)
                {
                    _warning = warning4;
                }

                //feed flow
                if (st.ROFeedFlowList[i] > _warning.MaximumElementFeedFlow)
                {
                    // Limits are stored in internal units and converted to the display unit,
                    // rounded to one decimal place, for the message text.
                    var msg = string.Format(_warning_FeedOver, Math.Round(SoltaVo.Q_Conversion.flowChangeForPrint(_warning.MaximumElementFeedFlow, p.nowUnit.Flow, false), 1), SoltaVo.Q_Conversion.flowConvert(p.nowUnit.Flow));

                    // A message is added only once, so several elements breaking the same limit
                    // produce one line, and warningCount counts distinct messages.
                    if (warningMsgs.Where(x => x == msg).Count() <= 0)
                    {
                        warningMsgs.Add(msg);
                        warningCount++;
                    }

                    // ROFeedFlowErrList gets one entry per element here; the concentrate flow
                    // check below may set it as well.
                    st.ROFeedFlowErrList.Add(true);
                }
                else
                {
                    st.ROFeedFlowErrList.Add(false);
                }

                //flux
                if (st.FluxList[i] > _warning.MaximumElementFlux)
                {
                    // For flux, recovery, polarization and pressure drop, only the first element
                    // producing a given message gets a true flag. Later elements breaking the same
                    // limit are flagged false, because the message already exists.
                    var msg = string.Format(_warning_fluxOver,
                        Math.Round(SoltaVo.Q_Conversion.fluxChangeForPrint(_warning.MaximumElementFlux, p.nowUnit.Flux, false), 1), p.nowUnit.Flux,
                        feedWaterTypeNameWithoutStageError
                        );
                    if (warningMsgs.Where(x => x == msg).Count() <= 0)
                    {
                        warningMsgs.Add(msg);
                        warningCount++;
                        st.FluxErrList.Add(true);
                    }
                    else
                    {
                        st.FluxErrList.Add(false);
                    }
                }
                else
                {
                    st.FluxErrList.Add(false);
                }

                //ElementRecovery
                if (st.ElementRecoveryList[i] > _warning.MaximumElementRecovery)
                {
                    var msg = string.Format(_warning_recoveryOver, Math.Round(_warning.MaximumElementRecovery, 1), feedWaterTypeNameWithoutStageError);
                    if (warningMsgs.Where(x => x == msg).Count() <= 0)
                    {
                        warningMsgs.Add(msg);
                        warningCount++;
                        st.ElementRecoveryErrList.Add(true);

                    }
                    else
                    {
                        st.ElementRecoveryErrList.Add(false);
                    }
                }
                else
                {
                    st.ElementRecoveryErrList.Add(false);
                }

                //ElementConcentrateFlow
                if ((st.ROFeedFlowList[i] - st.PermeateFlowList[i]) < _warning.MinimumElementConcentrageFlow)
                {
                    var msg = string.Format(_warning_concMin, Math.Round(SoltaVo.Q_Conversion.flowChangeForPrint(_warning.MinimumElementConcentrageFlow, p.nowUnit.Flow, false), 1), SoltaVo.Q_Conversion.flowConvert(p.nowUnit.Flow), feedWaterTypeNameWithoutStageError);

                    if (warningMsgs.Where(x => x == msg).Count() <= 0)
                    {
                        warningMsgs.Add(msg);
                        warningCount++;
                        // The concentrate check has no flag list of its own, so it marks the
                        // element in the feed flow list, overwriting the entry added above.
                        st.ROFeedFlowErrList[i] = true;
                    }
                }

                //Polarization
                if (st.PolarizationList[i] > _warning.MaxPolarizationIndex && passIndex == 0 && watertype.ToLower() != "roperm")
                {
                    if (watertype.ToLower() == "seawaterwell" || watertype.ToLower() == "seawatersurface")
                    {
                        var msg = string.Format(_warning_concOver, Math.Round(_warning.MaxPolarizationIndex, 1), feedWaterTypeNameWithoutStageError);
                        if (warningMsgs.Where(x => x == msg).Count() <= 0)
                        {
                            warningMsgs.Add(msg);
                            warningCount++;
                            st.PolarizationErrList.Add(true);
                        }
                        else
                        {
                            st.PolarizationErrList.Add(false);
                        }
                    }
                    else
                    {
                        st.PolarizationErrList.Add(false);
                    }
                }
                else
                {
                    st.PolarizationErrList.Add(false);
                }

                //element pressuredrop
                if (st.PressuredropList[i] > _warning.Maximum_P_erElement)
                {
                    var msg = string.Format(_warning_ElementDeltaP, Math.Round(SoltaVo.Q_Conversion.pressureChangeForPrint(_warning.Maximum_P_erElement, p.nowUnit.Pressure, false), 1),
                        p.nowUnit.Pressure);


                    if (warningMsgs.Where(x => x == msg).Count() <= 0)
                    {
                        warningMsgs.Add(msg);
                        warningCount++;
                        st.PressureDropErrList.Add(true);
                    }
                    else
                    {
                        st.PressureDropErrList.Add(false);
                    }

                }
                else
                {
                    st.PressureDropErrList.Add(false);
                }
            }
            //PressureDrop per vessel
            if (st.VesselPressureDrop_psi > warning.Maximum_P_perVessel)
            {
                var msg = string.Format(_Warning_PressureDeltaP, Math.Round(SoltaVo.Q_Conversion.pressureChangeForPrint(warning.Maximum_P_perVessel, p.nowUnit.Pressure, false), 1),
                    p.nowUnit.Pressure);

                if (warningMsgs.Where(x => x == msg).Count() <= 0)
                {
                    warningMsgs.Add(msg);
                    warningCount++;
                }
            }

            //save warnings in project for result check
            st.isWarning = false;
            // The warning state on both st and the project stage is cleared first, so a stage that
            // passes now loses any warnings from an earlier run.
            st.warningMsgs = new List<string>();
            p.passList[passIndex].StageList[stageIndex].isWarning = false;
            p.passList[passIndex].StageList[stageIndex].warningMsgs = new List<string>();

            if (warningCount > 0)
            {
                //remove same item
                List<String> removedList = new List<string>();
                foreach (var v in warningMsgs)
                {
                    if (removedList.Where(x => x == v).Count() <= 0)
                    {
                        removedList.Add(v);
                    }
                }

                st.isWarning = true;
                // st keeps the same list instance as warningMsgs, while the project's stage
                // receives the separately built duplicate-free list.
                st.warningMsgs = warningMsgs;
                p.passList[passIndex].StageList[stageIndex].isWarning = true;
                p.passList[passIndex].StageList[stageIndex].warningMsgs = removedList;
            }
        }
    }
}
