/*
 * Solves one pass of a multi-stage membrane system in a recirculation layout and writes the
 * results onto the project. It sets the pass flows and feed chemistry, balances the ions and
 * applies any chemical dosing. It then repeats a feed-pressure search: each pass of the search
 * computes every stage in order, each later stage fed by the previous stage's concentrate, and
 * stops once the computed recovery matches the pass recovery. The converged stage data are merged
 * into permeate and concentrate compositions, blended with split or raw-water streams, and turned
 * into energy, solubility and report values.
 */
using System;
using System.Collections.Generic;
using System.Linq;


namespace SoltaVo
{
    public partial class Q_Calculate
    {
        /// <summary>
        /// Computes pass passIndex in full, so passIndex must index project.passList and
        /// project.passExportList. For passIndex above 0, the previous pass's export must already
        /// hold TPer, TConc, Per_PS and Per_TotalPPM3, because feed, pH and blending read them.
        /// Results go back through project and the ref parameters. Several failure paths show a
        /// message box and return early, so callers should check _IsCalculateError. It is cleared
        /// on entry and set again by the iteration cap, by the NaN-flux paths and by a negative net
        /// driving pressure.
        /// </summary>
        public Q_Calculate(ref _AdjFeed refAdjFeed, ref double lastStageQp, ref double lastStageQc, ref _Ioncomposition refPer, ref _Ioncomposition refConc, ref double refTotal_P, ref double refTotal_C,
            ref Project project,
            int passIndex, _Ioncomposition _feed, double _pH, double Total_P, double Rec, double Total_F, double Total_C, double _simpleSplit_ratio, int LOOPCount, int DefaultLoopCount)
        {
            SetLanguage();
            

            // Cleared on entry so the flag reflects only this pass; the error paths below set it
            // again before returning.
            _IsCalculateError = false;
            // originalFeed is filled only for pass 0; later passes store the _feed argument as the
            // untreated feed instead.
            _Ioncomposition originalFeed = new _Ioncomposition();
            // Feed_original keeps the untreated input of the pass for reporting. Pass 0 builds it
            // ion by ion from the raw water source, plus the design pH. Later passes receive their
            // feed from the caller and store _feed unchanged.
            if (passIndex == 0)
            {
                originalFeed.NH4 = project.FeedWaterSource.WaterType.NH4.ppm;
                originalFeed.Na = project.FeedWaterSource.WaterType.Na.ppm;
                originalFeed.K = project.FeedWaterSource.WaterType.K.ppm;
                originalFeed.Mg = project.FeedWaterSource.WaterType.Mg.ppm;
                originalFeed.Ca = project.FeedWaterSource.WaterType.Ca.ppm;
                originalFeed.Sr = project.FeedWaterSource.WaterType.Sr.ppm;
                originalFeed.Ba = project.FeedWaterSource.WaterType.Ba.ppm;
                originalFeed.Fe = project.FeedWaterSource.WaterType.Fe.ppm;
                originalFeed.F = project.FeedWaterSource.WaterType.F.ppm;
                originalFeed.Cl = project.FeedWaterSource.WaterType.Cl.ppm;
                originalFeed.SO4 = project.FeedWaterSource.WaterType.SO4.ppm;
                originalFeed.NO3 = project.FeedWaterSource.WaterType.NO3.ppm;
                originalFeed.Br = project.FeedWaterSource.WaterType.Br.ppm;
                originalFeed.CO3 = project.FeedWaterSource.WaterType.CO3.ppm;
                originalFeed.HCO3 = project.FeedWaterSource.WaterType.HCO3.ppm;
                originalFeed.B = project.FeedWaterSource.WaterType.B.ppm;
                originalFeed.PO4 = project.FeedWaterSource.WaterType.PO4.ppm;
                originalFeed.SiO2 = project.FeedWaterSource.WaterType.SiO2.ppm;
                originalFeed.pH = project.DesignCondition.ph;
                // Written before any calculation runs, so the untreated feed is recorded even if
                // the pass later aborts.
                project.passExportList[passIndex].Feed_original = originalFeed;
            }
            else
            {
                // For later passes the caller supplies the feed, normally derived from the
                // previous pass, so it is stored as given.
                project.passExportList[passIndex].Feed_original = _feed;
            }
            

            // Percent of the previous pass's permeate that joins the simple-split blend. For
            // example, 20 with a previous permeate of 1000 gives a blend flow of 1000 × 20 / 100 =
            // 200 in the blending step near the end.
            double simpleSplit_ratio = _simpleSplit_ratio;
            System.Console.WriteLine();
            System.Console.WriteLine();
            System.Console.WriteLine();
            System.Console.WriteLine();
            // Banner in the console trace that marks the start of this pass; the number shown is
            // passIndex + 1, so pass 0 prints as PASS 1.
            System.Console.WriteLine("PASS " + (passIndex + 1).ToString() + " 계산시작~~~~~~~~(Recirculation)~~~~~~~~~~~~~~~~~~~");
            System.Console.WriteLine("PASS " + (passIndex + 1).ToString() + " 계산시작~~~~~~~~(Recirculation)~~~~~~~~~~~~~~~~~~~");
            System.Console.WriteLine("PASS " + (passIndex + 1).ToString() + " 계산시작~~~~~~~~(Recirculation)~~~~~~~~~~~~~~~~~~~");
            System.Console.WriteLine("PASS " + (passIndex + 1).ToString() + " 계산시작~~~~~~~~(Recirculation)~~~~~~~~~~~~~~~~~~~");
            System.Console.WriteLine();
            System.Console.WriteLine();
            System.Console.WriteLine();
            System.Console.WriteLine();
            System.Console.WriteLine();

            System.Console.WriteLine("Recirculation   Q_Calculate PassIndex:" + passIndex.ToString());
            System.Console.WriteLine(string.Format("{0} pass Flowrate Total_P:{1}/Rec:{2}/Total_F:{3}/Total_C:{4}/Rec:{5}",
                    passIndex + 1, Total_P, Rec, Total_F, Total_C.ToString(), Rec.ToString()));

            // QFCA holds one QFlowComposition per stage of this pass. Every later step indexes it
            // by stage, so its length must match StageList.Count.
            QFlowComposition[] QFCA = new QFlowComposition[project.passList[passIndex].StageList.Count];
            // Every entry is created before any is configured, so the configuration loop below
            // never meets a null slot.
            for (int index = 0; index < project.passList[passIndex].StageList.Count; index++)
            {
                QFCA[index] = new QFlowComposition();
            }
            // Each stage gets its element counts from the project. It is then sized by
            // QFlowCompositionSetup, and _No.H receives the stage's number of vessels, which later
            // divides feed flow and multiplies per-vessel results.
            for (int stageIdx = 0; stageIdx < project.passList[passIndex].StageList.Count; stageIdx++)
            {
                try
                {
                    // A failure while counting elements is reported in a message box and the loop
                    // goes on to the setup call with whatever element_No then holds.
                    QFCA[stageIdx].element_No = project.getElementTotalCount(passIndex, stageIdx);
                }
                catch(Exception e)
                {
                    MessageBox.Show(e.Message);
                }
                
                // The setup is sized from the element count list, so element_No must be filled
                // first.
                QFCA[stageIdx].QFlowCompositionSetup(QFCA[stageIdx].element_No.Count);
                // _No.H is the stage's vessel count. Flow.F and every stage-level flow below is
                // per vessel, and it is multiplied back by _No.H.
                QFCA[stageIdx]._No.H = project.passList[passIndex].StageList[stageIdx].NumberOfVessels;
            }
            // The pass keeps the flows it was asked to reach. Recovery here is the target that the
            // pressure search compares its computed recovery against.
            project.passList[passIndex].PermeateFlow = Total_P;
            project.passList[passIndex].Recovery = Rec;
            project.passList[passIndex].FeedFlow = Total_F;
            project.passList[passIndex].ConcentrateFlow = Total_C;

            System.Console.WriteLine("Q_Functions.Flowrate");
            System.Console.WriteLine("Total_P:{0}/Rec:{1}/Total_F:{2}/Total_C:{3}/Rec:{4}",
                            Total_P, Rec, Total_F, Total_C.ToString(), Rec.ToString());
            // The ref totals are set before any failure path, so the caller gets them even when
            // the pass aborts later.
            refTotal_C = Total_C;
            refTotal_P = Total_P;
            System.Console.WriteLine("~~feed~~");
            System.Console.WriteLine("pH:" + _pH.ToString());
            System.Console.WriteLine("Feed");
            System.Console.WriteLine(string.Join(Environment.NewLine + "\t", Q_Math.PrintProperties(_feed)));
            System.Console.WriteLine("total_P:" + Total_P.ToString());
            System.Console.WriteLine("Rec:" + Rec.ToString());
            System.Console.WriteLine("Total_F:" + Total_F.ToString());
            System.Console.WriteLine("Total_C:" + Total_C.ToString());
            System.Console.WriteLine("~~feed~~");

            // When _recirculationStepWait is set, a message box blocks at this point until it is
            // dismissed, and again at the later step markers.
            if (_recirculationStepWait)
            {
                MessageBox.Show("step 1");
            }
            

            // 2.1단 파라메타: step 1  ~101 L44 "=O30-O31"
            double T = project.DesignCondition.temperature;
            // Pass 0 uses the pH passed in. Each later pass starts from the pH of the previous
            // pass's total permeate, since that permeate is its feed.
            double pH = 0;
            if (passIndex == 0)
                pH = _pH;
            else
                pH = project.passExportList[passIndex - 1].TPer.pH;

            // Aging inputs for the pass: yearly flux loss and salt-passage increase in percent,
            // membrane age in years and a safety factor.
            double Flux_decline = project.passList[passIndex].FlowLossPerYear;
            double Pass_increase = project.passList[passIndex].SaltPassageIncreasePerYear;
            double Y = project.passList[passIndex].MembraneAge;
            double SF = project.passList[passIndex].SafetyFactor;
            _ = project.passList[passIndex].StageList[0].backPressurePSI;
            // X compounds the yearly flux loss over the membrane age. For example, 7 % per year
            // over 3 years gives 0.93^3 ≈ 0.804.
            double X = Q_Math.MathPow((1 - Flux_decline / 100), Y);// "=($O$30)^($O$37)*$O$38";
            // F compounds the yearly salt-passage increase and scales it by the safety factor. For
            // example, 10 % over 3 years with SF 1.15 gives 1.1^3 × 1.15 ≈ 1.531.
            double F = Q_Math.MathPow((1 + Pass_increase / 100), Y) * SF;// ; //"=($O$30)^($O$37)*$O$38";
            // Turbo_P is set only in the turbocharger energy branch and is used only for console
            // output.
            double Turbo_P = 0;

            // 3.단위베셀당 유량 계산 ENDED  ~102 L47 "=O32/O34"
            System.Console.WriteLine("pH:" + pH.ToString());
            System.Console.WriteLine(string.Format("Flux_decline:{0}/Pass_increase:{1}/Y:{2}/SF:{3}",Flux_decline, Pass_increase,Y,SF));
        
            if (_recirculationStepWait)
            {
                MessageBox.Show("step 2");
            }
            // Feed flow per vessel of the first stage. For example, Total_F 1000 over 4 vessels
            // gives 250. Flow.F is the first-stage feed input to the stage calculation in every
            // iteration.
            Flow.F = Total_F / QFCA[0]._No.H;
            // boostPressurePSI is updated for each later stage inside the search loop. After the
            // loop it holds the value for the last stage processed, or 0 for a single stage, and
            // the energy terms use it.
            double boostPressurePSI = 0;
            System.Console.WriteLine("Flow.F:" + Flow.F.ToString());
            System.Console.WriteLine("Total_F:" + Total_F.ToString());
            System.Console.WriteLine("No_M:" + QFCA[0]._No.M.ToString());
            // When _step멈춤 is set, a blocking message box marks the end of each numbered step.
            if (_step멈춤)
                MessageBox.Show("3.단위베셀당 유량 계산 ENDED");

            // ERD1_P2 encodes the energy recovery device: 1 for none, 2 for isobaric, 3 for
            // turbocharger. Any other ERD type keeps the default 1.
            int ERD1_P2 = 1;

            switch (project.ERD.type)
            {
                case ERDType.None: ERD1_P2 = 1; break;
                case ERDType.Isobaric: ERD1_P2 = 2; break;
                case ERDType.TurboCharger: ERD1_P2 = 3; break;
            }

            // Only pass 0 uses an energy recovery device; every later pass is treated as having
            // none, which also fixes its energy branch below.
            if (passIndex > 0)
                ERD1_P2 = 1;

            //4. ERD 옵션 선택 COnverter  WIde(1) =none
            double Mixing_factor = 0;
            // Mixing_factor scales the feed in the first ion balance. It stays 1 except for the
            // isobaric device.
            if (ERD1_P2 == 1)
            {
                Mixing_factor = 1;
            }
            else if (ERD1_P2 == 2)
            {
                double isobaric_VolumetricMixing = 0;
                isobaric_VolumetricMixing = project.ERD.isobaric_VolumetricMixing;
                // The isobaric device adds recovery × volumetric mixing × 1.025. For example, Rec
                // 45 and mixing 5 give 1 + 0.45 × 0.05 × 1.025 ≈ 1.0231.
                Mixing_factor = 1 + Rec / 100 * isobaric_VolumetricMixing / 100 * 1.025;
            }
            else
            {
                Mixing_factor = 1;
            }


            // Any pH target turns mixing off, so a dosed pass is always balanced at factor 1
            // whatever the device.
            if(project.passList[passIndex].Chemical.TargetpH >0)
            {
                Mixing_factor = 1;
            }



            // 5.원수 Salinity 결정 ENDED 
            _FW Molecular_weight = Q_Functions.Molecular_weight();//  = FW
            int Ion;
            // Ion selects the feed model. Pass 0 derives it from the raw water type and later
            // passes from the previous permeate. The value also reaches Osmotic_pressure,
            // ComputeBeta and Ion_calculation2, and Ion == 2 changes how stage permeate TDS is
            // summed.
            if (passIndex == 0)
            {
                Ion = getIonType(project.FeedWaterSource.WaterType);
            }
            else
            {
                Ion = getIonType2(project.passExportList[passIndex-1].TPer);
            }
                

            // Ion 0 models the feed as TDS alone, split into Na and Cl by weight, with every other
            // ion set to zero.
            if (Ion == 0)
            {
                Feed.TDS = passIndex == 0 ? project.FeedWaterSource.WaterType.TDS.ppm : project.passExportList[passIndex - 1].TPer.TDS;
                Feed.NH4 = 0;
                // The split is proportional to the weights. If the Na and Cl weights were 23 and
                // 35.5, a TDS of 1000 would give Na ≈ 393 and Cl ≈ 607, and the two always add
                // back to TDS.
                Feed.Na = Feed.TDS * Molecular_weight.Na / (Molecular_weight.Na + Molecular_weight.Cl);
                Feed.K = 0;
                Feed.Mg = 0;
                Feed.Ca = 0;
                Feed.Sr = 0;
                Feed.Ba = 0;
                Feed.Fe = 0;
                Feed.F = 0;
                Feed.Cl = Feed.TDS * Molecular_weight.Cl / (Molecular_weight.Na + Molecular_weight.Cl);
                Feed.SO4 = 0;
                Feed.NO3 = 0;
                Feed.Br = 0;
                Feed.CO3 = 0;
                Feed.HCO3 = 0;
                Feed.B = 0;
                Feed.PO4 = 0;
                Feed.SiO2 = 0;
            }
            else if (Ion == 1)
            {
                // Ion 1 on pass 0 keeps only Na and Cl from the raw water with TDS 0. Later passes
                // copy the previous pass's full permeate, including its pH.
                if (passIndex == 0)
                {
                    Feed.TDS = 0;
                    Feed.NH4 = 0;
                    Feed.Na = project.FeedWaterSource.WaterType.Na.ppm;
                    Feed.K = 0;
                    Feed.Mg = 0;
                    Feed.Ca = 0;
                    Feed.Sr = 0;
                    Feed.Ba = 0;
                    Feed.Fe = 0;
                    Feed.F = 0;
                    Feed.Cl = project.FeedWaterSource.WaterType.Cl.ppm; ;
                    Feed.SO4 = 0;
                    Feed.NO3 = 0;
                    Feed.Br = 0;
                    Feed.CO3 = 0;
                    Feed.HCO3 = 0;
                    Feed.B = 0;
                    Feed.PO4 = 0;
                    Feed.SiO2 = 0;
                }
                else
                {

                    // A later pass's feed is the previous pass's total permeate, field by field.
                    Feed.TDS = project.passExportList[passIndex - 1].TPer.TDS;
                    Feed.NH4 = project.passExportList[passIndex - 1].TPer.NH4;
                    Feed.Na = project.passExportList[passIndex - 1].TPer.Na;
                    Feed.K = project.passExportList[passIndex - 1].TPer.K;
                    Feed.Mg = project.passExportList[passIndex - 1].TPer.Mg;
                    Feed.Ca = project.passExportList[passIndex - 1].TPer.Ca;
                    Feed.Sr = project.passExportList[passIndex - 1].TPer.Sr;
                    Feed.Ba = project.passExportList[passIndex - 1].TPer.Ba;
                    Feed.Fe = project.passExportList[passIndex - 1].TPer.Fe;
                    Feed.F = project.passExportList[passIndex - 1].TPer.F;
                    Feed.Cl = project.passExportList[passIndex - 1].TPer.Cl;
                    Feed.SO4 = project.passExportList[passIndex - 1].TPer.SO4;
                    Feed.NO3 = project.passExportList[passIndex - 1].TPer.NO3;
                    Feed.Br = project.passExportList[passIndex - 1].TPer.Br;
                    Feed.CO3 = project.passExportList[passIndex - 1].TPer.CO3;
                    Feed.HCO3 = project.passExportList[passIndex - 1].TPer.HCO3;
                    Feed.B = project.passExportList[passIndex - 1].TPer.B;
                    Feed.PO4 = project.passExportList[passIndex - 1].TPer.PO4;
                    Feed.SiO2 = project.passExportList[passIndex - 1].TPer.SiO2;
                    Feed.pH = project.passExportList[passIndex - 1].TPer.pH;
                }
            }
            else
            {
                // Ion types other than 0 and 1 take the full composition: the raw water plus the
                // design pH on pass 0, the previous permeate on later passes.
                if (passIndex == 0)
                {
                    Feed.TDS = 0;
                    Feed.NH4 = project.FeedWaterSource.WaterType.NH4.ppm;
                    Feed.Na = project.FeedWaterSource.WaterType.Na.ppm;
                    Feed.K = project.FeedWaterSource.WaterType.K.ppm;
                    Feed.Mg = project.FeedWaterSource.WaterType.Mg.ppm;
                    Feed.Ca = project.FeedWaterSource.WaterType.Ca.ppm;
                    Feed.Sr = project.FeedWaterSource.WaterType.Sr.ppm;
                    Feed.Ba = project.FeedWaterSource.WaterType.Ba.ppm;
                    Feed.Fe = project.FeedWaterSource.WaterType.Fe.ppm;
                    Feed.F = project.FeedWaterSource.WaterType.F.ppm;
                    Feed.Cl = project.FeedWaterSource.WaterType.Cl.ppm;
                    Feed.SO4 = project.FeedWaterSource.WaterType.SO4.ppm;
                    Feed.NO3 = project.FeedWaterSource.WaterType.NO3.ppm;
                    Feed.Br = project.FeedWaterSource.WaterType.Br.ppm;
                    Feed.CO3 = project.FeedWaterSource.WaterType.CO3.ppm;
                    Feed.HCO3 = project.FeedWaterSource.WaterType.HCO3.ppm;
                    Feed.B = project.FeedWaterSource.WaterType.B.ppm;
                    Feed.PO4 = project.FeedWaterSource.WaterType.PO4.ppm;
                    Feed.SiO2 = project.FeedWaterSource.WaterType.SiO2.ppm;
                    Feed.pH = project.DesignCondition.ph;
                }
                else
                {
                    Feed.TDS = project.passExportList[passIndex - 1].TPer.TDS;
                    Feed.NH4 = project.passExportList[passIndex - 1].TPer.NH4;
                    Feed.Na = project.passExportList[passIndex - 1].TPer.Na;
                    Feed.K = project.passExportList[passIndex - 1].TPer.K;
                    Feed.Mg = project.passExportList[passIndex - 1].TPer.Mg;
                    Feed.Ca = project.passExportList[passIndex - 1].TPer.Ca;
                    Feed.Sr = project.passExportList[passIndex - 1].TPer.Sr;
                    Feed.Ba = project.passExportList[passIndex - 1].TPer.Ba;
                    Feed.Fe = project.passExportList[passIndex - 1].TPer.Fe;
                    Feed.F = project.passExportList[passIndex - 1].TPer.F;
                    Feed.Cl = project.passExportList[passIndex - 1].TPer.Cl;
                    Feed.SO4 = project.passExportList[passIndex - 1].TPer.SO4;
                    Feed.NO3 = project.passExportList[passIndex - 1].TPer.NO3;
                    Feed.Br = project.passExportList[passIndex - 1].TPer.Br;
                    Feed.CO3 = project.passExportList[passIndex - 1].TPer.CO3;
                    Feed.HCO3 = project.passExportList[passIndex - 1].TPer.HCO3;
                    Feed.B = project.passExportList[passIndex - 1].TPer.B;
                    Feed.PO4 = project.passExportList[passIndex - 1].TPer.PO4;
                    Feed.SiO2 = project.passExportList[passIndex - 1].TPer.SiO2;
                    Feed.pH = project.passExportList[passIndex - 1].TPer.pH;
                }

                /*********************************단위변환 상관없이******************************************/
                CaCO3.NH4 = Feed.NH4 * (100) / (Molecular_weight.NH4 * 2);
                // Conversion to CaCO3 terms: monovalent ions divide 100 by twice their weight and
                // divalent ions by their weight alone, and PO4 uses two-thirds of its weight. For
                // example, Mg at 24 ppm with weight 24.3 gives about 98.8.
                CaCO3.Na = Feed.Na * (100) / (Molecular_weight.Na * 2);
                CaCO3.K = Feed.K * (100) / (Molecular_weight.K * 2);
                CaCO3.Mg = Feed.Mg * (100) / (Molecular_weight.Mg);
                CaCO3.Ca = Feed.Ca * (100) / (Molecular_weight.Ca);
                CaCO3.Sr = Feed.Sr * (100) / (Molecular_weight.Sr);
                CaCO3.Ba = Feed.Ba * (100) / (Molecular_weight.Ba);
                CaCO3.Fe = Feed.Fe * (100) / (Molecular_weight.Fe);
                CaCO3.F = Feed.F * (100) / (Molecular_weight.F * 2);
                CaCO3.Cl = Feed.Cl * (100) / (Molecular_weight.Cl * 2);
                CaCO3.SO4 = Feed.SO4 * (100) / (Molecular_weight.SO4);
                CaCO3.NO3 = Feed.NO3 * (100) / (Molecular_weight.NO3 * 2);
                CaCO3.Br = Feed.Br * (100) / (Molecular_weight.Br * 2);
                CaCO3.CO3 = Feed.CO3 * (100) / (Molecular_weight.CO3);
                CaCO3.HCO3 = Feed.HCO3 * (100) / (Molecular_weight.HCO3 * 2);
                CaCO3.B = Feed.B * (100) / (Molecular_weight.B * 2);
                CaCO3.PO4 = Feed.PO4 * (100) / (Molecular_weight.PO4 * 2 / 3);
                CaCO3.SiO2 = Feed.SiO2 * (100) / (Molecular_weight.SiO2 * 2);

            }

            // From this line Feed holds the _feed argument, and that value goes into the pass
            // export and into the first ion balance below.
            Feed = _feed;
            // Storing the feed into the pass export; if that fails, the _moreInformation message
            // is shown and the pass stops without touching the stages.
            try
            {
                project.passExportList[passIndex].Feed = Feed;
            }
            catch (Exception)
            {
                MessageBox.Show(_moreInformation);
                return;
                
            }
            
                
            
            // Ion charges that go with the weight table into every balance, dosing and ion
            // calculation.
            _C Charge = Q_Functions.Charge();
            // 6. 확인용 코드 K1  K2구하기 CACO3 mg/l (OVER: O, N, Y)
            _Ioncomposition f = new _Ioncomposition();
            double T_ppm = 0;
            _pHppm2 pHppm2 = new _pHppm2();
            double t_pHppm2 = 0;
            double T_Carbon = 0;
            _MF MF_ = new _MF();
            _M M = new _M();
            double K1 = 0;
            double K2 = 0;
            // Feed_AdjFeed and T_feed_AdjFed, filled by Ion_Balance2, become the adjusted feed and
            // its total. They drive osmotic pressure, beta, the first stage and all split
            // calculations.
            _Ioncomposition Feed_AdjFeed = new _Ioncomposition();
            double CO2 = 0;
            double feed_OP = 0;
            double T_feed_AdjFed = 0;

            
            System.Console.WriteLine("Q_Functions.Ion_Balance1 -------INPUT-----------------------");
            System.Console.WriteLine("Feed:");
            System.Console.WriteLine(string.Join(Environment.NewLine + "\t", Q_Math.PrintProperties(Feed)));
            System.Console.WriteLine("Mixing_factor:" + Mixing_factor.ToString());
            System.Console.WriteLine("T:" + T.ToString());
            System.Console.WriteLine("pH:" + pH.ToString());
            System.Console.WriteLine("Q_Functions.Ion_Balance1  OUTPUT --------------------------");
            _pHppm pHppm = new _pHppm();
            // First balance of the pass feed at the current pH and mixing factor. If a pH target
            // is set, the balance is repeated on the dosed feed before the stages run.
            Q_Functions.Ion_Balance1(ref f, ref T_ppm, ref pHppm, ref pHppm2, ref t_pHppm2, ref T_Carbon, ref MF_, ref M, ref K1, ref K2, Feed, Mixing_factor, Molecular_weight, Charge, T, pH);

           
            System.Console.WriteLine("ppm:");
            System.Console.WriteLine(string.Join(Environment.NewLine + "\t", Q_Math.PrintProperties(f)));
            System.Console.WriteLine("T_ppm:" + T_ppm.ToString());

            System.Console.WriteLine("pHppm2:");
            System.Console.WriteLine(string.Join(Environment.NewLine + "\t", Q_Math.PrintProperties(pHppm2)));
            System.Console.WriteLine("T_pHppm2:" + t_pHppm2.ToString());

            System.Console.WriteLine("T_Carbon:" + T_Carbon.ToString());
            System.Console.WriteLine("MF:");
            System.Console.WriteLine(string.Join(Environment.NewLine + "\t", Q_Math.PrintProperties(MF_)));


            // 천연alk comes from the feed water source for pass 0 only; later passes use 1. It goes
            // into every Ion_Balance2 call and into getCO2 at the end.
            double 천연alk = 1;
            천연alk = project.FeedWaterSource.getBM();
            if (passIndex > 0)
                천연alk = 1;
            // 7.중간점(P8) TBC 
            System.Console.WriteLine("BM:" + 천연alk.ToString());


            // Second balance: it turns the first balance's outputs into the adjusted feed
            // composition, its total, the uncharged species and CO2.
            Q_Functions.Ion_Balance2(ref Feed_AdjFeed, ref T_feed_AdjFed, ref Uncharged, ref CO2, pHppm2, t_pHppm2, 천연alk, Molecular_weight, Charge, f, T_Carbon, MF_);
            // The undosed CO2 is kept twice: CO2_RawWater stays as the raw value, while CO2 is
            // replaced if dosing runs.
            project.passList[passIndex].CO2 = CO2;
            project.passList[passIndex].CO2_RawWater = CO2;
            System.Console.WriteLine("Q_Functions.Ion_Balance2 OUTPUT -------------------------------------");


            // _BalancedPPM starts from the adjusted feed. B and NH4 are then rebuilt as f +
            // Feed_AdjFeed − pHppm for each; each line reads its own field before writing it.
            _Ioncomposition _BalancedPPM = Feed_AdjFeed;
            _BalancedPPM.B = f.B + Feed_AdjFeed.B - pHppm.B;
            _BalancedPPM.NH4 = f.NH4 + Feed_AdjFeed.NH4 - pHppm.NH4;
            System.Console.WriteLine("CB2---------------");
            System.Console.WriteLine(string.Join(Environment.NewLine + "\t", Q_Math.PrintProperties(Feed_AdjFeed)));
            System.Console.WriteLine(string.Format("T_feed:{0}", T_feed_AdjFed));
            System.Console.WriteLine("Uncharged---------------");
            System.Console.WriteLine(string.Join(Environment.NewLine + "\t", Q_Math.PrintProperties(Uncharged)));
            System.Console.WriteLine(string.Format("CO2:{0}", CO2));
            System.Console.WriteLine("pHppm2---------------");
            System.Console.WriteLine(string.Join(Environment.NewLine + "\t", Q_Math.PrintProperties(pHppm2)));
            System.Console.WriteLine("BalancedPPM---------------");
            System.Console.WriteLine(string.Join(Environment.NewLine + "\t", Q_Math.PrintProperties(_BalancedPPM)));
            if (_step멈춤)
                MessageBox.Show("4.원수 Salinity 결정 ENDED");

            //9. Chemical Dose
            double ph_Target = 0;
            // A target pH of 0 or less means no dosing. This single value also selects the
            // chemical branch, the first-stage pH rules and the dosing figures in the report.
            ph_Target = project.passList[passIndex].Chemical.TargetpH;
            System.Console.WriteLine("ph_Target:" + ph_Target.ToString());
            
            double Chemical_Type = 1;
            int Chemical_cnt = 0;
            // Chemical_Type codes the dosing chemical: 1 HCl, 2 H2SO4, 3 NaOH. Any other chemical
            // keeps the default 1.
            switch (project.passList[passIndex].Chemical.Chemical)
            {
                case ChemicalType.HCl: Chemical_Type = 1; Chemical_cnt++; break;
                case ChemicalType.H2SO4: Chemical_Type = 2; Chemical_cnt++; break;
                case ChemicalType.NaOH: Chemical_Type = 3; Chemical_cnt++; break;
            }
            
            
            // Doses start at 0, so without a pH target they add nothing and the report shows no
            // dosing.
            double acid_purity = 100;
            double Dose_HCl = 0;
            double Dose_H2SO4 = 0;
            double Dose_NaOH = 0;
            double T_chem = 0;
            double Dose_SBS = 0;
            double Caustic = 0;
            // Dosing runs only with a positive target. Chemical_Dose returns the doses and the
            // carbonate shift T_chem, and it updates pH through ref, so the dosed pH drives
            // everything after this block.
            if (ph_Target > 0)
            {
                System.Console.WriteLine(string.Format("Chemical Type:{0}", Chemical_Type));
                acid_purity = 100;
                // Purity is fixed at 100 here, so doses are for pure chemical.
                Q_Functions.Chemical_Dose(ref Dose_HCl, ref Dose_H2SO4, ref Dose_NaOH, ref T_chem, ref Dose_SBS, ref Caustic, ref pH, ph_Target, MF_, pHppm2, Charge, M, K1, K2, Chemical_Type, acid_purity, Molecular_weight, Uncharged, Feed_AdjFeed);
                // The dosed feed starts from the balanced composition. Each dose is added to its
                // own ion, and T_chem moves carbon between HCO3 and CO3.
                Feed = _BalancedPPM;
                // With NaOH, HCO3 rises by T_chem and CO3 is left as it was. With either acid, the
                // same amount also leaves CO3: for example, T_chem 5 moves HCO3 from 100 to 105
                // and CO3 from 8 to 3.
                if (Chemical_Type == 3)
                {
                    Feed.Na = Feed.Na + Dose_NaOH;
                    Feed.SO4 = Feed.SO4 + Dose_H2SO4;
                    Feed.Cl = Feed.Cl + Dose_HCl;
                    Feed.HCO3 = Feed.HCO3 + T_chem;
                    Feed.CO3 = Feed.CO3;
                }
                else if (Chemical_Type == 2)
                {
                    Feed.Na = Feed.Na + Dose_NaOH;
                    Feed.SO4 = Feed.SO4 + Dose_H2SO4;
                    Feed.Cl = Feed.Cl + Dose_HCl;
                    Feed.HCO3 = Feed.HCO3 + T_chem;
                    Feed.CO3 = Feed.CO3 - T_chem;


                }
                else
                {

                    Feed.Na = Feed.Na + Dose_NaOH;
                    Feed.SO4 = Feed.SO4 + Dose_H2SO4;
                    Feed.Cl = Feed.Cl + Dose_HCl;
                    Feed.HCO3 = Feed.HCO3 + T_chem;
                    Feed.CO3 = Feed.CO3 - T_chem;
                }

                // The dosed feed is balanced again at the dosed pH with mixing factor 1. This
                // overwrites f, M, MF_, K1 and K2, which the stage pH rules read later.
                Q_Functions.Ion_Balance1(ref f, ref T_ppm, ref pHppm, ref pHppm2, ref t_pHppm2, ref T_Carbon, ref MF_, ref M, ref K1, ref K2, Feed, 1, Molecular_weight, Charge, T, pH);
                Q_Functions.Ion_Balance2(ref Feed_AdjFeed, ref T_feed_AdjFed, ref Uncharged, ref CO2, pHppm2, t_pHppm2, 천연alk, Molecular_weight, Charge, f, T_Carbon, MF_);
                // CO2 after dosing is kept as CO2_AdjFeed and also replaces CO2. The first-stage
                // permeate pH with a target uses CO2_AdjFeed.
                project.passList[passIndex].CO2_AdjFeed = CO2;
                project.passList[passIndex].CO2 = CO2;
                System.Console.WriteLine("");
                System.Console.WriteLine("Uncharged");
                System.Console.WriteLine(string.Join(Environment.NewLine + "\t", Q_Math.PrintProperties(Uncharged)));
                
            }
            if (_step멈춤)
                MessageBox.Show("5. Chmical Dose ENDED");

            // 10. Osmotic pressure

            System.Console.WriteLine();
            System.Console.WriteLine();
            System.Console.WriteLine();
            System.Console.WriteLine("%% 6.Osmotic pressure -----------------------");
            System.Console.WriteLine();
            System.Console.WriteLine();
            System.Console.WriteLine("CB2----------------------");
            System.Console.WriteLine(string.Join(Environment.NewLine + "\t", Q_Math.PrintProperties(Feed_AdjFeed)));
            System.Console.WriteLine("FW-----------------------");
            System.Console.WriteLine(string.Join(Environment.NewLine + "\t",Q_Math.PrintProperties(Molecular_weight)));
            System.Console.WriteLine("ion:" + Ion.ToString());
            System.Console.WriteLine("T_feed:" + T_feed_AdjFed.ToString());
            System.Console.WriteLine("T:" + T.ToString());
            
            // Osmotic pressure of the adjusted feed. Its result, feed_OP, becomes OP0, the scale
            // of every pressure correction in the search loop.
            Q_Functions.Osmotic_pressure(ref feed_OP, Feed_AdjFeed, Molecular_weight, Ion, T_feed_AdjFed, T);
            System.Console.WriteLine("T_OP:" + feed_OP.ToString());
            if (_step멈춤)
                MessageBox.Show("6.Osmotic pressure  ENDED");


            // 11. Flux 중간(P9~14) (OVER: O, N, Y)
            double TA = 0;
            // averageA and Average_flux come from the element selection below. If that step
            // throws, the empty catch leaves both at 0.
            double averageA = 0;
            double Average_flux = 0;

            // 엘레멘트 차이값 selections(perm) 

            try
            {
                // areaList only collects text and is not read afterwards.
                List<string> areaList = new List<string>();
                // Tarea accumulates over all stages: each stage adds its cumulative total times
                // its vessel count.
                double Tarea = 0;
                for (int stageIdx = 0; stageIdx < project.passList[passIndex].StageList.Count; stageIdx++)
                {
                    // Both arrays have 10 rows and _No_M columns; Element_selection fills them
                    // with the stage's element data.
                    double[,] old_ElementNO = new double[10, QFCA[stageIdx]._No_M];
                    double[,] new_ElementNO = new double[10, QFCA[stageIdx]._No_M];



                    // Element selection fills the stage's Flux array and the element arrays from
                    // temperature and the aging factors X and F. The old_ElementNO copy is kept on
                    // the stage and later goes into every stage calculation.
                    Q_Functions.Element_selection(ref QFCA[stageIdx].Flux,
                        ref old_ElementNO,
                        ref new_ElementNO,
                        T, X, F, QFCA[stageIdx]._No.M, QFCA[stageIdx].element_No.ToArray());

                    QFCA[stageIdx].ElementNO = old_ElementNO;

                    // C is a running sum along row 0 of Flux. For example, [400, 400, 350] gives C
                    // = [400, 800, 1150], and the last entry is the stage total.
                    double[] C = new double[QFCA[stageIdx]._No_M];
                    for (int i = 0; i < QFCA[stageIdx]._No_M; i++)
                    {
                        if (i == 0)
                        {
                            C[0] = QFCA[stageIdx].Flux[0, 0];
                        }
                        else
                        {
                            C[i] = C[i - 1] + QFCA[stageIdx].Flux[0, i];
                        }
                        areaList.Add(string.Format("area({0}):{1}", i.ToString(), C[i].ToString()));
                    }

                    // The stage total is multiplied by the vessel count. For example, 1150 with 6
                    // vessels adds 6900 to Tarea.
                    Tarea = Tarea + C[QFCA[stageIdx]._No_M - 1] * QFCA[stageIdx]._No.H;
                    // TA sums the first entry of new_ElementNO over the stages; averageA divides
                    // it by the stage count.
                    TA = TA + new_ElementNO[0, 0];
                }
                
                // Average_flux = Total_P / Tarea. For example, 100000 over 6900 gives about 14.5.
                // It is kept on the pass and reported at the end.
                Average_flux = Total_P / Tarea;
                averageA = TA / project.passList[passIndex].StageList.Count;
                project.passList[passIndex].AverageFlux = Average_flux;
                System.Console.WriteLine("Average Flux:" + Average_flux.ToString());
                System.Console.WriteLine("Average_A:" + averageA.ToString());
            }
            catch
            {

            }

            // 12. 엘레멘트별 Flux, A계산 
            double beta = 0;
            _IonPass passbeta = new _IonPass();
            // beta and passbeta come from the adjusted feed. Stage 0 and every split calculation
            // use them, while later stages compute their own from the rebalanced concentrate.
            Q_Functions.ComputeBeta(ref beta, ref passbeta, Feed_AdjFeed, Molecular_weight, Ion);//계산완료

            //13. w: #n:#Flux 계산

            //14. while (err >= 0.001) (OVER: O, N, Y)



            
            #region 13-14 while (err>=0.001)
            double OP0 = feed_OP;
            // feed_OP0 holds the adjusted feed total T_feed_AdjFed, not a pressure. It selects the
            // correction band in the loop and the starting-pressure form, and it is the first
            // stage's feed total.
            double feed_OP0 = T_feed_AdjFed;
            // Viscosity from temperature alone. At T = 25: 25 − 8.435 = 16.565, √(8078.4 + 274.4)
            // ≈ 91.39, 2.1482 × 107.96 − 120 ≈ 111.92, and 99.5 / 111.92 × 0.001005 ≈ 0.000893.
            double visco = (99.5 / (2.1482 * ((T - 8.435) + Q_Math.MathPow((8078.40 + Q_Math.MathPow((T - 8.435), 2)), 0.5)) - 120)) * 0.001005;
            // os_c is the ratio of the computed osmotic pressure to a value built from the feed
            // total and temperature. It goes to every stage calculation and to the concentrate
            // figure in the energy step.
            double os_c = OP0 / (1.8 * (feed_OP0 / 55850) * 0.0821 * ((273 + T) * 14.7));
            double FP0 = 0;
            // Starting feed pressure: Average_flux / averageA plus the mean of the feed and
            // concentrate osmotic estimates. Below a feed total of 2100 that sum is halved and the
            // first stage's back pressure is added. For example, 150 + (10 + 20) / 2 = 165, halved
            // to 82.5, plus back pressure 0.
            if (feed_OP0 < 2100)
                FP0 = (Average_flux / averageA + ((feed_OP + (feed_OP * (1 / (1 - Rec / 100)))) / 2)) * 0.5 + project.passList[passIndex].StageList[0].backPressurePSI;
            else
                FP0 = (Average_flux / averageA + ((feed_OP + (feed_OP * (1 / (1 - Rec / 100)))) / 2));
            
            System.Console.WriteLine("");
            System.Console.WriteLine("");
            System.Console.WriteLine("");
            System.Console.WriteLine("T_OP0:" + OP0.ToString());
            System.Console.WriteLine("T_feed0:" + feed_OP0.ToString());
            System.Console.WriteLine("Visco:" + visco.ToString());
            System.Console.WriteLine("OS_C:" + os_c.ToString());
            System.Console.WriteLine("FP0:" + FP0.ToString());
            System.Console.WriteLine("");
            // Err starts at 0.1, so the loop always runs at least once, and the first correction
            // raises FP0 before the first stage calculation.
            double Err = 0.1;
            double Trec_permeate = 0;
            double Qc1_permeate = 0;
            List<string> StageInputList = new List<string>();
            int loopCount = 0;
            // kr1 starts equal to FP0 and gets the same increment in every branch below, so the
            // two always hold the same pressure.
            double kr1 = FP0;
            System.Console.WriteLine("PASS while start   ");
            System.Console.WriteLine("PASS while start   ");
            System.Console.WriteLine("PASS while start   ");
            System.Console.WriteLine("PASS while start   ");
            // Set when a stage's last feed-flow entry comes out NaN. The stage is then rerun with
            // the best pressure found so far before the pass aborts.
            bool isMaxIterationError = false;
            // minFP records the pressure of the iteration whose Err was smallest and above
            // −0.0025. It is the fallback pressure when a stage calculation fails.
            double minFP = 0;//마지막에 적용되어야하는 압력
            // maxERR is the smallest Err recorded so far. The 100 start makes sure the first
            // iteration is always recorded.
            double maxERR = 100;
            // The while* values hold the last inputs passed to a stage calculation, so a failed
            // stage can be recomputed with the same inputs at minFP.
            double whileT_feed_AdjFeed = 0;
            double whileFlow_Flf = 0;
            double whileT = 0;
            double whileX = 0;
            double whileY = 0;
            double whileOs_c = 0;
            double whileVisco = 0;
            double whileBoostPressure = 0;
            double whileB = 0;
            double whilePH = 0;
            _Uncharged whileUncharged = new _Uncharged();
            _Ioncomposition whilef = new _Ioncomposition();
            // Feed-pressure search: each iteration corrects FP0 by an amount proportional to OP0 ×
            // Err, computes every stage, and measures Err again. It stops when |Err| ≤ 0.001 or
            // aborts after 1000 iterations.
            while (Math.Abs(Err) > 0.001)
            {

                loopCount++;
                System.Console.WriteLine(string.Format(" loop count: {0} , Err: {1}, FO: {2}", loopCount, Err, FP0));

                // The first iteration always records, because Err 0.1 is below 100. That captures
                // the starting FP0 before any correction.
                if (Err < maxERR && Err > -0.0025)
                {
                    maxERR = Err;
                    if (passIndex == 0)
                    {
                        minFP = FP0;
                    }
                    else
                    {
                        minFP = kr1;
                    }
                };

                // After 1000 iterations without convergence, the pass shows the _loop500 message,
                // flags the error and returns without exporting results.
                if (loopCount > 1000)
                {
                    MessageBox.Show(_loop500);
                    _IsCalculateError = true;
                    return;
                }

                // The gain ladder is chosen by feed total. Within each band, a large positive Err
                // takes a smaller multiplier than a small positive one, and a negative Err takes a
                // reduced one. At this top band, Err 0.05 with OP0 400 raises FP0 by 400 × 0.05 ×
                // 0.6 = 12.
                if (feed_OP0 >= 10000)
                {
                    System.Console.WriteLine("CASE 10000");
                    if (Err > 0.01)
                    {
                        System.Console.WriteLine("if (err > 0.01)");
                        FP0 = FP0 + OP0 * Err * 0.5 *1.2;
                        kr1 = kr1 + OP0 * Err * 0.5 * 1.2;
                    }
                    else if (Err > 0.001)
                    {
                        System.Console.WriteLine("else if (err > 0.001)");
                        // Small positive errors between 0.001 and 0.01 get three times the
                        // large-error gain here, so the last steps before convergence are not too
                        // small to close the gap.
                        FP0 = FP0 + OP0 * Err * 1.5 * 1.2;
                        kr1 = kr1 + OP0 * Err * 1.5 * 1.2;
                    }
                    else if (Err < 0)
                    {
                        System.Console.WriteLine(" else if (err < 0)");
                        // Negative Err means the recovery is above target. The pressure falls by
                        // OP0 × Err × 0.12, for example 400 × −0.01 × 0.12 = −0.48.
                        FP0 = FP0 + OP0 * Err * 1.2 * 0.1;
                        kr1 = kr1 + OP0 * Err * 1.2 * 0.1;
                    }
                    else
                    {
                        System.Console.WriteLine("else");
                        // Reached only when Err is between 0 and 0.001, so the loop is already
                        // about to stop; this step is the largest multiple, × 2.4.
                        FP0 = FP0 + OP0 * Err * 2 * 1.2;
                        kr1 = kr1 + OP0 * Err * 2 * 1.2;
                    }

                }
                else if (feed_OP0 >= 5000)
                {
                    // Band from 5000 up to 10000: gains of 2, 3 and 4 for falling positive errors
                    // and 1.5 for negative ones. For example, Err 0.02 with OP0 300 raises FP0 by
                    // 12.
                    System.Console.WriteLine("CASE 5000");
                    if (Err > 0.01)
                    {
                        FP0 = FP0 + OP0 * Err * 2;
                        kr1 = kr1 + OP0 * Err * 2;
                    }
                    else if (Err > 0.001)
                    {
                        FP0 = FP0 + OP0 * Err * 3;
                        kr1 = kr1 + OP0 * Err * 3;
                    }
                    else if (Err < 0)
                    {
                        FP0 = FP0 + OP0 * Err * 2 * 0.75;
                        kr1 = kr1 + OP0 * Err * 2 * 0.75;
                    }
                    else
                    {
                        FP0 = FP0 + OP0 * Err * 4;
                        kr1 = kr1 + OP0 * Err * 4;
                    }
                }

                else if (feed_OP0 >= 2000)
                {
                    // Band from 2000 up to 5000: gains of 5, 7.5 and 10, with 2.5 for negative
                    // errors. For example, the first iteration's Err 0.1 with OP0 200 raises FP0
                    // by 100.
                    System.Console.WriteLine("CASE 2000");
                    if (Err > 0.01)
                    {
                        System.Console.WriteLine("if (err > 0.01)");
                        FP0 = FP0 + 5 * OP0 * Err; ;
                        kr1 = kr1 + 5 * OP0 * Err; ;

                    }
                    else if (Err > 0.001)
                    {
                        System.Console.WriteLine("else if (err > 0.001)");
                        FP0 = FP0 + OP0 * Err * 7.5;
                        kr1 = kr1 + OP0 * Err * 7.5;
                    }
                    else if (Err < 0)
                    {
                        System.Console.WriteLine("else if (err < 0)");
                        FP0 = FP0 + 5 * OP0 * Err * 0.5;
                        kr1 = kr1 + 5 * OP0 * Err * 0.5;
                    }
                    else
                    {
                        System.Console.WriteLine("else");
                        FP0 = FP0 + OP0 * Err * 10;
                        kr1 = kr1 + OP0 * Err * 10;
                    }
                }
                else if (feed_OP0 >= 1000)
                {
                    // Band from 1000 up to 2000: large errors use only 0.5 × OP0 × Err, small ones
                    // 11.25 and 15, negative ones 3.75. For example, Err 0.005 with OP0 100 adds
                    // 5.625.
                    System.Console.WriteLine("CASE 1000");
                    if (Err > 0.01)
                    {
                        FP0 = FP0 + OP0 * Err * 0.5; ;
                        kr1 = kr1 + OP0 * Err * 0.5;

                    }
                    else if (Err > 0.001)
                    {
                        FP0 = FP0 + OP0 * Err * 7.5 * 1.5;
                        kr1 = kr1 + OP0 * Err * 7.5 * 1.5;
                    }
                    else if (Err < 0)
                    {
                        FP0 = FP0 + 7.5 * OP0 * Err * 0.5;
                        kr1 = kr1 + 7.5 * OP0 * Err * 0.5;
                    }
                    else
                    {
                        FP0 = FP0 + OP0 * Err * 7.5 * 2;
                        kr1 = kr1 + OP0 * Err * (7.5) * 2;
                    }
                }

                else if (feed_OP0 >= 500)
                {
                    // Band from 500 up to 1000: every step uses Err × 0.1, giving effective gains
                    // of 0.9, 1.5 and 2, with 0.5 for negative errors. For example, Err 0.1 with
                    // OP0 60 adds 5.4.
                    System.Console.WriteLine("CASE 500");
                    if (Err > 0.01)
                    {
                        FP0 = FP0 + 9 * OP0 * (Err * 0.1);
                        kr1 = kr1 + 9 * OP0 * (Err * 0.1);
                    }
                    else if (Err > 0.001)
                    {
                        FP0 = FP0 + OP0 * (Err * 0.1) * 15; ;
                        kr1 = kr1 + OP0 * (Err * 0.1) * 15; ;
                    }
                    else if (Err < 0)
                    {
                        FP0 = FP0 + 10 * OP0 * (Err * 0.1) * 0.5;
                        kr1 = kr1 + 10 * OP0 * (Err * 0.1) * 0.5;
                    }
                    else
                    {
                        FP0 = FP0 + OP0 * (Err * 0.1) * 20;
                        kr1 = kr1 + OP0 * (Err * 0.1) * 20;
                    }
                }

                else if (feed_OP0 >= 300)
                {
                    // Band from 300 up to 500: effective gains 2, 2.25 and 3, with 0.75 for
                    // negative errors. For example, Err 0.1 with OP0 40 adds 8.
                    System.Console.WriteLine("CASE 300");
                    if (Err > 0.01)
                    {
                        System.Console.WriteLine("err > 0.01");
                        FP0 = FP0 + 20 * OP0 * (Err * 0.1);
                        kr1 = kr1 + 20 * OP0 * (Err * 0.1);
                    }
                    else if (Err > 0.001)
                    {
                        System.Console.WriteLine("else if (err > 0.001)");
                        FP0 = FP0 + OP0 * (Err * 0.1) * 15 * 1.5;
                        kr1 = kr1 + OP0 * (Err * 0.1) * 15 * 1.5;
                    }
                    else if (Err < 0)
                    {
                        System.Console.WriteLine("else if (err < 0)");
                        FP0 = FP0 + 15 * OP0 * (Err * 0.1) * 0.5;
                        kr1 = kr1 + 15 * OP0 * (Err * 0.1) * 0.5;
                    }
                    else
                    {
                        System.Console.WriteLine("else");
                        FP0 = FP0 + OP0 * (Err * 0.1) * 30;
                        kr1 = kr1 + OP0 * (Err * 0.1) * 30;
                    }
                }

                else if (feed_OP0 >= 200)
                {
                    // Band from 200 up to 300: effective gains 2, 3 and 4, with 1 for negative
                    // errors. For example, Err −0.02 with OP0 30 lowers FP0 by 0.6.
                    System.Console.WriteLine("CASE 200 T_Feed:" + feed_OP0.ToString());
                    if (Err > 0.01)
                    {
                        FP0 = FP0 + 20 * OP0 * (Err * 0.1);
                        kr1 = kr1 + 20 * OP0 * (Err * 0.1);
                    }
                    else if (Err > 0.001)
                    {
                        FP0 = FP0 + OP0 * (Err * 0.1) * 30; ;
                        kr1 = kr1 + OP0 * (Err * 0.1) * 30; ;
                    }
                    else if (Err < 0)
                    {
                        FP0 = FP0 + 20 * OP0 * (Err * 0.1) * 0.5;
                        kr1 = kr1 + 20 * OP0 * (Err * 0.1) * 0.5;
                    }
                    else
                    {
                        FP0 = FP0 + OP0 * (Err * 0.1) * 40;
                        kr1 = kr1 + OP0 * (Err * 0.1) * 40;
                    }
                }

                else if (feed_OP0 >= 100)
                {
                    // Band from 100 up to 200 adds an extra step for Err above 1 with gain 6, then
                    // gains of 12, 54 and 72, with 6 for negative errors. For example, Err 0.02
                    // with OP0 20 adds 4.8.
                    System.Console.WriteLine("CASE 100");
                    if (Err > 1)
                    {
                        System.Console.WriteLine("if (err > 1)");
                        FP0 = FP0 + 5 * OP0 * Err * 1.2;
                        kr1 = kr1 + 5 * OP0 * Err * 1.2;
                    }
                    else if (Err > 0.01)
                    {
                        System.Console.WriteLine("if (err > 0.01)");
                        FP0 = FP0 + 10 * OP0 * Err * 1.2;
                        kr1 = kr1 + 10 * OP0 * Err * 1.2;
                    }
                    else if (Err > 0.001)
                    {
                        System.Console.WriteLine("else if (err > 0.001)");
                        FP0 = FP0 + OP0 * Err * 45 * 1.2;
                        kr1 = kr1 + OP0 * Err * 45 * 1.2;
                    }
                    else if (Err < 0)
                    {
                        System.Console.WriteLine("else if (err < 0)");
                        FP0 = FP0 + 10 * OP0 * Err * 1.2 * 0.5;
                        kr1 = kr1 + 10 * OP0 * Err * 1.2 * 0.5;
                    }
                    else
                    {
                        System.Console.WriteLine("else");
                        FP0 = FP0 + OP0 * Err * 60 * 1.2;
                        kr1 = kr1 + OP0 * Err * 60 * 1.2;
                    }
                }

                else if (feed_OP0 >= 50)
                {
                    // Band from 50 up to 100: gains 10, 90 and 120, with 25 for negative errors.
                    // For example, Err 0.1 with OP0 8 adds 8.
                    System.Console.WriteLine("CASE 50");
                    if (Err > 0.01)
                    {
                        System.Console.WriteLine("err > 0.01");
                        FP0 = FP0 + 10 * OP0 * Err;
                        kr1 = kr1 + 10 * OP0 * Err;
                    }
                    else if (Err > 0.001)
                    {
                        System.Console.WriteLine("err > 0.001");
                        FP0 = FP0 + OP0 * Err * 75 * 1.2;
                        kr1 = kr1 + OP0 * Err * 75 * 1.2;
                    }
                    else if (Err < 0)
                    {
                        System.Console.WriteLine("err < 0");
                        FP0 = FP0 + 50 * OP0 * Err * 0.5;
                        kr1 = kr1 + 50 * OP0 * Err * 0.5;
                    }
                    else
                    {
                        System.Console.WriteLine("else");
                        FP0 = FP0 + OP0 * Err * 100 * 1.2;
                        kr1 = kr1 + OP0 * Err * 100 * 1.2;
                    }
                }

                else if (feed_OP0 >= 30)
                {
                    // Band from 30 up to 50: gains 90, 135 and 180, with 45 for negative errors.
                    // For example, Err 0.1 with OP0 3 adds 27.
                    System.Console.WriteLine("CASE 30");
                    if (Err > 0.01)
                    {
                        FP0 = FP0 + 75 * OP0 * Err * 1.2;
                        kr1 = kr1 + 75 * OP0 * Err * 1.2;
                    }
                    else if (Err > 0.001)
                    {
                        FP0 = FP0 + OP0 * Err * 75 * 1.5 * 1.2;
                        kr1 = kr1 + OP0 * Err * 75 * 1.5 * 1.2;
                    }
                    else if (Err < 0)
                    {
                        FP0 = FP0 + 75 * OP0 * Err * 1.2 * 0.5;
                        kr1 = kr1 + 75 * OP0 * Err * 1.2 * 0.5;
                    }
                    else
                    {
                        FP0 = FP0 + OP0 * Err * 150 * 1.2;
                        kr1 = kr1 + OP0 * Err * 150 * 1.2;
                    }
                }

                else if (feed_OP0 >= 20)
                {
                    // Band from 20 up to 30: gains 180, 270 and 360, with 90 for negative errors;
                    // low-salinity feeds get large multipliers because OP0 is small.
                    System.Console.WriteLine("CASE 20");
                    if (Err > 0.01)
                    {
                        FP0 = FP0 + 150 * OP0 * Err * 1.2;
                        kr1 = kr1 + 150 * OP0 * Err * 1.2;
                    }
                    else if (Err > 0.001)
                    {
                        FP0 = FP0 + OP0 * Err * 150 * 1.5 * 1.2;
                        kr1 = kr1 + OP0 * Err * 150 * 1.5 * 1.2;
                    }
                    else if (Err < 0)
                    {
                        FP0 = FP0 + 150 * OP0 * Err * 1.2 * 0.5;
                        kr1 = kr1 + 150 * OP0 * Err * 1.2 * 0.5;
                    }
                    else
                    {
                        FP0 = FP0 + OP0 * Err * 300 * 1.2;
                        kr1 = kr1 + OP0 * Err * 300 * 1.2;
                    }
                }

                else if (feed_OP0 >= 10)
                {
                    // Band from 10 up to 20: gains 240, 360 and 480, with 120 for negative errors.
                    // For example, Err 0.1 with OP0 1 adds 24.
                    System.Console.WriteLine("CASE 10");
                    if (Err > 0.01)
                    {
                        System.Console.WriteLine("if (err > 0.01)");
                        FP0 = FP0 + 200 * OP0 * Err * 1.2;
                        kr1 = kr1 + 200 * OP0 * Err * 1.2;
                    }
                    else if (Err > 0.001)
                    {
                        System.Console.WriteLine("if (err > 0.001)");
                        FP0 = FP0 + OP0 * Err * 300 * 1.2;
                        kr1 = kr1 + OP0 * Err * 300 * 1.2;
                    }
                    else if (Err < 0)
                    {
                        System.Console.WriteLine("else if (err < 0)");
                        FP0 = FP0 + 200 * OP0 * Err * 1.2 * 0.5;
                        kr1 = kr1 + 200 * OP0 * Err * 1.2 * 0.5;
                    }
                    else
                    {
                        System.Console.WriteLine("else");
                        FP0 = FP0 + OP0 * Err * 400 * 1.2;
                        kr1 = kr1 + OP0 * Err * 400 * 1.2;
                    }
                }

                else if (feed_OP0 >= 5)
                {
                    // Band from 5 up to 10: gains 120, 1800 and 2400, with 60 for negative errors;
                    // the step widens sharply once Err drops below 0.01.
                    System.Console.WriteLine("CASE 5");
                    if (Err > 0.01)
                    {
                        FP0 = FP0 + 100 * OP0 * Err * 1.2;
                        kr1 = kr1 + 100 * OP0 * Err * 1.2;
                    }
                    else if (Err > 0.001)
                    {
                        FP0 = FP0 + OP0 * Err * 1500 * 1.2;
                        kr1 = kr1 + OP0 * Err * 1500 * 1.2;
                    }
                    else if (Err < 0)
                    {
                        FP0 = FP0 + 100 * OP0 * Err * 1.2 * 0.5;
                        kr1 = kr1 + 100 * OP0 * Err * 1.2 * 0.5;
                    }
                    else
                    {
                        FP0 = FP0 + OP0 * Err * 2000 * 1.2;
                        kr1 = kr1 + OP0 * Err * 2000 * 1.2;
                    }
                }

                else if (feed_OP0 >= 2)
                {
                    // Band from 2 up to 5: errors above 0.1 and above 0.01 share gain 1200. Errors
                    // between 0.001 and 0.01, and those between 0 and 0.001, use 12000, and
                    // negative errors 600.
                    System.Console.WriteLine("CASE 2");
                    if (Err > 0.1)
                    {
                        System.Console.WriteLine("if (err > 0.1)");
                        FP0 = FP0 + 1000 * OP0 * Err * 1.2;
                        kr1 = kr1 + 1000 * OP0 * Err * 1.2;
                    }
                    else if (Err > 0.01)
                    {
                        System.Console.WriteLine("if (err > 0.01)");
                        FP0 = FP0 + 1000 * OP0 * Err * 1.2;
                        kr1 = kr1 + 1000 * OP0 * Err * 1.2;
                    }
                    else if (Err > 0.001)
                    {
                        System.Console.WriteLine("else if (err > 0.001)");
                        FP0 = FP0 + OP0 * Err * 1000 * 12;
                        kr1 = kr1 + OP0 * Err * 1000 * 12;
                    }
                    else if (Err < 0)
                    {
                        System.Console.WriteLine(" else if (err < 0)");
                        FP0 = FP0 + 1000 * OP0 * Err * 1.2 * 0.5;
                        kr1 = kr1 + 1000 * OP0 * Err * 1.2 * 0.5;
                    }
                    else
                    {
                        System.Console.WriteLine("else");
                        FP0 = FP0 + OP0 * Err * 1000 * 12;
                        kr1 = kr1 + OP0 * Err * 1000 * 12;
                    }
                }
                else
                {
                    // Below a feed total of 2: gain 6000 for errors above 0.01, 60000 for errors
                    // between 0.001 and 0.01, 24000 for errors between 0 and 0.001, and 600 for
                    // negative errors.
                    System.Console.WriteLine("CASE ELSE");
                    if (Err > 0.1)
                    {
                        System.Console.WriteLine("if (err > 0.1)");
                        FP0 = FP0 + 5000 * OP0 * Err * 1.2;
                        kr1 = kr1 + 5000 * OP0 * Err * 1.2;
                    }
                    else if (Err > 0.01)
                    {
                        System.Console.WriteLine("if (err > 0.01)");
                        FP0 = FP0 + 5000 * OP0 * Err * 1.2;
                        kr1 = kr1 + 5000 * OP0 * Err * 1.2;
                    }
                    else if (Err > 0.001)
                    {
                        System.Console.WriteLine("else if (err > 0.001)");
                        FP0 = FP0 + OP0 * Err * 5000 * 12;
                        kr1 = kr1 + OP0 * Err * 5000 * 12;
                        
                    }
                    else if (Err < 0)
                    {
                        System.Console.WriteLine(" else if (err < 0)");
                        FP0 = FP0 + 1000 * OP0 * Err * 1.2 * 0.5;
                        kr1 = kr1 + 1000 * OP0 * Err * 1.2 * 0.5;
                    }
                    else
                    {
                        System.Console.WriteLine("else");
                        FP0 = FP0 + OP0 * Err * 2000 * 12;
                        kr1 = kr1 + OP0 * Err * 2000 * 12;
                    }
                }


                // Stages are computed in order each iteration, because every later stage takes its
                // pressure, flow and composition from the previous stage's results of the same
                // iteration.
                for (int stageIdx = 0; stageIdx < project.passList[passIndex].StageList.Count; stageIdx++)
                {

                    // From the second stage on, the pressure added on top of the incoming pressure
                    // is the previous stage's boost pressure minus the loss between the two
                    // stages. For example, 50 psi boost with a 5 psi loss adds 45.
                    if (stageIdx > 0) // 2단 boosterPressur는 파워멤브레인 계산이 있을시 필요하다.!
                    {
                        boostPressurePSI = project.passList[passIndex].StageList[stageIdx - 1].boostPressurePSI;
                        boostPressurePSI = boostPressurePSI - project.passList[passIndex].InterStagePressureLossList[stageIdx - 1];
                    }
                    


                    _ = project.passList[passIndex].StageList[stageIdx].backPressurePSI;


                    System.Console.WriteLine("Stage Number " + stageIdx.ToString() + "*****************************************************");
                    // Stage 0 takes the adjusted feed, the per-vessel feed flow and the current
                    // search pressure.
                    if (stageIdx == 0)
                    {
                        System.Console.WriteLine("FirstStage 계산 @@@@@@@@@@@@@@@@@@@@@@@@@@@" + loopCount.ToString());
                        double get_FP0 = 0;
                        // Both choices hold the same value, since FP0 and kr1 move together. Pass
                        // 0 reads FP0 and later passes read kr1.
                        if (passIndex == 0)
                            get_FP0 = FP0;
                        else
                            get_FP0 = kr1;

                        // The snapshot stores exactly the inputs of the call below, so a NaN
                        // result can be replayed at minFP with the same inputs.
                        whileT_feed_AdjFeed = feed_OP0;
                        whileFlow_Flf = Flow.F;
                        whileT = T;
                        whileX = X;
                        whileY = F;
                        whileOs_c = os_c;
                        whileVisco = visco;
                        whileBoostPressure = project.passList[passIndex].StageList[stageIdx].backPressurePSI;
                        whileB = beta;
                        whilePH = pH;
                        whileUncharged = Uncharged;
                        whilef = Feed_AdjFeed;

                        System.Console.WriteLine("OOOO    1-STAGE       OOOO");
                        // Stage calculation with the current search pressure. It fills the stage's
                        // recovery, TDS, flux, pressure, flow, polarization and per-element
                        // permeate arrays through ref.
                        Q_Functions.Calculation20180206(ref QFCA[stageIdx].TotalRec, ref QFCA[stageIdx].Total_PPM, ref QFCA[stageIdx].Total_Fe, ref QFCA[stageIdx].Total_PO4, ref QFCA[stageIdx].Total_SiO2, ref QFCA[stageIdx].Total_Boron3, ref QFCA[stageIdx].FP, ref QFCA[stageIdx].Flux, ref QFCA[stageIdx].NDP, ref QFCA[stageIdx].Jf, ref QFCA[stageIdx].T_OP3, ref QFCA[stageIdx].Pressuredrop, ref QFCA[stageIdx].ElementRec, ref QFCA[stageIdx].Polar, ref QFCA[stageIdx].T_feed_ar, ref QFCA[stageIdx].PPM, ref QFCA[stageIdx].Per_flow, ref QFCA[stageIdx].Per_PPM, get_FP0, QFCA[stageIdx]._No_M, feed_OP0, Flow.F, T, X, F, os_c, visco, project.passList[passIndex].StageList[stageIdx].backPressurePSI, beta, pH, Uncharged, Feed_AdjFeed,
                            QFCA[stageIdx].ElementNO);
                        // A NaN last feed-flow entry means the stage could not be solved at this
                        // pressure.
                        if (double.IsNaN(QFCA[stageIdx].Jf[QFCA[stageIdx].Jf.GetLength(0) - 1, QFCA[stageIdx].Jf.GetLength(1) - 1]))
                        {
                            isMaxIterationError = true;
                            // The stage is recomputed at minFP from the snapshot so its arrays
                            // hold finite values. The _Proposed_error06 message is then shown, the
                            // error flag set and the pass ends.
                            Q_Functions.Calculation20180206(ref QFCA[stageIdx].TotalRec, ref QFCA[stageIdx].Total_PPM, ref QFCA[stageIdx].Total_Fe, ref QFCA[stageIdx].Total_PO4, ref QFCA[stageIdx].Total_SiO2, ref QFCA[stageIdx].Total_Boron3, ref QFCA[stageIdx].FP, ref QFCA[stageIdx].Flux, ref QFCA[stageIdx].NDP, ref QFCA[stageIdx].Jf, ref QFCA[stageIdx].T_OP3, ref QFCA[stageIdx].Pressuredrop, ref QFCA[stageIdx].ElementRec, ref QFCA[stageIdx].Polar, ref QFCA[stageIdx].T_feed_ar, ref QFCA[stageIdx].PPM, ref QFCA[stageIdx].Per_flow, ref QFCA[stageIdx].Per_PPM, minFP, QFCA[stageIdx]._No_M, whileT_feed_AdjFeed, whileFlow_Flf, whileT, whileX, whileY, whileOs_c, whileVisco, whileBoostPressure, whileB, whilePH, whileUncharged, whilef,
                                QFCA[stageIdx].ElementNO);

                            MessageBox.Show(_Proposed_error06);
                            _IsCalculateError = true;
                            return;
                            
                        }
                        // Total_PPM2 is the last Total_PPM entry minus the last Fe, PO4 and SiO2
                        // entries. For example, 250 − 0.1 − 0.2 − 5 = 244.7.
                        QFCA[stageIdx].Total_PPM2 = QFCA[stageIdx].Total_PPM[QFCA[stageIdx].Total_PPM.Length
                                    - 1] - QFCA[stageIdx].Total_Fe[QFCA[stageIdx].Total_Fe.Length
                                    - 1] - QFCA[stageIdx].Total_PO4[QFCA[stageIdx].Total_PO4.Length
                                    - 1] - QFCA[stageIdx].Total_SiO2[QFCA[stageIdx].Total_SiO2.Length
                                    - 1];


                        System.Console.WriteLine("2nd Pass-1st stage 계산");
                        // Splits the stage totals back into ions for the stage's Feed, AdjFeed,
                        // Conc and Per. Stage 0 uses the pass feed's f, adjusted feed, beta and
                        // passbeta.
                        Q_Functions.Ion_calculation2(ref QFCA[stageIdx].Feed, ref QFCA[stageIdx].AdjFeed, 
                            ref QFCA[stageIdx].Conc, 
                            ref QFCA[stageIdx].Per, 
                            f, Feed_AdjFeed, QFCA[stageIdx].Total_PPM2, QFCA[stageIdx].T_feed_ar, beta, passbeta, QFCA[stageIdx].TotalRec, Uncharged, QFCA[stageIdx].Total_Boron3, QFCA[stageIdx].Total_Fe, QFCA[stageIdx].Total_PO4, QFCA[stageIdx].Total_SiO2, Ion, Molecular_weight, pHppm);


                        if (passIndex > 0)
                        {
                            System.Console.WriteLine("AdjFeed 1stage");
                            System.Console.WriteLine(string.Join(Environment.NewLine + "\t", Q_Math.PrintProperties(QFCA[stageIdx].AdjFeed)));
                        }



                        // With Ion 2 the stage permeate TDS is the sum of every ion in Per. Other
                        // ion types use Total_PPM2 directly.
                        if (Ion == 2)
                        {
                            QFCA[stageIdx].T_PPM = QFCA[stageIdx].Per.NH4 + QFCA[stageIdx].Per.Na + QFCA[stageIdx].Per.K + QFCA[stageIdx].Per.Mg + QFCA[stageIdx].Per.Ca + QFCA[stageIdx].Per.Sr +
                                   QFCA[stageIdx].Per.Ba + QFCA[stageIdx].Per.F + QFCA[stageIdx].Per.Cl + QFCA[stageIdx].Per.SO4 + QFCA[stageIdx].Per.NO3 + QFCA[stageIdx].Per.Br + QFCA[stageIdx].Per.CO3 +
                                   QFCA[stageIdx].Per.HCO3 + QFCA[stageIdx].Per.B + QFCA[stageIdx].Per.Fe + QFCA[stageIdx].Per.PO4 + QFCA[stageIdx].Per.SiO2;
                        }
                        else
                        {
                            QFCA[stageIdx].T_PPM = QFCA[stageIdx].Total_PPM2;
                        }



                        // Partial split on the first stage runs for any pass with a positive
                        // Partial, including pass 0. It computes the feed-end permeate (Per_PS)
                        // and the remaining permeate (Per_TotalPPM3) that the next pass blends.
                        if (project.passList[passIndex].PermeateSplitInfo.Partial > 0)
                        {
                            double Partial = 0;
                            double Total_PS = 0;
                            double[] ElementPer = new double[QFCA[stageIdx].Per_flow.GetLength(1)];
                            double[] ElementMass = new double[QFCA[stageIdx].Per_PPM.GetLength(1)];
                            double TPM = 0;
                            // In percent mode the split flow is a share of this pass's permeate,
                            // for example 30 % of 1000 gives 300. Otherwise Partial is taken
                            // directly as a flow.
                            if (project.passList[passIndex].PermeateSplitInfo.Partial > 0 && project.passList[passIndex].PermeateSplitInfo.PartialValueType == ValueType.percent)
                            {
                                Partial = project.passList[passIndex].PermeateSplitInfo.Partial;
                                Total_PS = Total_P * (Partial / 100);
                            }
                            else
                            {
                                Total_PS = project.passList[passIndex].PermeateSplitInfo.Partial;

                            }

                            // The split flow is stored on the pass, so later reporting can show
                            // how much permeate left at the feed end.
                            project.passList[passIndex].TOTAL_PS = Total_PS;

                            System.Console.WriteLine("Partial SPLIT --------------------------------------------------------------");
                            System.Console.WriteLine("Per_flow");
                            System.Console.WriteLine(Q_Math.printArray(QFCA[stageIdx].Per_flow, QFCA[stageIdx].Per_flow.GetLength(0), QFCA[stageIdx].Per_flow.GetLength(1)));
                            System.Console.WriteLine("Per_PPM");
                            System.Console.WriteLine(Q_Math.printArray(QFCA[stageIdx].Per_PPM, QFCA[stageIdx].Per_PPM.GetLength(0), QFCA[stageIdx].Per_PPM.GetLength(1)));

                            System.Console.WriteLine("QFCA[stageIdx].Per_flow.GetLength(0)==>" + QFCA[stageIdx].Per_flow.GetLength(0));
                            System.Console.WriteLine("QFCA[stageIdx].Per_flow.GetLength(1)==>" + QFCA[stageIdx].Per_flow.GetLength(1));


                            // ElementPer and ElementMass take the last row of Per_flow and Per_PPM
                            // for each element, multiplied by the vessel count to give stage
                            // totals.
                            for (int j = 0; j < QFCA[stageIdx].Per_flow.GetLength(1); j++)
                            {
                                ElementPer[j] = QFCA[stageIdx].Per_flow[QFCA[stageIdx].Per_flow.GetLength(0) - 1, j] * QFCA[stageIdx]._No.H;
                                ElementMass[j] = QFCA[stageIdx].Per_PPM[QFCA[stageIdx].Per_PPM.GetLength(0) - 1, j] * QFCA[stageIdx]._No.H;
                            }
                            System.Console.WriteLine("ElementPer");
                            System.Console.WriteLine(Q_Math.printArray(ElementPer));
                            System.Console.WriteLine("ElementMass");
                            System.Console.WriteLine(Q_Math.printArray(ElementMass));
                            // S_ElementPer is the running total of element permeate. For example,
                            // [200, 150, 100] gives [200, 350, 450], and the switch below finds
                            // the element whose total first exceeds Total_PS.
                            double[] S_ElementPer = new double[QFCA[stageIdx]._No_M];
                            for (int i = 0; i < QFCA[stageIdx]._No_M; i++)
                            {
                                if (i == 0)
                                {
                                    S_ElementPer[i] = ElementPer[i];
                                }
                                else
                                {
                                    S_ElementPer[i] = S_ElementPer[i - 1] + ElementPer[i];
                                }
                            }

                            System.Console.WriteLine("S_ElementPer");
                            System.Console.WriteLine(Q_Math.printArray(S_ElementPer));


                            // PPM0 to PPM7 are the last-row permeate salinities of elements 1 to
                            // 8. Each read sits in its own try, so columns past the stage's
                            // element count leave the value at 0.
                            double PPM0 = 0;
                            double PPM1 = 0;
                            double PPM2 = 0;
                            double PPM3 = 0;
                            double PPM4 = 0;
                            double PPM5 = 0;
                            double PPM6 = 0;
                            double PPM7 = 0;
                            try
                            {
                                PPM0 = QFCA[stageIdx].PPM[QFCA[stageIdx].PPM.GetLength(0) - 1, 0];
                            }
                            catch { }


                            try
                            {
                                PPM1 = QFCA[stageIdx].PPM[QFCA[stageIdx].PPM.GetLength(0) - 1, 1];
                            }
                            catch { }

                            try
                            {
                                PPM2 = QFCA[stageIdx].PPM[QFCA[stageIdx].PPM.GetLength(0) - 1, 2];
                            }
                            catch { }

                            try
                            {
                                PPM3 = QFCA[stageIdx].PPM[QFCA[stageIdx].PPM.GetLength(0) - 1, 3];

                            }
                            catch { }

                            try
                            {
                                PPM4 = QFCA[stageIdx].PPM[QFCA[stageIdx].PPM.GetLength(0) - 1, 4];
                            }
                            catch { }

                            try
                            {
                                PPM5 = QFCA[stageIdx].PPM[QFCA[stageIdx].PPM.GetLength(0) - 1, 5];
                            }
                            catch { }

                            try
                            {
                                PPM6 = QFCA[stageIdx].PPM[QFCA[stageIdx].PPM.GetLength(0) - 1, 6];
                            }
                            catch { }
                            try
                            {
                                PPM7 = QFCA[stageIdx].PPM[QFCA[stageIdx].PPM.GetLength(0) - 1, 7];
                            }
                            catch { }

                            // Total_PPM3 is the stage's permeate TDS; PS_PPM and TPM are derived
                            // from it by mass balance.
                            double PS_PPM = 0;
                            double Total_PPM3 = QFCA[stageIdx].Total_PPM2;
                            System.Console.WriteLine("QFCA[stageIdx]._No_M:" + QFCA[stageIdx]._No_M.ToString());
                            System.Console.WriteLine("PPM");
                            System.Console.WriteLine(string.Join(Environment.NewLine + "\t", Q_Math.printArray(QFCA[stageIdx].PPM, QFCA[stageIdx].PPM.GetLength(0), QFCA[stageIdx].PPM.GetLength(1))));

                            // Handles 1 to 8 elements. With any other count, PS_PPM and TPM stay
                            // 0. With one element, only PS_PPM is set and TPM stays 0.
                            switch (QFCA[stageIdx]._No_M)
                            {
                                case 1: PS_PPM = PPM0; break;
                                case 2:
                                    // If the split flow ends inside the first element, the split
                                    // salinity is element 1's. TPM is what remains: (Total_PPM2 ×
                                    // Total_P − PS_PPM × Total_PS) / (Total_P − Total_PS).
                                    if (Total_PS < S_ElementPer[0])
                                    {
                                        PS_PPM = PPM0;
                                        TPM = (QFCA[stageIdx].Total_PPM2 * Total_P - PS_PPM * Total_PS) / (Total_P - Total_PS);

                                    }
                                    else
                                    {
                                        // Past the first element, the split salinity is the first
                                        // element's total plus element 2's salinity times the flow
                                        // still needed, divided by Total_PS. For example, (1000 +
                                        // 8 × 100) / 300 = 6, and with Total_PPM2 10 and Total_P
                                        // 1000, TPM = (10000 − 1800) / 700 ≈ 11.71.
                                        PS_PPM = (ElementMass[0] + PPM1 * (Total_PS - S_ElementPer[0])) / Total_PS;
                                        TPM = (Total_PPM3 * Total_P - PS_PPM * Total_PS) / (Total_P - Total_PS);

                                    }
                                    break;
                                case 3:
                                    if (Total_PS < S_ElementPer[0])
                                    {
                                        PS_PPM = PPM0;
                                        TPM = (QFCA[stageIdx].Total_PPM2 * Total_P - PS_PPM * Total_PS) / (Total_P - Total_PS);

                                    }
                                    else if (Total_PS < S_ElementPer[1])
                                    {
                                        PS_PPM = (ElementMass[0] + PPM1 * (Total_PS - S_ElementPer[0])) / Total_PS;
                                        TPM = (Total_PPM3 * Total_P - PS_PPM * Total_PS) / (Total_P - Total_PS);

                                    }
                                    else
                                    {
                                        // When the split flow reaches past the second element,
                                        // both earlier element totals are included whole and
                                        // element 3 supplies the rest.
                                        PS_PPM = (ElementMass[0] + ElementMass[1] + PPM2 * (Total_PS - S_ElementPer[1])) / Total_PS;
                                        TPM = (Total_PPM3 * Total_P - PS_PPM * Total_PS) / (Total_P - Total_PS);

                                    }

                                    break;
                                case 4:
                                    if (Total_PS < S_ElementPer[0])
                                    {
                                        PS_PPM = PPM0;
                                        TPM = (QFCA[stageIdx].Total_PPM2 * Total_P - PS_PPM * Total_PS) / (Total_P - Total_PS);

                                    }
                                    else if (Total_PS < S_ElementPer[1])
                                    {
                                        PS_PPM = (ElementMass[0] + PPM1 * (Total_PS - S_ElementPer[0])) / Total_PS;
                                        TPM = (Total_PPM3 * Total_P - PS_PPM * Total_PS) / (Total_P - Total_PS);

                                    }
                                    else if (Total_PS < S_ElementPer[2])
                                    {
                                        PS_PPM = (ElementMass[0] + ElementMass[1] + PPM2 * (Total_PS - S_ElementPer[1])) / Total_PS;
                                        TPM = (Total_PPM3 * Total_P - PS_PPM * Total_PS) / (Total_P - Total_PS);

                                    }
                                    else
                                    {
                                        PS_PPM = (ElementMass[0] + ElementMass[1] + ElementMass[2] + PPM3 * (Total_PS - S_ElementPer[2])) / Total_PS;
                                        TPM = (Total_PPM3 * Total_P - PS_PPM * Total_PS) / (Total_P - Total_PS);

                                    }

                                    break;
                                case 5:
                                    if (Total_PS < S_ElementPer[0])
                                    {
                                        PS_PPM = PPM0;
                                        TPM = (QFCA[stageIdx].Total_PPM2 * Total_P - PS_PPM * Total_PS) / (Total_P - Total_PS);

                                    }
                                    else if (Total_PS < S_ElementPer[1])
                                    {
                                        PS_PPM = (ElementMass[0] + PPM1 * (Total_PS - S_ElementPer[0])) / Total_PS;
                                        TPM = (Total_PPM3 * Total_P - PS_PPM * Total_PS) / (Total_P - Total_PS);

                                    }
                                    else if (Total_PS < S_ElementPer[2])
                                    {
                                        PS_PPM = (ElementMass[0] + ElementMass[1] + PPM2 * (Total_PS - S_ElementPer[1])) / Total_PS;
                                        TPM = (Total_PPM3 * Total_P - PS_PPM * Total_PS) / (Total_P - Total_PS);

                                    }
                                    else if (Total_PS < S_ElementPer[3])
                                    {
                                        PS_PPM = (ElementMass[0] + ElementMass[1] + ElementMass[2] + PPM3 * (Total_PS - S_ElementPer[2])) / Total_PS;
                                        TPM = (Total_PPM3 * Total_P - PS_PPM * Total_PS) / (Total_P - Total_PS);

                                    }
                                    else
                                    {
                                        PS_PPM = (ElementMass[0] + ElementMass[1] + ElementMass[2] +
                                            ElementMass[3] + PPM4 * (Total_PS - S_ElementPer[3])) / Total_PS;
                                        TPM = (Total_PPM3 * Total_P - PS_PPM * Total_PS) / (Total_P - Total_PS);

                                    }

                                    break;
                                case 6:
                                    if (Total_PS < S_ElementPer[0])
                                    {
                                        PS_PPM = PPM0;
                                        TPM = (QFCA[stageIdx].Total_PPM2 * Total_P - PS_PPM * Total_PS) / (Total_P - Total_PS);

                                    }
                                    else if (Total_PS < S_ElementPer[1])
                                    {
                                        PS_PPM = (ElementMass[0] + PPM1 * (Total_PS - S_ElementPer[0])) / Total_PS;
                                        TPM = (Total_PPM3 * Total_P - PS_PPM * Total_PS) / (Total_P - Total_PS);

                                    }
                                    else if (Total_PS < S_ElementPer[2])
                                    {
                                        PS_PPM = (ElementMass[0] + ElementMass[1] + PPM2 * (Total_PS - S_ElementPer[1])) / Total_PS;
                                        TPM = (Total_PPM3 * Total_P - PS_PPM * Total_PS) / (Total_P - Total_PS);

                                    }
                                    else if (Total_PS < S_ElementPer[3])
                                    {
                                        PS_PPM = (ElementMass[0] + ElementMass[1] + ElementMass[2] + PPM3 * (Total_PS - S_ElementPer[2])) / Total_PS;
                                        TPM = (Total_PPM3 * Total_P - PS_PPM * Total_PS) / (Total_P - Total_PS);

                                    }
                                    else if (Total_PS < S_ElementPer[4])
                                    {
                                        PS_PPM = (ElementMass[0] + ElementMass[1] + ElementMass[2] +
                                            ElementMass[3] + PPM4 * (Total_PS - S_ElementPer[3])) / Total_PS;
                                        TPM = (Total_PPM3 * Total_P - PS_PPM * Total_PS) / (Total_P - Total_PS);

                                    }
                                    else
                                    {
                                        PS_PPM = (ElementMass[0] + ElementMass[1]
                                            + ElementMass[2] + ElementMass[3]
                                            + ElementMass[4] + PPM5 * (Total_PS - S_ElementPer[4])) / Total_PS;
                                        TPM = (Total_PPM3 * Total_P - PS_PPM * Total_PS) / (Total_P - Total_PS);

                                    }

                                    break;
                                // Seven-element stages also record which element the split ended
                                // in, 1 to 7, in caseCount, and print it.
                                case 7:
                                    System.Console.WriteLine("Case 7");
                                    int caseCount = 0;
                                    if (Total_PS < S_ElementPer[0])
                                    {
                                        caseCount = 1;
                                        PS_PPM = PPM0;
                                        TPM = (QFCA[stageIdx].Total_PPM2 * Total_P - PS_PPM * Total_PS) / (Total_P - Total_PS);

                                    }
                                    else if (Total_PS < S_ElementPer[1])
                                    {
                                        caseCount = 2;
                                        PS_PPM = (ElementMass[0] + PPM1 * (Total_PS - S_ElementPer[0])) / Total_PS;
                                        TPM = (Total_PPM3 * Total_P - PS_PPM * Total_PS) / (Total_P - Total_PS);

                                    }
                                    else if (Total_PS < S_ElementPer[2])
                                    {
                                        caseCount = 3;
                                        PS_PPM = (ElementMass[0] + ElementMass[1] + PPM2 * (Total_PS - S_ElementPer[1])) / Total_PS;
                                        TPM = (Total_PPM3 * Total_P - PS_PPM * Total_PS) / (Total_P - Total_PS);

                                    }
                                    else if (Total_PS < S_ElementPer[3])
                                    {
                                        caseCount = 4;
                                        PS_PPM = (ElementMass[0] + ElementMass[1] + ElementMass[2] + PPM3 * (Total_PS - S_ElementPer[2])) / Total_PS;
                                        TPM = (Total_PPM3 * Total_P - PS_PPM * Total_PS) / (Total_P - Total_PS);

                                    }
                                    else if (Total_PS < S_ElementPer[4])
                                    {
                                        caseCount = 5;
                                        PS_PPM = (ElementMass[0] + ElementMass[1] + ElementMass[2] +
                                            ElementMass[3] + PPM4 * (Total_PS - S_ElementPer[3])) / Total_PS;
                                        TPM = (Total_PPM3 * Total_P - PS_PPM * Total_PS) / (Total_P - Total_PS);

                                    }
                                    else if (Total_PS < S_ElementPer[5])
                                    {
                                        caseCount = 6;
                                        PS_PPM = (ElementMass[0] + ElementMass[1]
                                            + ElementMass[2] + ElementMass[3]
                                            + ElementMass[4] + PPM5 * (Total_PS - S_ElementPer[4])) / Total_PS;
                                        TPM = (Total_PPM3 * Total_P - PS_PPM * Total_PS) / (Total_P - Total_PS);

                                    }
                                    else
                                    {
                                        caseCount = 7;
                                        PS_PPM = (ElementMass[0] + ElementMass[1] + ElementMass[2]
                                            + ElementMass[3] + ElementMass[4] + ElementMass[5] + PPM6 * (Total_PS - S_ElementPer[5])) / Total_PS;
                                        TPM = (Total_PPM3 * Total_P - PS_PPM * Total_PS) / (Total_P - Total_PS);

                                    }
                                    System.Console.WriteLine("caseCount : " + caseCount.ToString());

                                    break;


                                // Eight-element stages follow the same pattern, and only here does
                                // the eighth column of PPM, PPM7, enter the result.
                                case 8:
                                    if (Total_PS < S_ElementPer[0])
                                    {
                                        PS_PPM = PPM0;
                                        TPM = (QFCA[stageIdx].Total_PPM2 * Total_P - PS_PPM * Total_PS) / (Total_P - Total_PS);

                                    }
                                    else if (Total_PS < S_ElementPer[1])
                                    {
                                        PS_PPM = (ElementMass[0] + PPM1 * (Total_PS - S_ElementPer[0])) / Total_PS;
                                        TPM = (Total_PPM3 * Total_P - PS_PPM * Total_PS) / (Total_P - Total_PS);

                                    }
                                    else if (Total_PS < S_ElementPer[2])
                                    {
                                        PS_PPM = (ElementMass[0] + ElementMass[1] + PPM2 * (Total_PS - S_ElementPer[1])) / Total_PS;
                                        TPM = (Total_PPM3 * Total_P - PS_PPM * Total_PS) / (Total_P - Total_PS);

                                    }
                                    else if (Total_PS < S_ElementPer[3])
                                    {
                                        PS_PPM = (ElementMass[0] + ElementMass[1] + ElementMass[2] + PPM3 * (Total_PS - S_ElementPer[2])) / Total_PS;
                                        TPM = (Total_PPM3 * Total_P - PS_PPM * Total_PS) / (Total_P - Total_PS);

                                    }
                                    else if (Total_PS < S_ElementPer[4])
                                    {
                                        PS_PPM = (ElementMass[0] + ElementMass[1] + ElementMass[2] +
                                            ElementMass[3] + PPM4 * (Total_PS - S_ElementPer[3])) / Total_PS;
                                        TPM = (Total_PPM3 * Total_P - PS_PPM * Total_PS) / (Total_P - Total_PS);

                                    }
                                    else if (Total_PS < S_ElementPer[5])
                                    {
                                        PS_PPM = (ElementMass[0] + ElementMass[1]
                                            + ElementMass[2] + ElementMass[3]
                                            + ElementMass[4] + PPM5 * (Total_PS - S_ElementPer[4])) / Total_PS;
                                        TPM = (Total_PPM3 * Total_P - PS_PPM * Total_PS) / (Total_P - Total_PS);

                                    }
                                    else if (Total_PS < S_ElementPer[6])
                                    {
                                        PS_PPM = (ElementMass[0] + ElementMass[1] + ElementMass[2]
                                            + ElementMass[3] + ElementMass[4] + ElementMass[5] + PPM6 * (Total_PS - S_ElementPer[5])) / Total_PS;
                                        TPM = (Total_PPM3 * Total_P - PS_PPM * Total_PS) / (Total_P - Total_PS);

                                    }
                                    else
                                    {
                                        PS_PPM = (ElementMass[0] + ElementMass[1] + ElementMass[2]
                                            + ElementMass[3] + ElementMass[4] + ElementMass[5] + ElementMass[6] + PPM7 * (Total_PS - S_ElementPer[6])) / Total_PS;
                                        TPM = (Total_PPM3 * Total_P - PS_PPM * Total_PS) / (Total_P - Total_PS);

                                    }

                                    break;
                            }
                            System.Console.WriteLine();
                            System.Console.WriteLine();
                            System.Console.WriteLine("PS_PPM:" + PS_PPM.ToString());
                            System.Console.WriteLine("Total_PPM3:" + TPM.ToString());


                            // Scratch outputs for the split ion calculations. Only the Per outputs
                            // are kept, and the same Feed, AdjFeed and Conc slots are overwritten
                            // by the second call.
                            _Ioncomposition PS_Feed = default(_Ioncomposition);
                            _AdjFeed PS_AdjFeed = default(_AdjFeed);
                            _Ioncomposition PS_Conc = default(_Ioncomposition);
                            _Ioncomposition PS_Per = default(_Ioncomposition);
                            _Ioncomposition PS_Per2 = default(_Ioncomposition);

                            // The first call splits the feed-end salinity PS_PPM into ions, giving
                            // PS_Per.
                            Q_Functions.Ion_calculation2(ref PS_Feed, ref PS_AdjFeed, ref PS_Conc, ref PS_Per,
                            f, Feed_AdjFeed, PS_PPM, QFCA[stageIdx].T_feed_ar, beta, passbeta, QFCA[stageIdx].TotalRec, Uncharged, QFCA[stageIdx].Total_Boron3, QFCA[stageIdx].Total_Fe, QFCA[stageIdx].Total_PO4, QFCA[stageIdx].Total_SiO2, Ion, Molecular_weight, pHppm);
                            // The second call does the same for the remaining salinity TPM, giving
                            // PS_Per2.
                            Q_Functions.Ion_calculation2(ref PS_Feed, ref PS_AdjFeed, ref PS_Conc, ref PS_Per2,
                                f, Feed_AdjFeed, TPM, QFCA[stageIdx].T_feed_ar, beta, passbeta, QFCA[stageIdx].TotalRec, Uncharged, QFCA[stageIdx].Total_Boron3, QFCA[stageIdx].Total_Fe, QFCA[stageIdx].Total_PO4, QFCA[stageIdx].Total_SiO2, Ion, Molecular_weight, pHppm);
                            // Both split permeates are stored on the pass; the next pass blends
                            // Per_PS into its product, and the end of this pass rescales their B,
                            // NH4 and TDS.
                            project.passList[passIndex].Per_PS = PS_Per;
                            project.passList[passIndex].Per_TotalPPM3 = PS_Per2;
                        }
                        
                    }
                    else
                    {
                        // Later stages take the previous stage's concentrate as their feed,
                        // rebalanced on its own.
                        System.Console.WriteLine("Second Stage");
                        // Inlet pressure is the previous stage's last-row FP value in column
                        // _No.M, plus this stage's net boost.
                        double Flow_Perm = QFCA[stageIdx - 1].FP[QFCA[stageIdx - 1].FP.GetLength(0) - 1, QFCA[stageIdx - 1]._No.M] + boostPressurePSI;
                        // Feed totals from the previous stage; their last entry is this stage's
                        // feed total for osmotic pressure and the stage calculation.
                        double[] Flow_ElementFeed = getArrayEnds(QFCA[stageIdx - 1].T_feed_ar);
                        // Feed flow per vessel comes from the previous stage's outlet flow times
                        // its vessel count, divided by this stage's count. For example, 50 × 6 / 3
                        // = 100.
                        double Flow_Flf = QFCA[stageIdx - 1].Jf[QFCA[stageIdx - 1].Jf.GetLength(0) - 1, QFCA[stageIdx - 1].Jf.GetLength(1) - 1] * QFCA[stageIdx - 1]._No.H / QFCA[stageIdx]._No.H;
                        // A NaN inlet flow stops the pass with a message naming it.
                        if (Flow_Flf.ToString().ToLower() == "nan")
                        {
                            MessageBox.Show("Pass " + (passIndex + 1) + " Error");
                            return;
                            
                        }
                        // Locals for rebalancing the previous concentrate; the stage-0 variables
                        // stay untouched, so the final pH and energy steps still see the pass feed
                        // values.
                        double T_OP2 = 0;
                        double beta2 = 0;
                        _IonPass stagebeta = new _IonPass();
                        _Ioncomposition Balanced_PPM2 = new _Ioncomposition();
                        double err2 = 0;
                        _pHppm pH2ppm = new _pHppm();
                        _pHppm2 phh = new _pHppm2();
                        double t_pHppm22 = 0;
                        double t_Carbon2 = 0;
                        _MF mf2 = new _MF();
                        _M m2 = new _M();
                        double K1_2 = 0;
                        double K2_2 = 0;
                        System.Console.WriteLine("OOOOOOOOOOOOOOOOOOOOOOOOOOOOOOOOOOOO");
                        System.Console.WriteLine("Conc");
                        System.Console.WriteLine(string.Join(Environment.NewLine + "\t", Q_Math.PrintProperties(QFCA[stageIdx - 1].Conc)));
                        System.Console.WriteLine("Mixing factor:" + Mixing_factor.ToString());
                        System.Console.WriteLine("C:" + Charge.ToString());
                        System.Console.WriteLine("T:" + T.ToString());
                        System.Console.WriteLine("pH:" + pH.ToString());
                        System.Console.WriteLine("OOOOOOOOOOOOOOOOOOOOOOOOOOOOOOOOOOOO");
                        if (_step멈춤)
                        {
                            MessageBox.Show("Ion_Balance1 인풋");
                        }
                        // The previous stage's concentrate is rebalanced as this stage's feed.
                        // This gives its own ion balance, CO2, osmotic pressure and beta. It
                        // already carries the ERD's mixing, so the factor is 1.
                        Q_Functions.Ion_Balance1(ref Balanced_PPM2, ref err2, ref pH2ppm, ref phh, ref t_pHppm22, ref t_Carbon2, ref mf2, ref m2, ref K1_2, ref K2_2, QFCA[stageIdx - 1].Conc, 1, Molecular_weight, Charge, T, pH);
                        // CB2_2, T_feed2, Uncharged_2 and CO2_CsatFeed_2 are this stage's
                        // counterparts of the pass feed's adjusted composition, total, uncharged
                        // species and CO2.
                        _Ioncomposition CB2_2 = new _Ioncomposition();
                        double T_feed2 = 0;
                        _Uncharged Uncharged_2 = new _Uncharged();
                        double CO2_CsatFeed_2 = 0;

                        System.Console.WriteLine("OOOOOOOOOOOOOOOOOOOOOOOOOOOOOOOOOOOO");
                        System.Console.WriteLine("pHppm2_2");
                        System.Console.WriteLine(string.Join(Environment.NewLine + "\t", Q_Math.PrintProperties(phh)));
                        System.Console.WriteLine("T_pHppm2_2:" + t_pHppm22.ToString());
                        System.Console.WriteLine("BM:" + 천연alk.ToString());
                        System.Console.WriteLine("FW:" + Molecular_weight.ToString());
                        System.Console.WriteLine(string.Join(Environment.NewLine + "\t", Q_Math.PrintProperties(Molecular_weight)));
                        System.Console.WriteLine("ppm_2:" + Balanced_PPM2.ToString());
                        System.Console.WriteLine(string.Join(Environment.NewLine + "\t", Q_Math.PrintProperties(Balanced_PPM2)));
                        System.Console.WriteLine("T_Carbon_2:" + t_Carbon2.ToString());
                        System.Console.WriteLine("MF_2:" + t_Carbon2.ToString());
                        System.Console.WriteLine(string.Join(Environment.NewLine + "\t", Q_Math.PrintProperties(mf2)));
                        System.Console.WriteLine("OOOOOOOOOOOOOOOOOOOOOOOOOOOOOOOOOOOO");
                        if (_step멈춤)
                        {
                            MessageBox.Show("Ion_Balance2 인풋");
                        }
                        // Second balance on the rebalanced concentrate gives this stage's adjusted
                        // feed CB2_2 and its uncharged species.
                        Q_Functions.Ion_Balance2(ref CB2_2, ref T_feed2, ref Uncharged_2, ref CO2_CsatFeed_2, phh, t_pHppm22, 천연alk, Molecular_weight, Charge, Balanced_PPM2, t_Carbon2, mf2);

                        // The stage feed's osmotic pressure uses the previous stage's final feed
                        // total rather than T_feed2.
                        Q_Functions.Osmotic_pressure(ref T_OP2, CB2_2, Molecular_weight, Ion, Flow_ElementFeed[Flow_ElementFeed.Length - 1], T);
                        // beta2 and stagebeta come from this stage's own adjusted feed and replace
                        // beta and passbeta for this stage only.
                        Q_Functions.ComputeBeta(ref beta2, ref stagebeta, CB2_2, Molecular_weight, Ion);

                        // Reos_C carries the pass value of os_c; later stages do not recompute it.
                        double Reos_C = os_c;
                        _ = project.passList[passIndex].StageList[stageIdx].backPressurePSI;
                        // The stage pH is the previous stage's concentrate pH as set in the pH
                        // block at the end of that stage's step.
                        double pH_2 = QFCA[stageIdx - 1].Conc.pH;

                        // Snapshot of this stage's inputs, so that a failure can be replayed with
                        // the same data.
                        whileT_feed_AdjFeed = Flow_ElementFeed[Flow_ElementFeed.Length - 1];
                        whileFlow_Flf = Flow_Flf;
                        whileT = T;
                        whileX = X;
                        whileY = F;
                        whileOs_c = os_c;
                        whileVisco = visco;
                        whileBoostPressure = project.passList[passIndex].StageList[stageIdx].backPressurePSI;
                        whileB = beta2;
                        whilePH = pH_2;
                        whileUncharged = Uncharged_2;
                        whilef = CB2_2;
                        System.Console.WriteLine("OOOO    2STAGE       OOOO");
                        // With the flag set, the stage is computed from the snapshot at minFP and
                        // _No.M. Otherwise the live values and the computed inlet pressure
                        // Flow_Perm are used.
                        if (isMaxIterationError)
                        {
                            Q_Functions.Calculation20180206(ref QFCA[stageIdx].TotalRec, ref QFCA[stageIdx].Total_PPM, ref QFCA[stageIdx].Total_Fe, ref QFCA[stageIdx].Total_PO4, ref QFCA[stageIdx].Total_SiO2, ref QFCA[stageIdx].Total_Boron3, ref QFCA[stageIdx].FP, ref QFCA[stageIdx].Flux, ref QFCA[stageIdx].NDP, ref QFCA[stageIdx].Jf, ref QFCA[stageIdx].T_OP3, ref QFCA[stageIdx].Pressuredrop, ref QFCA[stageIdx].ElementRec, ref QFCA[stageIdx].Polar, ref QFCA[stageIdx].T_feed_ar, ref QFCA[stageIdx].PPM, ref QFCA[stageIdx].Per_flow, ref QFCA[stageIdx].Per_PPM, minFP, QFCA[stageIdx]._No.M, whileT_feed_AdjFeed, whileFlow_Flf, whileT, whileX, whileY, whileOs_c, whileVisco, whileBoostPressure, whileB, whilePH, whileUncharged, whilef,
                                 QFCA[stageIdx].ElementNO);
                        }
                        else
                        {
                            Q_Functions.Calculation20180206(ref QFCA[stageIdx].TotalRec, ref QFCA[stageIdx].Total_PPM, ref QFCA[stageIdx].Total_Fe, ref QFCA[stageIdx].Total_PO4, ref QFCA[stageIdx].Total_SiO2, ref QFCA[stageIdx].Total_Boron3, ref QFCA[stageIdx].FP, ref QFCA[stageIdx].Flux, ref QFCA[stageIdx].NDP, ref QFCA[stageIdx].Jf, ref QFCA[stageIdx].T_OP3, ref QFCA[stageIdx].Pressuredrop, ref QFCA[stageIdx].ElementRec, ref QFCA[stageIdx].Polar, ref QFCA[stageIdx].T_feed_ar, ref QFCA[stageIdx].PPM, ref QFCA[stageIdx].Per_flow, ref QFCA[stageIdx].Per_PPM, Flow_Perm, QFCA[stageIdx]._No.M, Flow_ElementFeed, Flow_Flf, T, X, F, Reos_C, visco, project.passList[passIndex].StageList[stageIdx].backPressurePSI, beta2, pH_2, Uncharged_2, CB2_2,
                                QFCA[stageIdx].ElementNO);
                            // A NaN last feed-flow entry means the stage failed at this pressure.
                            // Its Jf array is printed, _Proposed_error07 is shown, the error flag
                            // is set and the pass ends.
                            if (double.IsNaN(QFCA[stageIdx].Jf[QFCA[stageIdx].Jf.GetLength(0) - 1, QFCA[stageIdx].Jf.GetLength(1) - 1]))
                            {
                                isMaxIterationError = true;
                                System.Console.WriteLine("Jf is NaN:(" + (QFCA[stageIdx].Jf.GetLength(0) - 1).ToString() + "," + (QFCA[stageIdx].Jf.GetLength(1) - 1).ToString() + ")" + QFCA[stageIdx].Jf[QFCA[stageIdx].Jf.GetLength(0) - 1, QFCA[stageIdx].Jf.GetLength(1) - 1].ToString());
                                System.Console.WriteLine("JF \n" + string.Join(Environment.NewLine + "\t", Q_Math.printArray(QFCA[stageIdx].Jf, QFCA[stageIdx].Jf.GetLength(0) - 1, QFCA[stageIdx].Jf.GetLength(1) - 1)));
                                MessageBox.Show(_Proposed_error07);
                                _IsCalculateError = true;
                                return;
                                
                            }
                        }
                        
                        // Same subtraction as for stage 0: the last Total_PPM entry minus the last
                        // Fe, PO4 and SiO2 entries.
                        QFCA[stageIdx].Total_PPM2 = QFCA[stageIdx].Total_PPM[QFCA[stageIdx].Total_PPM.Length
                            - 1] - QFCA[stageIdx].Total_Fe[QFCA[stageIdx].Total_Fe.Length
                            - 1] - QFCA[stageIdx].Total_PO4[QFCA[stageIdx].Total_PO4.Length
                            - 1] - QFCA[stageIdx].Total_SiO2[QFCA[stageIdx].Total_SiO2.Length
                            - 1];

                        System.Console.WriteLine("\n\n\n");
                        System.Console.WriteLine("2nd Pass-2nd stage 계산");
                        System.Console.WriteLine("Total_PPM_2({0})-Total_Fe_2({1})-Total_PO4_2({2})-Total_SiO2_2({3})",
                            QFCA[stageIdx].Total_PPM[QFCA[stageIdx].Total_PPM.Length - 1].ToString(),
                            QFCA[stageIdx].Total_Fe[QFCA[stageIdx].Total_Fe.Length - 1].ToString(),
                            QFCA[stageIdx].Total_PO4[QFCA[stageIdx].Total_PO4.Length - 1].ToString(),
                            QFCA[stageIdx].Total_SiO2[QFCA[stageIdx].Total_SiO2.Length - 1].ToString()
                            );
                        // Ion split for a later stage uses the previous concentrate, this stage's
                        // adjusted feed, beta2, stagebeta, Uncharged_2 and pH2ppm.
                        Q_Functions.Ion_calculation2(ref QFCA[stageIdx].Feed, ref QFCA[stageIdx].AdjFeed, ref QFCA[stageIdx].Conc, ref QFCA[stageIdx].Per,
                            QFCA[stageIdx - 1].Conc, CB2_2, QFCA[stageIdx].Total_PPM2, QFCA[stageIdx].T_feed_ar, beta2, stagebeta, QFCA[stageIdx].TotalRec, Uncharged_2, QFCA[stageIdx].Total_Boron3, QFCA[stageIdx].Total_Fe, QFCA[stageIdx].Total_PO4, QFCA[stageIdx].Total_SiO2, Ion, Molecular_weight, pH2ppm);

                        if (Ion == 2)
                        {
                            QFCA[stageIdx].T_PPM = QFCA[stageIdx].Per.NH4 + QFCA[stageIdx].Per.Na + QFCA[stageIdx].Per.K + QFCA[stageIdx].Per.Mg + QFCA[stageIdx].Per.Ca + QFCA[stageIdx].Per.Sr +
                                   QFCA[stageIdx].Per.Ba + QFCA[stageIdx].Per.F + QFCA[stageIdx].Per.Cl + QFCA[stageIdx].Per.SO4 + QFCA[stageIdx].Per.NO3 + QFCA[stageIdx].Per.Br + QFCA[stageIdx].Per.CO3 +
                                   QFCA[stageIdx].Per.HCO3 + QFCA[stageIdx].Per.B + QFCA[stageIdx].Per.Fe + QFCA[stageIdx].Per.PO4 + QFCA[stageIdx].Per.SiO2;
                        }
                        else
                        {
                            QFCA[stageIdx].T_PPM = QFCA[stageIdx].Total_PPM2;
                        }

                        // On later stages the partial split runs only from the second pass on. On
                        // stage 0 it runs for any pass.
                        if (passIndex > 0)
                        {
                            if (project.passList[passIndex].PermeateSplitInfo.Partial > 0)
                            {
                                double Partial = 0;
                                double Total_PS = 0;
                                double[] ElementPer = new double[QFCA[stageIdx].Per_flow.GetLength(1)];
                                double[] ElementMass = new double[QFCA[stageIdx].Per_PPM.GetLength(1)];
                                double TPM = 0;
                                // Total_PS follows the same percent-or-flow rule as on stage 0.
                                if (project.passList[passIndex].PermeateSplitInfo.Partial > 0 && project.passList[passIndex].PermeateSplitInfo.PartialValueType == ValueType.percent)
                                {
                                    Partial = project.passList[passIndex].PermeateSplitInfo.Partial;
                                    Total_PS = Total_P * (Partial / 100);
                                }
                                else
                                {
                                    Total_PS = project.passList[passIndex].PermeateSplitInfo.Partial;

                                }
                                System.Console.WriteLine(string.Format("Pass {0} partialsplit Total_PS:{1}", passIndex + 1, Total_PS));
                                System.Console.WriteLine("Partial SPLIT --------------------------------------------------------------");
                                System.Console.WriteLine("Per_flow");
                                System.Console.WriteLine(Q_Math.printArray(QFCA[stageIdx].Per_flow, QFCA[stageIdx].Per_flow.GetLength(0), QFCA[stageIdx].Per_flow.GetLength(1)));
                                System.Console.WriteLine("Per_PPM");
                                System.Console.WriteLine(Q_Math.printArray(QFCA[stageIdx].Per_PPM, QFCA[stageIdx].Per_PPM.GetLength(0), QFCA[stageIdx].Per_PPM.GetLength(1)));

                                System.Console.WriteLine("QFCA[stageIdx].Per_flow.GetLength(0)==>" + QFCA[stageIdx].Per_flow.GetLength(0));
                                System.Console.WriteLine("QFCA[stageIdx].Per_flow.GetLength(1)==>" + QFCA[stageIdx].Per_flow.GetLength(1));
                                // Per-element permeate and the vessel-scaled values of this stage,
                                // taken from the last rows.
                                for (int j = 0; j < QFCA[stageIdx].Per_flow.GetLength(1); j++)
                                {
                                    ElementPer[j] = QFCA[stageIdx].Per_flow[QFCA[stageIdx].Per_flow.GetLength(0) - 1, j] * QFCA[stageIdx]._No.H;
                                    ElementMass[j] = QFCA[stageIdx].Per_PPM[QFCA[stageIdx].Per_PPM.GetLength(0) - 1, j] * QFCA[stageIdx]._No.H;
                                }
                                System.Console.WriteLine("ElementPer");
                                System.Console.WriteLine(Q_Math.printArray(ElementPer));
                                System.Console.WriteLine("ElementMass");
                                System.Console.WriteLine(Q_Math.printArray(ElementMass));
                                // Running permeate total along the elements, used to find where
                                // the split flow ends.
                                double[] S_ElementPer = new double[QFCA[stageIdx]._No_M];
                                for (int i = 0; i < QFCA[stageIdx]._No_M; i++)
                                {
                                    if (i == 0)
                                    {
                                        S_ElementPer[i] = ElementPer[i];
                                    }
                                    else
                                    {
                                        S_ElementPer[i] = S_ElementPer[i - 1] + ElementPer[i];
                                    }
                                }

                                System.Console.WriteLine("S_ElementPer");
                                System.Console.WriteLine(Q_Math.printArray(S_ElementPer));


                                double PPM0 = 0;
                                double PPM1 = 0;
                                double PPM2 = 0;
                                double PPM3 = 0;
                                double PPM4 = 0;
                                double PPM5 = 0;
                                double PPM6 = 0;
                                double PPM7 = 0;
                                // Missing columns leave their PPM values at 0, as on stage 0.
                                try
                                {
                                    PPM0 = QFCA[stageIdx].PPM[QFCA[stageIdx].PPM.GetLength(0) - 1, 0];
                                }
                                catch { }

                                try
                                {
                                    PPM1 = QFCA[stageIdx].PPM[QFCA[stageIdx].PPM.GetLength(0) - 1, 1];
                                }
                                catch { }
                                try
                                {
                                    PPM2 = QFCA[stageIdx].PPM[QFCA[stageIdx].PPM.GetLength(0) - 1, 2];
                                }
                                catch { }
                                try
                                {
                                    PPM3 = QFCA[stageIdx].PPM[QFCA[stageIdx].PPM.GetLength(0) - 1, 3];
                                }
                                catch { }
                                try
                                {
                                    PPM4 = QFCA[stageIdx].PPM[QFCA[stageIdx].PPM.GetLength(0) - 1, 4];
                                }
                                catch { }
                                try
                                {
                                    PPM5 = QFCA[stageIdx].PPM[QFCA[stageIdx].PPM.GetLength(0) - 1, 5];
                                }
                                catch { }
                                try
                                {
                                    PPM6 = QFCA[stageIdx].PPM[QFCA[stageIdx].PPM.GetLength(0) - 1, 6];
                                }
                                catch { }
                                try
                                {
                                    PPM7 = QFCA[stageIdx].PPM[QFCA[stageIdx].PPM.GetLength(0) - 1, 7];
                                }
                                catch { }

                                double PS_PPM = 0;
                                double Total_PPM3 = QFCA[stageIdx].Total_PPM2;
                                System.Console.WriteLine("QFCA[stageIdx]._No_M:" + QFCA[stageIdx]._No_M.ToString());
                                System.Console.WriteLine("PPM");
                                System.Console.WriteLine(string.Join(Environment.NewLine + "\t",Q_Math.printArray(QFCA[stageIdx].PPM, QFCA[stageIdx].PPM.GetLength(0), QFCA[stageIdx].PPM.GetLength(1))));

                                // The same interpolation by element count as on stage 0, applied
                                // to this stage's arrays.
                                switch (QFCA[stageIdx]._No_M)
                                {
                                    case 1: PS_PPM = PPM0; break;
                                    case 2:
                                        if (Total_PS < S_ElementPer[0])
                                        {
                                            PS_PPM = PPM0;
                                            TPM = (QFCA[stageIdx].Total_PPM2 * Total_P - PS_PPM * Total_PS) / (Total_P - Total_PS);

                                        }
                                        else
                                        {
                                            PS_PPM = (ElementMass[0] + PPM1 * (Total_PS - S_ElementPer[0])) / Total_PS;
                                            TPM = (Total_PPM3 * Total_P - PS_PPM * Total_PS) / (Total_P - Total_PS);

                                        }
                                        break;
                                    case 3:
                                        if (Total_PS < S_ElementPer[0])
                                        {
                                            PS_PPM = PPM0;
                                            TPM = (QFCA[stageIdx].Total_PPM2 * Total_P - PS_PPM * Total_PS) / (Total_P - Total_PS);

                                        }
                                        else if (Total_PS < S_ElementPer[1])
                                        {
                                            PS_PPM = (ElementMass[0] + PPM1 * (Total_PS - S_ElementPer[0])) / Total_PS;
                                            TPM = (Total_PPM3 * Total_P - PS_PPM * Total_PS) / (Total_P - Total_PS);

                                        }
                                        else
                                        {
                                            PS_PPM = (ElementMass[0] + ElementMass[1] + PPM2 * (Total_PS - S_ElementPer[1])) / Total_PS;
                                            TPM = (Total_PPM3 * Total_P - PS_PPM * Total_PS) / (Total_P - Total_PS);

                                        }

                                        break;
                                    case 4:
                                        if (Total_PS < S_ElementPer[0])
                                        {
                                            PS_PPM = PPM0;
                                            TPM = (QFCA[stageIdx].Total_PPM2 * Total_P - PS_PPM * Total_PS) / (Total_P - Total_PS);

                                        }
                                        else if (Total_PS < S_ElementPer[1])
                                        {
                                            PS_PPM = (ElementMass[0] + PPM1 * (Total_PS - S_ElementPer[0])) / Total_PS;
                                            TPM = (Total_PPM3 * Total_P - PS_PPM * Total_PS) / (Total_P - Total_PS);

                                        }
                                        else if (Total_PS < S_ElementPer[2])
                                        {
                                            PS_PPM = (ElementMass[0] + ElementMass[1] + PPM2 * (Total_PS - S_ElementPer[1])) / Total_PS;
                                            TPM = (Total_PPM3 * Total_P - PS_PPM * Total_PS) / (Total_P - Total_PS);

                                        }
                                        else
                                        {
                                            PS_PPM = (ElementMass[0] + ElementMass[1] + ElementMass[2] + PPM3 * (Total_PS - S_ElementPer[2])) / Total_PS;
                                            TPM = (Total_PPM3 * Total_P - PS_PPM * Total_PS) / (Total_P - Total_PS);

                                        }

                                        break;
                                    case 5:
                                        if (Total_PS < S_ElementPer[0])
                                        {
                                            PS_PPM = PPM0;
                                            TPM = (QFCA[stageIdx].Total_PPM2 * Total_P - PS_PPM * Total_PS) / (Total_P - Total_PS);

                                        }
                                        else if (Total_PS < S_ElementPer[1])
                                        {
                                            PS_PPM = (ElementMass[0] + PPM1 * (Total_PS - S_ElementPer[0])) / Total_PS;
                                            TPM = (Total_PPM3 * Total_P - PS_PPM * Total_PS) / (Total_P - Total_PS);

                                        }
                                        else if (Total_PS < S_ElementPer[2])
                                        {
                                            PS_PPM = (ElementMass[0] + ElementMass[1] + PPM2 * (Total_PS - S_ElementPer[1])) / Total_PS;
                                            TPM = (Total_PPM3 * Total_P - PS_PPM * Total_PS) / (Total_P - Total_PS);

                                        }
                                        else if (Total_PS < S_ElementPer[3])
                                        {
                                            PS_PPM = (ElementMass[0] + ElementMass[1] + ElementMass[2] + PPM3 * (Total_PS - S_ElementPer[2])) / Total_PS;
                                            TPM = (Total_PPM3 * Total_P - PS_PPM * Total_PS) / (Total_P - Total_PS);

                                        }
                                        else
                                        {
                                            PS_PPM = (ElementMass[0] + ElementMass[1] + ElementMass[2] +
                                                ElementMass[3] + PPM4 * (Total_PS - S_ElementPer[3])) / Total_PS;
                                            TPM = (Total_PPM3 * Total_P - PS_PPM * Total_PS) / (Total_P - Total_PS);

                                        }

                                        break;
                                    case 6:
                                        if (Total_PS < S_ElementPer[0])
                                        {
                                            PS_PPM = PPM0;
                                            TPM = (QFCA[stageIdx].Total_PPM2 * Total_P - PS_PPM * Total_PS) / (Total_P - Total_PS);

                                        }
                                        else if (Total_PS < S_ElementPer[1])
                                        {
                                            PS_PPM = (ElementMass[0] + PPM1 * (Total_PS - S_ElementPer[0])) / Total_PS;
                                            TPM = (Total_PPM3 * Total_P - PS_PPM * Total_PS) / (Total_P - Total_PS);

                                        }
                                        else if (Total_PS < S_ElementPer[2])
                                        {
                                            PS_PPM = (ElementMass[0] + ElementMass[1] + PPM2 * (Total_PS - S_ElementPer[1])) / Total_PS;
                                            TPM = (Total_PPM3 * Total_P - PS_PPM * Total_PS) / (Total_P - Total_PS);

                                        }
                                        else if (Total_PS < S_ElementPer[3])
                                        {
                                            PS_PPM = (ElementMass[0] + ElementMass[1] + ElementMass[2] + PPM3 * (Total_PS - S_ElementPer[2])) / Total_PS;
                                            TPM = (Total_PPM3 * Total_P - PS_PPM * Total_PS) / (Total_P - Total_PS);

                                        }
                                        else if (Total_PS < S_ElementPer[4])
                                        {
                                            PS_PPM = (ElementMass[0] + ElementMass[1] + ElementMass[2] +
                                                ElementMass[3] + PPM4 * (Total_PS - S_ElementPer[3])) / Total_PS;
                                            TPM = (Total_PPM3 * Total_P - PS_PPM * Total_PS) / (Total_P - Total_PS);

                                        }
                                        else
                                        {
                                            PS_PPM = (ElementMass[0] + ElementMass[1]
                                                + ElementMass[2] + ElementMass[3]
                                                + ElementMass[4] + PPM5 * (Total_PS - S_ElementPer[4])) / Total_PS;
                                            TPM = (Total_PPM3 * Total_P - PS_PPM * Total_PS) / (Total_P - Total_PS);

                                        }

                                        break;
                                    case 7:
                                        System.Console.WriteLine("Case 7");
                                        int caseCount = 0;
                                        if (Total_PS < S_ElementPer[0])
                                        {
                                            caseCount = 1;
                                            PS_PPM = PPM0;
                                            TPM = (QFCA[stageIdx].Total_PPM2 * Total_P - PS_PPM * Total_PS) / (Total_P - Total_PS);

                                        }
                                        else if (Total_PS < S_ElementPer[1])
                                        {
                                            caseCount = 2;
                                            PS_PPM = (ElementMass[0] + PPM1 * (Total_PS - S_ElementPer[0])) / Total_PS;
                                            TPM = (Total_PPM3 * Total_P - PS_PPM * Total_PS) / (Total_P - Total_PS);

                                        }
                                        else if (Total_PS < S_ElementPer[2])
                                        {
                                            caseCount = 3;
                                            PS_PPM = (ElementMass[0] + ElementMass[1] + PPM2 * (Total_PS - S_ElementPer[1])) / Total_PS;
                                            TPM = (Total_PPM3 * Total_P - PS_PPM * Total_PS) / (Total_P - Total_PS);

                                        }
                                        else if (Total_PS < S_ElementPer[3])
                                        {
                                            caseCount = 4;
                                            PS_PPM = (ElementMass[0] + ElementMass[1] + ElementMass[2] + PPM3 * (Total_PS - S_ElementPer[2])) / Total_PS;
                                            TPM = (Total_PPM3 * Total_P - PS_PPM * Total_PS) / (Total_P - Total_PS);

                                        }
                                        else if (Total_PS < S_ElementPer[4])
                                        {
                                            caseCount = 5;
                                            PS_PPM = (ElementMass[0] + ElementMass[1] + ElementMass[2] +
                                                ElementMass[3] + PPM4 * (Total_PS - S_ElementPer[3])) / Total_PS;
                                            TPM = (Total_PPM3 * Total_P - PS_PPM * Total_PS) / (Total_P - Total_PS);

                                        }
                                        else if (Total_PS < S_ElementPer[5])
                                        {
                                            caseCount = 6;
                                            PS_PPM = (ElementMass[0] + ElementMass[1]
                                                + ElementMass[2] + ElementMass[3]
                                                + ElementMass[4] + PPM5 * (Total_PS - S_ElementPer[4])) / Total_PS;
                                            TPM = (Total_PPM3 * Total_P - PS_PPM * Total_PS) / (Total_P - Total_PS);

                                        }
                                        else
                                        {
                                            caseCount = 7;
                                            PS_PPM = (ElementMass[0] + ElementMass[1] + ElementMass[2]
                                                + ElementMass[3] + ElementMass[4] + ElementMass[5] + PPM6 * (Total_PS - S_ElementPer[5])) / Total_PS;
                                            TPM = (Total_PPM3 * Total_P - PS_PPM * Total_PS) / (Total_P - Total_PS);

                                        }
                                        System.Console.WriteLine("caseCount : " + caseCount.ToString());

                                        break;


                                    case 8:
                                        if (Total_PS < S_ElementPer[0])
                                        {
                                            PS_PPM = PPM0;
                                            TPM = (QFCA[stageIdx].Total_PPM2 * Total_P - PS_PPM * Total_PS) / (Total_P - Total_PS);

                                        }
                                        else if (Total_PS < S_ElementPer[1])
                                        {
                                            PS_PPM = (ElementMass[0] + PPM1 * (Total_PS - S_ElementPer[0])) / Total_PS;
                                            TPM = (Total_PPM3 * Total_P - PS_PPM * Total_PS) / (Total_P - Total_PS);

                                        }
                                        else if (Total_PS < S_ElementPer[2])
                                        {
                                            PS_PPM = (ElementMass[0] + ElementMass[1] + PPM2 * (Total_PS - S_ElementPer[1])) / Total_PS;
                                            TPM = (Total_PPM3 * Total_P - PS_PPM * Total_PS) / (Total_P - Total_PS);

                                        }
                                        else if (Total_PS < S_ElementPer[3])
                                        {
                                            PS_PPM = (ElementMass[0] + ElementMass[1] + ElementMass[2] + PPM3 * (Total_PS - S_ElementPer[2])) / Total_PS;
                                            TPM = (Total_PPM3 * Total_P - PS_PPM * Total_PS) / (Total_P - Total_PS);

                                        }
                                        else if (Total_PS < S_ElementPer[4])
                                        {
                                            PS_PPM = (ElementMass[0] + ElementMass[1] + ElementMass[2] +
                                                ElementMass[3] + PPM4 * (Total_PS - S_ElementPer[3])) / Total_PS;
                                            TPM = (Total_PPM3 * Total_P - PS_PPM * Total_PS) / (Total_P - Total_PS);

                                        }
                                        else if (Total_PS < S_ElementPer[5])
                                        {
                                            PS_PPM = (ElementMass[0] + ElementMass[1]
                                                + ElementMass[2] + ElementMass[3]
                                                + ElementMass[4] + PPM5 * (Total_PS - S_ElementPer[4])) / Total_PS;
                                            TPM = (Total_PPM3 * Total_P - PS_PPM * Total_PS) / (Total_P - Total_PS);

                                        }
                                        else if (Total_PS < S_ElementPer[6])
                                        {
                                            PS_PPM = (ElementMass[0] + ElementMass[1] + ElementMass[2]
                                                + ElementMass[3] + ElementMass[4] + ElementMass[5] + PPM6 * (Total_PS - S_ElementPer[5])) / Total_PS;
                                            TPM = (Total_PPM3 * Total_P - PS_PPM * Total_PS) / (Total_P - Total_PS);

                                        }
                                        else
                                        {
                                            PS_PPM = (ElementMass[0] + ElementMass[1] + ElementMass[2]
                                                + ElementMass[3] + ElementMass[4] + ElementMass[5] + ElementMass[6] + PPM7 * (Total_PS - S_ElementPer[6])) / Total_PS;
                                            TPM = (Total_PPM3 * Total_P - PS_PPM * Total_PS) / (Total_P - Total_PS);

                                        }

                                        break;
                                }
                                System.Console.WriteLine();
                                System.Console.WriteLine();
                                System.Console.WriteLine("PS_PPM:" + PS_PPM.ToString());
                                System.Console.WriteLine("Total_PPM3:" + TPM.ToString());
                                _Ioncomposition PS_Feed = default(_Ioncomposition);
                                _AdjFeed PS_AdjFeed = default(_AdjFeed);
                                _Ioncomposition PS_Conc = default(_Ioncomposition);
                                _Ioncomposition PS_Per = default(_Ioncomposition);
                                _Ioncomposition PS_Per2 = default(_Ioncomposition);
                                // The split ion calculations here still use the pass feed's f,
                                // Feed_AdjFeed, beta, passbeta, Uncharged and pHppm, together with
                                // this stage's totals.
                                Q_Functions.Ion_calculation2(ref PS_Feed, ref PS_AdjFeed, ref PS_Conc, ref PS_Per,
                                f, Feed_AdjFeed, PS_PPM, QFCA[stageIdx].T_feed_ar, beta, passbeta, QFCA[stageIdx].TotalRec, Uncharged, QFCA[stageIdx].Total_Boron3, QFCA[stageIdx].Total_Fe, QFCA[stageIdx].Total_PO4, QFCA[stageIdx].Total_SiO2, Ion, Molecular_weight, pHppm);
                                Q_Functions.Ion_calculation2(ref PS_Feed, ref PS_AdjFeed, ref PS_Conc, ref PS_Per2,
                                    f, Feed_AdjFeed, TPM, QFCA[stageIdx].T_feed_ar, beta, passbeta, QFCA[stageIdx].TotalRec, Uncharged, QFCA[stageIdx].Total_Boron3, QFCA[stageIdx].Total_Fe, QFCA[stageIdx].Total_PO4, QFCA[stageIdx].Total_SiO2, Ion, Molecular_weight, pHppm);
                                // Later stages overwrite the Per_PS and Per_TotalPPM3 written by
                                // earlier stages, so the last stage that runs the split decides
                                // the stored values.
                                project.passList[passIndex].Per_PS = PS_Per;
                                project.passList[passIndex].Per_TotalPPM3 = PS_Per2;
                            }

                        }
                    }

                    // pH of the stage streams. Stage 0 applies the dosing rules; later stages
                    // derive pH from K1, CO2 and bicarbonate.
                    if (stageIdx == 0)
                    {

                        // With dosing, the stage's Feed pH is Caustic as returned by
                        // Chemical_Dose, and AdjFeed and Conc take the dosed pH.
                        if (ph_Target > 0)
                        {
                            // With no carbonate or bicarbonate in f, a pH cannot be derived from
                            // the bicarbonate ratio, so every stream takes pH directly.
                            if (f.CO3 + f.HCO3 == 0)
                            {
                                QFCA[stageIdx].Feed.pH = Caustic;
                                QFCA[stageIdx].AdjFeed.pH = pH;
                                QFCA[stageIdx].Per.pH = pH;
                                System.Console.WriteLine("PH찾기(1) K1:{0}/CO2:{1}/HCO3:{2}", K1, CO2, QFCA[stageIdx].Per.HCO3);
                                QFCA[stageIdx].Conc.pH = pH;
                            }
                            else
                            {
                                QFCA[stageIdx].Feed.pH = Caustic;
                                QFCA[stageIdx].AdjFeed.pH = pH;
                                // Permeate pH = −log10(K1 × CO2_AdjFeed / Per.HCO3). For example,
                                // K1 4.3e-7, CO2 10 and HCO3 5 give −log10(8.6e-7) ≈ 6.07. An HCO3
                                // of 0 gives an infinite ratio.
                                QFCA[stageIdx].Per.pH = -Math.Log10((K1 * project.passList[passIndex].CO2_AdjFeed) / (QFCA[stageIdx].Per.HCO3));
                                System.Console.WriteLine("PH찾기(2) K1:{0}/CO2:{1}/HCO3:{2}", K1, project.passList[passIndex].CO2_AdjFeed, QFCA[stageIdx].Per.HCO3);
                                System.Console.Write("PHFIND(5):" + QFCA[stageIdx].Per.pH.ToString());
                                QFCA[stageIdx].Conc.pH = pH;
                            }
                        }
                        else
                        {
                            // Without dosing, Feed and AdjFeed keep pH, while Per and Conc are
                            // derived from carbon totals when f carries carbonate or bicarbonate.
                            if (f.CO3 + f.HCO3 == 0)
                            {
                                QFCA[stageIdx].Feed.pH = pH;
                                QFCA[stageIdx].AdjFeed.pH = pH;
                                QFCA[stageIdx].Per.pH = pH;
                                System.Console.WriteLine("PH찾기(3) K1:{0}/CO2:{1}/HCO3:{2}", K1, CO2, QFCA[stageIdx].Per.HCO3);
                                QFCA[stageIdx].Conc.pH = pH;
                            }
                            else
                            {
                                QFCA[stageIdx].Feed.pH = pH;
                                // Either branch keeps the adjusted feed at the pass pH.
                                if (QFCA[stageIdx].AdjFeed.CO3 == 0)
                                {
                                    QFCA[stageIdx].AdjFeed.pH = pH;
                                }
                                else
                                {
                                    QFCA[stageIdx].AdjFeed.pH = pH;
                                }

                                if (QFCA[stageIdx].Per.CO3 == 0)
                                {
                                    double T_H = Q_Math.MathPow(10, (-pH));
                                    // This overwrites T_Carbon and CO2 for the pass. The permeate
                                    // carbon is M.HCO3 + M.CO3, and CO2 = MF_.CO2 × T_Carbon ×
                                    // 44.009 × 1000 feeds the permeate pH.
                                    T_Carbon = (M.HCO3 + M.CO3);
                                    CO2 = MF_.CO2 * T_Carbon * 44.009 * 1000;

                                    // Permeate pH from K1, the CO2 just computed and the stage
                                    // permeate HCO3.
                                    QFCA[stageIdx].Per.pH = -Math.Log10((K1 * CO2) / (QFCA[stageIdx].Per.HCO3));
                                    System.Console.WriteLine("PH찾기(4) K1:{0}/CO2:{1}/HCO3:{2}", K1, CO2, QFCA[stageIdx].Per.HCO3);


                                }
                                else
                                {
                                    double T_H = Q_Math.MathPow(10, (-pH));
                                    T_Carbon = (M.HCO3 + M.CO3);
                                    CO2 = MF_.CO2 * T_Carbon * 44.009 * 1000;
                                    QFCA[stageIdx].Per.pH = -Math.Log10((K1 * CO2) / (QFCA[stageIdx].Per.HCO3));
                                    System.Console.WriteLine("PH찾기(5) K1:{0}/CO2:{1}/HCO3:{2}", K1, CO2, QFCA[stageIdx].Per.HCO3);
                                    System.Console.WriteLine("K2:{0}/HCO3:{1}/CO3:{2}", K2, QFCA[stageIdx].Per.HCO3, QFCA[stageIdx].Per.CO3);
                                    System.Console.Write("PHFIND(6):" + QFCA[stageIdx].Per.pH.ToString());
                                }
                                // The concentrate adds T_H × f.HCO3 / K1 / 44.01 / 1000 to the
                                // carbon total before CO2 is computed, so its CO2 is higher than
                                // the permeate's and its pH follows from Conc.HCO3.
                                if (QFCA[stageIdx].Conc.CO3 == 0)
                                {
                                    double T_H = Q_Math.MathPow(10, (-pH));
                                    // T_H is 10^−pH. For example, pH 7 gives 1e-7, so the added
                                    // carbon is 1e-7 × f.HCO3 / K1 / 44.01 / 1000.
                                    T_Carbon = (M.HCO3 + M.CO3 + (T_H * f.HCO3) / K1 / 44.01 / 1000);
                                    CO2 = MF_.CO2 * T_Carbon * 44.009 * 1000;
                                    QFCA[stageIdx].Conc.pH = -Math.Log10((K1 * CO2) / (QFCA[stageIdx].Conc.HCO3));
                                }
                                else
                                {
                                    double T_H = Q_Math.MathPow(10, (-pH));
                                    T_Carbon = (M.HCO3 + M.CO3 + (T_H * f.HCO3) / K1 / 44.01 / 1000);
                                    CO2 = MF_.CO2 * T_Carbon * 44.009 * 1000;
                                    QFCA[stageIdx].Conc.pH = -Math.Log10((K1 * CO2) / (QFCA[stageIdx].Conc.HCO3));
                                }
                                System.Console.WriteLine(string.Format("Per.pH:{0}", QFCA[stageIdx].Per.pH));
                                System.Console.WriteLine(string.Format("Per.pH2:{0}", QFCA[stageIdx].Per.pH2));
                            }

                        }
                    }
                    else
                    {
                        // Later stages check their own adjusted feed for carbonate. Without any,
                        // every stream takes the pass pH.
                        if (QFCA[stageIdx].AdjFeed.CO3 + QFCA[stageIdx].AdjFeed.HCO3 == 0)
                        {
                            QFCA[stageIdx].Feed.pH = pH;
                            QFCA[stageIdx].AdjFeed.pH = pH;
                            QFCA[stageIdx].Per.pH = pH;
                            System.Console.WriteLine("PH찾기(6) K1:{0}/CO2:{1}/HCO3:{2}", K1, CO2, QFCA[stageIdx].Per.HCO3);
                            QFCA[stageIdx].Conc.pH = pH;
                        }
                        else
                        {
                            QFCA[stageIdx].Feed.pH = pH;
                            if (QFCA[stageIdx].AdjFeed.CO3 == 0)
                            {
                                // AdjFeed pH uses whatever CO2 was last written: the concentrate
                                // value from the previous stage's pH block or, for a previous
                                // stage without carbon, the value from the balances.
                                QFCA[stageIdx].AdjFeed.pH = -Math.Log10((K1 * CO2) / (QFCA[stageIdx].AdjFeed.HCO3));
                            }
                            else
                            {
                                QFCA[stageIdx].AdjFeed.pH = -Math.Log10((K1 * CO2) / (QFCA[stageIdx].AdjFeed.HCO3));
                            }

                            // Permeate pH of a later stage uses the permeate carbon total, as on
                            // stage 0.
                            if (QFCA[stageIdx].Per.CO3 == 0)
                            {
                                double T_H = Q_Math.MathPow(10, (-pH));
                                T_Carbon = (M.HCO3 + M.CO3);
                                CO2 = MF_.CO2 * T_Carbon * 44.009 * 1000;
                                QFCA[stageIdx].Per.pH = -Math.Log10((K1 * CO2) / (QFCA[stageIdx].Per.HCO3));
                                QFCA[stageIdx].Per.pH = -Math.Log10((K1 * CO2) / (QFCA[stageIdx].Per.HCO3));
                                System.Console.WriteLine("PH찾기(7) K1:{0}/CO2:{1}/HCO3:{2}", K1, CO2, QFCA[stageIdx].Per.HCO3);
                            }
                            else
                            {
                                double T_H = Q_Math.MathPow(10, (-pH));
                                T_Carbon = (M.HCO3 + M.CO3);
                                CO2 = MF_.CO2 * T_Carbon * 44.009 * 1000;
                                QFCA[stageIdx].Per.pH = -Math.Log10((K1 * CO2) / (QFCA[stageIdx].Per.HCO3));
                                QFCA[stageIdx].Per.pH = -Math.Log10((K1 * CO2) / (QFCA[stageIdx].Per.HCO3));
                                System.Console.WriteLine("PH찾기(8) K1:{0}/CO2:{1}/HCO3:{2}", K1, CO2, QFCA[stageIdx].Per.HCO3);
                                System.Console.WriteLine("K2:{0}/HCO3:{1}/CO3:{2}", K2, QFCA[stageIdx].Per.HCO3, QFCA[stageIdx].Per.CO3);
                                System.Console.Write("PHFIND(7):" + QFCA[stageIdx].Per.pH.ToString());
                            }
                            // The concentrate CO2 again includes the extra T_H term. After this
                            // block, CO2 and T_Carbon hold the last stage's concentrate values,
                            // which the final Per_PS and Per_TotalPPM3 pH use.
                            if (QFCA[stageIdx].Conc.CO3 == 0)
                            {

                                double T_H = Q_Math.MathPow(10, (-pH));
                                T_Carbon = (M.HCO3 + M.CO3 + (T_H * f.HCO3) / K1 / 44.01 / 1000);
                                CO2 = MF_.CO2 * T_Carbon * 44.009 * 1000;
                                QFCA[stageIdx].Conc.pH = -Math.Log10((K1 * CO2) / (QFCA[stageIdx].Conc.HCO3));

                            }
                            else
                            {
                                double T_H = Q_Math.MathPow(10, (-pH));
                                T_Carbon = (M.HCO3 + M.CO3 + (T_H * f.HCO3) / K1 / 44.01 / 1000);
                                CO2 = MF_.CO2 * T_Carbon * 44.009 * 1000;
                                QFCA[stageIdx].Conc.pH = -Math.Log10((K1 * CO2) / (QFCA[stageIdx].Conc.HCO3));
                            }

                        }
                    }
                    System.Console.WriteLine(string.Format("Stage  Index:{0}%%%%%%%%%%%%%%%%%%%%%%%%%%%%%%%%%%", stageIdx.ToString()));
                    System.Console.WriteLine(string.Join(Environment.NewLine, Q_Math.PrintProperties(QFCA[stageIdx].Per)));
                    System.Console.WriteLine(string.Join(Environment.NewLine, Q_Math.PrintProperties(QFCA[stageIdx].Conc)));


                }//stage

                // TOTAL_QP sums the stage Qp values and is only printed.
                double TOTAL_QP = 0;
                foreach (QFlowComposition qfc in QFCA)
                {
                    TOTAL_QP = TOTAL_QP + qfc.Qp;
                }
                System.Console.WriteLine("Tqp:" + TOTAL_QP.ToString());
                

                // Trec_permeate is the recovery computed from the stage data; Qc1_permeate feeds
                // the boost term of the energy calculation.
                Trec_permeate  = getTRec(QFCA);
                // Qc1_permeate is kept from the final iteration only.
                Qc1_permeate = getQc1(QFCA);

                // Err is the gap between the target and computed recovery, divided by pass 0's
                // recovery. For example, 50 target and 48 computed on pass 0 give 0.04, so the
                // next iteration raises the pressure.
                Err = (project.passList[passIndex].Recovery - Trec_permeate) / project.passList[0].Recovery ;

                // A NaN recovery resets Err to 0.1, so the loop keeps going with a fresh upward
                // correction.
                if (double.IsNaN(Err))
                {
                    System.Console.WriteLine("err is NaN");
                    Err = 0.1;
                }


                System.Console.WriteLine("WhileTrec:" + Trec_permeate.ToString());

                if (_이터레이션중감멈춤)
                {
                    if(passIndex > 0)
                        MessageBox.Show("이터레이션 " + loopCount.ToString());
                }
                    

                // The loop also ends on this flag, in addition to convergence.
                if (isMaxIterationError)
                {
                    break;
                }

            } //while
            #endregion
            System.Console.WriteLine(" ");
            System.Console.WriteLine("while ENDED~~~~~~~~~~~~~~~~~~~~~~~~~~~~~ loop count:" + loopCount.ToString());
            System.Console.WriteLine(" ");


            // Total permeate of the pass, ion by ion, including TDS and pH, built from all stages
            // by getIonCompositionPermeate.
            _Ioncomposition TPer = new _Ioncomposition();
            TPer.NH4 = getIonCompositionPermeate(QFCA,IonType.NH4);
            TPer.Na = getIonCompositionPermeate(QFCA,IonType.Na);
            TPer.K = getIonCompositionPermeate(QFCA,IonType.K);
            TPer.Mg = getIonCompositionPermeate(QFCA,IonType.Mg);
            TPer.Ca = getIonCompositionPermeate(QFCA,IonType.Ca);
            TPer.Sr = getIonCompositionPermeate(QFCA,IonType.Sr);
            TPer.Ba = getIonCompositionPermeate(QFCA,IonType.Ba);
            TPer.Fe = getIonCompositionPermeate(QFCA,IonType.Fe);
            TPer.F = getIonCompositionPermeate(QFCA,IonType.F);
            TPer.Cl = getIonCompositionPermeate(QFCA,IonType.Cl);
            TPer.SO4 = getIonCompositionPermeate(QFCA,IonType.SO4);
            TPer.NO3 = getIonCompositionPermeate(QFCA,IonType.NO3);
            TPer.Br = getIonCompositionPermeate(QFCA,IonType.Br);
            TPer.CO3 = getIonCompositionPermeate(QFCA,IonType.CO3);
            TPer.HCO3 = getIonCompositionPermeate(QFCA,IonType.HCO3);
            TPer.B = getIonCompositionPermeate(QFCA,IonType.B);
            TPer.PO4 = getIonCompositionPermeate(QFCA,IonType.PO4);
            TPer.SiO2 = getIonCompositionPermeate(QFCA,IonType.SiO2);
            TPer.TDS = getIonCompositionPermeate(QFCA, IonType.TDS);
            TPer.pH = getIonCompositionPermeate(QFCA, IonType.pH);

            // Split_Per and Split_Con stay empty on pass 0. For later passes, Split_Per takes the
            // previous pass's total permeate, which the simple-split blend reads.
            _Ioncomposition Split_Per = new _Ioncomposition();
            _Ioncomposition Split_Con = new _Ioncomposition();
            if (passIndex > 0)
            {
                try
                {
                    // The last stage's index, used to pick its permeate.
                    int stageIndex = project.passList[passIndex].StageList.Count - 1;
                    System.Console.WriteLine("");
                    System.Console.WriteLine("");
                    System.Console.WriteLine("");
                    System.Console.WriteLine("");
                    System.Console.WriteLine("T_Per simple split 적용전 QFCA[stageIndex].Per");
                    System.Console.WriteLine(string.Join(Environment.NewLine + "\t", Q_Math.PrintProperties(QFCA[stageIndex].Per)));
                    System.Console.WriteLine("before pass TPer");
                    System.Console.WriteLine(string.Join(Environment.NewLine + "\t", Q_Math.PrintProperties(project.passExportList[passIndex - 1].TPer)));

                    Split_Per = project.passExportList[passIndex - 1].TPer;
                    Split_Con = QFCA[stageIndex].Per;

                    System.Console.WriteLine("");
                    System.Console.WriteLine("");
                    System.Console.WriteLine("");

                }
                catch (Exception)
                {
                    // A failure reading the previous pass or last stage shows _moreInformation and
                    // ends the pass before any export.
                    MessageBox.Show(_moreInformation);
                    return;
                }
                
            }


            // Total concentrate composition from all stages, built ion by ion by
            // getIonCompositionConc.
            _Ioncomposition TConc = new _Ioncomposition();
            TConc.NH4 = getIonCompositionConc(QFCA, IonType.NH4);
            TConc.Na = getIonCompositionConc(QFCA,IonType.Na);
            TConc.K = getIonCompositionConc(QFCA,IonType.K);
            TConc.Mg = getIonCompositionConc(QFCA,IonType.Mg);
            TConc.Ca = getIonCompositionConc(QFCA, IonType.Ca);
            TConc.Sr = getIonCompositionConc(QFCA,IonType.Sr);
            TConc.Ba = getIonCompositionConc(QFCA,IonType.Ba);
            TConc.Fe = getIonCompositionConc(QFCA,IonType.Fe);
            TConc.F = getIonCompositionConc(QFCA,IonType.F);
            TConc.Cl = getIonCompositionConc(QFCA,IonType.Cl);
            TConc.SO4 = getIonCompositionConc(QFCA,IonType.SO4);
            TConc.NO3 = getIonCompositionConc(QFCA,IonType.NO3);
            TConc.Br = getIonCompositionConc(QFCA,IonType.Br);
            TConc.CO3 = getIonCompositionConc(QFCA,IonType.CO3);
            TConc.HCO3 = getIonCompositionConc(QFCA,IonType.HCO3);
            TConc.B = getIonCompositionConc(QFCA,IonType.B);
            TConc.PO4 = getIonCompositionConc(QFCA,IonType.PO4);
            TConc.SiO2 = getIonCompositionConc(QFCA,IonType.SiO2);
            TConc.TDS = getIonCompositionConc(QFCA,IonType.TDS);
            // Concentrate pH is taken from the first stage's concentrate rather than combined
            // across stages.
            TConc.pH = QFCA[0].Conc.pH;
            System.Console.WriteLine("TPer------------------------------------------");
            System.Console.WriteLine(string.Join(Environment.NewLine + "\t", Q_Math.PrintProperties(TPer)));
            System.Console.WriteLine("TConc------------------------------------------");
            System.Console.WriteLine(string.Join(Environment.NewLine + "\t", Q_Math.PrintProperties(TConc)));


            // With raw-water blending on pass 0, the permeate pH is recomputed from K1, pass 0's
            // CO2 and the total permeate HCO3.
            if (passIndex == 0 && project.RawWaterBlending > 0)
            {
                TPer.pH = -Math.Log10((K1 * project.passList[0].CO2)
                    / (TPer.HCO3));
            }

            // Scratch compositions for the two blending steps below.
            _Ioncomposition blended_TConc = new _Ioncomposition();
            _Ioncomposition blended_PS_Per = new _Ioncomposition();
            _Ioncomposition blended_PS_TPer = new _Ioncomposition();

            //m.	Simple Split 계산방법: {Pass2 Blended PPM = [(Pass1 Product PPM x Blend Flow) + (Pass2 Product PPM x Pass2 Product Flow)] / (Blend Flow + Pass2 Product Flow)}
            if (passIndex > 0 && project.passList[passIndex - 1].PermeateSplitInfo.Simple > 0 && project.passList[passIndex - 1].PermeateSplitInfo.useBypass == false)
            {
                // Simple split (previous pass, no bypass): part of the previous pass's permeate is
                // mixed into this pass's product by flow.
                double previousPassQp = project.passList[passIndex - 1].PermeateFlow;
                // blended_TConc holds this pass's unblended permeate. Each ion line below reads
                // only its own field before writing it, so the average uses the unblended value.
                blended_TConc = TPer;
                double lastStageTotalProduct = project.passList[passIndex].PermeateFlow;
                double blendFlow = simpleSplit_ratio;

                // Flow-weighted mean. For example, previous Qp 1000 at 20 % gives 200 at NH4 2,
                // and this pass's 800 at NH4 1 gives (400 + 800) / 1000 = 1.2.
                TPer.NH4 =  ( (Split_Per.NH4 * (previousPassQp * blendFlow / 100))
                            + (blended_TConc.NH4 * lastStageTotalProduct) )
                            / ((previousPassQp * blendFlow / 100)+lastStageTotalProduct);

                TPer.Na = ( (Split_Per.Na * previousPassQp * blendFlow/100)
                            + (blended_TConc.Na * lastStageTotalProduct) )
                            /( (previousPassQp*blendFlow/100) + lastStageTotalProduct );

                TPer.K =  ( (Split_Per.K * (previousPassQp * blendFlow / 100))
                            + (blended_TConc.K * lastStageTotalProduct) )
                            / ((previousPassQp * blendFlow / 100) + lastStageTotalProduct);

                TPer.Mg =  ((Split_Per.Mg * (previousPassQp * blendFlow / 100))
                            + (blended_TConc.Mg * lastStageTotalProduct))
                            / ((previousPassQp * blendFlow / 100) + lastStageTotalProduct);

                TPer.Ca = ((Split_Per.Ca * (previousPassQp * blendFlow / 100))
                            + (blended_TConc.Ca * lastStageTotalProduct))
                            / ((previousPassQp * blendFlow / 100) + lastStageTotalProduct);

                TPer.Sr =  ((Split_Per.Sr * (previousPassQp * blendFlow / 100))
                            + (blended_TConc.Sr * lastStageTotalProduct))
                            / ((previousPassQp * blendFlow / 100) + lastStageTotalProduct);

                TPer.Ba = ((Split_Per.Ba * (previousPassQp * blendFlow / 100))
                            + (blended_TConc.Ba * lastStageTotalProduct))
                            / ((previousPassQp * blendFlow / 100) + lastStageTotalProduct);

                TPer.Fe = ((Split_Per.Fe * (previousPassQp * blendFlow / 100))
                            + (blended_TConc.Fe * lastStageTotalProduct))
                            / ((previousPassQp * blendFlow / 100) + lastStageTotalProduct);

                TPer.F = ((Split_Per.F * (previousPassQp * blendFlow / 100))
                            + (blended_TConc.F * lastStageTotalProduct))
                            / ((previousPassQp * blendFlow / 100) + lastStageTotalProduct);

                TPer.Cl =   ((Split_Per.Cl * (previousPassQp * blendFlow / 100))
                            + (blended_TConc.Cl * lastStageTotalProduct))
                            / ((previousPassQp * blendFlow / 100) + lastStageTotalProduct);

                TPer.SO4 =  ((Split_Per.SO4 * (previousPassQp * blendFlow / 100))
                            + (blended_TConc.SO4 * lastStageTotalProduct))
                            / ((previousPassQp * blendFlow / 100) + lastStageTotalProduct);

                TPer.NO3 = ((Split_Per.NO3 * (previousPassQp * blendFlow / 100))
                            + (blended_TConc.NO3 * lastStageTotalProduct))
                            / ((previousPassQp * blendFlow / 100) + lastStageTotalProduct);

                TPer.Br =  ((Split_Per.Br * (previousPassQp * blendFlow / 100))
                            + (blended_TConc.Br * lastStageTotalProduct))
                            / ((previousPassQp * blendFlow / 100) + lastStageTotalProduct);

                TPer.CO3 = ((Split_Per.CO3 * (previousPassQp * blendFlow / 100))
                            + (blended_TConc.CO3 * lastStageTotalProduct))
                            / ((previousPassQp * blendFlow / 100) + lastStageTotalProduct);

                TPer.HCO3 = ((Split_Per.HCO3 * (previousPassQp * blendFlow / 100))
                            + (blended_TConc.HCO3 * lastStageTotalProduct))
                            / ((previousPassQp * blendFlow / 100) + lastStageTotalProduct);

                TPer.B = ((Split_Per.B * (previousPassQp * blendFlow / 100))
                            + (blended_TConc.B * lastStageTotalProduct))
                            / ((previousPassQp * blendFlow / 100) + lastStageTotalProduct);

                TPer.PO4 = ((Split_Per.PO4 * (previousPassQp * blendFlow / 100))
                            + (blended_TConc.PO4 * lastStageTotalProduct))
                            / ((previousPassQp * blendFlow / 100) + lastStageTotalProduct);

                TPer.SiO2 = ((Split_Per.SiO2 * (previousPassQp * blendFlow / 100))
                            + (blended_TConc.SiO2 * lastStageTotalProduct))
                            / ((previousPassQp * blendFlow / 100) + lastStageTotalProduct);

                TPer.TDS = ((Split_Per.TDS * (previousPassQp * blendFlow / 100))
                            + (blended_TConc.TDS * lastStageTotalProduct))
                            / ((previousPassQp * blendFlow / 100) + lastStageTotalProduct);

                // pH is blended as a flow-weighted mean of the two pH values, like the ion
                // concentrations.
                TPer.pH = ((Split_Per.pH * (previousPassQp * blendFlow / 100))
                            + (blended_TConc.pH * lastStageTotalProduct))
                            / ((previousPassQp * blendFlow / 100) + lastStageTotalProduct);

                System.Console.WriteLine("split 이 합쳐진 TPer-----");
                
               
           
                System.Console.WriteLine();
                System.Console.WriteLine();
                // The concentrate blend weights the previous pass's concentrate flow against this
                // pass's Total_C.
                double Previous_Conc = project.passList[passIndex - 1].ConcentrateFlow;
                double current_Conc = Total_C;
                _Ioncomposition Split_Conc = project.passExportList[passIndex - 1].TConc;
                _Ioncomposition Current_Conc = TConc;
                // For example, previous concentrate 500 at 40 ppm and this pass's 200 at 10 ppm
                // give (20000 + 2000) / 700 ≈ 31.4. Each line reads its own field before writing
                // it.
                TConc.NH4 = ((Split_Conc.NH4 * Previous_Conc) + (Current_Conc.NH4 * current_Conc)) / (Previous_Conc + current_Conc);
                TConc.Na = ((Split_Conc.Na * Previous_Conc)+(Current_Conc.Na * current_Conc)) / (Previous_Conc + current_Conc);
                TConc.K = ((Split_Conc.K * Previous_Conc) + (Current_Conc.K * current_Conc)) / (Previous_Conc + current_Conc);
                TConc.Mg = ((Split_Conc.Mg * Previous_Conc)+(Current_Conc.Mg * current_Conc)) / (Previous_Conc + current_Conc);
                TConc.Ca = ((Split_Conc.Ca * Previous_Conc)+(Current_Conc.Ca * current_Conc)) / (Previous_Conc + current_Conc);
                TConc.Sr = ((Split_Conc.Sr * Previous_Conc)+(Current_Conc.Sr * current_Conc)) / (Previous_Conc + current_Conc);
                TConc.Ba = ((Split_Conc.Ba * Previous_Conc)+(Current_Conc.Ba * current_Conc)) / (Previous_Conc + current_Conc);
                TConc.Fe = ((Split_Conc.Fe * Previous_Conc)+(Current_Conc.Fe * current_Conc)) / (Previous_Conc + current_Conc);
                TConc.F = ((Split_Conc.F * Previous_Conc)+(Current_Conc.F * current_Conc)) / (Previous_Conc + current_Conc);
                TConc.Cl = ((Split_Conc.Cl * Previous_Conc)+(Current_Conc.Cl * current_Conc)) / (Previous_Conc + current_Conc);
                TConc.SO4 = ((Split_Conc.SO4 * Previous_Conc)+(Current_Conc.SO4 * current_Conc)) / (Previous_Conc + current_Conc);
                TConc.NO3 = ((Split_Conc.NO3 * Previous_Conc)+(Current_Conc.NO3 * current_Conc)) / (Previous_Conc + current_Conc);
                TConc.Br = ((Split_Conc.Br * Previous_Conc)+(Current_Conc.Br * current_Conc)) / (Previous_Conc + current_Conc);
                TConc.CO3 = ((Split_Conc.CO3 * Previous_Conc)+(Current_Conc.CO3 * current_Conc)) / (Previous_Conc + current_Conc);
                TConc.HCO3 = ((Split_Conc.HCO3 * Previous_Conc)+(Current_Conc.HCO3 * current_Conc)) / (Previous_Conc + current_Conc);
                TConc.B = ((Split_Conc.B * Previous_Conc)+(Current_Conc.B * current_Conc)) / (Previous_Conc + current_Conc);
                TConc.PO4 = ((Split_Conc.PO4 * Previous_Conc)+(Current_Conc.PO4 * current_Conc)) / (Previous_Conc + current_Conc);
                TConc.SiO2 = ((Split_Conc.SiO2 * Previous_Conc)+(Current_Conc.SiO2 * current_Conc)) / (Previous_Conc + current_Conc);
                TConc.TDS = ((Split_Conc.TDS * Previous_Conc)+(Current_Conc.TDS * current_Conc))  / (Previous_Conc + current_Conc);
              
                System.Console.WriteLine("split 이 합쳐진 TConc-----");
                System.Console.WriteLine(string.Join(Environment.NewLine + "\t", Q_Math.PrintProperties(TConc)));
                System.Console.WriteLine();
                System.Console.WriteLine();




                System.Console.WriteLine(string.Format("^^^ K1:{0}/ project.passList[passIndex - 1].CO2:{1}/TPer.HCO3:{2}"
                   
                    , K1
                    ,project.passList[passIndex - 1].CO2
                    ,TPer.HCO3
                    ));

                // After blending, the permeate's pH2 and the concentrate pH come from the K2 ratio
                // of bicarbonate to carbonate. A CO3 of 0 makes the ratio infinite.
                TPer.pH2 = -Math.Log10((K2 * TPer.HCO3) / (TPer.CO3));
                TConc.pH = -Math.Log10((K2 * TConc.HCO3) / (TConc.CO3));

                System.Console.WriteLine(string.Format("K1:{0}", K1));
                System.Console.WriteLine(string.Format("K2:{0}", K2));
                System.Console.WriteLine(string.Format("before CO2:{0}", project.passList[passIndex-1].CO2));
                System.Console.WriteLine(string.Format("TPer.HCO3:{0}", TPer.HCO3));
                System.Console.WriteLine(string.Format("TPer.CO3:{0}", TPer.CO3));
                System.Console.WriteLine(string.Format("TConc.HCO3:{0}", TConc.HCO3));
                System.Console.WriteLine(string.Format("TConc.CO3:{0}", TConc.CO3));
                System.Console.WriteLine(string.Format("TPer.pH:{0}", TPer.pH));
                System.Console.WriteLine(string.Format("TPer.pH2:{0}", TPer.pH2));
                System.Console.WriteLine(string.Format("TConc.pH:{0}", TConc.pH));
            }

            //pass PS 연산최종---
            if (passIndex > 0 && project.passList[passIndex - 1].PermeateSplitInfo.Partial > 0 && project.passList[passIndex - 1].PermeateSplitInfo.useBypass == false)
            {
                _ = project.passList[passIndex - 1].PermeateFlow;
                // Total_PS here is this pass's total permeate, weighted against the previous
                // pass's feed-end split flow.
                double Total_PS = Total_P;

                double Partial = 0;
                // The split flow is a percent of the previous pass's permeate or an absolute flow,
                // as set on that pass. For example, 30 % of 1000 gives 300.
                if (project.passList[passIndex - 1].PermeateSplitInfo.PartialValueType == ValueType.percent)
                {
                    Partial = project.passList[passIndex - 1].PermeateFlow * (project.passList[passIndex - 1].PermeateSplitInfo.Partial / 100);
                }
                else
                {
                    Partial = project.passList[passIndex - 1].PermeateSplitInfo.Partial;

                }
                // blended_PS_Per is the feed-end permeate stored by the previous pass. It is mixed
                // into this pass's total permeate, after any simple-split blend.
                blended_PS_Per = project.passList[passIndex - 1].Per_PS;
                blended_PS_TPer = TPer;


                // For example, split 300 at NH4 0.5 and this pass's 700 at 1.5 give (150 + 1050) /
                // 1000 = 1.2. pH is averaged the same way.
                TPer.NH4 = ((blended_PS_Per.NH4 * Partial) + (blended_PS_TPer.NH4 * Total_PS)) / (Partial + Total_PS);
                TPer.Na = ((blended_PS_Per.Na * Partial) + (blended_PS_TPer.Na * Total_PS)) / (Partial + Total_PS);
                TPer.K = ((blended_PS_Per.K * Partial) + (blended_PS_TPer.K * Total_PS)) / (Partial + Total_PS);
                TPer.Mg = ((blended_PS_Per.Mg * Partial) + (blended_PS_TPer.Mg * Total_PS)) / (Partial + Total_PS);
                TPer.Ca = ((blended_PS_Per.Ca * Partial) + (blended_PS_TPer.Ca * Total_PS)) / (Partial + Total_PS);
                TPer.Sr = ((blended_PS_Per.Sr * Partial) + (blended_PS_TPer.Sr * Total_PS)) / (Partial + Total_PS);
                TPer.Ba = ((blended_PS_Per.Ba * Partial) + (blended_PS_TPer.Ba * Total_PS)) / (Partial + Total_PS);
                TPer.Fe = ((blended_PS_Per.Fe * Partial) + (blended_PS_TPer.Fe * Total_PS)) / (Partial + Total_PS);
                TPer.F = ((blended_PS_Per.F * Partial) + (blended_PS_TPer.F * Total_PS)) / (Partial + Total_PS);
                TPer.Cl = ((blended_PS_Per.Cl * Partial) + (blended_PS_TPer.Cl * Total_PS)) / (Partial + Total_PS);
                TPer.SO4 = ((blended_PS_Per.SO4 * Partial) + (blended_PS_TPer.SO4 * Total_PS)) / (Partial + Total_PS);
                TPer.NO3 = ((blended_PS_Per.NO3 * Partial) + (blended_PS_TPer.NO3 * Total_PS)) / (Partial + Total_PS);
                TPer.Br = ((blended_PS_Per.Br * Partial) + (blended_PS_TPer.Br * Total_PS)) / (Partial + Total_PS);
                TPer.CO3 = ((blended_PS_Per.CO3 * Partial) + (blended_PS_TPer.CO3 * Total_PS)) / (Partial + Total_PS);
                TPer.HCO3 = ((blended_PS_Per.HCO3 * Partial) + (blended_PS_TPer.HCO3 * Total_PS)) / (Partial + Total_PS);
                TPer.B = ((blended_PS_Per.B * Partial) + (blended_PS_TPer.B * Total_PS)) / (Partial + Total_PS);
                TPer.PO4 = ((blended_PS_Per.PO4 * Partial) + (blended_PS_TPer.PO4 * Total_PS)) / (Partial + Total_PS);
                TPer.SiO2 = ((blended_PS_Per.SiO2 * Partial) + (blended_PS_TPer.SiO2 * Total_PS)) / (Partial + Total_PS);
                TPer.TDS = ((blended_PS_Per.TDS * Partial) + (blended_PS_TPer.TDS * Total_PS)) / (Partial + Total_PS);
                TPer.pH = ((blended_PS_Per.pH * Partial) + (blended_PS_TPer.pH * Total_PS)) / (Partial + Total_PS);
                
            }

            // A concentrate value from the last stage's concentrate TDS, temperature and os_c. It
            // is reported as the concentrate osmotic pressure.
            double energy_cons = 1.8 * (((double)QFCA[QFCA.Length - 1].Conc.TDS) / 55850) * 0.0821 * ((273 + T) * 14.7) * os_c;
            // Pump efficiency in percent; the energy terms divide by it / 100.
            double P_eff = (double)project.energyEfficiency.PumpEfficiency ; // LIMIT1210 =L10

            // Energy terms: ERD2_P2 is the feed pump, ERD3_P2 the boost, ERD8_P2 the device
            // recovery and ERD4_P2 the net specific energy.
            double ERD2_P2 = 0;
            double ERD3_P2 = 0;
            double ERD4_P2 = 0;
            double ERD5_P2 = 0;
            double ERD6_P2 = 0;
            double ERD7_P2 = 0;
            double ERD8_P2 = 0;
            double FP0_end = 0;
            double FP2_end = 0;

            //LIMIT1217  ERD6( wide(7) 로 커버됨)
            if (ERD1_P2 == 1)  // no ERD
            {
                // FP0_end is stage 0's last-row FP value in column 0. FP2_end is the last stage's
                // last-row FP value in column _No.M. Both are stored on the pass below.
                FP0_end = QFCA[0].FP[QFCA[0].FP.GetLength(0) - 1, 0];
                FP2_end = QFCA[QFCA.Length - 1].FP[QFCA[QFCA.Length - 1].FP.GetLength(0) - 1, QFCA[QFCA.Length - 1]._No.M];
                // Feed-pump term. For example, FP0_end 200, Rec 50 and efficiency 80 give 200 /
                // 0.5 / 137.95 / 0.8 ≈ 3.62.
                ERD2_P2 = FP0_end / (Rec / 100) / 137.95 / (P_eff / 100);
                // Boost term: Qc1_permeate × boostPressurePSI / efficiency / Total_P × 7.25e-3. It
                // is 0 when the last boost pressure is 0.
                ERD3_P2 = (Qc1_permeate * boostPressurePSI) / (P_eff / 100) / Total_P * 7.25 * Q_Math.MathPow(10, (-3));
                ERD4_P2 = ERD2_P2 + ERD3_P2;
            }

            else if (ERD1_P2 == 2) //Converte with PX
            {
                // The isobaric device uses its high-pressure differential and leakage. ERD7_P2 is
                // the share not leaked, for example 100 − 2 = 98.
                ERD5_P2 = project.ERD.isobaric_HPDifferential;
                ERD6_P2 = project.ERD.isobaric_Leakage;
                ERD7_P2 = 100 - ERD6_P2;
                FP0_end = QFCA[0].FP[QFCA[0].FP.GetLength(0) - 1, 0];
                FP2_end = QFCA[QFCA.Length - 1].FP[QFCA[QFCA.Length - 1].FP.GetLength(0) - 1, QFCA[QFCA.Length - 1]._No.M];
                ERD2_P2 = FP0_end / (Rec / 100) / 137.95 / (P_eff / 100);
                ERD3_P2 = (Qc1_permeate * boostPressurePSI) / (P_eff / 100) / Total_P * 7.25 * Q_Math.MathPow(10, (-3));
                // Recovered energy: (FP2_end − differential) × (1 / recovery − 1) / 137.95 ×
                // non-leaked share. For example, (180 − 10) × 1 / 137.95 × 0.98 ≈ 1.21 at 50 %
                // recovery.
                ERD8_P2 = (FP2_end - ERD5_P2) * ((1 / (Rec / 100)) - 1) / 137.95 * (ERD7_P2 / 100);
                ERD4_P2 = ERD2_P2 + ERD3_P2 - ERD8_P2;

                System.Console.WriteLine("FP_end_1:{0}/Rec:{1}/Pump_eff:{2}", FP0_end, Rec, P_eff);
                System.Console.WriteLine("{0}/{1}/{2}/{3}", ERD2_P2, ERD3_P2, ERD8_P2, ERD4_P2);
            }
            else//Turbo Charger
            {
                // The turbocharger uses the same net formula, with exhaust pressure and turbo
                // efficiency in place of differential and leakage.
                FP0_end = QFCA[0].FP[QFCA[0].FP.GetLength(0) - 1, 0];
                FP2_end = QFCA[QFCA.Length - 1].FP[QFCA[QFCA.Length - 1].FP.GetLength(0) - 1, QFCA[QFCA.Length - 1]._No.M];
                ERD5_P2 = project.ERD.turboCharger_ExhaustPressure;
                ERD7_P2 = project.ERD.turboCharger_TurboEfficiency;
                // Turbo_P is the last stage's Qp share of Total_F times the pressure above exhaust
                // times efficiency. It is only printed.
                Turbo_P = (QFCA[QFCA.Length - 1].Qp / Total_F) * (QFCA[QFCA.Length - 1].FP[QFCA[QFCA.Length - 1].FP.GetLength(0) - 1, QFCA[QFCA.Length - 1]._No.M]-ERD5_P2) * (ERD7_P2 / 100);
                ERD2_P2 = FP0_end / (Rec / 100) / 137.95 / (P_eff / 100);
                ERD3_P2 = (Qc1_permeate * boostPressurePSI) / (P_eff / 100) / Total_P * 7.25 * Q_Math.MathPow(10, (-3));
                ERD8_P2 = (FP2_end - ERD5_P2) * ((1 / (Rec / 100)) - 1) / 137.95 * (ERD7_P2 / 100);
                ERD4_P2 = ERD2_P2 + ERD3_P2 - ERD8_P2;

                System.Console.WriteLine("FP_end_1:{0}/Rec:{1}/Pump_eff:{2}", FP0_end, Rec, P_eff);
                System.Console.WriteLine("{0}/{1}/{2}/{3}", ERD2_P2, ERD3_P2, ERD8_P2, ERD4_P2);
                
            }
            // End pressures of the first and last stages are kept on the pass.
            project.passList[passIndex].FP_end_1 = FP0_end;
            project.passList[passIndex].FP_end_end = FP2_end;
            System.Console.WriteLine("ERD_TYPE:" + ERD1_P2.ToString());
            System.Console.WriteLine("Turbo_P:" + Turbo_P.ToString());
            System.Console.WriteLine("Energy_consumption:" + ERD4_P2.ToString());




            //LIMIT1210 L61~L70 Net_driving_P & SNDP
            foreach (QFlowComposition qfc in QFCA)
            {
                // TNDP holds flux × net driving pressure for each element, from the last rows of
                // Flux and NDP.
                double[] TNDP = new double[qfc._No.M];
                Q_Math.printArray(qfc.Flux, qfc.Flux.GetLength(0), qfc.Flux.GetLength(1) - 1);
                for (int i = 0; i < qfc._No.M; i++)
                {
                    TNDP[i] = qfc.Flux[qfc.Flux.GetLength(0) - 1, i] * qfc.NDP[qfc.NDP.GetLength(0) - 1, i];
                }
                // SNDP is Q_Math.Mean of those products. NNDP_double divides it by Q_Math.Mean of
                // the last flux row, which gives an NDP weighted by flux.
                qfc.SNDP = Q_Math.Mean(TNDP);
                qfc.NNDP_double = qfc.SNDP / Q_Math.Mean(qfc.Flux, qfc.Flux.GetLength(0) - 1, qfc._No.M);
            }


            _S_Conc tsc = default(_S_Conc);
            _S_AdjFeed tsa = default(_S_AdjFeed);
            _Ioncomposition TLastConc = new _Ioncomposition();
            // A deep copy, so setting its pH does not change the last stage's stored concentrate.
            TLastConc = DeepCopy<_Ioncomposition>(QFCA[QFCA.Length - 1].Conc);
            TLastConc.pH = QFCA[0].Conc.pH;  //원수의 C5.sol을 위해서 pH를 원수로 설정한다.
            // Scaling indices for the adjusted feed and the last concentrate are written to tsa
            // and tsc. The report and the export read both.
            Q_Functions.Solubility(ref tsa, ref tsc,
               QFCA[0].AdjFeed, Molecular_weight, Charge, T,
               Feed, TLastConc, pH);

            List<string> FinalList = new List<string>();
            System.Console.WriteLine("~~~~~Ion :" + Ion.ToString());
            
            // The stage array becomes the pass's flow data; results written to QFCA after this are
            // visible through the export.
            project.passExportList[passIndex].QFlowDataList = QFCA;
            // The caller gets the first stage's adjusted feed.
            refAdjFeed = QFCA[0].AdjFeed; 

            // TPer is exported here, so getCO2 reads the blended permeate, and the raw-water step
            // below can replace it.
            project.passExportList[passIndex].TPer = TPer;
            // Permeate CO2 from the exported permeate at its own pH, using the pass mixing factor
            // and 천연alk.
            project.passList[passIndex].CO2_Permeate = getCO2(project.passExportList[passIndex].TPer,Mixing_factor, Molecular_weight, Charge,T, project.passExportList[passIndex].TPer.pH, 천연alk);

            // Raw-water blending applies only on pass 0 and only when LOOPCount equals
            // DefaultLoopCount.
            if (passIndex == 0 && project.RawWaterBlending > 0 && LOOPCount == DefaultLoopCount)
            {
                // The blend adds RawWaterBlending of raw feed to the permeate flow Total_P.
                double Total_f_b = project.RawWaterBlending;
                double Total_P2 = Total_P + Total_f_b;

                _Ioncomposition cTper = new _Ioncomposition();
                // Flow-weighted mix of permeate and raw water. For example, Cl 10 in 900 of
                // permeate plus 1000 in 100 of raw feed gives (9000 + 100000) / 1000 = 109.
                cTper.NH4 = ((project.passExportList[passIndex].TPer.NH4 * Total_P) + (project.FeedWaterSource.WaterType.NH4.ppm * Total_f_b)) / (Total_P2);
                cTper.Na = ((project.passExportList[passIndex].TPer.Na * Total_P) + (project.FeedWaterSource.WaterType.Na.ppm * Total_f_b)) / (Total_P2);
                cTper.K = ((project.passExportList[passIndex].TPer.K * Total_P) + (project.FeedWaterSource.WaterType.K.ppm * Total_f_b)) / (Total_P2);
                cTper.Mg = ((project.passExportList[passIndex].TPer.Mg * Total_P) + (project.FeedWaterSource.WaterType.Mg.ppm * Total_f_b)) / (Total_P2);
                cTper.Ca = ((project.passExportList[passIndex].TPer.Ca * Total_P) + (project.FeedWaterSource.WaterType.Ca.ppm * Total_f_b)) / (Total_P2);
                cTper.Sr = ((project.passExportList[passIndex].TPer.Sr * Total_P) + (project.FeedWaterSource.WaterType.Sr.ppm * Total_f_b)) / (Total_P2);
                cTper.Ba = ((project.passExportList[passIndex].TPer.Ba * Total_P) + (project.FeedWaterSource.WaterType.Ba.ppm * Total_f_b)) / (Total_P2);
                cTper.Fe = ((project.passExportList[passIndex].TPer.Fe * Total_P) + (project.FeedWaterSource.WaterType.Fe.ppm * Total_f_b)) / (Total_P2);
                cTper.F = ((project.passExportList[passIndex].TPer.F * Total_P) + (project.FeedWaterSource.WaterType.F.ppm * Total_f_b)) / (Total_P2);
                cTper.Cl = ((project.passExportList[passIndex].TPer.Cl * Total_P) + (project.FeedWaterSource.WaterType.Cl.ppm * Total_f_b)) / (Total_P2);

                System.Console.WriteLine(string.Format("TPER:{0}/Total_P:{1}/FeedCl:{2}/Total_f_b:{3}/Total_P2:{4}",
                    project.passExportList[passIndex].TPer.Cl,
                    Total_P,
                    QFCA[0].Feed.Cl,
                    Total_f_b,
                    Total_P2));
                cTper.SO4 = ((project.passExportList[passIndex].TPer.SO4 * Total_P) + (project.FeedWaterSource.WaterType.SO4.ppm * Total_f_b)) / (Total_P2);
                cTper.NO3 = ((project.passExportList[passIndex].TPer.NO3 * Total_P) + (project.FeedWaterSource.WaterType.NO3.ppm * Total_f_b)) / (Total_P2);
                cTper.Br = ((project.passExportList[passIndex].TPer.Br * Total_P) + (project.FeedWaterSource.WaterType.Br.ppm * Total_f_b)) / (Total_P2);
                cTper.CO3 = ((project.passExportList[passIndex].TPer.CO3 * Total_P) + (project.FeedWaterSource.WaterType.CO3.ppm * Total_f_b)) / (Total_P2);
                cTper.HCO3 = ((project.passExportList[passIndex].TPer.HCO3 * Total_P) + (project.FeedWaterSource.WaterType.HCO3.ppm * Total_f_b)) / (Total_P2);
                cTper.B = ((project.passExportList[passIndex].TPer.B * Total_P) + (project.FeedWaterSource.WaterType.B.ppm * Total_f_b)) / (Total_P2);
                cTper.PO4 = ((project.passExportList[passIndex].TPer.PO4 * Total_P) + (project.FeedWaterSource.WaterType.PO4.ppm * Total_f_b)) / (Total_P2);
                cTper.SiO2 = ((project.passExportList[passIndex].TPer.SiO2 * Total_P) + (project.FeedWaterSource.WaterType.SiO2.ppm * Total_f_b)) / (Total_P2);
                // TDS of the blend is recomputed from its ions by Q_Functions.GetTDS instead of
                // being blended.
                cTper.TDS = Q_Functions.GetTDS(cTper);
                project.passExportList[passIndex].TPer = cTper;

                TPer = cTper;
                // The blended permeate's pH comes from K1, pass 0's CO2 and the blended HCO3.
                TPer.pH = -Math.Log10((K1 * project.passList[0].CO2)/
                      (TPer.HCO3));
            }

            double avgB = 0;
            double diffAVG = 0;
            // The old B and NH4 values of both split permeates are kept, so the amount removed by
            // rescaling can be taken off their TDS.
            double oldBTPer = project.passList[passIndex].Per_PS.B;
            double newBTPer = project.passList[passIndex].Per_TotalPPM3.B;
            double oldNH4 = project.passList[passIndex].Per_PS.NH4;
            double newNH4 = project.passList[passIndex].Per_TotalPPM3.NH4;

            // B and NH4 scale by the split's TDS over the total permeate TDS. For example, TDS 8
            // over 10 turns B 0.5 into 0.4. A total permeate TDS of 0 gives an infinite or NaN
            // result.
            project.passList[passIndex].Per_PS.B = project.passList[passIndex].Per_PS.TDS / TPer.TDS * project.passList[passIndex].Per_PS.B;
            project.passList[passIndex].Per_TotalPPM3.B = project.passList[passIndex].Per_TotalPPM3.TDS / TPer.TDS * project.passList[passIndex].Per_TotalPPM3.B;

            project.passList[passIndex].Per_PS.NH4 = project.passList[passIndex].Per_PS.TDS / TPer.TDS * project.passList[passIndex].Per_PS.NH4;
            project.passList[passIndex].Per_TotalPPM3.NH4 = project.passList[passIndex].Per_TotalPPM3.TDS / TPer.TDS * project.passList[passIndex].Per_TotalPPM3.NH4;


            // avgB totals what B and NH4 lost in Per_PS. For example, 0.1 from B and 0.05 from NH4
            // give 0.15.
            avgB = oldBTPer - project.passList[passIndex].Per_PS.B;
            avgB = avgB + (oldNH4 - project.passList[passIndex].Per_PS.NH4);

            diffAVG = newBTPer - project.passList[passIndex].Per_TotalPPM3.B ;
            diffAVG = diffAVG + (newNH4 - project.passList[passIndex].Per_TotalPPM3.NH4);

            // Each split TDS is lowered by what its B and NH4 lost, so it stays consistent with
            // the rescaled ions, for example 8 − 0.15 = 7.85.
            project.passList[passIndex].Per_PS.TDS = project.passList[passIndex].Per_PS.TDS - avgB;
            project.passList[passIndex].Per_TotalPPM3.TDS = project.passList[passIndex].Per_TotalPPM3.TDS - diffAVG;

            // finTest is false here, so the final NDP check below always runs.
            bool finTest = false;            
            // Every branch sets the split pH as −log10(K1 × CO2 / HCO3), with CO2 as last written
            // in the stage loop.
            if (project.passList[passIndex].Per_PS.CO3 < 0.1)
            {
                project.passList[passIndex].Per_PS.pH = -Math.Log10((K1 * CO2)
                       /(project.passList[passIndex].Per_PS.HCO3));
            }
            else if(finTest == true)
            {
                project.passList[passIndex].Per_PS.pH = -Math.Log10((K1 * CO2)
                       / (project.passList[passIndex].Per_PS.HCO3));
            }
            else
            {
                project.passList[passIndex].Per_PS.pH = -Math.Log10((K1 * CO2)
                       / (project.passList[passIndex].Per_PS.HCO3));
            }

            // The remaining split permeate gets its pH by the same formula.
            if (project.passList[passIndex].Per_TotalPPM3.CO3 < 0.1)
            {
                project.passList[passIndex].Per_TotalPPM3.pH = -Math.Log10((K1 * CO2)
                       / (project.passList[passIndex].Per_TotalPPM3.HCO3));
            }
            else if (finTest == true)
            {
                project.passList[passIndex].Per_TotalPPM3.pH = -Math.Log10((K1 * CO2)
                       / (project.passList[passIndex].Per_TotalPPM3.HCO3));
            }
            else
            {
                project.passList[passIndex].Per_TotalPPM3.pH = -Math.Log10((K1 * CO2)
                       / (project.passList[passIndex].Per_TotalPPM3.HCO3));
            }

            // FinalList builds the text report that is printed to the console; each figure that
            // matters is also written to the pass export beside it.
            FinalList.Add(String.Format("Project Name = 코드없음"));
            FinalList.Add(String.Format("Company Name = 코드없음"));
            FinalList.Add(String.Format("User Name = 코드없음"));
            FinalList.Add(String.Format("Water Type = 코드없음"));
            FinalList.Add(String.Format("Flux Loss per year = {0} [%]", Flux_decline));
            FinalList.Add(String.Format("Approved By = 코드없음"));
            FinalList.Add(String.Format("Membrane age = {0} [%]", Y));
            FinalList.Add(String.Format("Safety Factor = {0} [%]", SF));
            FinalList.Add(String.Format("Salt Passage Increase = {0} [%]", Pass_increase));
            FinalList.Add(String.Format("Pass 1"));
            FinalList.Add(String.Format("Permeate Flow = {0} [GPD]", Total_P));
            // Flows exported are the requested pass flows; the recovery exported below is the
            // converged value.
            project.passExportList[passIndex].PermeateFlow_gpd= Total_P;
            FinalList.Add(String.Format("Feed Flow = {0} [GPD]", Total_F));
            project.passExportList[passIndex].FeedFlow_gpd = Total_F;
            FinalList.Add(String.Format("Concentrate Flow = {0} [GPD]", Total_C));
            project.passExportList[passIndex].ConcentrateFlow_gpd = Total_C;
            // The reported recovery is Trec_permeate from the final iteration, which differs from
            // Rec by the convergence tolerance.
            FinalList.Add(String.Format("Recovery = {0} [%]", Trec_permeate));
            project.passExportList[passIndex].Recovery = Trec_permeate;
            // Element count over all stages, computed once for the report and again for the
            // export.
            FinalList.Add(String.Format("Number of Elements = {0} ",getNumberOfElementsCount(QFCA)));
            project.passExportList[passIndex].numberOfElementsCount = getNumberOfElementsCount(QFCA);
            FinalList.Add(String.Format("ERD Type = {0} [1=None, 2=PX, 3=Turbo]",ERD1_P2));
            // Chemical dosing reports Dose_SBS when a pH target is set and 0 otherwise.
            if (ph_Target > 0)
            {
                FinalList.Add(String.Format("Chemical Dosing= {0} [mg/L]",Dose_SBS));
                project.passExportList[passIndex].ChemicalDosing = Dose_SBS;
            }
            else
            {
                FinalList.Add(String.Format("Chemical Dosing= {0} [mg/L]", 0));
                project.passExportList[passIndex].ChemicalDosing = 0;
            }
            
                
            if (ph_Target > 0)
                FinalList.Add(String.Format("Chemical= {0} [1=HCl, 2=H2SO4, 3=NaOH]", Chemical_Type));
            else
                FinalList.Add(String.Format("Chemical= None"));

            // The per-stage flux list is cleared before refilling, so repeated runs of the same
            // pass do not add up.
            project.passExportList[passIndex].stageAverageFluxList.Clear();
            for (int i = 0; i < QFCA.Length; i++)
            {
                FinalList.Add(String.Format("No:{1} stage Average flux = {0} [gfd]", Q_Math.Mean(QFCA[i].Flux, QFCA[i].Flux.GetLength(0) - 1, QFCA[i]._No.M), (i + 1).ToString()));
                project.passExportList[passIndex].stageAverageFluxList.Add(Q_Math.Mean(QFCA[i].Flux, QFCA[i].Flux.GetLength(0) - 1, QFCA[i]._No.M));
            }
            FinalList.Add(String.Format("Average flux = {0} [gfd]", Average_flux.ToString()));
            project.passExportList[passIndex].AverageFlux = Average_flux;
            project.passList[passIndex].AverageFlux = project.passExportList[passIndex].AverageFlux;
            FinalList.Add(String.Format("Water Source = 코드없음"));
            // Feed salinity is the first stage's first T_feed_ar value.
            FinalList.Add(String.Format("Feed salinity ={0} [ppm]",QFCA[0].T_feed_ar[0, 0]));
            project.passExportList[passIndex].Feedsalinity_ppm = QFCA[0].T_feed_ar[0, 0];
            FinalList.Add(String.Format("Osmotic pressure Feed ={0} [psi]",OP0));
            project.passExportList[passIndex].OsmoticPressureFeed_psi = OP0;
            // The concentrate value from the energy step is reported and exported as the
            // concentrate osmotic pressure.
            FinalList.Add(String.Format("Osmotic pressure Concentrate ={0} [psi]", energy_cons));
            project.passExportList[passIndex].OsmoticPressureConcentrate_psi = energy_cons;
            FinalList.Add(String.Format("Pump Efficiency ={0} [%]", P_eff));
            project.passExportList[passIndex].PumpEfficiency_percent = P_eff;
            FinalList.Add(String.Format("Temperature ={0} [oC]", T));
            FinalList.Add(String.Format("Average NDP ={0} [psi]", getAverageNDP(QFCA)));
            project.passExportList[passIndex].AverageNDP_psi = getAverageNDP(QFCA);
            FinalList.Add(String.Format("Specific Energy ={0} [kWh/kgal]", ERD4_P2));
            project.passExportList[passIndex].SpecificEnergy_kwh = ERD4_P2;
            // Feed pressure is stage 0's first FP value, FP[0, 0], not its last row.
            FinalList.Add(String.Format("Feed pressure ={0} [psi]", QFCA[0].FP[0,0]));
            project.passExportList[passIndex].FeedPressure_psi = QFCA[0].FP[0, 0];
            // Pass permeate TDS is the first stage's T_PPM.
            FinalList.Add(String.Format("Permeate TDS ={0} [PPM]",QFCA[0].T_PPM));
            project.passExportList[passIndex].PermeateTDS_ppm = QFCA[0].T_PPM;
            FinalList.Add(String.Format("Fouling Factor ={0}", X));
            FinalList.Add(String.Format("Table ==-----------------------------------------------"));
            

            int st_index = 0;
            // The stage table is cleared and rebuilt in stage order, so index st_index − 1 matches
            // QFCA in the per-element loop below.
            project.passExportList[passIndex].stageTableList.Clear();
            foreach (QFlowComposition qfc in QFCA)
            {
                StageTable st = new StageTable();
                st_index++;
                FinalList.Add(String.Format("Stage{0}", st_index.ToString()));
                st.stageNumber = st_index;
                FinalList.Add(String.Format("# of Vessels = {0} ", qfc._No.H));
                st.numberOfVessels = qfc._No.H;
                FinalList.Add(String.Format("# of Elements = {0} ", qfc._No.M));
                st.numberOfElements = qfc._No.M;
                // Stage flows come from the last row of Jf times vessels. For example, [100, 80,
                // 65] with 4 vessels gives feed 400, permeate (100 − 65) × 4 = 140 and concentrate
                // 260.
                FinalList.Add(String.Format("RO Feed Flow = {0} [GPD]", (qfc.Jf[qfc.Jf.GetLength(0) - 1, 0] * qfc._No.H)));
                st.RoFeedFlow_gpd = (qfc.Jf[qfc.Jf.GetLength(0) - 1, 0] * qfc._No.H);
                FinalList.Add(String.Format("Permeate Flow = {0} [GPD]", ((qfc.Jf[qfc.Jf.GetLength(0) - 1, 0] - qfc.Jf[qfc.Jf.GetLength(0) - 1, qfc.Jf.GetLength(1) - 1]) * qfc._No.H)));
                st.PermeateFlow_gpd = (qfc.Jf[qfc.Jf.GetLength(0) - 1, 0] - qfc.Jf[qfc.Jf.GetLength(0) - 1, qfc.Jf.GetLength(1) - 1]) * qfc._No.H;
                FinalList.Add(String.Format("Concentrate Flow = {0} [GPD]", (qfc.Jf[qfc.Jf.GetLength(0) - 1, qfc.Jf.GetLength(1) - 1] * qfc._No.H)));
                st.ConcentrateFlow_gpd = (qfc.Jf[qfc.Jf.GetLength(0) - 1, qfc.Jf.GetLength(1) - 1] * qfc._No.H);
                FinalList.Add(String.Format("RO Feed pressure = {0} [psi]",qfc.FP[0,0]));
                st.ROFeedPressure_psi = qfc.FP[0, 0];
                FinalList.Add(String.Format("Concentrate pressure = {0} [psi]", qfc.FP[qfc.FP.GetLength(0) - 1, qfc.FP.GetLength(1) - 1]));
                st.ConcentratePressure_psi = qfc.FP[qfc.FP.GetLength(0) - 1, qfc.FP.GetLength(1) - 1];
                // Vessel pressure drop is Q_Math.SumArray over the last row of Pressuredrop.
                FinalList.Add(String.Format("Vessel pressure drop = {0} [psi]", Q_Math.SumArray(qfc.Pressuredrop, qfc.Pressuredrop.GetLength(0) - 1)));
                st.VesselPressureDrop_psi = Q_Math.SumArray(qfc.Pressuredrop, qfc.Pressuredrop.GetLength(0) - 1);
                FinalList.Add(String.Format("Boost Pressure = None"));
                FinalList.Add(String.Format("Permeate Back Pressre = {0} [psi]",project.passList[passIndex].StageList[st_index-1].backPressurePSI));
                st.PermeateBackPressure_psi = project.passList[passIndex].StageList[st_index - 1].backPressurePSI;
                FinalList.Add(String.Format("Average flux = {0} [gfd]", Q_Math.Mean(qfc.Flux, qfc.Flux.GetLength(0) - 1, qfc._No.M)));
                st.AverageFlux_gfd = Q_Math.Mean(qfc.Flux, qfc.Flux.GetLength(0) - 1, qfc._No.M);
                FinalList.Add(String.Format("Permeate TDS = {0} [PPM]",qfc.T_PPM));
                st.PermeateTDS_ppm = qfc.T_PPM;
                project.passExportList[passIndex].stageTableList.Add(st);
            }
            FinalList.Add(String.Format("Water Analysis==-----------------------------------------------"));

            // st_index is reset, so the per-element loop below walks the stage table entries from
            // the first again.
            st_index = 0;
            FinalList.Add("Feed");
            FinalList.Add(string.Join(Environment.NewLine + "\t", Q_Math.PrintProperties(Feed)));
            FinalList.Add("AdjFeed");
            FinalList.Add(string.Join(Environment.NewLine + "\t", Q_Math.PrintProperties(tsa)));
            FinalList.Add("AdjFeed?");
            FinalList.Add(string.Join(Environment.NewLine + "\t", Q_Math.PrintProperties(QFCA[0].AdjFeed)));
            FinalList.Add("TConc");
            FinalList.Add(string.Join(Environment.NewLine + "\t", Q_Math.PrintProperties(TConc)));

            FinalList.Add("TPer");
            FinalList.Add(string.Join(Environment.NewLine + "\t", Q_Math.PrintProperties(TPer)));
            // Final export of the feed compositions and the blended permeate and concentrate.
            project.passExportList[passIndex].AdjFeed = QFCA[0].AdjFeed;
            project.passExportList[passIndex].Feed = Feed;          
            project.passExportList[passIndex].TPer = TPer;  
            project.passExportList[passIndex].TConc = TConc;            

            // The caller gets the blended permeate and concentrate.
            refPer = TPer;
            refConc = TConc;

            foreach (QFlowComposition qfc in QFCA)
            {
                st_index++;
                // Every per-element list is cleared first, so reruns replace the values instead of
                // adding to them.
                project.passExportList[passIndex].stageTableList[st_index - 1].ROFeedFlowList.Clear();
                project.passExportList[passIndex].stageTableList[st_index - 1].PermeateFlowList.Clear();
                project.passExportList[passIndex].stageTableList[st_index - 1].FluxList.Clear();
                project.passExportList[passIndex].stageTableList[st_index - 1].ElementRecoveryList.Clear();
                project.passExportList[passIndex].stageTableList[st_index - 1].PressuredropList.Clear();
                project.passExportList[passIndex].stageTableList[st_index - 1].NetDrivingPressureList.Clear();
                project.passExportList[passIndex].stageTableList[st_index - 1].PolarizationList.Clear();
                project.passExportList[passIndex].stageTableList[st_index - 1].FeedSalinityList.Clear();
                project.passExportList[passIndex].stageTableList[st_index - 1].PermeateSalinityList.Clear();

                FinalList.Add(String.Format("Within Vessels"));
                FinalList.Add(String.Format("stage {0}==-----------------------------------------------", st_index.ToString()));
                // Element i reads Jf column i − 1, so the loop covers columns 0 to _No.M − 1.
                for (int i = 1; i <= qfc._No.M; i++)
                {
                    FinalList.Add(String.Format("{0} RO Feed Flow = {1} [GPD]", i.ToString(), qfc.Jf[qfc.Jf.GetLength(0) - 1, i - 1]));
                    project.passExportList[passIndex].stageTableList[st_index - 1].ROFeedFlowList.Add(qfc.Jf[qfc.Jf.GetLength(0) - 1, i - 1]);
                }
                    
                // Element permeate is the drop in Jf across the element, column i − 1 minus column
                // i, so Jf needs at least _No.M + 1 columns. For example, 100 − 80 = 20.
                for (int i = 1; i <= qfc._No.M; i++)
                {
                    FinalList.Add(String.Format("{0} Permeate Flow = {1} [GPD]", i.ToString(), qfc.Jf[qfc.Jf.GetLength(0) - 1, i - 1] - qfc.Jf[qfc.Jf.GetLength(0) - 1, i + 1 - 1]));
                    project.passExportList[passIndex].stageTableList[st_index - 1].PermeateFlowList.Add(qfc.Jf[qfc.Jf.GetLength(0) - 1, i - 1] - qfc.Jf[qfc.Jf.GetLength(0) - 1, i + 1 - 1]);
                }
                    
                for (int i = 1; i <= qfc._No.M; i++)
                {
                    FinalList.Add(String.Format("{0} Flux = {1} [gfd]", i.ToString(), qfc.Flux[qfc.Flux.GetLength(0) - 1, i - 1]));
                    project.passExportList[passIndex].stageTableList[st_index - 1].FluxList.Add(qfc.Flux[qfc.Flux.GetLength(0) - 1, i - 1]);
                }
                    
                // Element recovery is that drop over the element feed in percent. For example, 20
                // / 100 gives 20 %.
                for (int i = 1; i <= qfc._No.M; i++)
                {
                    FinalList.Add(String.Format("{0} Element Recovery= {1} [%]",
                        i.ToString(), ((qfc.Jf[qfc.Jf.GetLength(0) - 1, i - 1] - qfc.Jf[qfc.Jf.GetLength(0) - 1, i + 1 - 1]) / qfc.Jf[qfc.Jf.GetLength(0) - 1, i - 1]) * 100));
                    project.passExportList[passIndex].stageTableList[st_index - 1].ElementRecoveryList.Add(((qfc.Jf[qfc.Jf.GetLength(0) - 1, i - 1] - qfc.Jf[qfc.Jf.GetLength(0) - 1, i + 1 - 1]) / qfc.Jf[qfc.Jf.GetLength(0) - 1, i - 1]) * 100);
                }
                    
                for (int i = 1; i <= qfc._No.M; i++)
                {
                    FinalList.Add(String.Format("{0} Pressure drop= {1} [psi]", i.ToString(), qfc.Pressuredrop[qfc.Pressuredrop.GetLength(0) - 1, i - 1]));
                    project.passExportList[passIndex].stageTableList[st_index - 1].PressuredropList.Add(qfc.Pressuredrop[qfc.Pressuredrop.GetLength(0) - 1, i - 1]);
                }
                    
                for (int i = 1; i <= qfc._No.M; i++)
                {
                    FinalList.Add(String.Format("{0} Net Driving Pressure= {1}", i.ToString(), qfc.NDP[qfc.NDP.GetLength(0) - 1, i - 1]));
                    project.passExportList[passIndex].stageTableList[st_index - 1].NetDrivingPressureList.Add(qfc.NDP[qfc.NDP.GetLength(0) - 1, i - 1]);
                    // Any element with negative net driving pressure shows _Insufficient_error07
                    // and sets the error flag. The export still completes, and the message repeats
                    // for each such element.
                    if (finTest == false)
                    {
                        if (qfc.NDP[qfc.NDP.GetLength(0) - 1, i - 1] < 0)
                        {
                            MessageBox.Show(_Insufficient_error07);
                            _IsCalculateError = true;
                        }
                    }
                }
                   
                for (int i = 1; i <= qfc._No.M; i++)
                {
                    FinalList.Add(String.Format("{0} Polarization= {1}", i.ToString(), qfc.Polar[qfc.Polar.GetLength(0) - 1, i - 1]));
                    project.passExportList[passIndex].stageTableList[st_index - 1].PolarizationList.Add(qfc.Polar[qfc.Polar.GetLength(0) - 1, i - 1]);
                }
                    
                for (int i = 1; i <= qfc._No.M; i++)
                {
                    FinalList.Add(String.Format("{0} Feed Salinity= {1}", i.ToString(), qfc.T_feed_ar[qfc.T_feed_ar.GetLength(0) - 1, i - 1]));
                    project.passExportList[passIndex].stageTableList[st_index - 1].FeedSalinityList.Add(qfc.T_feed_ar[qfc.T_feed_ar.GetLength(0) - 1, i - 1]);
                }
                   
                for (int i = 1; i <= qfc._No.M; i++)
                {
                    FinalList.Add(String.Format("{0} Permeate Salinity= {1} [mg/L]", i.ToString(), qfc.PPM[qfc.PPM.GetLength(0) - 1, i - 1]));
                    project.passExportList[passIndex].stageTableList[st_index - 1].PermeateSalinityList.Add(qfc.PPM[qfc.PPM.GetLength(0) - 1, i - 1]);
                }
                    

            }

            // Solubility results for the adjusted feed, tsa, and the last concentrate, tsc, are
            // reported and exported one index at a time.
            FinalList.Add(String.Format("Solubility"));
            FinalList.Add(String.Format("Feed LSI = {0} ", tsa.LSI));
            project.passExportList[passIndex].solubility.Feed_LSI = tsa.LSI;
            FinalList.Add(String.Format("Feed CaSO4 = {0} [%] ", tsa.CaSO4));
            project.passExportList[passIndex].solubility.Feed_CaSO4_percent = tsa.CaSO4;
            FinalList.Add(String.Format("Feed SrSO4 = {0} [%] ", tsa.SrSO4));
            project.passExportList[passIndex].solubility.Feed_SrSO4_percent = tsa.SrSO4;
            FinalList.Add(String.Format("Feed BaSO4 = {0} [%] ", tsa.BaSO4));
            project.passExportList[passIndex].solubility.Feed_BaSO4_percent = tsa.BaSO4;
            FinalList.Add(String.Format("Feed CaF2 = {0} [%] ", tsa.CaF2));
            project.passExportList[passIndex].solubility.Feed_CaF2_percent = tsa.CaF2;
            FinalList.Add(String.Format("Feed SiO2 = {0} [%] ", tsa.SiO2));
            project.passExportList[passIndex].solubility.Feed_SiO2_percent = tsa.SiO2;
            FinalList.Add(String.Format("Feed Stiff Davis Index = {0} ", tsa.Stiff_Davis_Index));
            project.passExportList[passIndex].solubility.Feed_StiffDavisIndex = tsa.Stiff_Davis_Index;
            FinalList.Add(String.Format("Concentrate LSI = {0} ", tsc.LSI));
            project.passExportList[passIndex].solubility.Concentrate_LSI = tsc.LSI;
            FinalList.Add(String.Format("Concentrate CaSO4 = {0} [%] ", tsc.CaSO4));
            project.passExportList[passIndex].solubility.Concentrate_CaSO4_percent = tsc.CaSO4;
            FinalList.Add(String.Format("Concentrate SrSO4 = {0} [%] ", tsc.SrSO4));
            project.passExportList[passIndex].solubility.Concentrate_SrSO4_percent = tsc.SrSO4;
            FinalList.Add(String.Format("Concentrate BaSO4 = {0} [%] ", tsc.BaSO4));
            project.passExportList[passIndex].solubility.Concentrate_BaSO4_percent = tsc.BaSO4;
            FinalList.Add(String.Format("Concentrate CaF2 = {0} [%] ", tsc.CaF2));
            project.passExportList[passIndex].solubility.Concentrate_CaF2_percent = tsc.CaF2;
            FinalList.Add(String.Format("Conc SiO2 = {0} [%] ", tsc.SiO2));
            project.passExportList[passIndex].solubility.Concentrate_SiO2_percent = tsc.SiO2;
            FinalList.Add(String.Format("Concentrate Stiff Davis Index = {0} ", tsc.Stiff_Davis_Index));
            project.passExportList[passIndex].solubility.Concentrate_StiffDavisIndex = tsc.Stiff_Davis_Index;
            System.Console.WriteLine(string.Join(Environment.NewLine, FinalList));
            /*** PS 계산식 2가지 일때 두가지다 보여줘야한다. **/
           

            if(passIndex > 0 && project.passList[passIndex - 1].PermeateSplitInfo.Simple > 0)
            {
                // With a simple split on the previous pass, the blended flow is that pass's
                // permeate share plus this pass's permeate. For example, 1000 × 20 / 100 + 800 =
                // 1000.
                System.Console.WriteLine(string.Format("Blended Flow -Pass {0}", passIndex + 1));
                double blendFlow = project.passList[passIndex - 1].PermeateFlow * ((double)simpleSplit_ratio / (double)100) + project.passList[passIndex].PermeateFlow;
                System.Console.WriteLine(string.Format("Total Blended Flow = {0}[{1}]",
                    blendFlow,
                    project.nowUnit.Flow.ToString()));
                System.Console.WriteLine(" Blended Permeate =");
                System.Console.WriteLine(string.Join(Environment.NewLine + "\t", Q_Math.PrintProperties(TPer)));
                // The two parts and their sum are stored on the pass for reporting.
                project.passList[passIndex].pass1_feedEndProductFlow = project.passList[passIndex - 1].PermeateFlow * ((double)simpleSplit_ratio / (double)100);
                project.passList[passIndex].pass2_productflow = project.passList[passIndex].PermeateFlow;
                project.passList[passIndex].Total_blendedFlow = blendFlow;
            }

            if (passIndex > 0 && project.passList[passIndex - 1].PermeateSplitInfo.Partial > 0)
            {
                System.Console.WriteLine(string.Format("Split permeate Analysis"));
                System.Console.WriteLine(string.Format("Feed end = %f [mg/L]"));
                System.Console.WriteLine("Per_PS");
                System.Console.WriteLine(string.Join(Environment.NewLine + "\t", Q_Math.PrintProperties(project.passList[passIndex - 1].Per_PS)));
                System.Console.WriteLine("Tail end = %f [mg/L]");
                System.Console.WriteLine(string.Join(Environment.NewLine + "\t", Q_Math.PrintProperties(project.passList[passIndex - 1].Per_TotalPPM3)));
                System.Console.WriteLine(string.Format("Blended Flow - Pass {0}", passIndex + 1));
                
                // The split flow follows the same percent-or-flow rule as in the blend above. The
                // blended flow is Partial + Total_P, for example 300 + 700 = 1000.
                double Partial = 0;
                if (project.passList[passIndex - 1].PermeateSplitInfo.PartialValueType == ValueType.percent)
                {
                    Partial = project.passList[passIndex - 1].PermeateFlow * (project.passList[passIndex - 1].PermeateSplitInfo.Partial / 100);
                }
                else
                {
                    Partial = project.passList[passIndex - 1].PermeateSplitInfo.Partial;

                }

                System.Console.WriteLine(string.Format("{0}P Feed End Product Flow = {1} [{2}]", passIndex, Partial,project.nowUnit.Flow.ToString()));
                System.Console.WriteLine(string.Format("{0}P Product Flow = {1} [{2}]", passIndex + 1, Total_P,project.nowUnit.Flow.ToString()));
                System.Console.WriteLine(string.Format("Total Blended Flow = {0} [{1}]",
                        Partial + Total_P,
                        project.nowUnit.Flow.ToString()));
                System.Console.WriteLine(string.Format("Total Blended Flow = {0} [{1}]",
                        (Partial + Total_P),project.nowUnit.Flow.ToString()));
                System.Console.WriteLine(string.Format("Water Analysis - Pass {0}", passIndex + 1));
                System.Console.WriteLine(string.Format("Blended Permeate = %f [mg/L]"));
                System.Console.WriteLine(string.Join(Environment.NewLine + "\t", Q_Math.PrintProperties(TPer)));
                // The split flow parts and total are stored on the pass. If both split kinds are
                // set, these assignments replace the simple-split values.
                project.passList[passIndex].pass1_feedEndProductFlow = Partial;
                project.passList[passIndex].pass2_productflow = Total_P;
                project.passList[passIndex].Total_blendedFlow = Partial + Total_P;
            }


            System.Console.WriteLine();
            System.Console.WriteLine();
            System.Console.WriteLine("+++++++++++++++++++++++++++++++++++++++++++++++++++++++++++++");
            System.Console.WriteLine();
            System.Console.WriteLine("+++++++++++++++++++++++++++++++++++++++++++++++++++++++++++++");
            System.Console.WriteLine();
            System.Console.WriteLine();
            // Final blocking stop of the step mode once the pass is fully exported.
            if (_recirculationStepWait)
            {
                MessageBox.Show("recirculation cal END");
            }
            

        }

    }



}
