/*
 * Reads a project saved as an nhpx XML file and copies its values into the shared _Project, which
 * the rest of the controller and its UI read. openOldTypeFile walks the XML once, in this order:
 * project info, feed-water ions with their CaCO3 equivalents, per-pass aging and safety values,
 * ERD and energy values, then each pass with its recirculation, split, pH adjustment, stages and
 * membrane elements, and last units and ion balance. Element data goes through AddTestCondition
 * and AddProduct into shared lists that are reloaded after each addition, while stages keep only
 * an element's name, size and length. _Project is reset before reading because the import mostly
 * sets values and flags rather than clearing them.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using AppKit;
using CoreGraphics;
using SoltaVo;
using Foundation;
using System.Xml;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;
using System.Resources;
using System.Json;

namespace QuasaNor
{
    public partial class ucProjectController : NSViewController
    {
        /// <summary>
        /// Some sections sit in their own try blocks, so a missing element there only leaves that
        /// section at its default. The ion, pass, unit and balance sections are not guarded, and a
        /// missing node there ends the import with an exception after earlier sections have already
        /// been applied.
        /// </summary>
        public void openOldTypeFile()
		{
			var oFile = NSOpenPanel.OpenPanel;
			oFile.CanChooseFiles = true;
			oFile.CanChooseDirectories = false;
			// Only files with the nhpx extension can be chosen, and folders cannot be picked.
			oFile.AllowedFileTypes = new string[] { "nhpx" };
			// RunModal returns 0 when the panel is cancelled; returning here leaves the open
			// project untouched, since the reset below has not run yet.
			if (oFile.RunModal() == 0) return;

            // Resetting first means every value the file lacks, and every use flag that this
            // import only ever sets to true, starts from the defaults rather than from the project
            // that was open before.
            _Project.defaultSetup();
            
			XmlDocument oXML = new XmlDocument();
			// A file that is not well-formed XML throws here, outside any try block, after the
			// project has already been reset.
			oXML.Load(oFile.Filename);
            List<String> sb = new List<string>();

			// water feed nodes
			var ftoNodes = oXML.SelectNodes("velnorel-project/water-feed");
			XmlNodeList waterProfile = oXML.SelectNodes("velnorel-project/water-feed/water-profile");

			try
			{
                // update project info
                XmlNode projectNode = oXML.SelectSingleNode("velnorel-project/project-info");
                // When an element is missing, SelectNodes returns an empty list, so [0] yields
                // null and InnerText throws; the catch below then skips this field and the ones
                // after it, leaving their defaults.
                _Project.ProjectName = projectNode.SelectNodes("name")[0].InnerText;
                _Project.customerName = projectNode.SelectNodes("company-name")[0].InnerText;
                // The approved-by element is the one that fills designedBy.
                _Project.designedBy = projectNode.SelectNodes("approved-by")[0].InnerText;

            }
			catch (Exception) { }

            // Update the Design Conditions
			try
			{
				foreach (XmlNode ftoNode in ftoNodes)
				{
					XmlElement ftoProfileNode = (XmlElement)ftoNode;
					// The values come from the first temperature and pH elements anywhere in the
					// document, not from inside ftoProfileNode, so each loop pass writes the same
					// two numbers; with no water-feed node the defaults stay.
					_Project.DesignCondition.temperature = Q_Math.doubleParse(oXML.GetElementsByTagName("temperature")[0].InnerText);
					_Project.DesignCondition.ph = Q_Math.doubleParse(oXML.GetElementsByTagName("pH")[0].InnerText);
				}
			}
			catch (Exception) { }


            // Update Water Profile
            XmlNodeList contains = oXML.GetElementsByTagName("contains");
            // nWaterType collects the imported ions and replaces the project's water type once all
            // of them are in.
            waterType nWaterType = new waterType();
            nWaterType.Name = oXML.GetElementsByTagName("water-profile")[0].InnerText;
            // The name that is kept is the source attribute of the first water-profile under
            // water-feed; it overwrites the element text assigned just above, and a missing
            // attribute throws here without a catch.
            nWaterType.Name = (oXML.SelectSingleNode("velnorel-project/water-feed/water-profile").Attributes["source"]).InnerText;
            // getNewNo is given the final name, so it has to run after the source attribute has
            // been read.
            nWaterType.No = getNewNo(nWaterType.Name);
            
            // Each contains element becomes one ion in IonList, in file order; only the symbols
            // named in the switch are also copied onto the project's current water type and onto
            // the matching ion field of nWaterType.
            for (int j = 0; j < contains.Count; j++)
            {
                CFeedWaterIon oIon = new CFeedWaterIon();
                // The ion symbol is the first attribute of the first child, and the ppm is the
                // text of the second child; a contains element with fewer children throws, with no
                // catch around it.
                string ion = ((XmlNode)contains[j].ChildNodes.Item(0).Attributes[0]).InnerText;
                oIon.ionType = getIonType(ion);
                oIon.Name = getIonFullName(ion);
                oIon.ppm = Q_Conversion.doubleParse(contains[j].ChildNodes.Item(1).InnerText);
                // Both derived amounts start at zero; the switch fills ppmAsCACo3 for known
                // symbols, while BalancedPPM stays zero in this import.
                oIon.ppmAsCACo3 = 0;
                oIon.BalancedPPM = 0;
                nWaterType.IonList.Add(oIon);
                string x = (string.Format("{0}:{1}", ((XmlNode)contains[j].ChildNodes.Item(0).Attributes[0]).InnerText, 
				                          contains[j].ChildNodes.Item(1).InnerText));

                _FW oMW = Q_Functions.Molecular_weight();

                double result = 0.0;
                // ppm as CaCO3 is ppm * 100 divided by a weight from Molecular_weight. The weight
                // is doubled for NH4, Na, K, F, Cl, NO3, HCO3, B, Br and SiO2, and used as it is
                // for Mg, Ca, Sr, Ba, SO4 and CO3. For example, 46 ppm with a weight of 23 gives
                // 46*100/(23*2) = 100 in the doubled cases and 200 in the others.
                switch (ion)
                {
                    case "NH4":
                        _Project.FeedWaterSource.WaterType.NH4.ppm = oIon.ppm;
                        result = (oIon.ppm * 100.0) / (oMW.NH4 * 2.0);
                        // The result is written both to the project's current water type and to
                        // the new ion, and nWaterType then takes the ion object itself.
                        _Project.FeedWaterSource.WaterType.NH4.ppmAsCACo3 = result;
                        oIon.ppmAsCACo3 = result;
                        nWaterType.NH4 = oIon;

                        break;
                    case "Na":
                        _Project.FeedWaterSource.WaterType.Na.ppm = oIon.ppm;
                        result = (oIon.ppm * 100.0) / (oMW.Na * 2.0);
                        _Project.FeedWaterSource.WaterType.Na.ppmAsCACo3 = result;
                        oIon.ppmAsCACo3 = result;
                        nWaterType.Na = oIon;

                        break;
                    case "K":
                        _Project.FeedWaterSource.WaterType.K.ppm = oIon.ppm;
                        result = (oIon.ppm * 100.0) / (oMW.K * 2.0);
                        _Project.FeedWaterSource.WaterType.K.ppmAsCACo3 = result;
                        oIon.ppmAsCACo3 = result;
                        nWaterType.K = oIon;
                        break;
                    case "Mg":
                        _Project.FeedWaterSource.WaterType.Mg.ppm = oIon.ppm;
                        result = (oIon.ppm * 100.0) / oMW.Mg;
                        _Project.FeedWaterSource.WaterType.Mg.ppmAsCACo3 = result;
                        oIon.ppmAsCACo3 = result;
                        nWaterType.Mg = oIon;
                        break;
                    case "Ca":
                        _Project.FeedWaterSource.WaterType.Ca.ppm = oIon.ppm;
                        result = (oIon.ppm * 100.0) / oMW.Ca;
                        _Project.FeedWaterSource.WaterType.Ca.ppmAsCACo3 = result;
                        oIon.ppmAsCACo3 = result;
                        nWaterType.Ca = oIon;
                        break;
                    case "Sr":
                        _Project.FeedWaterSource.WaterType.Sr.ppm = oIon.ppm;
                        result = (oIon.ppm * 100.0) / oMW.Sr;
                        _Project.FeedWaterSource.WaterType.Sr.ppmAsCACo3 = result;
                        oIon.ppmAsCACo3 = result;
                        nWaterType.Sr = oIon;
                        break;
                    case "Ba":
                        _Project.FeedWaterSource.WaterType.Ba.ppm = oIon.ppm;
                        result = (oIon.ppm * 100.0) / oMW.Ba;
                        _Project.FeedWaterSource.WaterType.Ba.ppmAsCACo3 = result;
                        oIon.ppmAsCACo3 = result;
                        nWaterType.Ba = oIon;
                        break;
                    case "F":
                        _Project.FeedWaterSource.WaterType.F.ppm = oIon.ppm;
                        result = (oIon.ppm * 100.0) / (oMW.F * 2.0);
                        _Project.FeedWaterSource.WaterType.F.ppmAsCACo3 = result;
                        oIon.ppmAsCACo3 = result;
                        nWaterType.F = oIon;
                        break;
                    case "Cl":
                        _Project.FeedWaterSource.WaterType.Cl.ppm = oIon.ppm;
                        result = (oIon.ppm * 100.0) / (oMW.Cl * 2.0);
                        _Project.FeedWaterSource.WaterType.Cl.ppmAsCACo3 = result;
                        oIon.ppmAsCACo3 = result;
                        nWaterType.Cl = oIon;
                        break;
                    case "SO4":
                        _Project.FeedWaterSource.WaterType.SO4.ppm = oIon.ppm;
                        result = (oIon.ppm * 100.0) / (oMW.SO4);
                        _Project.FeedWaterSource.WaterType.SO4.ppmAsCACo3 = result;
                        oIon.ppmAsCACo3 = result;
                        nWaterType.SO4 = oIon;
                        break;
                    case "NO3":
                        _Project.FeedWaterSource.WaterType.NO3.ppm = oIon.ppm;
                        result = (oIon.ppm * 100.0) / (oMW.NO3 * 2.0);
                        _Project.FeedWaterSource.WaterType.NO3.ppmAsCACo3 = result;
                        oIon.ppmAsCACo3 = result;
                        nWaterType.NO3 = oIon;
                        break;
                    case "CO3":
                        _Project.FeedWaterSource.WaterType.CO3.ppm = oIon.ppm;
                        result = (oIon.ppm * 100.0) / (oMW.CO3);
                        _Project.FeedWaterSource.WaterType.CO3.ppmAsCACo3 = result;
                        oIon.ppmAsCACo3 = result;
                        nWaterType.CO3 = oIon;
                        break;
                    case "HCO3":
                        _Project.FeedWaterSource.WaterType.HCO3.ppm = oIon.ppm;
                        result = (oIon.ppm * 100.0) / (oMW.HCO3 * 2.0);
                        _Project.FeedWaterSource.WaterType.HCO3.ppmAsCACo3 = result;
                        oIon.ppmAsCACo3 = result;
                        nWaterType.HCO3 = oIon;
                        break;
                    case "B":
                        _Project.FeedWaterSource.WaterType.B.ppm = oIon.ppm;
                        result = (oIon.ppm * 100.0) / (oMW.B * 2.0);
                        _Project.FeedWaterSource.WaterType.B.ppmAsCACo3 = result;
                        oIon.ppmAsCACo3 = result;
                        nWaterType.B = oIon;
                        break;
                    case "Br":
                        _Project.FeedWaterSource.WaterType.Br.ppm = oIon.ppm;
                        result = (oIon.ppm * 100.0) / (oMW.Br * 2.0);
                        _Project.FeedWaterSource.WaterType.Br.ppmAsCACo3 = result;
                        oIon.ppmAsCACo3 = result;
                        nWaterType.Br = oIon;
                        break;
                    case "SiO2":
                        _Project.FeedWaterSource.WaterType.SiO2.ppm = oIon.ppm;
                        result = (oIon.ppm * 100.0) / (oMW.SiO2 * 2.0);
                        _Project.FeedWaterSource.WaterType.SiO2.ppmAsCACo3 = result;
                        oIon.ppmAsCACo3 = result;
                        nWaterType.SiO2 = oIon;
                        break;
                    // A TDS entry still lands in IonList above but fills no water type field;
                    // nWaterType.TDS is set to a zero ion after the loop.
                    case "TDS":
                        // ignore setting TDS value 
                        break;
                }
            }

            // handle empty ions (helps flow to work)
            {
                // Fe, PO4 and TDS are each appended with zero amounts, so those fields of
                // nWaterType are set whether or not the file lists them.
                CFeedWaterIon oIon = new CFeedWaterIon();
                string ion = ("Fe");
                oIon.ionType = getIonType(ion);
                oIon.Name = getIonFullName(ion);
                oIon.ppm = 0;
                oIon.ppmAsCACo3 = 0;
                oIon.BalancedPPM = 0;
                nWaterType.IonList.Add(oIon);
                _Project.FeedWaterSource.WaterType.Fe.ppm = oIon.ppm;
                nWaterType.Fe = oIon;
            }

            {
                CFeedWaterIon oIon = new CFeedWaterIon();
                string ion = ("PO4");
                oIon.ionType = getIonType(ion);
                oIon.Name = getIonFullName(ion);
                oIon.ppm = 0;
                oIon.ppmAsCACo3 = 0;
                oIon.BalancedPPM = 0;
                nWaterType.IonList.Add(oIon);
                _Project.FeedWaterSource.WaterType.PO4.ppm = oIon.ppm;
                nWaterType.PO4 = oIon;
            }

            {
                CFeedWaterIon oIon = new CFeedWaterIon();
                string ion = ("TDS");
                oIon.ionType = getIonType(ion);
                oIon.Name = getIonFullName(ion);
                oIon.ppm = 0;
                oIon.ppmAsCACo3 = 0;
                oIon.BalancedPPM = 0;
                nWaterType.IonList.Add(oIon);
                _Project.FeedWaterSource.WaterType.TDS.ppm = oIon.ppm;
                nWaterType.TDS = oIon;
            }

            // nWaterType replaces the project's water type only after every ion field has been
            // filled, and TDS ppm is set to zero on it once more.
            _Project.FeedWaterSource.WaterType = nWaterType;
            _Project.FeedWaterSource.WaterType.TDS.ppm = 0;
            _Project.FeedWaterSource.WaterType = nWaterType;
            _Project.FeedWaterSource.WaterType.Name = nWaterType.Name;

            // Update water source data
            try
			{
                // Per-pass aging and safety values come from numbered tags: no suffix for the
                // first pass, then 1 and 2 for the next two, with the tag names matched exactly as
                // spelled. The first failing lookup shows the exception text in a message box and
                // skips the rest of this block.
                _Project.FeedWaterSource.WaterSource.Name = oXML.GetElementsByTagName("WaterSource")[0].InnerText;
                // The stored value is the file value times 100, so a flow-loss of 0.07 becomes 7;
                // salt passage increase is scaled the same way, while safety factor and membrane
                // age are stored as read.
                _Project.passList[0].FlowLossPerYear = Q_Math.doubleParse(oXML.GetElementsByTagName("flow-loss")[0].InnerText) * 100;
                _Project.passList[1].FlowLossPerYear = Q_Math.doubleParse(oXML.GetElementsByTagName("flow-loss1")[0].InnerText) * 100;
                _Project.passList[2].FlowLossPerYear = Q_Math.doubleParse(oXML.GetElementsByTagName("flow-loss2")[0].InnerText) * 100;
                _Project.passList[0].SaltPassageIncreasePerYear = Q_Math.doubleParse(oXML.GetElementsByTagName("passage-increase")[0].InnerText) * 100;
                _Project.passList[1].SaltPassageIncreasePerYear = Q_Math.doubleParse(oXML.GetElementsByTagName("passage-increase1")[0].InnerText) * 100;
                _Project.passList[2].SaltPassageIncreasePerYear = Q_Math.doubleParse(oXML.GetElementsByTagName("passage-increase2")[0].InnerText) * 100;
                _Project.passList[0].SafetyFactor = Q_Math.doubleParse(oXML.GetElementsByTagName("safty-factor")[0].InnerText);
                _Project.passList[1].SafetyFactor = Q_Math.doubleParse(oXML.GetElementsByTagName("safty-factor1")[0].InnerText);
                _Project.passList[2].SafetyFactor = Q_Math.doubleParse(oXML.GetElementsByTagName("safty-factor2")[0].InnerText);
                _Project.passList[0].MembraneAge = Q_Math.doubleParse(oXML.GetElementsByTagName("year-of-operation")[0].InnerText);
                _Project.passList[1].MembraneAge = Q_Math.doubleParse(oXML.GetElementsByTagName("year-of-operation1")[0].InnerText);
                _Project.passList[2].MembraneAge = Q_Math.doubleParse(oXML.GetElementsByTagName("year-of-operation2")[0].InnerText);


                waterSource NewWaterSource = new waterSource();
                NewWaterSource.Name = _Project.FeedWaterSource.WaterSource.Name;
                NewWaterSource.FlowLoss = _Project.passList[0].FlowLossPerYear;
                NewWaterSource.SaltPassageIncrease = _Project.passList[0].SaltPassageIncreasePerYear;
            }
			catch (Exception ex) { MessageBox.Show("//" + ex.ToString()); }
            
            // update ERD settings
            try
			{
                // The erd-device class attribute selects the ERD type. Each check has its own try,
                // so a missing device only skips it, and a class matching neither string keeps the
                // type from defaultSetup.
                if (oXML.GetElementsByTagName("erd-device")[0].Attributes["class"].InnerText == "entity.input.energy::IsobaricExchangerParams")
                    _Project.ERD.type = ERDType.Isobaric;
            }
			catch { }
			try
			{
                if (oXML.GetElementsByTagName("erd-device")[0].Attributes["class"].InnerText == "entity.input.energy::TurboParams")
                    _Project.ERD.type = ERDType.TurboCharger;
            }
			catch { }


            // Update energy efficiency
            try
			{
                // Pump and turbo efficiency, volumetric mixing and leakage are stored times 100,
                // so 0.85 becomes 85, while the two pressures are stored as read; each value has
                // its own try so one missing tag does not block the rest.
                _Project.energyEfficiency.PumpEfficiency = Q_Math.doubleParse(oXML.GetElementsByTagName("pump-efficiency")[0].InnerText)*100;
            }
			catch (Exception) { }
			try
			{
				_Project.ERD.turboCharger_TurboEfficiency = Q_Math.doubleParse(oXML.GetElementsByTagName("turbo-efficiency")[0].InnerText)*100;
			}
			catch (Exception) { }

			try
			{
				_Project.ERD.turboCharger_ExhaustPressure = Q_Math.doubleParse(oXML.GetElementsByTagName("exhaust-pressure")[0].InnerText);
			}
			catch (Exception) { }
			try
			{
				_Project.ERD.isobaric_HPDifferential = Q_Math.doubleParse(oXML.GetElementsByTagName("hp-differential")[0].InnerText);
			}
			catch (Exception) { }
			try
			{
				_Project.ERD.isobaric_VolumetricMixing = Q_Math.doubleParse(oXML.GetElementsByTagName("volumetric-mixing")[0].InnerText)*100;
			}
			catch (Exception) { }

			try
			{
				_Project.ERD.isobaric_Leakage = Q_Math.doubleParse(oXML.GetElementsByTagName("leakage")[0].InnerText)*100;
			}
			catch (Exception) { }
            
            // pressure vessels
            XmlNodeList passes = oXML.GetElementsByTagName("pass");

            // Passes two and three are switched off first, and each pass element found switches
            // its own entry back on by position, so a file with one pass leaves only passList[0]
            // in use.
            _Project.passList[1].usePass = false;
            _Project.passList[2].usePass = false;

            for (int i = 0; i < passes.Count; i++)
            {
                _Project.passList[i].usePass = true;

                // Flow values are read without a try, so a pass missing flow-rate or any of these
                // four children stops the import here; recovery is stored times 100.
                XmlNode passFlowRateNode = passes[i].SelectSingleNode("flow-rate");
                _Project.passList[i].PermeateFlow = Q_Math.doubleParse((passFlowRateNode["permeate-flowrate"]).InnerText);
                _Project.passList[i].FeedFlow = Q_Math.doubleParse((passFlowRateNode["feed-flowrate"]).InnerText);
                _Project.passList[i].Recovery = Q_Math.doubleParse((passFlowRateNode["recovery"]).InnerText)*100;
                _Project.passList[i].ConcentrateFlow = Q_Math.doubleParse((passFlowRateNode["concentrate-flowrate"]).InnerText);

                // The selected flags are only ever set to true here; false comes from
                // defaultSetup. The first pass uses the plain flag names and the second and third
                // use the suffixes 2 and 3.
                if ((passFlowRateNode["concentrate-selected"]).InnerText.ToLower() == "true")
                {
                    switch (i)
                    {
                        case 0:
                            _Project.DesignCondition.useConcentrate = true;
                            break;
                        case 1:
                            _Project.DesignCondition.useConcentrate2 = true;
                            break;
                        case 2:
                            _Project.DesignCondition.useConcentrate3 = true;
                            break;
                    }
                }

                if ((passFlowRateNode["recovery-selected"]).InnerText.ToLower() == "true")
                {
                    switch (i)
                    {
                        case 0:
                            _Project.DesignCondition.useRecovery = true;
                            break;
                        case 1:
                            _Project.DesignCondition.useRecovery2 = true;
                            break;
                        case 2:
                            _Project.DesignCondition.useRecovery3 = true;
                            break;
                    }
                }

                // Feed can be selected only for the first pass; the feed flag on later passes is
                // ignored.
                if ((passFlowRateNode["feed-selected"]).InnerText.ToLower() == "true")
                {
                    if(i==0)
                    _Project.DesignCondition.useFeed = true;
                }
                if ((passFlowRateNode["permeate-selected"]).InnerText.ToLower() == "true")
                {
                    switch (i)
                    {
                        case 0:
                            _Project.DesignCondition.usePermeate = true;
                            break;
                        case 1:
                            _Project.DesignCondition.usePermeate2 = true;
                            break;
                        case 2:
                            _Project.DesignCondition.usePermeate3 = true;
                            break;
                    }
                }
                XmlNode recirculationNode;

                try
                {
                    recirculationNode = passes[i].SelectSingleNode("recirculation");

                    // A from-pass-at of -1 means no recirculation. Otherwise it is the zero-based
                    // index of the pass whose RecirculationInfo is filled, while targetPassNumber
                    // stores the current pass one-based. For example, the third pass (i = 2) with
                    // from-pass-at 0 sets passList[0] to recirculate to pass 3.
                    if (recirculationNode.Attributes["from-pass-at"].InnerText != "-1")
                    {
                        int tmp = int.Parse(recirculationNode.Attributes["from-pass-at"].InnerText);
                        _Project.passList[tmp].RecirculationInfo.UseRecirculation = true;
                        _Project.passList[tmp].RecirculationInfo.targetPassNumber = i + 1;
                        _Project.passList[tmp].RecirculationInfo.pumpBeforeAfter = beforeAfterPump.before;

                        // is-ratio true stores the value as a percent, so 0.2 becomes 20;
                        // otherwise the raw value is kept as gpd. A missing recirculation node or
                        // attribute throws, and the catch below swallows it silently.
                        if (recirculationNode.Attributes["is-ratio"].InnerText == "true")
                        {
                            _Project.passList[tmp].RecirculationInfo.ConcentrateValueType = SoltaVo.ValueType.percent;
                            _Project.passList[tmp].RecirculationInfo.Concentrate = Q_Math.doubleParse(recirculationNode.Attributes["value"].InnerText) * 100;
                        }
                        else
                        {
                            _Project.passList[tmp].RecirculationInfo.ConcentrateValueType = SoltaVo.ValueType.gpd;
                            _Project.passList[tmp].RecirculationInfo.Concentrate = Q_Math.doubleParse(recirculationNode.Attributes["value"].InnerText);
                        }
                    }

                }
                catch
                {
                    /* ignore pass has no recirculation property inside it*/
                }
                
                // split
                XmlNode splitNode = passes[i].SelectSingleNode("split");
                try
                {
                    // A split applies only when its value is positive, its type is not NO Split
                    // and a following pass exists in the file. Simple Split fills the simple
                    // fields and any other type fills the partial ones, each either as a percent
                    // times 100 or as raw gpd, as with recirculation.
                    if (Q_Math.doubleParse(splitNode.Attributes["value"].InnerText) > 0 && splitNode.Attributes["split-type"].InnerText != "NO Split" && passes.Count > i+1)
                    {
                        _Project.passList[i].PermeateSplitInfo.UsePermeateSplit = true;
                        if (splitNode.Attributes["split-type"].InnerText == "Simple Split")
                        {
                            if (splitNode.Attributes["is-ratio"].InnerText == "true")
                            {
                                _Project.passList[i].PermeateSplitInfo.SimpleValueType = SoltaVo.ValueType.percent;
                                _Project.passList[i].PermeateSplitInfo.Simple = Q_Math.doubleParse(splitNode.Attributes["value"].InnerText) * 100;
                            }
                            else
                            {
                                _Project.passList[i].PermeateSplitInfo.SimpleValueType = SoltaVo.ValueType.gpd;
                                _Project.passList[i].PermeateSplitInfo.Simple = Q_Math.doubleParse(splitNode.Attributes["value"].InnerText);
                            }

                        }
                        else
                        {
                            if (splitNode.Attributes["is-ratio"].InnerText == "true")
                            {
                                _Project.passList[i].PermeateSplitInfo.PartialValueType = SoltaVo.ValueType.percent;
                                _Project.passList[i].PermeateSplitInfo.Partial = Q_Math.doubleParse(splitNode.Attributes["value"].InnerText) * 100;
                            }

                            else
                            {
                                _Project.passList[i].PermeateSplitInfo.PartialValueType = SoltaVo.ValueType.gpd;
                                _Project.passList[i].PermeateSplitInfo.Partial = Q_Math.doubleParse(splitNode.Attributes["value"].InnerText);
                            }
                        }
                    }
                }
                catch (Exception msg)
                {
                    // Unlike the recirculation catch, a missing split node or attribute reaches
                    // here and shows its message to the user, after which the import goes on with
                    // the pH adjuster.
                    MessageBox.Show(msg.Message);
                }
                    // adjust ph
                    XmlNode phAdjusterNode = passes[i].SelectSingleNode("pH-Adjuster");
                try
                {
                    // A target of NaN marks no pH adjustment. H₂SO₄ is matched with subscript
                    // digits. A symbol that matches no case keeps the current chemical but still
                    // sets the target and turns useChemical on.
                    if ((phAdjusterNode["target"]).InnerText != "NaN")
                    {
                        string str = phAdjusterNode.SelectSingleNode("chemical").Attributes["symbol"].InnerText;
                        switch (str)
                        {
                            case "H₂SO₄":
                                _Project.passList[i].Chemical.Chemical = ChemicalType.H2SO4;
                                break;
                            case "HCl":                                                        
                                    _Project.passList[i].Chemical.Chemical = ChemicalType.HCl;
                                break;
                            case "NaOH":                                                        
                                    _Project.passList[i].Chemical.Chemical = ChemicalType.NaOH;
                                break;
                        }

                        _Project.passList[i].Chemical.TargetpH = Q_Math.doubleParse((phAdjusterNode["target"]).InnerText);
                        _Project.passList[i].Chemical.useChemical = true;
                    }
                }

                catch { }

                // The file's stages replace the pass's stage list entirely; a pass without a
                // stages node throws here, outside any try.
                XmlNodeList stages = passes[i].SelectSingleNode("stages").SelectNodes("stage");

                _Project.passList[i].StageList.Clear();

                // go through stages
                foreach (XmlNode stage in stages)
                {
                    CStage newStage = new CStage();

                    // The attribute name no-of-vessles is matched exactly as spelled, and a count
                    // that is not an integer throws.
                    int stageVesselCountInt = int.Parse(stage.Attributes["no-of-vessles"].InnerText);
                    newStage.NumberOfVessels = stageVesselCountInt;
                    // go through nodes of element in each pass
                    foreach (XmlNode stageElement in stage.SelectNodes("internal-stage"))
                    {
                        XmlNode element = stageElement.SelectSingleNode("element");
                        products newElement = new products();

                        newElement.productsName = element.Attributes["name"].InnerText;
                        // The membrane size text drops its -inch suffix before parsing, so 8-inch
                        // gives 8.
                        newElement.elementSize = Int32.Parse((element["MembraneSize"]).InnerText.Replace("-inch", ""));
                        // Rejection and boron rejection are stored as floats times 100, so 0.997
                        // becomes 99.7; gpd, area and spacer are stored as read.
                        newElement.rejection = (float)Q_Math.doubleParse((element["rejection"]).InnerText) * 100f;
                        newElement.gpd = (float)Q_Math.doubleParse((element["gpd"]).InnerText);
                        newElement.ft2 = (float)Q_Math.doubleParse((element["area"]).InnerText);
                        newElement.boronRejection = (float)Q_Math.doubleParse((element["boron-rejection"]).InnerText) * 100f;
                        newElement.feedSpacer = (float)Q_Math.doubleParse((element["spacer"]).InnerText);
                        XmlNode Test_Condition = element.SelectSingleNode("test-condition");
                        editCondition testC = new editCondition();
                        // Only the exact category Seawater RO selects seawater, and every other
                        // category text falls back to brackish water.
                        if ((Test_Condition["category"]).InnerText == "Seawater RO")
                        {
                            newElement.waterType = WaterType.SeaWater;
                            testC.Type = ("Seawater RO Test Conditions");
                        }
                        else
                        {
                            newElement.waterType = WaterType.BrackishWater;
                            testC.Type = ("Brackish RO Test Conditions");
                        }
                        testC.Ph = Q_Math.doubleParse((Test_Condition["pH"]).InnerText);
                        testC.Temputure = Q_Math.doubleParse((Test_Condition["temprature"]).InnerText);
                        testC.FeedPressure = Q_Math.doubleParse((Test_Condition["pressure"]).InnerText);
                        // Test recovery is stored times 100, while boron is fixed at 5 ppm because
                        // the file does not supply it.
                        testC.Recovery = Q_Math.doubleParse((Test_Condition["recovery"]).InnerText)*100;
                        testC.TDS = Q_Math.doubleParse((Test_Condition["salinity"]).InnerText);
                        testC.Boron = 5;


                        // The test condition is added and the edit data reloaded before
                        // getTestConditionNumber looks it up, so the number it returns comes from
                        // a list that already includes testC.
                        AddTestCondition(testC);

                        loadEditDatasFromFile();

                        // With TDS 32000, pressure 800, recovery 8, temperature 25, pH 8 and boron
                        // 5, the text reads "32000 ppm of NaCl, 800 psi ,Recovery: 8% , 25
                        // °C-Celsius , pH:8, Boron: 5 ppm".
                        newElement.testConditionString = string.Format("{0} ppm of NaCl, {1} psi ,Recovery: {2}% , {3} °C-Celsius , pH:{4}, Boron: {5} ppm",
                               testC.TDS, testC.FeedPressure, testC.Recovery,
                               testC.Temputure, testC.Ph, testC.Boron);
                        newElement.testCondition = getTestConditionNumber(testC);
                        // The element is registered through the product window and the edit data
                        // reloaded again, once for each internal-stage, before the stage entry for
                        // it is built.
                        AddProduct(newElement);
                        loadEditDatasFromFile();
                        // A stage keeps the product name, size and length, as the stage view sets
                        // them. Other element data lives in the product list that AddProduct fills.
                        CProduct nProduct = new CProduct();
                        // The length comes from the internal-stage attribute, not from the element
                        // itself.
                        int elementLength = Int32.Parse((stageElement.Attributes["length"]).InnerText);
                        nProduct.Length = elementLength;
                        nProduct.ProductName = (element.Attributes["name"]).InnerText;
                        nProduct.ElementSize = newElement.elementSize;
                        newStage.ElementList.Add(nProduct);
                    }

                    // The pressure-drop value is stored as boostPressurePSI, and the permeate back
                    // pressure maps directly to backPressurePSI.
                    newStage.boostPressurePSI = Q_Math.doubleParse((stage["pressure-drop"]).InnerText);
                    newStage.backPressurePSI = Q_Math.doubleParse((stage["permeate-back-pressure"]).InnerText);

                    _Project.passList[i].StageList.Add(newStage);

                }
            }

            // Update the units
            var flowUnit = oXML.SelectSingleNode("velnorel-project/units/flow");
            var tempUnit = oXML.SelectSingleNode("velnorel-project/units/temprature");
            var fluxUnit = oXML.SelectSingleNode("velnorel-project/units/flux");
            var pressUnit = oXML.SelectSingleNode("velnorel-project/units/pressure");
            var areaUnit = oXML.SelectSingleNode("velnorel-project/units/area");


            // Unit texts are matched exactly, including the superscript in m³; an unmatched text
            // keeps the default unit, and a missing units node throws here because these lookups
            // are not guarded.
            string str2 = flowUnit.InnerText;
            switch (str2)
            {
                case "m³/h":
                    _Project.nowUnit.Flow = FlowType.m3PerHour;
                    break;
                case "m³/d":
                    _Project.nowUnit.Flow = FlowType.m3PerDay;
                    break;
                case "gpm":
                    _Project.nowUnit.Flow = FlowType.gpm;
                    break;
                case "gpd":
                    _Project.nowUnit.Flow = FlowType.gpd;
                    break;
                case "mld":
                    _Project.nowUnit.Flow = FlowType.mld;
                    break;
            }

            str2 = tempUnit.InnerText;
            switch (str2)
            {
                case "°C":
                    _Project.nowUnit.temperature = TempType.C;
                    break;
                case "°F":
                    _Project.nowUnit.temperature = TempType.F;
                    break;
            }

            str2 = pressUnit.InnerText;
            switch (str2)
            {
                case "bar":
                    _Project.nowUnit.Pressure = PressureType.bar;
                    break;
                case "psi":
                    _Project.nowUnit.Pressure = PressureType.psi;
                    break;
                case "mpa":
                    _Project.nowUnit.Pressure = PressureType.MPa;
                    break;
            }

            str2 = fluxUnit.InnerText;
            switch (str2)
            {
                case "gfd":
                    _Project.nowUnit.Flux = FluxType.gfd;
                    break;
                case "lmh":
                    _Project.nowUnit.Flux = FluxType.lmh;
                    break;
            }

            // ion balance
            switch (oXML.GetElementsByTagName("IonBalMethod")[0].InnerText)
            {
                case "All Ions":
                    _Project.FeedWaterSource.ChargeBalance = ChargeBalanceType.AllIons;
                    break;
                case "All Anions":
                    _Project.FeedWaterSource.ChargeBalance = ChargeBalanceType.AllAnions;
                    break;
                case "All Cations":
                    _Project.FeedWaterSource.ChargeBalance = ChargeBalanceType.AllCations;
                    break;
                case "Specified Ions":
                    _Project.FeedWaterSource.ChargeBalance = ChargeBalanceType.SpecifiedIons;
                    foreach (XmlNode oNode in oXML.GetElementsByTagName("ionsToBalance"))
                    {
                        switch (oNode.Attributes["symbol"].Value.ToString())
                        {
                            case "Na":
                                _Project.FeedWaterSource.SpecifiedIons_Sodium = true;
                                break;
                            case "Mg":
                                _Project.FeedWaterSource.SpecifiedIons_Magnesium = true;

                                break;
                            case "Ca":
                                _Project.FeedWaterSource.SpecifiedIons_Calcium = true;
                                break;
                            case "Cl":
                                _Project.FeedWaterSource.SpecifiedIons_Chloride = true;
                                break;
                            case "SO4":
                                _Project.FeedWaterSource.SpecifiedIons_Sulfate = true;

                                break;
                        }
                    }
                    break;
            }

            // These two calls run only after every field has been set, so the water type list and
            // the controls see the finished import.
            addWaterTypeIfNotExist();
            // Update UI
            updateProjectBoxAllControls();

		}

        /// <summary>
        /// Forwards the element to the product window's addProduct; the import calls it once for
        /// each internal-stage element it reads.
        /// </summary>
        internal void AddProduct(products newElementCheck)
        {
            _windowProducts.Window.addProduct(newElementCheck);
        }
    }
}
