/*
 * Holds one membrane-system design project: passes with their stages and elements, feed-water
 * ions, units, energy-recovery and scaling settings, and the product and test-condition
 * definitions the project uses. Saving writes the whole object as JSON, or as XML passed through
 * CAES into a text file. loadFile returns a new Project rather than filling this one; it reads a
 * binary-formatted file through a type-limiting binder and falls back to JSON. On the JSON path it
 * also merges the project's used products and test conditions into shared catalog files in the
 * application's data folder. defaultSetup expects editWaterSourceList to be filled before it is
 * called.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Runtime.Serialization;
using System.Runtime.Serialization.Formatters.Binary;
using System.IO;
using System.Xml.Schema;
using Newtonsoft.Json;

namespace SoltaVo
{
    /// <summary>
    /// BinaryFormatter, which loadFile tries first, needs this attribute on Project and on every
    /// type reachable from its fields; ProjectFileBinder separately limits which of those types a
    /// file may name.
    /// </summary>
    [Serializable]
    public class Project
    {
        /// <summary>
        /// Computed once, when the type is first used: the base directory with any "MonoBundle/"
        /// text removed, then "/Resources/data/" appended. A base of A/MonoBundle/ gives
        /// A//Resources/data/. The product, water-source, test-condition and water-type catalog
        /// files are resolved against this folder.
        /// </summary>
        static string _appPath = AppDomain.CurrentDomain.BaseDirectory.Replace("MonoBundle/", "") + "/Resources/data/";

        public string focusControl = string.Empty;
        /// <summary>
        /// Three slots, matching the three passes defaultSetup creates; they stay null until
        /// defaultSetup fills them.
        /// </summary>
        public CPFD[] PFDList = new CPFD[3];

        /// <summary>
        /// defaultSetup adds three entries here, one for each pass it creates.
        /// </summary>
        public List<ProjectExportData> passExportList = new List<ProjectExportData>();

        /// <summary>
        /// file name
        /// </summary>
        public string fileName = "NewFile1";

        public CDesignCondition DesignCondition = new CDesignCondition();
        public CFeedWaterSource FeedWaterSource = new CFeedWaterSource();
        public double RawWaterBlending;
        /// <summary>
        /// Unit for RawWaterBlending; it starts as gpd.
        /// </summary>
        public ValueType RawWaterBlendingType = ValueType.gpd;
        public string ProjectName = string.Empty;
        public string ProjectCase = string.Empty;
        public string customerName = string.Empty;
        public string designedBy = string.Empty;
        public string programVersion = string.Empty;
        public string madeOSBy = string.Empty;
        /// <summary>
        /// getElementTotalCount and both loops in loadFile index this list by pass number, starting
        /// at 0.
        /// </summary>
        public List<CPass> passList = new List<CPass>();
        public CPlantCapacity plantCapacity = new CPlantCapacity();
        public CEnergyEfficiency energyEfficiency = new CEnergyEfficiency();
        public CEnergyRecoveryDevice ERD = new CEnergyRecoveryDevice();
        public DateTime createDate, updateDate;
        public bool dataChanged;
        public bool Direct;
        public CUnit nowUnit = new CUnit();
        public CScalingControl scalilngControl = new CScalingControl();
        public CBatchCalculation batchCalculation = new CBatchCalculation();
        public _Ioncomposition BalancedPPM { get; internal set; }
        /// <summary>
        /// This list and editConditionList travel inside the project file; on a JSON load the
        /// entries the project actually uses are merged into the shared catalog files.
        /// </summary>
        public List<products> editProductList = new List<products>();
        public List<waterSource> editWaterSourceList = new List<waterSource>();
        /// <summary>
        /// Not taken from a loaded file: loadFile keeps the list of the instance it is called on
        /// and gives it to the returned project.
        /// </summary>
        public List<waterType> editWaterTypeList = new List<waterType>();
        public List<editCondition> editConditionList = new List<editCondition>();

        /// <summary>
        /// Expands one stage into a flat list with one entry per unit of each element's Length,
        /// each holding that element's ProductNumebr. For example, elements with Length 2 and 1 and
        /// numbers 7 and 9 give [7, 7, 9]. An element with Length 0, such as those defaultSetup
        /// creates, adds nothing, so a default stage gives an empty list. Indices outside passList
        /// or StageList throw from the list indexer.
        /// </summary>
        public List<int> getElementTotalCount(int passIndex, int stageIndex)
        {
            List<int> res = new List<int>();
            for (int j = 0; j < this.passList[passIndex].StageList[stageIndex].ElementList.Count; j++)
            {
                for (int k = 0; k < this.passList[passIndex].StageList[stageIndex].ElementList[j].Length; k++)
                {
                    res.Add(this.passList[passIndex].StageList[stageIndex].ElementList[j].ProductNumebr);
                }
            }
            return res;
        }

        /// <summary>
        /// Writes every public field and property Json.NET sees, with default settings, and
        /// overwrites any existing file. The static _appPath is not part of the output.
        /// </summary>
        public void SaveFileJson(string path)
        {
            string jsonString = Newtonsoft.Json.JsonConvert.SerializeObject(this);

            File.WriteAllText(path, jsonString);
        }


        /// <summary>
        /// Saving always produces JSON, so reading the file back with loadFile fails the binary
        /// attempt and goes through the JSON branch.
        /// </summary>
        public void SaveFile(string path)
        {
            this.SaveFileJson(path);
        }

        /// <summary>
        /// Returns a new Project and leaves this instance unchanged, so callers must use the
        /// result. It returns null, after showing a message, when the JSON attempt fails too. Only
        /// an exception from opening the file reaches the caller, because that open sits outside
        /// both try blocks.
        /// </summary>
        public Project loadFile(string path)
        {
            this.editProductList.ToList();
            this.editConditionList.ToList();
            // Work lists for the JSON branch: products and conditions to merge, and the distinct
            // product and condition names found in the passes.
            List<products> productsList = new List<products>();
            List<editCondition> conditionList = new List<editCondition>();
            List<string> productsnamelist = new List<string>();
            List<string> conditoinnamelist = new List<string>();
            // A snapshot of this instance's water types, given to the returned project on both the
            // binary and the JSON path.
            List<waterType> waterTypeList = this.editWaterTypeList.ToList();

            const string v = "0";
            // FileMode.Open throws if the file does not exist; that exception is not caught here.
            FileStream fs = new FileStream(path, FileMode.Open);
            string step = v;
            try
            {
                step = "1";
                // The binder limits which types the stream may create; a rejected type throws a
                // SerializationException, which lands in the catch below like any other read
                // failure.
                BinaryFormatter formatter = new BinaryFormatter { Binder = new ProjectFileBinder() };

                step = "2";
                // Any failure here, whether the data is not a binary stream or a type is rejected,
                // moves control to the JSON attempt with the stream still open.
                Project loadedProject = (Project)formatter.Deserialize(fs);
                loadedProject.editWaterTypeList = waterTypeList;

                step = "3";
                loadedProject.fileName = path;

                step = "4";
                // The stream is closed only on this success path; the catch block closes it when
                // the binary read fails.
                fs.Close();
                fs = null;
                return loadedProject;
            }
            catch (Exception)
            {
                // step2 and step are progress markers; the message box shows them as "step2-step"
                // so a failed load can be traced to its stage.
                string step2 = "1";
                try
                {
                    step2 = "1.0";
                    // file was not serilization stream, so try jsonstream
                    try
                    {
                        // Closing releases the open handle before the file is opened again by path
                        // for the JSON read.
                        fs.Close();
                    }
                    catch { }
                    step2 = "1.1";
                    fs = null; // 닫힌 것을 닫으려 하면 에러나기때문에 null로 바꾸어 준다.

                    // The whole file is read again as JSON text; malformed JSON throws into the
                    // outer catch, which shows the message and returns null.
                    Project project = JsonConvert.DeserializeObject<Project>(File.ReadAllText(path));
                    // Names and values are normalized before the scan below, so the names
                    // collected from the elements match the renamed entries in editProductList.
                    Product중에변경되어야할제품정보가있으면변경처리(ref project);
                    step2 = "1.2";
                    // Scans passes 0 to 2; each pass has its own try, so any exception, such as a
                    // pass index past the end of passList or a product name missing from
                    // editProductList, ends the scan of that pass only.
                    for (int i = 0; i <= 2; i++)
                    {
                        step = "1.3";
                        try
                        {
                            step = "3";
                            foreach (CStage item in project.passList[i].StageList)
                            {
                                step = "4";
                                foreach (CProduct product in item.ElementList)
                                {
                                    Console.WriteLine("product.ProductName(1):" + product.ProductName);
                                    // Elements with an empty name are skipped; defaultSetup
                                    // creates its placeholder elements that way.
                                    if (product.ProductName != "")
                                    {
                                        step = "5";
                                        // 같은 이름이 같으지 않으면?
                                        if (productsnamelist.Where(x => x == product.ProductName).Count() <= 0)
                                        {
                                            step = "6";
                                            // The first time a name is seen, its test-condition
                                            // name is looked up from editProductList; First throws
                                            // when no entry has that name.
                                            productsnamelist.Add(product.ProductName);

                                            // get condition
                                            string conditionString = project.editProductList.Where(x => x.productsName == product.ProductName).First().testConditionString;
                                            // 같은 이름이 같으지 않으면?
                                            if (conditoinnamelist.Where(x => x == conditionString).Count() <= 0)
                                            {
                                                step = "7";
                                                // Condition names are kept distinct, so products
                                                // sharing one condition add it once.
                                                conditoinnamelist.Add(conditionString);
                                            }
                                        }
                                    }

                                }
                            }
                        }
                        catch { }
                    }


                    // waterType은 저장 제외
                    project.editWaterTypeList = waterTypeList;

                    // 2. TestCondition
                    step = "8";
                    // The catalog files carry a .bin extension but hold JSON, since they are read
                    // and written with JsonConvert below.
                    string productsPath = _appPath + "product.bin";

                    step = "9";
                    string waterSourcePath = _appPath + "waterSource.bin";
                    string conditionPath = _appPath + "TestCondition.bin";
                    string waterTypePath = _appPath + "waterType.bin";

                    // 기존 것
                    List<editCondition> originalconditionList = JsonConvert.DeserializeObject<List<editCondition>>(File.ReadAllText(conditionPath));
                    // If a catalog file is missing or unreadable, the exception ends the load with
                    // the message box and a null result.
                    List<products> originalproductsList = JsonConvert.DeserializeObject<List<products>>(File.ReadAllText(productsPath));

                    // 화면상 리스트중 파일명 리스트로 있어야함
                    step = "10";
                    // Picks, for each used product name, the first editProductList entry with that
                    // name; these are the project's definitions that will overwrite the catalog.
                    foreach (string pname in productsnamelist)
                    {
                        Console.WriteLine("pname:" + pname);
                        if (productsList.Where(x => x.productsName == pname).Count() <= 0)
                        {
                            Console.WriteLine("pname(1):" + pname);
                            productsList.Add(project.editProductList.Where(x => x.productsName == pname).First());
                            Console.WriteLine("pname(2):" + pname);
                        }


                    }
                    step = "11";
                    // Same for test conditions: the first editConditionList entry for each used
                    // condition name.
                    foreach (string conditionname in conditoinnamelist)
                    {

                        if (conditionList.Where(x => x.Name == conditionname).Count() <= 0)
                        {
                            conditionList.Add(project.editConditionList.Where(x => x.Name == conditionname).First());
                        }

                    }

                    // Each used condition first removes any catalog entry with the same Name, then
                    // any with the same No, and is then appended. For example, with a catalog
                    // holding {A, No 3} and {B, No 5}, a project condition {A, No 5} removes both
                    // and leaves {A, No 5}. Each removal has its own try because First throws when
                    // nothing matches.
                    step = "12";
                    // 조건
                    foreach (editCondition condition in conditionList)
                    {
                        try
                        {
                            originalconditionList.Remove(originalconditionList.Where(x => x.Name == condition.Name).First());
                        }
                        catch { }
                        try
                        {
                            originalconditionList.Remove(originalconditionList.Where(x => x.No == condition.No).First());
                        }
                        catch { }
                        originalconditionList.Add(condition);
                    }
                    step = "13";
                    // 조건 저장
                    string conversionForBugTest = JsonConvert.SerializeObject(originalconditionList);
                    // Loading a project rewrites the shared test-condition catalog with the merged
                    // list.
                    File.WriteAllText(conditionPath, conversionForBugTest);


                    // 3. Products
                    foreach (products p in productsList)
                    {
                        // -1 means no catalog product has this name. When one does, its number is
                        // remembered and that entry removed, so the project's definition replaces
                        // it under the old number. If p.No clashes with a remaining entry, p gets
                        // the current maximum + 1, but a remembered number overrides that.
                        // Example: catalog {X, 4} and {Y, 7}, project {X, 7}: 4 is remembered and
                        // X removed; 7 clashes with Y and becomes 8, then 4 is put back. A project
                        // {Z, 7} gets 8.
                        int productsno = -1;
                        try
                        {
                            if (originalproductsList.Where(x => x.productsName == p.productsName).Count() > 0)
                            {
                                productsno = originalproductsList.Where(x => x.productsName == p.productsName).First().No;
                            }
                            // When no entry has the name, First throws and the catch skips the
                            // removal.
                            originalproductsList.Remove(originalproductsList.Where(x => x.productsName == p.productsName).First());
                        }
                        catch { }

                        try
                        {
                            if (originalproductsList.Where(x => x.No == p.No).Count() > 0)
                            {
                                // Max is reached only when the Count check above found a clash, so
                                // the list is never empty here.
                                int maxno = originalproductsList.Max(x => x.No);
                                p.No = maxno + 1;
                            }
                            if (productsno != -1)
                            {
                                p.No = productsno;
                            }

                        }
                        catch { }
                        originalproductsList.Add(p);
                    }
                    step = "14";
                    // 저장

                    conversionForBugTest = JsonConvert.SerializeObject(originalproductsList);
                    step2 = "6";
                    // Loading a project also rewrites the shared product catalog with the merged
                    // list.
                    File.WriteAllText(productsPath, conversionForBugTest);

                    // waterSource는 저장 제외
                    List<string> editedproductnameList = new List<string>();
                    // Only pass 0 is updated: each element takes the number its product now has in
                    // the merged catalog, so element numbers follow any renumbering above. An
                    // element whose name has no catalog entry makes First throw, which ends the
                    // load with the message box and a null result.
                    foreach (CStage item in project.passList[0].StageList)
                    {
                        foreach (CProduct p in item.ElementList)
                        {
                            // 제품중 삭제되거나, 번호, 이름이 변경되면?
                            products product = originalproductsList.Where(x => x.productsName == p.ProductName).First();
                            p.ProductNumebr = product.No;
                            editedproductnameList.Add(p.ProductName + "/" + p.ProductNumebr.ToString());
                        }
                    }
                    // On both paths the returned project remembers the path it was loaded from.
                    project.fileName = path;
                    return project;
                }
                catch (Exception e2)
                {
                    // Reached when the JSON attempt fails; after the message the method falls
                    // through and returns null.
                    MessageBox.Show("loadFile2(" + step2 + "-" + step + "):" + e2.Message);
                }
            }
            // Reached only after the message box above.
            return null;
        }

        /// <summary>
        /// Works in place, in two phases. First each editProductList entry, then each element of
        /// every pass, is matched against the same fixed table of product names. A name with or
        /// without the " 34mil" suffix becomes the base name with a feed spacer of 34; other listed
        /// names get a fixed boron rejection of 72.5, 70, 55 or 38. For example, an element named
        /// "... SW 400 R 34mil" becomes "... SW 400 R" with FeedSpacerThickness_mils 34. The checks
        /// are separate ifs, so each one sees any rename made by an earlier check.
        /// </summary>
        private void Product중에변경되어야할제품정보가있으면변경처리(ref Project project)
        {
            for (int i = 0; i < project.editProductList.Count; i++)
            {
                if (project.editProductList[i].productsName == "SELSALIO SW 400 SR" || project.editProductList[i].productsName == "SELSALIO SW 400 SR 34mil")
                {
                    project.editProductList[i].productsName = "SELSALIO SW 400 SR";
                    project.editProductList[i].feedSpacer = 34;
                }
                if (project.editProductList[i].productsName == "SELSALIO SW 400 GR" || project.editProductList[i].productsName == "SELSALIO SW 400 GR 34mil")
                {
                    project.editProductList[i].productsName = "SELSALIO SW 400 GR";
                    project.editProductList[i].feedSpacer = 34;
                }
                if (project.editProductList[i].productsName == "SELSALIO SW 400 R" || project.editProductList[i].productsName == "SELSALIO SW 400 R 34mil")
                {
                    project.editProductList[i].productsName = "SELSALIO SW 400 R";
                    project.editProductList[i].feedSpacer = 34;
                }
                if (project.editProductList[i].productsName == "SELSALIO SW 400 ES" || project.editProductList[i].productsName == "SELSALIO SW 400 ES 34mil")
                {
                    project.editProductList[i].productsName = "SELSALIO SW 400 ES";
                    project.editProductList[i].feedSpacer = 34;
                }

                if (project.editProductList[i].productsName == "SELSALIO BW 400 R G2")
                {
                    project.editProductList[i].boronRejection = 72.5f;
                }
                if (project.editProductList[i].productsName == "SELSALIO BW 440 R G2")
                {
                    project.editProductList[i].boronRejection = 72.5f;
                }
                if (project.editProductList[i].productsName == "SELSALIO BW 400 R Dura")
                {
                    project.editProductList[i].boronRejection = 72.5f;
                }
                if (project.editProductList[i].productsName == "SELSALIO BW 440 R Dura")
                {
                    project.editProductList[i].boronRejection = 72.5f;
                }
                if (project.editProductList[i].productsName == "SELSALIO BW 400 R")
                {
                    project.editProductList[i].boronRejection = 70f;
                }
                if (project.editProductList[i].productsName == "SELSALIO BW 440 R")
                {
                    project.editProductList[i].boronRejection = 70f;
                }
                if (project.editProductList[i].productsName == "SELSALIO BW 400 AFR G2")
                {
                    project.editProductList[i].boronRejection = 72.5f;
                }
                if (project.editProductList[i].productsName == "SELSALIO BW 400 AFR")
                {
                    project.editProductList[i].boronRejection = 72.5f;
                }
                if (project.editProductList[i].productsName == "SELSALIO BW 400 ES")
                {
                    project.editProductList[i].boronRejection = 55;
                }
                if (project.editProductList[i].productsName == "SELSALIO BW 440 ES")
                {
                    project.editProductList[i].boronRejection = 55;
                }
                if (project.editProductList[i].productsName == "SELSALIO BW 400 UES")
                {
                    project.editProductList[i].boronRejection = 38;
                }
                if (project.editProductList[i].productsName == "SELSALIO BW 440 UES")
                {
                    project.editProductList[i].boronRejection = 38;
                }
                if (project.editProductList[i].productsName == "SELSALIO BW 4040 R")
                {
                    project.editProductList[i].boronRejection = 70f;
                }
                if (project.editProductList[i].productsName == "SELSALIO BW 4040 ES")
                {
                    project.editProductList[i].boronRejection = 55;
                }
                if (project.editProductList[i].productsName == "SELSALIO BW 4040 UES")
                {
                    project.editProductList[i].boronRejection = 38;
                }
            }
            // The second phase repeats the table on the element fields FeedSpacerThickness_mils
            // and BoronRejection_percent; a product added to or changed in one table needs the
            // same change in the other. Unlike the scan in loadFile, this walks every pass in
            // passList.
            for (int i = 0; i < project.passList.Count; i++)
            {
                for (int j = 0; j < project.passList[i].StageList.Count; j++)
                {
                    for (int k = 0; k < project.passList[i].StageList[j].ElementList.Count; k++)
                    {

                        if (project.passList[i].StageList[j].ElementList[k].ProductName == "SELSALIO SW 400 SR" || project.passList[i].StageList[j].ElementList[k].ProductName == "SELSALIO SW 400 SR 34mil")
                        {
                            project.passList[i].StageList[j].ElementList[k].ProductName = "SELSALIO SW 400 SR";
                            project.passList[i].StageList[j].ElementList[k].FeedSpacerThickness_mils = 34;
                        }
                        if (project.passList[i].StageList[j].ElementList[k].ProductName == "SELSALIO SW 400 GR" || project.passList[i].StageList[j].ElementList[k].ProductName == "SELSALIO SW 400 GR 34mil")
                        {
                            project.passList[i].StageList[j].ElementList[k].ProductName = "SELSALIO SW 400 GR";
                            project.passList[i].StageList[j].ElementList[k].FeedSpacerThickness_mils = 34;
                        }
                        if (project.passList[i].StageList[j].ElementList[k].ProductName == "SELSALIO SW 400 R" || project.passList[i].StageList[j].ElementList[k].ProductName == "SELSALIO SW 400 R 34mil")
                        {
                            project.passList[i].StageList[j].ElementList[k].ProductName = "SELSALIO SW 400 R";
                            project.passList[i].StageList[j].ElementList[k].FeedSpacerThickness_mils = 34;
                        }
                        if (project.passList[i].StageList[j].ElementList[k].ProductName == "SELSALIO SW 400 ES" || project.passList[i].StageList[j].ElementList[k].ProductName == "SELSALIO SW 400 ES 34mil")
                        {
                            project.passList[i].StageList[j].ElementList[k].ProductName = "SELSALIO SW 400 ES";
                            project.passList[i].StageList[j].ElementList[k].FeedSpacerThickness_mils = 34;
                        }


                        if (project.passList[i].StageList[j].ElementList[k].ProductName == "SELSALIO BW 400 R G2")
                        {
                            project.passList[i].StageList[j].ElementList[k].BoronRejection_percent = 72.5;
                        }
                        if (project.passList[i].StageList[j].ElementList[k].ProductName == "SELSALIO BW 440 R G2")
                        {
                            project.passList[i].StageList[j].ElementList[k].BoronRejection_percent = 72.5;
                        }
                        if (project.passList[i].StageList[j].ElementList[k].ProductName == "SELSALIO BW 400 R Dura")
                        {
                            project.passList[i].StageList[j].ElementList[k].BoronRejection_percent = 72.5;
                        }
                        if (project.passList[i].StageList[j].ElementList[k].ProductName == "SELSALIO BW 440 R Dura")
                        {
                            project.passList[i].StageList[j].ElementList[k].BoronRejection_percent = 72.5;
                        }
                        if (project.passList[i].StageList[j].ElementList[k].ProductName == "SELSALIO BW 400 R")
                        {
                            project.passList[i].StageList[j].ElementList[k].BoronRejection_percent = 70;
                        }
                        if (project.passList[i].StageList[j].ElementList[k].ProductName == "SELSALIO BW 440 R")
                        {
                            project.passList[i].StageList[j].ElementList[k].BoronRejection_percent = 70;
                        }
                        if (project.passList[i].StageList[j].ElementList[k].ProductName == "SELSALIO BW 400 AFR G2")
                        {
                            project.passList[i].StageList[j].ElementList[k].BoronRejection_percent = 72.5;
                        }
                        if (project.passList[i].StageList[j].ElementList[k].ProductName == "SELSALIO BW 400 AFR")
                        {
                            project.passList[i].StageList[j].ElementList[k].BoronRejection_percent = 72.5;
                        }
                        if (project.passList[i].StageList[j].ElementList[k].ProductName == "SELSALIO BW 400 ES")
                        {
                            project.passList[i].StageList[j].ElementList[k].BoronRejection_percent = 55;
                        }
                        if (project.passList[i].StageList[j].ElementList[k].ProductName == "SELSALIO BW 440 ES")
                        {
                            project.passList[i].StageList[j].ElementList[k].BoronRejection_percent = 55;
                        }
                        if (project.passList[i].StageList[j].ElementList[k].ProductName == "SELSALIO BW 400 UES")
                        {
                            project.passList[i].StageList[j].ElementList[k].BoronRejection_percent = 38;
                        }
                        if (project.passList[i].StageList[j].ElementList[k].ProductName == "SELSALIO BW 440 UES")
                        {
                            project.passList[i].StageList[j].ElementList[k].BoronRejection_percent = 38;
                        }
                        if (project.passList[i].StageList[j].ElementList[k].ProductName == "SELSALIO BW 4040 R")
                        {
                            project.passList[i].StageList[j].ElementList[k].BoronRejection_percent = 70f;
                        }
                        if (project.passList[i].StageList[j].ElementList[k].ProductName == "SELSALIO BW 4040 ES")
                        {
                            project.passList[i].StageList[j].ElementList[k].BoronRejection_percent = 55;
                        }
                        if (project.passList[i].StageList[j].ElementList[k].ProductName == "SELSALIO BW 4040 UES")
                        {
                            project.passList[i].StageList[j].ElementList[k].BoronRejection_percent = 38;
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Serializes the project to XML with XMLSerializerControl, turns that text into base64
        /// text through CAES.encryptFromStringToBse64, and overwrites the file with the result.
        /// loadFile has no branch that decodes this output.
        /// </summary>
        public void SaveAesStrXmlToFile(string path)
        {
            XMLSerializerControl sc = new XMLSerializerControl();
            string aesXmlString = CAES.encryptFromStringToBse64(sc.SerializeObject<Project>(this));
            File.WriteAllText(path, aesXmlString);
        }
        /// <summary>
        /// Make deep copy.
        /// </summary>
        /// <typeparam name="T"></typeparam>
        /// <param name="other"></param>
        /// <returns></returns>
        public static T DeepCopy<T>(T other)
        {
            // The copy is made by writing the object to JSON text and reading it back, so only
            // what Json.NET serializes is carried over; private and static members of the copy
            // keep the values the type's own initializers give them.
            using (MemoryStream ms = new MemoryStream())
            {
                return JsonConvert.DeserializeObject<T>(JsonConvert.SerializeObject(other));
            }
        }

        public void defaultSetup()
        {
            string tempName = string.Empty;

            // Every feed, permeate and concentrate flag starts off.
            DesignCondition.useFeed = false;
            DesignCondition.usePermeate = false;
            DesignCondition.usePermeate2 = false;
            DesignCondition.usePermeate3 = false;
            DesignCondition.useConcentrate = false;
            DesignCondition.useConcentrate2 = false;
            DesignCondition.useConcentrate3 = false;            
            DesignCondition.useConcentrate = false;
            DesignCondition.useConcentrate2 = false;
            DesignCondition.useConcentrate3 = false;

            // Stamps the creation time and the version string stored with a new project;
            // updateDate is not set here.
            createDate = DateTime.Now;
            customerName = string.Empty;
            programVersion = "V3.1.0.4";           
            // initialize by customized values            
            try
            {   
                // Everything from here on sits in one try with an empty catch, so an exception
                // stops the setup at that point without any sign. The water-source lookup is the
                // last step, so its failure leaves all earlier defaults in place.
                nowUnit.Flow = FlowType.m3PerHour;
                nowUnit.Pressure = PressureType.bar;
                nowUnit.temperature = TempType.C;
                nowUnit.Flux = FluxType.lmh;

                // passList is cleared and refilled with three passes, of which only the first is
                // in use; loadFile and getElementTotalCount rely on these fixed pass positions.
                CPass Pass1 = new CPass();
                CPass Pass2 = new CPass();
                CPass Pass3 = new CPass();
                passList.Clear();
                passList.Add(Pass1);
                passList.Add(Pass2);
                passList.Add(Pass3);

                Pass1.usePass = true;
                Pass2.usePass = false;
                Pass3.usePass = false;

                ProjectExportData ped1 = new ProjectExportData();
                ProjectExportData ped2 = new ProjectExportData();
                ProjectExportData ped3 = new ProjectExportData();

                this.passExportList.Add(ped1);
                this.passExportList.Add(ped2);
                this.passExportList.Add(ped3);

                Pass1.FlowLossPerYear = 5;
                Pass1.SaltPassageIncreasePerYear = 5;
                Pass1.MembraneAge = 0;
                Pass1.SafetyFactor = 1;
                Pass1.PermeateFlow = 0;
                Pass1.FeedFlow = 0;
                Pass1.ConcentrateFlow = 0;
                Pass1.Recovery = 0;

                // Each pass gets new chemical, recirculation and permeate-split objects, replacing
                // whatever it held before; the recirculation and split values below are set on
                // these new objects.
                Pass1.Chemical = new CChemical();
                Pass2.Chemical = new CChemical();
                Pass3.Chemical = new CChemical();
                
                Pass1.Chemical.useChemical = false;
                Pass2.Chemical.useChemical = false;
                Pass3.Chemical.useChemical = false;

                Pass1.RecirculationInfo = new CRecirculation();
                Pass2.RecirculationInfo = new CRecirculation();
                Pass3.RecirculationInfo = new CRecirculation();
                Pass1.RecirculationInfo.UseRecirculation = false;
                Pass1.RecirculationInfo.Permeate = 0;
                Pass1.RecirculationInfo.PermeateValueType = ValueType.percent; // value : percent
                Pass1.RecirculationInfo.Concentrate = 0;
                Pass1.RecirculationInfo.ConcentrateValueType = ValueType.gpd; // value : gpd

                Pass1.PermeateSplitInfo = new CPermeateSplit();
                Pass2.PermeateSplitInfo = new CPermeateSplit();
                Pass3.PermeateSplitInfo = new CPermeateSplit();
                Pass1.PermeateSplitInfo.UsePermeateSplit = false;
                Pass1.PermeateSplitInfo.Simple = 0;
                Pass1.PermeateSplitInfo.SimpleValueType = ValueType.gpd;
                Pass1.PermeateSplitInfo.Partial = 0;
                Pass1.PermeateSplitInfo.PartialValueType = ValueType.percent;


                //Pass2
                Pass2.FlowLossPerYear = 5;
                Pass2.SaltPassageIncreasePerYear = 5;
                Pass2.MembraneAge = 0;
                Pass2.FoulingFactor = 0;
                Pass2.SafetyFactor = 1;
                Pass2.PermeateFlow = 0;
                Pass2.Recovery = 0;
                Pass2.RecirculationInfo.UseRecirculation = false;
                Pass2.RecirculationInfo.Permeate = 0;
                Pass2.RecirculationInfo.PermeateValueType = ValueType.percent; // value : percent
                Pass2.RecirculationInfo.Concentrate = 0;
                Pass2.RecirculationInfo.ConcentrateValueType = ValueType.gpd; // value : gpd
                
                Pass2.PermeateSplitInfo.UsePermeateSplit = false;
                Pass2.PermeateSplitInfo.Simple = 0;
                Pass2.PermeateSplitInfo.SimpleValueType = ValueType.gpd;
                Pass2.PermeateSplitInfo.Partial = 0;
                Pass2.PermeateSplitInfo.PartialValueType = ValueType.percent;
                //Pass3
                Pass3.FlowLossPerYear = 5;
                Pass3.SaltPassageIncreasePerYear = 5;
                Pass3.MembraneAge = 0;
                Pass3.FoulingFactor = 0;
                Pass3.SafetyFactor = 1;
                Pass3.PermeateFlow = 0;
                Pass3.Recovery = 0;
                Pass3.RecirculationInfo.UseRecirculation = false;
                Pass3.RecirculationInfo.Permeate = 0;
                Pass3.RecirculationInfo.PermeateValueType = ValueType.percent; // value : percent
                Pass3.RecirculationInfo.Concentrate = 0;
                Pass3.RecirculationInfo.ConcentrateValueType = ValueType.gpd; // value : gpd
                Pass3.PermeateSplitInfo.UsePermeateSplit = false;
                Pass3.PermeateSplitInfo.Simple = 0;
                Pass3.PermeateSplitInfo.SimpleValueType = ValueType.gpd;
                Pass3.PermeateSplitInfo.Partial = 0;
                Pass3.PermeateSplitInfo.PartialValueType = ValueType.percent;

                DesignCondition.ph = 8.0d; // value : 8 
                DesignCondition.temperature = 25.0d; // value : 25 
                FeedWaterSource.TotalDissolvedSolid = 0; // value : 0
                FeedWaterSource.TotalOsmoticPressure = 0; // value : 0 
                FeedWaterSource.ChargeBalance = ChargeBalanceType.AllIons;
                FeedWaterSource.SpecifiedIons_Calcium = false; // value : false
                FeedWaterSource.SpecifiedIons_Chloride = false; // value : false
                FeedWaterSource.SpecifiedIons_Magnesium = false; // value : false
                FeedWaterSource.SpecifiedIons_Sodium = false; // value : false
                FeedWaterSource.SpecifiedIons_Sulfate = false; // value : false               

                // These values apply only if the lookup at the end of this method fails, since a
                // successful lookup replaces this WaterSource object with the one from
                // editWaterSourceList.
                FeedWaterSource.WaterSource.FlowLoss = 5;
                FeedWaterSource.WaterSource.Name = "RO Permeate (SDI<1)";
                FeedWaterSource.WaterSource.SaltPassageIncrease = 5;
                FeedWaterSource.WaterSource.SDI = 5;


                // points                          
                CFeedWaterIon point1 = new CFeedWaterIon();
                // Sixteen ions follow in the same pattern: each new ion is appended to IonList and
                // also stored in its named field, so both refer to the same object and a change
                // through one is seen through the other. IonList is appended to, not cleared.
                point1.ionType = IonType.NH4;
                point1.Name = "Ammonium (NH4)";
                point1.ppm = 0;
                point1.ppmAsCACo3 = 0;
                point1.BalancedPPM = 0;
                FeedWaterSource.WaterType.IonList.Add(point1);
                FeedWaterSource.WaterType.NH4 = point1;

                CFeedWaterIon point2 = new CFeedWaterIon();
                point2.ionType = IonType.Na;
                point2.Name = "Sodium (Na)";
                point2.ppm = 0;
                point2.ppmAsCACo3 = 0;
                point2.BalancedPPM = 12554.82;
                FeedWaterSource.WaterType.IonList.Add(point2);
                FeedWaterSource.WaterType.Na = point2;

                CFeedWaterIon point3 = new CFeedWaterIon();
                point3.ionType = IonType.K;
                point3.Name = "Potassium (K)";
                point3.ppm = 0;
                point3.ppmAsCACo3 = 0;
                point3.BalancedPPM = 0;
                FeedWaterSource.WaterType.IonList.Add(point3);
                FeedWaterSource.WaterType.K = point3;

                CFeedWaterIon point4 = new CFeedWaterIon();
                point4.ionType = IonType.Mg;
                point4.Name = "Magnesium (Mg)";
                point4.ppm = 0;
                point4.ppmAsCACo3 = 0;
                point4.BalancedPPM = 0;
                FeedWaterSource.WaterType.IonList.Add(point4);
                FeedWaterSource.WaterType.Mg = point4;

                CFeedWaterIon point5 = new CFeedWaterIon();
                point5.ionType = IonType.Ca;
                point5.Name = "Calcium (Ca)";
                point5.ppm = 0;
                point5.ppmAsCACo3 = 0;
                point5.BalancedPPM = 0;
                FeedWaterSource.WaterType.IonList.Add(point5);
                FeedWaterSource.WaterType.Ca = point5;

                CFeedWaterIon point6 = new CFeedWaterIon();
                point6.ionType = IonType.Sr;
                point6.Name = "Strontium (Sr)";
                point6.ppm = 0;
                point6.ppmAsCACo3 = 0;
                point6.BalancedPPM = 0;
                FeedWaterSource.WaterType.IonList.Add(point6);
                FeedWaterSource.WaterType.Sr = point6;

                CFeedWaterIon point7 = new CFeedWaterIon();
                point7.ionType = IonType.Ba;
                point7.Name = "Barium (Ba)";
                point7.ppm = 0;
                point7.ppmAsCACo3 = 0;
                point7.BalancedPPM = 0;
                FeedWaterSource.WaterType.IonList.Add(point7);
                FeedWaterSource.WaterType.Ba = point7;

                CFeedWaterIon point8 = new CFeedWaterIon();
                point8.ionType = IonType.F;
                point8.Name = "Fluoride (F)";
                point8.ppm = 0;
                point8.ppmAsCACo3 = 0;
                point8.BalancedPPM = 0;
                FeedWaterSource.WaterType.IonList.Add(point8);
                FeedWaterSource.WaterType.F = point8;

                CFeedWaterIon point9 = new CFeedWaterIon();
                point9.ionType = IonType.Cl;
                point9.Name = "Chloride (Cl)";
                point9.ppm = 0;
                point9.ppmAsCACo3 = 0;
                point9.BalancedPPM = 0;
                FeedWaterSource.WaterType.IonList.Add(point9);
                FeedWaterSource.WaterType.Cl = point9;

                CFeedWaterIon point10 = new CFeedWaterIon();
                point10.ionType = IonType.SO4;
                point10.Name = "Sulfate (SO4)";
                point10.ppm = 0;
                point10.ppmAsCACo3 = 0;
                point10.BalancedPPM = 0;
                FeedWaterSource.WaterType.IonList.Add(point10);
                FeedWaterSource.WaterType.SO4 = point10;

                CFeedWaterIon point11 = new CFeedWaterIon();
                point11.ionType = IonType.NO3;
                point11.Name = "Nitrate (NO3)";
                point11.ppm = 0;
                point11.ppmAsCACo3 = 0;
                point11.BalancedPPM = 0;
                FeedWaterSource.WaterType.IonList.Add(point11);
                FeedWaterSource.WaterType.NO3 = point11;

                CFeedWaterIon point12 = new CFeedWaterIon();
                point12.ionType = IonType.CO3;
                point12.Name = "Carbonate (CO3)";
                point12.ppm = 0;
                point12.ppmAsCACo3 = 0;
                point12.BalancedPPM = 0;
                FeedWaterSource.WaterType.IonList.Add(point12);
                FeedWaterSource.WaterType.CO3 = point12;

                CFeedWaterIon point13 = new CFeedWaterIon();
                point13.ionType = IonType.HCO3;
                point13.Name = "Bicarbonate (HCO3)";
                point13.ppm = 0;
                point13.ppmAsCACo3 = 0;
                point13.BalancedPPM = 0;
                FeedWaterSource.WaterType.IonList.Add(point13);
                FeedWaterSource.WaterType.HCO3 = point13;

                CFeedWaterIon point14 = new CFeedWaterIon();
                point14.ionType = IonType.B;
                point14.Name = "Boron (B)";
                point14.ppm = 0;
                point14.ppmAsCACo3 = 0;
                point14.BalancedPPM = 0;
                FeedWaterSource.WaterType.IonList.Add(point14);
                FeedWaterSource.WaterType.B = point14;

                CFeedWaterIon point15 = new CFeedWaterIon();
                point15.ionType = IonType.Br;
                point15.Name = "Bromide (Br)";
                point15.ppm = 0;
                point15.ppmAsCACo3 = 0;
                point15.BalancedPPM = 0;
                FeedWaterSource.WaterType.IonList.Add(point15);
                FeedWaterSource.WaterType.Br = point15;

                CFeedWaterIon point16 = new CFeedWaterIon();
                point16.ionType = IonType.SiO2;
                point16.Name = "Silica (SiO2)";
                point16.ppm = 0;
                point16.ppmAsCACo3 = 0;
                point16.BalancedPPM = 0;
                FeedWaterSource.WaterType.IonList.Add(point16);
                FeedWaterSource.WaterType.SiO2 = point16;



                //PASS1
                for (int i = 0; i < 1; i++)
                {
                    // Each pass gets one stage with one vessel holding one element with an empty
                    // name and Length 0. The empty name makes loadFile's scan skip it, and Length
                    // 0 makes getElementTotalCount return an empty list for that stage.
                    CStage newCStage = new CStage();
                    newCStage.NumberOfVessels = 1;

                    for (int j = 0; j < 1; j++)
                    {
                        CProduct newCProduct = new CProduct();
                        newCProduct.ProductName = string.Empty;
                        newCProduct.Length = 0;
                        newCStage.ElementList.Add(newCProduct);
                    }
                    Pass1.StageList.Add(newCStage);
                }

                //PASS2
                for (int i = 0; i < 1; i++)
                {
                    CStage newCStage = new CStage();
                    newCStage.NumberOfVessels = 1;

                    for (int j = 0; j < 1; j++)
                    {
                        CProduct newCProduct = new CProduct();
                        newCProduct.ProductName = "";
                        newCProduct.Length = 0;
                        newCStage.ElementList.Add(newCProduct);
                    }
                    Pass2.StageList.Add(newCStage);
                }

                //PASS3
                for (int i = 0; i < 1; i++)
                {
                    CStage newCStage = new CStage();
                    newCStage.NumberOfVessels = 1;

                    for (int j = 0; j < 1; j++)
                    {
                        CProduct newCProduct = new CProduct();
                        newCProduct.ProductName = "";
                        newCProduct.Length = 0;
                        newCStage.ElementList.Add(newCProduct);
                    }
                    Pass3.StageList.Add(newCStage);
                }
                plantCapacity.FinalProductFlowRate = 0;// value : 0
                plantCapacity.OverallSystemRecovery = 0;// value : 0

                // The energy-recovery type is None, but the isobaric and turbocharger values are
                // still filled so they are ready if a type is chosen later.
                energyEfficiency.PumpEfficiency = 80; // value : 80
                ERD.type = ERDType.None;
                ERD.isobaric_HPDifferential = 14.7; // value : 14.7
                ERD.isobaric_VolumetricMixing = 6; // value : 6
                ERD.isobaric_Leakage = 0.7; // value : 0.7
                ERD.turboCharger_ExhaustPressure = 14.7; // value : 14.7
                ERD.turboCharger_TurboEfficiency = 78; // value : 78

                scalilngControl.DesignSystemInformation.FeedFlow = 0;
                scalilngControl.DesignSystemInformation.Recovery = 0;
                scalilngControl.DesignSystemInformation.ConcentrateFlow = 0;
                scalilngControl.pH_targetpH = 0;
                scalilngControl.pH_TargetSDI = 0;
                scalilngControl.pH_Chemical = ChemicalType.NaOH;
                scalilngControl.soft_CaLeakage_ppm = 0;
                scalilngControl.soft_MgLeakage_ppm = 0;
                scalilngControl.de_OutletCO2_mgl = 0;

                // Fills the three PFDList slots with new objects.
                CPFD pfd = new CPFD();
                CPFD pfd2 = new CPFD();
                CPFD pfd3 = new CPFD();

                PFDList[0] = pfd;
                PFDList[1] = pfd2;
                PFDList[2] = pfd3;

                // editWaterSourceList must already hold an entry with this exact name; otherwise
                // First throws, the empty catch swallows it, and the feed keeps the water source
                // set above.
                waterSource editedWatersource = editWaterSourceList.Where(x => x.Name == "Seawater-Open Intake (SDI<5)").First();
                FeedWaterSource.WaterSource = editedWatersource;

                // Only pass 0 takes its yearly flow-loss and salt-passage figures from the chosen
                // source; passes 1 and 2 keep the value 5 set earlier.
                this.passList[0].FlowLossPerYear = editedWatersource.FlowLoss;
                this.passList[0].SaltPassageIncreasePerYear = editedWatersource.SaltPassageIncrease;


            }
            catch (Exception)
            {
            }
        }
    }

    /// <summary>
    /// Lets a binary project file name only the project's own types, List&lt;&gt;, Hashtable and
    /// plain values, so reading a file makes no other kind of object.
    /// </summary>
    sealed class ProjectFileBinder : SerializationBinder
    {
        /// <summary>
        /// throwOnError is true, so a type name that cannot be resolved throws at once. A resolved
        /// type outside the allowed set throws a SerializationException; either exception ends the
        /// binary read in loadFile, which then tries JSON.
        /// </summary>
        public override Type BindToType(string assemblyName, string typeName)
        {
            Type type = Type.GetType(typeName + ", " + assemblyName, true);
            if (!isProjectType(type))
                throw new SerializationException("A project file does not hold " + typeName);
            return type;
        }

        /// <summary>
        /// Checks recursively. An array is judged by its element type; a generic type must be
        /// List&lt;&gt; with every type argument allowed; any other type must come from Project's
        /// own assembly or be a primitive, an enum, string, DateTime or Hashtable. For example,
        /// List&lt;CPass&gt; and int[] pass, while Dictionary&lt;string, int&gt; and
        /// Nullable&lt;int&gt; are rejected.
        /// </summary>
        static bool isProjectType(Type type) =>
            type.HasElementType ? isProjectType(type.GetElementType())
            : type.IsGenericType ? type.GetGenericTypeDefinition() == typeof(List<>) && type.GetGenericArguments().All(isProjectType)
            : type.Assembly == typeof(Project).Assembly || type.IsPrimitive || type.IsEnum || type == typeof(string) || type == typeof(DateTime)
              || type == typeof(System.Collections.Hashtable);
    }

}
