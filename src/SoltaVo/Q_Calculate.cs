using System;
using System.Linq;
using System.Collections.Generic;

namespace SoltaVo
{
    public partial class Q_Calculate
    {
        private bool _isAdmin = true;

        /// <summary>
        /// Shown when the pressure loop counts past 2000 iterations; the loop then sets
        /// _IsCalculateError and leaves the constructor, so the text's count matches the limit in
        /// the loop.
        /// </summary>
        private string _loop500 = "calculation Error! loopCount over 2000";
        /// <summary>
        /// The numbered variants mark distinct stage failures: 01 is a NaN in the last cell of the
        /// first stage's Jf, 02 a negative or NaN last permeate flow there, 03 an exception while
        /// testing it, 04 a NaN Jf end in a later stage and 05 a negative last permeate flow there.
        /// Each ends the calculation with _IsCalculateError set. All except 05 follow one rerun of
        /// the stage at Zc_1, the best pressure recorded so far.
        /// </summary>
        private string _Proposed_error01 = "Proposed design failed to converge.(1)";
        private string _Proposed_error02 = "Proposed design failed to converge.(2)";
        private string _Proposed_error03 = "Proposed design failed to converge.(3)";
        private string _Proposed_error04 = "Proposed design failed to converge.(4)";
        private string _Proposed_error05 = "Proposed design failed to converge.(5)";
        private string _Proposed_error06 = "Proposed design failed to converge.(6)";
        private string _Proposed_error07 = "Proposed design failed to converge.(7)";



        /// <summary>
        /// Insufficient 01 is shown when the first stage's last NDP cell is negative or NaN, and 02
        /// when that test throws. Neither returns: the stage keeps the arrays of its rerun at Zc_1
        /// and the loop continues. 07 belongs to the per-element NDP check in the export section.
        /// </summary>
        private string _Insufficient_error01 = "Insufficient Net Driving Force.(1)";
        private string _Insufficient_error02 = "Insufficient Net Driving Force.(2)";
        private string _Insufficient_error03 = "Insufficient Net Driving Force.(3)";
        private string _Insufficient_error04 = "Insufficient Net Driving Force.(4)";
        private string _Insufficient_error05 = "Insufficient Net Driving Force.(5)";
        private string _Insufficient_error06 = "Insufficient Net Driving Force.(6)";
        private string _Insufficient_error07 = "Insufficient Net Driving Force.(7)";
        /// <summary>
        /// The four specific "more information" texts go with the input checks that follow
        /// Q_Functions.Flowrate. Each check shows its text, sets _IsCalculateError and returns
        /// before any chemistry is computed.
        /// </summary>
        private string _moreInformationFlowinformation = "More information(Flow information) is needed to make the calculation";
        private string _moreInformationWatersource = "More information(Water source) is needed to make the calculation";
        private string _moreInformationProductinformation = "More information(Product information) is needed to make the calculation";
        private string _moreInformationWatertype = "More information(Water type) is needed to make the calculation";
        /// <summary>
        /// Generic text used where writing to or reading from passExportList throws, for example
        /// when the list has no entry for this pass or the previous one; the constructor returns
        /// right after showing it.
        /// </summary>
        private string _moreInformation = "More information is needed to make the calculation";
        /// <summary>
        /// Calculates pass passIndex (0-based) in place. The constructor reads and mutates
        /// project.passList, passExportList, PFDList and FeedWaterSource, and for passIndex &gt; 0
        /// it depends on entries at passIndex - 1 already filled by an earlier run. Callers should
        /// check _IsCalculateError afterwards. Every early return leaves the project partly
        /// updated, because flows are written back before the checks.
        /// </summary>
        public Q_Calculate(ref Project project, int passIndex)
        {
            {
                SetLanguage();
                // Reset on entry so the flag reflects only this pass. Failure paths below set it
                // to true just before returning, and the caller reads it to learn whether the
                // stored results are usable.
                _IsCalculateError = false;
                // Holds the previous pass's simple permeate split as a percentage of its permeate
                // flow. It stays 0 for the first pass or when no simple split is set, and is
                // reused later for permeate blending and the blended-flow figures.
                double Converted1 = 0;

                // Console output throughout is a trace of intermediate values; nothing printed
                // feeds back into the calculation, so trace lines can be removed without changing
                // results.
                Console.WriteLine(); Console.WriteLine();Console.WriteLine();Console.WriteLine();
                Console.WriteLine("PASS " + (passIndex + 1) + " 계산시작~~~~~~~~~~~~~~~~~~~~~~~~~~~");
                Console.WriteLine("PASS " + (passIndex + 1) + " 계산시작~~~~~~~~~~~~~~~~~~~~~~~~~~~");
                Console.WriteLine("PASS " + (passIndex + 1) + " 계산시작~~~~~~~~~~~~~~~~~~~~~~~~~~~");
                Console.WriteLine("PASS " + (passIndex + 1) + " 계산시작~~~~~~~~~~~~~~~~~~~~~~~~~~~");
                Console.WriteLine();Console.WriteLine();Console.WriteLine();Console.WriteLine();Console.WriteLine();


                #region 기본설정

                // One QFlowComposition per stage of this pass. Each one collects that stage's
                // arrays (Jf, FP, Flux, NDP, PPM and so on) across the loop and is exported at the
                // end as QFlowDataList.
                QFlowComposition[] QFCA = new QFlowComposition[project.passList[passIndex].StageList.Count];
                for (int stageIndex = 0; stageIndex < project.passList[passIndex].StageList.Count; stageIndex++)
                {
                    QFCA[stageIndex] = new QFlowComposition();
                }
                for (int stageIndex = 0; stageIndex < project.passList[passIndex].StageList.Count; stageIndex++)
                {
                    try
                    {
                        // The element list for the stage comes from the project. If the lookup
                        // throws, the message is shown and the loop continues with whatever
                        // element_No the new object already holds, so the Count read on the next
                        // line depends on that default.
                        QFCA[stageIndex].element_No = project.getElementTotalCount(passIndex, stageIndex);
                    }
                    catch (Exception ee)
                    {
                        MessageBox.Show(ee.Message);
                    }

                    // Sizes the stage's storage from its element count. This must run before
                    // element selection and the stage calculation, which write into these arrays
                    // by ref.
                    QFCA[stageIndex].QFlowCompositionSetup(QFCA[stageIndex].element_No.Count);
                    // _No.H is set to the vessel count, and every per-vessel result below is
                    // multiplied by it to give stage totals. A zero count would turn those
                    // divisions into infinities.
                    QFCA[stageIndex]._No.H = project.passList[passIndex].StageList[stageIndex].NumberOfVessels;

                }


                // The four flows start at 0. A value is taken from the pass only when its matching
                // DesignCondition flag is set, so 0 means "not given" when Q_Functions.Flowrate
                // later fills the missing ones.
                double Total_P = 0;
                double Rec = 0;
                double Total_F = 0;
                double Total_C = 0;
                // The first pass uses the unsuffixed usePermeate, useRecovery, useFeed and
                // useConcentrate flags. Only this pass can take its feed flow from the user.
                if (passIndex == 0)
                {

                    //UI순서대로 Total_P  ==> permFlow
                    // Rec         ==> rec
                    //Total_F     ==> feedFlow
                    //Total_C     ==> conFlow



                    if (project.DesignCondition.usePermeate)
                    {
                        Total_P = project.passList[passIndex].PermeateFlow;
                    }
                    else
                    {
                        Total_P = 0;
                    }

                    if (project.DesignCondition.useRecovery)
                    {
                        Rec = project.passList[passIndex].Recovery;
                    }
                    else
                    {
                        Rec = 0;
                    }

                    if (project.DesignCondition.useFeed)
                    {
                        Total_F = project.passList[passIndex].FeedFlow;
                    }
                    else
                    {
                        Total_F = 0;
                    }
                    if (project.DesignCondition.useConcentrate)
                    {
                        Total_C = project.passList[passIndex].ConcentrateFlow;
                    }
                    else
                    {
                        Total_C = 0;
                    }
                }
                else //L패스에서는 Feed Flow 값 없어요
                {

                    // The second pass reads the flags ending in 2, and the third and later passes
                    // read those ending in 3. In both cases feed flow is never taken from a flag,
                    // because it is derived from the previous pass below.
                    if (passIndex == 1)
                    {
                        if (project.DesignCondition.usePermeate2)
                        {
                            Total_P = project.passList[passIndex].PermeateFlow;
                        }
                        else
                        {
                            Total_P = 0;
                        }
                        if (project.DesignCondition.useRecovery2)
                        {
                            Rec = project.passList[passIndex].Recovery;
                        }
                        else
                        {
                            Rec = 0;
                        }
                        if (project.DesignCondition.useConcentrate2)
                        {
                            Total_C = project.passList[passIndex].ConcentrateFlow;
                        }
                        else
                        {
                            Total_C = 0;
                        }
                    }
                    else
                    {
                        if (project.DesignCondition.usePermeate3)
                        {
                            Total_P = project.passList[passIndex].PermeateFlow;
                        }
                        else
                        {
                            Total_P = 0;
                        }
                        if (project.DesignCondition.useRecovery3)
                        {
                            Rec = project.passList[passIndex].Recovery;
                        }
                        else
                        {
                            Rec = 0;
                        }
                        if (project.DesignCondition.useConcentrate3)
                        {
                            Total_C = project.passList[passIndex].ConcentrateFlow;
                        }
                        else
                        {
                            Total_C = 0;
                        }
                    }




                    // For a later pass the feed starts as the whole permeate flow of the previous
                    // pass. Either split option below then removes part of that permeate before it
                    // reaches this pass.
                    Total_F = project.passList[passIndex - 1].PermeateFlow;
                    // A simple split diverts part of the previous permeate away from this pass.
                    // Converted1 records the diverted share as a percentage whether the split was
                    // entered in percent or as a flow.
                    if (project.passList[passIndex - 1].PermeateSplitInfo.Simple > 0)
                    {
                        if (project.passList[passIndex - 1].PermeateSplitInfo.SimpleValueType == ValueType.percent)
                        {
                            // In percent mode the percentage is used directly. For example, Simple
                            // = 20 with a previous permeate of 1000 gives Total_F = 1000 × 0.8 =
                            // 800.
                            Converted1 = project.passList[passIndex - 1].PermeateSplitInfo.Simple;
                            Total_F = (project.passList[passIndex - 1].PermeateFlow) * (1 - Converted1 / 100);
                            Console.WriteLine("Total_F:" + Total_F.ToString());
                        }
                        else
                        {
                            // In flow mode the diverted flow is turned into a percentage first.
                            // For example, Simple = 200 with a previous permeate of 1000 gives
                            // Converted1 = 20 and again Total_F = 800. A previous permeate flow of
                            // 0 would make this division infinite.
                            Converted1 = project.passList[passIndex - 1].PermeateSplitInfo.Simple * 100 / project.passList[passIndex - 1].PermeateFlow;
                            Total_F = (project.passList[passIndex - 1].PermeateFlow) * (1 - Converted1 / 100);
                            Console.WriteLine("Total_F:" + Total_F.ToString());
                        }
                    }

                    Console.WriteLine("simple split Ratio =" + Converted1.ToString());

                    //5버전에서 추가, 이전패스의 permeate를  Partial split한것
                    if (project.passList[passIndex - 1].PermeateSplitInfo.Partial > 0)
                    {
                        // A partial split takes TPS from the previous pass's permeate, either as a
                        // percentage of Tp or as a flow. For example, Partial = 30 % of Tp = 1000
                        // gives TPS = 300.
                        double Tp = project.passList[passIndex - 1].PermeateFlow;
                        double TPS = 0;
                        if (project.passList[passIndex - 1].PermeateSplitInfo.PartialValueType == ValueType.percent)
                        {
                            TPS = Tp * (project.passList[passIndex - 1].PermeateSplitInfo.Partial / 100);
                        }
                        else
                        {
                            TPS = project.passList[passIndex - 1].PermeateSplitInfo.Partial;

                        }

                        // Replaces any feed set by the simple split, so when both splits are set
                        // the partial split decides Total_F. In the example above Total_F = 1000 −
                        // 300 = 700.
                        Total_F = Tp - TPS;


                        // Stores the split-off flow on the previous pass. It is read later,
                        // together with that pass's Per_PS and Per_TotalPPM3, when this pass's
                        // feed and permeate blend are built.
                        project.passList[passIndex - 1].TOTAL_PS = TPS;
                    }
                }

                // Receives the four flows by ref, with unselected ones at 0, and returns them
                // completed. The results are written back to the pass immediately, so the checks
                // below and every later step see the completed values.
                Q_Functions.Flowrate(ref Total_P, ref Rec, ref Total_F, ref Total_C);


                project.passList[passIndex].PermeateFlow = Total_P;
                project.passList[passIndex].Recovery = Rec;
                project.passList[passIndex].FeedFlow = Total_F;
                project.passList[passIndex].ConcentrateFlow = Total_C;

                Console.WriteLine("Q_Functions.Flowrate");
                // Stops only when both recovery and permeate flow are still non-positive after
                // Q_Functions.Flowrate, because neither the loop target nor the flux calculation
                // could be set from such inputs.
                if (project.passList[passIndex].Recovery <= 0 && project.passList[passIndex].PermeateFlow <= 0)
                {
                    MessageBox.Show(_moreInformationFlowinformation);
                    _IsCalculateError = true;
                    return;
                }


                // The water source needs at least one positive value among flow loss and salt
                // passage increase; only when both are zero or negative is the calculation
                // stopped.
                if (project.FeedWaterSource.WaterSource.FlowLoss <= 0 && project.FeedWaterSource.WaterSource.SaltPassageIncrease <= 0)
                {
                    MessageBox.Show(_moreInformationWatersource);
                    _IsCalculateError = true;
                    return;
                }

                // Every element in every stage of this pass must have positive size and length.
                // The first element failing the test stops the calculation, so later stages are
                // not checked.
                foreach (CStage stage in project.passList[passIndex].StageList)
                {
                    foreach (CProduct product in stage.ElementList)
                    {
                        if (product.ElementSize <= 0 || product.Length <= 0)
                        {
                            MessageBox.Show(_moreInformationProductinformation);
                            _IsCalculateError = true;
                            return;
                        }
                    }
                }


                // The feed water type is looked up by name in editWaterTypeList. A name with no
                // match stops the calculation; duplicates are accepted because only a count above
                // zero is required.
                string feedWaterTypeName = project.FeedWaterSource.WaterType.Name;
                int cntWaterType = project.editWaterTypeList.Where(x => x.Name == feedWaterTypeName).Count();
                if (cntWaterType <= 0)
                {
                    MessageBox.Show(_moreInformationWatertype);
                    _IsCalculateError = true;
                    return;
                }
                // Records the completed feed flow on this pass's PFD entry and resets its pressure
                // to 0.
                project.PFDList[passIndex].FlowRate = Total_F;
                project.PFDList[passIndex].pressure = 0;
                Console.WriteLine(string.Format("{0} pass Flowrate Total_P:{1}/Rec:{2}/Total_F:{3}/Total_C:{4}/Rec:{5}",
                    passIndex + 1,
                    Total_P,
                    Rec,
                    Total_F,
                    Total_C.ToString(),
                    Rec.ToString()));
                // When _step멈춤 is set, a message box after each phase pauses the run until it is
                // closed; it does not change any value.
                if (_step멈춤) MessageBox.Show("1.원수유량, 생산수유량, 농축수유량, 회수율 결정 ENDED");



                double Temperature = project.DesignCondition.temperature;
                double pH = 0;
                // The first pass takes pH from the design condition. Later passes start from the
                // previous pass's exported permeate pH, which the chemical dose below may still
                // change by ref.
                if (passIndex == 0)
                {
                    pH = project.DesignCondition.ph;
                }
                else
                {
                    pH = project.passExportList[passIndex - 1].TPer.pH;
                }


                // The aging inputs are yearly flow loss, yearly salt passage increase, membrane
                // age Y and safety factor SF, all from this pass. They are combined once into FF
                // and PF.
                double flux_decline = project.passList[passIndex].FlowLossPerYear;
                double pass_increase = project.passList[passIndex].SaltPassageIncreasePerYear;
                double Y = project.passList[passIndex].MembraneAge;
                double SF = project.passList[passIndex].SafetyFactor;
                double BP_E = project.passList[passIndex].StageList[0].backPressurePSI;

                // FF compounds the yearly flux decline over Y years. For example, 5 % a year for Y
                // = 3 gives 0.95³ ≈ 0.857. FF is passed to element selection and to every stage
                // calculation.
                double FF = Q_Math.MathPow((1 - flux_decline / 100), Y);
                // Stored so the pass keeps the factor actually applied in this run.
                project.passList[passIndex].FoulingFactor = FF;
                // PF compounds the yearly passage increase over Y years and then multiplies by SF.
                // For example, 7 % for 3 years with SF = 1.1 gives 1.07³ × 1.1 ≈ 1.348.
                double PF = Q_Math.MathPow((1 + pass_increase / 100), Y) * SF;

                // Only the turbocharger branch of the energy section gives this a value, and it is
                // only printed.
                double Turbo_P = 0;

                Console.WriteLine("pH:" + pH.ToString());
                Console.WriteLine(string.Format("Flux_decline:{0}/Pass_increase:{1}/Y:{2}/SF:{3}",
                    flux_decline,
                    pass_increase,
                    Y,
                    SF));
                Console.WriteLine("FF:{0}/PF:{1}", FF.ToString(), PF.ToString());
                if (_step멈춤) MessageBox.Show("2.기본입력변수 ENDED");
                #endregion

                #region 3.단위베셀당 유량 계산

                // Splits the pass feed evenly over the first stage's vessels. For example, Total_F
                // = 1000 with 4 vessels gives Flow.F = 250, the per-vessel feed handed to the
                // first stage.
                Flow.F = Total_F / QFCA[0]._No.H;
                // Holds boost pressure minus inter-stage loss for the stage currently being
                // calculated. It stays 0 with one stage, and after the loop it keeps the last
                // stage's value, which the energy terms use.
                double Add_FP0 = 0;

                Console.WriteLine("Flow.F:" + Flow.F.ToString());
                Console.WriteLine("Total_F:" + Total_F.ToString());
                Console.WriteLine("No_M:" + QFCA[0]._No.M.ToString());

                if (_step멈춤) MessageBox.Show("3.단위베셀당 유량 계산 ENDED");
                #endregion




                #region 4.Raw water mixing

                // Maps the ERD choice to a code: 1 for none, 2 for isobaric, 3 for turbocharger. A
                // value not listed keeps the default 1.
                int ERD_TYPE = 1;

                switch (project.ERD.type)
                {

                    case ERDType.None: ERD_TYPE = 1; break;
                    case ERDType.Isobaric: ERD_TYPE = 2; break;
                    case ERDType.TurboCharger: ERD_TYPE = 3; break;

                }
                // Every pass after the first is treated as having no ERD, so both the mixing
                // factor and the energy formula below fall back to the plain case.
                if (passIndex > 0) ERD_TYPE = 1;
                double mixing_factor;
                // Only the isobaric device changes the mixing factor; the other two codes leave it
                // at 1.
                if (ERD_TYPE == 1)
                {
                    mixing_factor = 1;
                }
                else if (ERD_TYPE == 2)
                {
                    double isobaric_volumetricMixing = 0;

                    isobaric_volumetricMixing = project.ERD.isobaric_VolumetricMixing;
                    // Raises feed concentration by recovery times volumetric mixing times 1.025.
                    // For example, Rec = 45 and mixing = 5 give 1 + 0.45 × 0.05 × 1.025 ≈ 1.0231.
                    // The factor is applied only in the first ion balance.
                    mixing_factor = 1 + (Rec / 100) * (isobaric_volumetricMixing / 100) * 1.025;
                }
                else
                {
                    mixing_factor = 1;
                }


                // The Q_Functions.Molecular_weight() result is passed unchanged to every balance,
                // osmotic, beta and ion call below.
                _FW FW = Q_Functions.Molecular_weight();
                // The ion code decides how much of the composition is loaded into Feed. The first
                // pass derives it from the raw water type and later passes from the previous
                // pass's permeate. The code is also passed on to the osmotic, beta and ion
                // calculations.
                int ion = 2;
                if (passIndex == 0)
                {
                    ion = getIonType(project.FeedWaterSource.WaterType);
                }
                else
                {
                    ion = getIonType2(project.passExportList[passIndex - 1].TPer);
                }
                if (ion == 0)
                {

                    // With code 0 only a TDS value is known. It is split into Na and Cl in the
                    // ratio of FW.Na to FW.Cl, so the two parts add back to TDS, and every other
                    // ion is zeroed.
                    Feed.TDS = passIndex == 0 ? project.FeedWaterSource.WaterType.TDS.ppm : project.passExportList[passIndex - 1].TPer.TDS;
                    Feed.NH4 = 0;
                    Feed.Na = Feed.TDS * FW.Na / (FW.Na + FW.Cl);
                    Feed.K = 0;
                    Feed.Mg = 0;
                    Feed.Ca = 0;
                    Feed.Sr = 0;
                    Feed.Ba = 0;
                    Feed.Fe = 0;
                    Feed.F = 0;
                    Feed.Cl = Feed.TDS * FW.Cl / (FW.Na + FW.Cl);
                    Feed.SO4 = 0;
                    Feed.NO3 = 0;
                    Feed.Br = 0;
                    Feed.CO3 = 0;
                    Feed.HCO3 = 0;
                    Feed.B = 0;
                    Feed.PO4 = 0;
                    Feed.SiO2 = 0;
                }
                else if (ion == 1)
                {
                    // With code 1 the first pass loads only Na and Cl from the water type and
                    // leaves TDS at 0. A later pass copies the whole previous permeate, pH
                    // included.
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
                        Feed.Cl = project.FeedWaterSource.WaterType.Cl.ppm;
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
                else if (1 == 1)
                {
                    // For the first pass each ion is taken from the water type's ppm values, TDS
                    // is left at 0, and pH comes from the design condition.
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

                    // The CaCO3 equivalents are filled only in this branch. Each ion's ppm is
                    // scaled by 100 over its FW entry, with the entry doubled for one group of
                    // ions, so with codes 0 and 1 CaCO3 keeps whatever it held before.
                    CaCO3.NH4 = Feed.NH4 * 100 / (FW.NH4 * 2);
                    CaCO3.Na = Feed.Na * 100 / (FW.Na * 2);
                    CaCO3.K = Feed.K * 100 / (FW.K * 2);
                    CaCO3.Mg = Feed.Mg * 100 / (FW.Mg);
                    CaCO3.Ca = Feed.Ca * 100 / (FW.Ca);
                    CaCO3.Sr = Feed.Sr * 100 / (FW.Sr);
                    CaCO3.Ba = Feed.Ba * 100 / (FW.Ba);
                    CaCO3.Fe = Feed.Fe * 100 / (FW.Fe);
                    CaCO3.F = Feed.F * 100 / (FW.F * 2);
                    CaCO3.Cl = Feed.Cl * 100 / (FW.Cl * 2);
                    CaCO3.SO4 = Feed.SO4 * 100 / (FW.SO4);
                    CaCO3.NO3 = Feed.NO3 * 100 / (FW.NO3 * 2);
                    CaCO3.Br = Feed.Br * 100 / (FW.Br * 2);
                    CaCO3.CO3 = Feed.CO3 * 100 / (FW.CO3);
                    CaCO3.HCO3 = Feed.HCO3 * 100 / (FW.HCO3 * 2);
                    CaCO3.B = Feed.B * 100 / (FW.B * 2);
                    CaCO3.PO4 = Feed.PO4 * 100 / ((FW.CO3 * 2) / 3);
                    CaCO3.SiO2 = Feed.SiO2 * 100 / (FW.SiO2 * 2);
                }
                // Saves the composition before a partial split substitutes the feed, so the export
                // keeps both the original and the effective feed.
                project.passExportList[passIndex].Feed_original = Feed;
                if (passIndex > 0)
                {
                    if (project.passList[passIndex - 1].PermeateSplitInfo.Partial > 0)
                    {
                        // When the previous pass had a partial split, this pass's feed becomes
                        // that pass's Per_TotalPPM3, the permeate left after the split, replacing
                        // whatever the ion branches built.
                        Feed = project.passList[passIndex - 1].Per_TotalPPM3;
                    }


                }
                // A missing passExportList entry for this pass throws here. The catch shows the
                // generic message and leaves the constructor.
                try
                {
                    project.passExportList[passIndex].Feed = Feed;
                }
                catch (Exception)
                {
                    MessageBox.Show(_moreInformation);
                    return;
                }



                #endregion


                #region 5.원수 Salinity 결정
                // The Q_Functions.Charge() result is reused by every balance, dose and ion call in
                // this pass.
                _C Charge = Q_Functions.Charge();
                // These outputs start at default values and are filled by ref in
                // Q_Functions.Ion_Balance1 and Ion_Balance2; the explicit zeroing of the carbonate
                // fields comes first.
                _Ioncomposition Conc = default;

                Conc.CO3 = 0;
                Conc.HCO3 = 0;
                double ppm = 0;
                _pHppm2 pHppm2 = default;
                pHppm2.CO3 = 0;
                pHppm2.HCO3 = 0;
                double T_pHppm2 = 0;
                double T_Carbon = 0;
                _MF MF = default;
                _M M = default;
                double K1 = 0;
                double K2 = 0;

                _Ioncomposition CB2 = default;
                double T_feed = 0;
                double CO2 = 0;
                double Osmotic_pressure0 = 0;

                Console.WriteLine("Q_Functions.Ion_Balance1 -------INPUT-----------------------");
                Console.WriteLine("Feed:");
                Console.WriteLine(string.Join(Environment.NewLine + "\t", Q_Math.PrintProperties(Feed)));
                Console.WriteLine("Mixing_factor:" + mixing_factor.ToString());
                Console.WriteLine("T:" + Temperature.ToString());
                Console.WriteLine("pH:" + pH.ToString());
                Console.WriteLine("Q_Functions.Ion_Balance1  OUTPUT --------------------------");
                _pHppm pHppm = default;
                // Fills Conc, ppm, pHppm, pHppm2, T_pHppm2, T_Carbon, MF, M, K1 and K2 from Feed,
                // the mixing factor, temperature and pH. These outputs feed Ion_Balance2, the
                // chemical dose and the pH formulas near the end.
                Q_Functions.Ion_Balance1(ref Conc, ref ppm, ref pHppm,
                    ref pHppm2, ref T_pHppm2, ref T_Carbon, ref MF,
                    ref M, ref K1, ref K2, Feed, mixing_factor, FW, Charge, Temperature, pH);


                // The equilibrium constants from this first balance are stored on the pass. They
                // are overwritten if a chemical dose triggers a rebalance.
                project.passList[passIndex].k1 = K1;
                project.passList[passIndex].k2 = K2;
                Console.WriteLine("ppm:");
                Console.WriteLine(string.Join(Environment.NewLine + "\t", Q_Math.PrintProperties(Conc)));
                Console.WriteLine("T_ppm:" + ppm.ToString());
                Console.WriteLine("pHppm:");
                Console.WriteLine(string.Join(Environment.NewLine + "\t", Q_Math.PrintProperties(pHppm)));
                Console.WriteLine("pHppm2:");
                Console.WriteLine(string.Join(Environment.NewLine + "\t", Q_Math.PrintProperties(pHppm2)));
                Console.WriteLine("T_pHppm2:" + T_pHppm2.ToString());
                Console.WriteLine("T_Carbon:" + T_Carbon.ToString());
                Console.WriteLine("MF:");
                Console.WriteLine(string.Join(Environment.NewLine + "\t", Q_Math.PrintProperties(MF)));
                Console.WriteLine("M:");
                Console.WriteLine(string.Join(Environment.NewLine + "\t", Q_Math.PrintProperties(M)));
                Console.WriteLine("K1:" + K1.ToString());
                Console.WriteLine("K2:" + K2.ToString());

                // The BM value from the feed water source applies only to the first pass; later
                // passes fix it at 1. ro_feed is also reused for the later stages and for the
                // permeate CO2.
                double ro_feed = 1;
                ro_feed = project.FeedWaterSource.getBM();
                if (passIndex > 0) ro_feed = 1;

                Console.WriteLine("BM:" + ro_feed.ToString());



                // Completes the balance: CB2 becomes the balanced composition, T_feed its total,
                // and Uncharged and CO2 the remaining outputs. T_feed drives the osmotic pressure,
                // the FP0 formula and the pressure-step band in the loop.
                Q_Functions.Ion_Balance2(ref CB2, ref T_feed, ref Uncharged, ref CO2,
                    pHppm2, T_pHppm2, ro_feed, FW, Charge, Conc, T_Carbon, MF);

                // The raw-water CO2 is kept apart from the working CO2 because a chemical dose
                // overwrites the latter and stores CO2_AdjFeed.
                project.passList[passIndex].CO2 = CO2;
                project.passList[passIndex].CO2_RawWater = CO2;

                Console.WriteLine("Q_Functions.Ion_Balance2 OUTPUT -------------------------------------");

                // Starts from CB2, then recomputes B and NH4 as Conc + CB2 − pHppm. The dose step
                // uses this as the feed to which chemical additions are applied.
                _Ioncomposition BalancedPPM = CB2;
                BalancedPPM.B = Conc.B + CB2.B - pHppm.B;
                BalancedPPM.NH4 = Conc.NH4 + CB2.NH4 - pHppm.NH4;
                Console.WriteLine("CB2---------------");
                Console.WriteLine(string.Join(Environment.NewLine + "\t", Q_Math.PrintProperties(CB2)));
                Console.WriteLine(string.Format("T_feed:{0}", T_feed));
                Console.WriteLine("Uncharged---------------");
                Console.WriteLine(string.Join(Environment.NewLine + "\t", Q_Math.PrintProperties(Uncharged)));
                Console.WriteLine(string.Format("CO2:{0}", CO2));
                Console.WriteLine("pHppm2---------------");
                Console.WriteLine(string.Join(Environment.NewLine + "\t", Q_Math.PrintProperties(pHppm2)));
                Console.WriteLine("BalancedPPM---------------");
                Console.WriteLine(string.Join(Environment.NewLine + "\t", Q_Math.PrintProperties(BalancedPPM)));

                if (_step멈춤) MessageBox.Show("4.원수 Salinity 결정 ENDED");
                #endregion

                #region 6.Chemical Dose
                double ph_Target = 0;
                // A target pH of zero or below skips the whole dosing step.
                ph_Target = project.passList[passIndex].Chemical.TargetpH;


                Console.WriteLine("ph_Target:" + ph_Target.ToString());
                // Maps the chemical to a code: 1 for HCl, 2 for H2SO4, 3 for NaOH. Any other value
                // keeps code 1.
                double chemical = 1;
                switch (project.passList[passIndex].Chemical.Chemical)
                {

                    case ChemicalType.HCl: chemical = 1; break;
                    case ChemicalType.H2SO4: chemical = 2; break;
                    case ChemicalType.NaOH: chemical = 3; break;


                }

                // The dosing factor is fixed at 100 in both places where it is set.
                double chemical_dosingFactor = 100;

                double Add_Cl = 0;
                double Add_SO4 = 0;
                double Add_Na = 0;
                double Add_HCO3 = 0;
                double Dosing = 0;
                double pH_old = 0;

                if (ph_Target > 0)
                {
                    Console.WriteLine(string.Format("Chemical Type:{0}", chemical));
                    chemical_dosingFactor = 100;
                    Console.WriteLine("pH_Target:" + ph_Target.ToString());
                    Console.WriteLine("MF:" + string.Join(Environment.NewLine + "\t", Q_Math.PrintProperties(MF)));

                    Console.WriteLine("pHppm2:" + string.Join(Environment.NewLine + "\t", Q_Math.PrintProperties(pHppm2)));
                    Console.WriteLine("C:" + string.Join(Environment.NewLine + "\t", Q_Math.PrintProperties(Charge)));
                    Console.WriteLine("M:" + string.Join(Environment.NewLine + "\t", Q_Math.PrintProperties(M)));
                    Console.WriteLine("K1:" + K1.ToString());
                    Console.WriteLine("K2:" + K2.ToString());
                    Console.WriteLine("chemical:" + chemical.ToString());
                    Console.WriteLine("chemical_dosingFactor:" + chemical_dosingFactor.ToString());
                    Console.WriteLine("FW:" + string.Join(Environment.NewLine + "\t", Q_Math.PrintProperties(FW)));
                    Console.WriteLine("Uncharged:" + string.Join(Environment.NewLine + "\t", Q_Math.PrintProperties(Uncharged)));
                    Console.WriteLine("CB2:" + string.Join(Environment.NewLine + "\t", Q_Math.PrintProperties(CB2)));
                    // Returns the added Cl, SO4, Na and HCO3 and the dose amount by ref. It also
                    // replaces pH with the adjusted value and saves the incoming one in pH_old,
                    // which the first stage later assigns as its raw Feed pH.
                    Q_Functions.Chemical_Dose(ref Add_Cl, ref Add_SO4, ref Add_Na, ref Add_HCO3, ref Dosing, ref pH_old, ref pH,
                                              ph_Target, MF, pHppm2, Charge, M, K1, K2,
                                              chemical, chemical_dosingFactor, FW, Uncharged, CB2);

                    Console.WriteLine("Add_Cl:" + Add_Cl.ToString());
                    Console.WriteLine("Add_SO4:" + Add_SO4.ToString());
                    Console.WriteLine("Add_Na:" + Add_Na.ToString());
                    Console.WriteLine("Add_HCO3:" + Add_HCO3.ToString());
                    Console.WriteLine("Dosing:" + Dosing.ToString());
                    Console.WriteLine("pH_old:" + pH_old.ToString());
                    Console.WriteLine("pH:" + pH.ToString());

                    // The adjusted feed starts from BalancedPPM, so additions are applied to the
                    // balanced composition rather than the raw input.
                    Feed = BalancedPPM;
                    // For NaOH the carbonate value is kept as it was, while the other ions receive
                    // their additions.
                    if (chemical == 3)
                    {
                        Feed.Na = Feed.Na + Add_Na;
                        Feed.SO4 = Feed.SO4 + Add_SO4;
                        Feed.Cl = Feed.Cl + Add_Cl;
                        Feed.HCO3 = Feed.HCO3 + Add_HCO3;
                        Feed.CO3 = Feed.CO3;
                    }
                    else if (chemical == 2)
                    {
                        // For H2SO4 the HCO3 addition is also subtracted from CO3, moving that
                        // amount between the two carbonate forms.
                        Feed.Na = Feed.Na + Add_Na;
                        Feed.SO4 = Feed.SO4 + Add_SO4;
                        Feed.Cl = Feed.Cl + Add_Cl;
                        Feed.HCO3 = Feed.HCO3 + Add_HCO3;
                        Feed.CO3 = Feed.CO3 - Add_HCO3;
                    }
                    else
                    {
                        // HCl and any unlisted chemical follow the same rule as H2SO4: additions
                        // to Na, SO4, Cl and HCO3, with the HCO3 addition taken off CO3.
                        Feed.Na = Feed.Na + Add_Na;
                        Feed.SO4 = Feed.SO4 + Add_SO4;
                        Feed.Cl = Feed.Cl + Add_Cl;
                        Feed.HCO3 = Feed.HCO3 + Add_HCO3;
                        Feed.CO3 = Feed.CO3 - Add_HCO3;
                    }
                    Console.WriteLine("Feed after Chemical Dose:" + string.Join(Environment.NewLine + "\t", Q_Math.PrintProperties(Feed)));

                    // Rebalances the dosed feed at the new pH with a mixing factor of 1, so the
                    // device mixing is not applied twice. All balance outputs, including K1 and
                    // K2, are replaced.
                    Q_Functions.Ion_Balance1(ref Conc, ref ppm, ref pHppm,
                        ref pHppm2, ref T_pHppm2, ref T_Carbon, ref MF,
                        ref M, ref K1, ref K2, Feed, 1, FW, Charge, Temperature, pH);
                    project.passList[passIndex].k1 = K1;
                    project.passList[passIndex].k2 = K2;
                    Q_Functions.Ion_Balance2(ref CB2, ref T_feed, ref Uncharged, ref CO2,
                        pHppm2, T_pHppm2, ro_feed, FW, Charge, Conc, T_Carbon, MF);

                    // The dosed CO2 becomes the working CO2 and is also stored as CO2_AdjFeed,
                    // which the first stage's permeate pH reads when a target pH is set.
                    project.passList[passIndex].CO2 = CO2;
                    project.passList[passIndex].CO2_AdjFeed = CO2;
                    Console.WriteLine("");
                    Console.WriteLine("Uncharged");
                    Console.WriteLine(string.Join(Environment.NewLine + "\t", Q_Math.PrintProperties(Uncharged)));

                }

                if (_step멈춤) MessageBox.Show("5. Chmical Dose ENDED");
                #endregion




                #region 7.Osmotic pressure

                Console.WriteLine();
                Console.WriteLine();
                Console.WriteLine();
                Console.WriteLine("%% 6.Osmotic pressure -----------------------");
                Console.WriteLine();
                Console.WriteLine();
                Console.WriteLine("CB2----------------------");
                Console.WriteLine(string.Join(Environment.NewLine + "\t", Q_Math.PrintProperties(CB2)));
                Console.WriteLine("FW-----------------------");
                Console.WriteLine(string.Join(Environment.NewLine + "\t", Q_Math.PrintProperties(FW)));
                Console.WriteLine("ion:" + ion.ToString());
                Console.WriteLine("T_feed:" + T_feed.ToString());
                Console.WriteLine("T:" + Temperature.ToString());


                // Computes the feed osmotic pressure from the balanced composition, ion code,
                // T_feed and temperature. Osmotic_pressure0 sets the starting pressure and the
                // size of every pressure step in the loop.
                Q_Functions.Osmotic_pressure(ref Osmotic_pressure0, CB2, FW, ion, T_feed, Temperature);

                Console.WriteLine("T_OP:" + Osmotic_pressure0.ToString());
                if (_step멈춤) MessageBox.Show("6.Osmotic pressure  ENDED");

                try
                {


                    // Stores feed TDS and osmotic pressure on the shared water source. A failure
                    // is only reported, and the calculation continues.
                    project.FeedWaterSource.TotalDissolvedSolid = T_feed;
                    project.FeedWaterSource.TotalOsmoticPressure = Osmotic_pressure0;



                }
                catch (Exception ee)
                {
                    MessageBox.Show(ee.Message);
                }

                #endregion



                #region Average flux & 2 stage param
                double StageA = 0;
                double AverageFlux = 0;
                double Average_A = 0;
                // qcode records the last step reached, so the catch message identifies where the
                // average-flux block failed.
                string qcode = "1";
                try
                {
                    List<string> avglist = new List<string>();
                    double teq = 0;
                    for (int stageIdx = 0; stageIdx < project.passList[passIndex].StageList.Count; stageIdx++)
                    {

                        // Both arrays have 10 rows and one column per element of the stage.
                        // Element selection fills them by ref, and the first one is kept as the
                        // stage's ElementNO for the stage calculations.
                        var ele = new double[10, QFCA[stageIdx]._No_M];
                        var qElement_area = new double[10, QFCA[stageIdx]._No_M];
                        qcode = "2";
                        Console.WriteLine(string.Format("T:{0}/FF:{1}/PF:{2}/QFCA[stageIdx]._No.M:{3}/QFCA[stageIdx].element_No:{4}",
                        Temperature, FF, PF, QFCA[stageIdx]._No.M, QFCA[stageIdx].element_No.Count));
                        Console.WriteLine(string.Join(",", QFCA[stageIdx].element_No));
                        // Selects element data for the stage from temperature, FF, PF and the
                        // element list. It fills the stage's Flux array, ele and qElement_area,
                        // and Flux row 0 drives the average flux below.
                        Q_Functions.Element_selection(ref QFCA[stageIdx].Flux, ref ele, ref qElement_area, Temperature,
                                                        FF, PF, QFCA[stageIdx]._No.M, QFCA[stageIdx].element_No.ToArray());
                        qcode = "3";
                        QFCA[stageIdx].ElementNO = ele;
                        double[] teq_total_area = new double[QFCA[stageIdx]._No_M];
                        // Builds a running sum of Flux row 0 along the elements. For example,
                        // values 400, 400 and 400 give 400, 800 and 1200, and the last entry is
                        // the stage total per vessel.
                        for (int i_m = 0; i_m < QFCA[stageIdx]._No_M; i_m++)
                        {
                            if (i_m == 0)
                            {
                                teq_total_area[0] = QFCA[stageIdx].Flux[0, 0];
                            }
                            else
                            {
                                teq_total_area[i_m] = teq_total_area[i_m - 1] + QFCA[stageIdx].Flux[0, i_m];
                            }
                            avglist.Add(string.Format("area({0}):{1}", i_m.ToString(), teq_total_area[i_m].ToString()));
                        }
                        qcode = "4";
                        // Each stage adds its per-vessel total times its vessel count. For
                        // example, 2400 × 4 vessels plus 2400 × 2 gives teq = 14400.
                        teq += (teq_total_area[QFCA[stageIdx]._No_M - 1] * QFCA[stageIdx]._No.H);
                        // Sums the first cell of each stage's qElement_area. Dividing by the stage
                        // count then gives Average_A.
                        StageA += qElement_area[0, 0];
                        qcode = "5";
                        Console.WriteLine("StageA[0,0]:" + qElement_area[0, 0].ToString());

                    }

                    // With Total_P = 144000 and teq = 14400, AverageFlux is 10. A teq of 0 would
                    // make it infinite, and that value would pass straight into FP0.
                    AverageFlux = Total_P / teq;
                    qcode = "6";
                    Average_A = StageA / project.passList[passIndex].StageList.Count;
                    qcode = "7";
                    project.passList[passIndex].AverageFlux = AverageFlux;
                    qcode = "8";
                    Console.WriteLine("Average Flux:" + AverageFlux.ToString());
                    Console.WriteLine("Average_A:" + Average_A.ToString());

                }
                catch (Exception ee)
                {
                    // A failure leaves AverageFlux and Average_A at whatever they held, possibly
                    // 0, and only reports the step; the starting-pressure formula below still uses
                    // them.
                    MessageBox.Show("Average flux:" + ee.Message + "/step:" + qcode);
                }

                #endregion

                #region 8.Ion pass

                double beta = 0;
                var IP = new _IonPass();
                // Fills beta and IP from the balanced feed and the ion code. The first stage's
                // calculation and ion split use them, while later stages compute their own from
                // the incoming concentrate.
                Q_Functions.ComputeBeta(ref beta, ref IP, CB2, FW, ion);

                double T_OP0 = 0;
                double T_feed0 = 0;
                double Visco = 0;
                double OS_C = 0;



                // These copies keep the feed's osmotic pressure and TDS for OS_C and for the
                // export, because later stages compute their own values in separate variables.
                T_OP0 = Osmotic_pressure0;
                T_feed0 = T_feed;
                // Viscosity is a closed-form function of temperature only, computed once and
                // passed unchanged to every stage calculation.
                Visco = 99.5 / (2.1482 * ((Temperature - 8.435) + Q_Math.MathPow((8078.4 + Q_Math.MathPow((Temperature - 8.435), 2)), 0.5)) - 120) * 0.001005;
                // OS_C is the ratio of the computed osmotic pressure to 1.8 × (T_feed0 / 55850) ×
                // 0.0821 × ((273 + T) × 14.7). OP_FD in the energy section multiplies the same
                // expression by OS_C to rebuild an osmotic pressure from concentrate TDS. A
                // T_feed0 of 0 makes the ratio infinite.
                OS_C = T_OP0 / (1.8 * (T_feed0 / 55850) * 0.0821 * ((273 + Temperature) * 14.7));

                double FP0 = 0;

                // Starting feed pressure is flux over Average_A plus the mean of feed osmotic
                // pressure and that pressure scaled by 1 / (1 − Rec/100). For example, 10 / 0.1 =
                // 100, plus (100 + 200) / 2 = 150 at Rec = 50, gives 250. A recovery of 100 makes
                // the scale infinite.
                if (T_feed < 2100)
                {
                    // Below 2100 TDS the estimate is halved and the first stage's back pressure is
                    // added. For example, 250 × 0.5 + 5 gives 130.
                    FP0 = (AverageFlux / Average_A + (Osmotic_pressure0 + Osmotic_pressure0 * (1 / (1 - Rec / 100))) / 2) * 0.5 + project.passList[passIndex].StageList[0].backPressurePSI;
                }
                else
                {
                    FP0 = AverageFlux / Average_A + (Osmotic_pressure0 + Osmotic_pressure0 * (1 / (1 - Rec / 100))) / 2;
                }
                // Keeps the estimate before the boost deduction so it can be restored if the
                // deduction goes too far.
                double FP_2P1 = FP0;
                // With two or more stages, a positive first-stage boost is taken off the starting
                // pressure. If the result is zero or negative, the undeducted value is used again:
                // 250 − 100 gives 150, but 250 − 300 falls back to 250.
                if (project.passList[passIndex].StageList.Count >= 2)
                {
                    if (project.passList[passIndex].StageList[0].boostPressurePSI > 0)
                    {
                        FP0 = FP0 - project.passList[passIndex].StageList[0].boostPressurePSI;
                    }

                    if (FP0 <= 0)
                    {
                        FP0 = FP_2P1;
                    }
                }

                Console.WriteLine("FP0==================");
                Console.WriteLine("AverageFlux:" + AverageFlux.ToString());
                Console.WriteLine("Average_A:" + Average_A.ToString());
                Console.WriteLine("T_OP:" + Osmotic_pressure0.ToString());
                Console.WriteLine("Rec:" + Rec.ToString());
                Console.WriteLine("FP0==================:" + FP0.ToString()); Console.WriteLine();
                Console.WriteLine();
                Console.WriteLine();
                Console.WriteLine("T_OP0:" + T_OP0.ToString());
                Console.WriteLine("T_feed0:" + T_feed0.ToString());
                Console.WriteLine("Visco:" + Visco.ToString());
                Console.WriteLine("OS_C:" + OS_C.ToString());
                Console.WriteLine("FP0:" + FP0.ToString());
                Console.WriteLine();
                #endregion

                #region 9.Calculation

                // err starts at 0.1 so the loop runs at least once, and that 0.1 also produces the
                // first pressure step before any stage is evaluated.
                double err = 0.1;
                double Total_Rec = 0;
                double Qc1 = 0;
                List<string> testerr = new List<string>();
                // Counts iterations for the 2000-iteration stop and for the trace.
                int loopCount = 0;
                // FP_2P starts equal to FP0 and every branch below adds the same increment to
                // both, so they hold the same value. The first pass feeds FP0 to the first stage
                // and later passes feed FP_2P.
                double FP_2P = FP0;


                Console.WriteLine("PASS while start   ");
                Console.WriteLine("PASS while start   ");
                Console.WriteLine("PASS while start   ");
                Console.WriteLine("PASS while start   ");
                // Set when a stage has been rerun at Zc_1. The later-stage calculation then runs
                // at Zc_1 too, and the loop leaves after the current iteration.
                bool usedCalculate2 = false;
                // Zc_1 keeps the pressure that gave the best err seen so far and ZErr that err.
                // ZErr starts at 100 so the first iteration always records a value.
                var Zc_1 = 0.0;
                var ZErr = 100.0;
                // These hold the inputs of the stage being calculated. A rerun at Zc_1 reuses
                // them, so the rerun differs from the failed run only in pressure.
                double T_feed_1_input = 0;
                double Flow_F1 = 0;
                double s1 = 0;
                double FF1 = 0;
                double PF1 = 0;
                double T_OP_input = 0;
                double Visco1 = 0;
                double BP1 = 0;
                double beta1 = 0;
                double pHFeed = 0;
                _Uncharged Unc = default(_Uncharged);
                _Ioncomposition CB21 = default(_Ioncomposition);
                // while 루프 시작
                while (Math.Abs(err) > 0.001)
                {

                    loopCount++;
                    Console.WriteLine(string.Format(" loop count: {0} , Err: {1}, FO: {2}", loopCount, err, FP0));

                    // At the top of an iteration err still describes the pressure used in the
                    // previous iteration, so pairing it with the current FP0 or FP_2P is
                    // consistent. Only an err below the best so far and above −0.0025 is recorded:
                    // −0.002 qualifies, −0.003 does not.
                    if (err < ZErr && err > -0.0025)
                    {
                        ZErr = err;
                        if (passIndex == 0)
                        {
                            Zc_1 = FP0;
                        }
                        else
                        {
                            Zc_1 = FP_2P;
                        }
                    }
                    // Checked after the best-pressure bookkeeping, so the limit triggers on
                    // iteration 2001 and ends the calculation with _IsCalculateError set.
                    if (loopCount > 2000)
                    {
                        MessageBox.Show(_loop500);
                        _IsCalculateError = true;
                        return;
                    }
                    if (passIndex > 0 && _step멈춤) MessageBox.Show(string.Format("계산전--- T_feed:{4} /  FP0:{0}  /FP_2P{1}  /T_OP:{2} - loop:{3}",
                        FP0.ToString(),
                        FP_2P.ToString(),
                        Osmotic_pressure0.ToString(),
                        loopCount.ToString(),
                        T_feed.ToString()
                        ));

                    if (passIndex > 0 && _step멈춤) MessageBox.Show(string.Format("계산전--- T_feed:{4} /  FP0:{0}  /FP_2P{1}  /T_OP:{2} - loop:{3}",
                        FP0.ToString(),
                        FP_2P.ToString(),
                        Osmotic_pressure0.ToString(),
                        loopCount.ToString(),
                        T_feed.ToString()
                        ));
                    // The pressure step is always Osmotic_pressure0 × err times a gain chosen by
                    // the feed TDS band and the size of err. The multiplier grows as T_feed falls,
                    // errors between 0.001 and 0.01 get a larger gain than bigger ones, and
                    // negative errors get a damped gain.
                    if (T_feed >= 10000)
                    {
                        Console.WriteLine("CASE 10000");
                        // Example for this band: OP = 400 and err = 0.04 add 400 × 0.04 × 0.5 ×
                        // 1.2 = 9.6. The first iteration, with err = 0.1, adds 0.06 × OP.
                        if (err > 0.01)
                        {
                            Console.WriteLine("if (err > 0.01)");
                            FP0 += (Osmotic_pressure0 * err * 0.5) * 1.2;
                            FP_2P += (Osmotic_pressure0 * err * 0.5) * 1.2;
                        }
                        else if (err > 0.001)
                        {
                            Console.WriteLine("else if (err > 0.001)");
                            FP0 += (Osmotic_pressure0 * err * 1.5) * 1.2;
                            FP_2P += (Osmotic_pressure0 * err * 1.5) * 1.2;
                        }
                        else if (err < 0)
                        {
                            Console.WriteLine(" else if (err < 0)");
                            // A negative err means the computed recovery overshot the target. The
                            // pressure is lowered by only a tenth of the positive-side gain, for
                            // example OP = 400 and err = −0.02 give −0.96.
                            FP0 += (Osmotic_pressure0 * err * 1.2 * 0.1);
                            FP_2P += (Osmotic_pressure0 * err * 1.2 * 0.1);
                        }
                        else
                        {
                            Console.WriteLine("else");
                            FP0 += (Osmotic_pressure0 * err * 2) * 1.2;
                            FP_2P += (Osmotic_pressure0 * err * 2) * 1.2;
                        }

                    }
                    else if (T_feed >= 5000)
                    {
                        // Between 5000 and 10000 TDS the base gain is 1 for large errors, 3 for
                        // errors between 0.001 and 0.01, and 0.5 when err is negative.
                        Console.WriteLine("CASE 5000");
                        if (err > 0.01)
                        {
                            FP0 += Osmotic_pressure0 * err;
                            FP_2P += Osmotic_pressure0 * err;
                        }
                        else if (err > 0.001)
                        {
                            FP0 += (Osmotic_pressure0 * err) * 3;
                            FP_2P += (Osmotic_pressure0 * err) * 3;
                        }
                        else if (err < 0)
                        {
                            FP0 += (Osmotic_pressure0 * err * 0.5);
                            FP_2P += (Osmotic_pressure0 * err * 0.5);
                        }
                        else
                        {
                            FP0 += (Osmotic_pressure0 * err * 4);
                            FP_2P += (Osmotic_pressure0 * err * 4);
                        }

                    }
                    else if (T_feed >= 2000)
                    {
                        // Between 2000 and 5000 TDS the gains are five times the osmotic term for
                        // large errors and 7.5 for mid-size ones. For example, OP = 20 and err =
                        // 0.05 add 5 × 20 × 0.05 = 5.
                        Console.WriteLine("CASE 2000");
                        if (err > 0.01)
                        {
                            Console.WriteLine("if (err > 0.01)");
                            FP0 += 5 * Osmotic_pressure0 * err;
                            FP_2P += 5 * Osmotic_pressure0 * err;
                        }
                        else if (err > 0.001)
                        {
                            Console.WriteLine("else if (err > 0.001)");
                            FP0 += (Osmotic_pressure0 * err) * 7.5;
                            FP_2P += (Osmotic_pressure0 * err) * 7.5;
                        }
                        else if (err < 0)
                        {
                            Console.WriteLine("else if (err < 0)");
                            FP0 += 5 * Osmotic_pressure0 * err * 0.5;
                            FP_2P += 5 * Osmotic_pressure0 * err * 0.5;
                        }
                        else
                        {
                            Console.WriteLine("else");
                            FP0 += (Osmotic_pressure0 * err) * 10;
                            FP_2P += (Osmotic_pressure0 * err) * 10;
                        }
                    }
                    else if (T_feed >= 1000)
                    {
                        // Between 1000 and 2000 TDS, large errors get only half the osmotic term
                        // while mid-size ones get 11.25 times it, so the step grows as err
                        // approaches the tolerance.
                        Console.WriteLine("CASE 1000");
                        if (err > 0.01)
                        {
                            FP0 += (Osmotic_pressure0 * err * 0.5);
                            FP_2P += (Osmotic_pressure0 * err * 0.5);
                        }
                        else if (err > 0.001)
                        {
                            FP0 += (Osmotic_pressure0 * err * 7.5) * 1.5;
                            FP_2P += (Osmotic_pressure0 * err * 7.5) * 1.5;
                        }
                        else if (err < 0)
                        {
                            FP0 += 7.5 * Osmotic_pressure0 * err * 0.5;
                            FP_2P += 7.5 * Osmotic_pressure0 * err * 0.5;
                        }
                        else
                        {
                            FP0 += (Osmotic_pressure0 * err * 7.5) * 2;
                            FP_2P += (Osmotic_pressure0 * err * 7.5) * 2;
                        }

                    }
                    else if (T_feed >= 500)
                    {
                        // Between 500 and 2000-band limits the error is first scaled by 0.1 before
                        // the gains apply. For example, OP = 5 and err = 0.05 add 9.5 × 5 × 0.005
                        // ≈ 0.24.
                        Console.WriteLine("CASE 500");
                        if (err > 0.01)
                        {
                            FP0 += 9.5 * Osmotic_pressure0 * (err * 0.1);
                            FP_2P += 9.5 * Osmotic_pressure0 * (err * 0.1);
                        }
                        else if (err > 0.001)
                        {
                            FP0 += (Osmotic_pressure0 * (err * 0.1)) * 15;
                            FP_2P += (Osmotic_pressure0 * (err * 0.1)) * 15;
                        }
                        else if (err < 0)
                        {
                            FP0 += 10 * Osmotic_pressure0 * (err * 0.1) * 0.5;
                            FP_2P += 10 * Osmotic_pressure0 * (err * 0.1) * 0.5;
                        }
                        else
                        {
                            FP0 += (Osmotic_pressure0 * (err * 0.1)) * 20;
                            FP_2P += (Osmotic_pressure0 * (err * 0.1)) * 20;
                        }
                    }
                    else if (T_feed >= 300)
                    {
                        // Between 300 and 500 TDS the gains on the tenth-scaled error are 20, 22.5
                        // and 7.5 for large, mid-size and negative errors.
                        Console.WriteLine("CASE 300");
                        if (err > 0.01)
                        {
                            Console.WriteLine("if (err > 0.01)");
                            FP0 += 20 * Osmotic_pressure0 * (err * 0.1);
                            FP_2P += 20 * Osmotic_pressure0 * (err * 0.1);
                        }
                        else if (err > 0.001)
                        {
                            Console.WriteLine("else if (err > 0.001)");
                            FP0 += (Osmotic_pressure0 * (err * 0.1)) * 15 * 1.5;
                            FP_2P += (Osmotic_pressure0 * (err * 0.1)) * 15 * 1.5;
                        }
                        else if (err < 0)
                        {
                            Console.WriteLine("else if (err < 0)");
                            FP0 += 15 * Osmotic_pressure0 * (err * 0.1) * 0.5;
                            FP_2P += 15 * Osmotic_pressure0 * (err * 0.1) * 0.5;
                        }
                        else
                        {
                            Console.WriteLine("else");
                            FP0 += (Osmotic_pressure0 * (err * 0.1)) * 30;
                            FP_2P += (Osmotic_pressure0 * (err * 0.1)) * 30;
                        }
                    }
                    else if (T_feed >= 200)
                    {
                        // Between 200 and 300 TDS the gains on the tenth-scaled error are 20 for
                        // large errors, 30 for mid-size ones and 10 when negative.
                        Console.WriteLine("CASE 200 T_Feed:" + T_feed.ToString());
                        if (err > 0.01)
                        {
                            FP0 += 20 * Osmotic_pressure0 * (err * 0.1);
                            FP_2P += 20 * Osmotic_pressure0 * (err * 0.1);
                        }
                        else if (err > 0.001)
                        {
                            FP0 += (Osmotic_pressure0 * (err * 0.1)) * 30;
                            FP_2P += (Osmotic_pressure0 * (err * 0.1)) * 30;
                        }
                        else if (err < 0)
                        {
                            FP0 += 20 * Osmotic_pressure0 * (err * 0.1) * 0.5;
                            FP_2P += 20 * Osmotic_pressure0 * (err * 0.1) * 0.5;
                        }
                        else
                        {
                            FP0 += (Osmotic_pressure0 * (err * 0.1)) * 40;
                            FP_2P += (Osmotic_pressure0 * (err * 0.1)) * 40;
                        }

                    }
                    else if (T_feed >= 100)
                    {
                        // This band has an extra tier for err above 1, with gain 6 × OP × err. For
                        // example, OP = 1 and err = 1.5 add 9. Errors between 0.01 and 1 get gain
                        // 12.
                        Console.WriteLine("CASE 100");
                        if (err > 1)
                        {
                            Console.WriteLine("if (err > 1)");
                            FP0 += 5 * Osmotic_pressure0 * err * 1.2;
                            FP_2P += 5 * Osmotic_pressure0 * err * 1.2;
                        }
                        else if (err > 0.01)
                        {
                            Console.WriteLine("if (err > 0.01)");
                            FP0 += 10 * Osmotic_pressure0 * err * 1.2;
                            FP_2P = FP_2P + 10 * Osmotic_pressure0 * err * 1.2;
                        }
                        else if (err > 0.001)
                        {
                            Console.WriteLine("else if (err > 0.001)");
                            FP0 += (Osmotic_pressure0 * err) * 45 * 1.2;
                            FP_2P += (Osmotic_pressure0 * err) * 45 * 1.2;
                        }
                        else if (err < 0)
                        {
                            Console.WriteLine("else if (err < 0)");
                            FP0 += 10 * Osmotic_pressure0 * err * 1.2 * 0.5;
                            FP_2P += 10 * Osmotic_pressure0 * err * 1.2 * 0.5;
                        }
                        else
                        {
                            Console.WriteLine("else");
                            FP0 += (Osmotic_pressure0 * err) * 60 * 1.2;
                            FP_2P += (Osmotic_pressure0 * err) * 60 * 1.2;
                        }


                    }
                    else if (T_feed >= 50)
                    {
                        // Between 50 and 100 TDS the gains rise to 10, 90 and 25 for large,
                        // mid-size and negative errors.
                        Console.WriteLine("CASE 50");
                        if (err > 0.01)
                        {
                            Console.WriteLine("err > 0.01");
                            FP0 += 10 * Osmotic_pressure0 * err;
                            FP_2P += 10 * Osmotic_pressure0 * err;
                        }
                        else if (err > 0.001)
                        {
                            Console.WriteLine("err > 0.001");
                            FP0 += (Osmotic_pressure0 * err) * 75 * 1.2;
                            FP_2P += (Osmotic_pressure0 * err) * 75 * 1.2;
                        }
                        else if (err < 0)
                        {
                            Console.WriteLine("err < 0");
                            FP0 += 50 * Osmotic_pressure0 * err * 0.5;
                            FP_2P += 50 * Osmotic_pressure0 * err * 0.5;
                        }
                        else
                        {
                            Console.WriteLine("else");
                            FP0 += (Osmotic_pressure0 * err) * 100 * 1.2;
                            FP_2P += (Osmotic_pressure0 * err) * 100 * 1.2;
                        }

                    }
                    else if (T_feed >= 30)
                    {
                        // Between 30 and 50 TDS large errors are multiplied by 90, mid-size ones
                        // by 135 and negative ones by 45.
                        Console.WriteLine("CASE 30");
                        if (err > 0.01)
                        {
                            FP0 += 75 * Osmotic_pressure0 * err * 1.2;
                            FP_2P += 75 * Osmotic_pressure0 * err * 1.2;
                        }
                        else if (err > 0.001)
                        {
                            FP0 += (Osmotic_pressure0 * err) * 75 * 1.5 * 1.2;
                            FP_2P += (Osmotic_pressure0 * err) * 75 * 1.5 * 1.2;
                        }
                        else if (err < 0)
                        {
                            FP0 += 75 * Osmotic_pressure0 * err * 1.2 * 0.5;
                            FP_2P += 75 * Osmotic_pressure0 * err * 1.2 * 0.5;
                        }
                        else
                        {
                            FP0 += (Osmotic_pressure0 * err) * 150 * 1.2;
                            FP_2P += (Osmotic_pressure0 * err) * 150 * 1.2;
                        }

                    }
                    else if (T_feed >= 20)
                    {
                        // Between 20 and 30 TDS each gain doubles relative to the band above: 180,
                        // 270 and 90.
                        Console.WriteLine("CASE 20");
                        if (err > 0.01)
                        {
                            FP0 += 150 * Osmotic_pressure0 * err * 1.2;
                            FP_2P += 150 * Osmotic_pressure0 * err * 1.2;
                        }
                        else if (err > 0.001)
                        {
                            FP0 += (Osmotic_pressure0 * err) * 150 * 1.5 * 1.2;
                            FP_2P += (Osmotic_pressure0 * err) * 150 * 1.5 * 1.2;
                        }
                        else if (err < 0)
                        {
                            FP0 += 150 * Osmotic_pressure0 * err * 1.2 * 0.5;
                            FP_2P += 150 * Osmotic_pressure0 * err * 1.2 * 0.5;
                        }
                        else
                        {
                            FP0 += (Osmotic_pressure0 * err) * 300 * 1.2;
                            FP_2P += (Osmotic_pressure0 * err) * 300 * 1.2;
                        }

                    }
                    else if (T_feed >= 10)
                    {
                        // Between 10 and 20 TDS the gains are 240, 360 and 120 for large, mid-size
                        // and negative errors.
                        Console.WriteLine("CASE 10");
                        if (err > 0.01)
                        {
                            Console.WriteLine("if (err > 0.01)");
                            FP0 += 200 * Osmotic_pressure0 * err * 1.2;
                            FP_2P += 200 * Osmotic_pressure0 * err * 1.2;
                        }
                        else if (err > 0.001)
                        {
                            Console.WriteLine("if (err > 0.001)");
                            FP0 += (Osmotic_pressure0 * err) * 300 * 1.2;
                            FP_2P += (Osmotic_pressure0 * err) * 300 * 1.2;
                        }
                        else if (err < 0)
                        {
                            Console.WriteLine("else if (err < 0)");
                            FP0 += 200 * Osmotic_pressure0 * err * 1.2 * 0.5;
                            FP_2P += 200 * Osmotic_pressure0 * err * 1.2 * 0.5;
                        }
                        else
                        {
                            Console.WriteLine("else");
                            FP0 += (Osmotic_pressure0 * err) * 400 * 1.2;
                            FP_2P += (Osmotic_pressure0 * err) * 400 * 1.2;
                        }
                    }
                    else if (T_feed >= 5)
                    {
                        // Between 5 and 10 TDS the mid-size error gain jumps to 1800 while large
                        // errors use 120, so the final approach steps are much larger than the
                        // first ones.
                        Console.WriteLine("CASE 5");
                        if (err > 0.01)
                        {
                            FP0 += 100 * Osmotic_pressure0 * err * 1.2;
                            FP_2P += 100 * Osmotic_pressure0 * err * 1.2;
                        }
                        else if (err > 0.001)
                        {
                            FP0 += (Osmotic_pressure0 * err) * 1500 * 1.2;
                            FP_2P += (Osmotic_pressure0 * err) * 1500 * 1.2;
                        }
                        else if (err < 0)
                        {
                            FP0 += 100 * Osmotic_pressure0 * err * 1.2 * 0.5;
                            FP_2P += 100 * Osmotic_pressure0 * err * 1.2 * 0.5;
                        }
                        else
                        {
                            FP0 += (Osmotic_pressure0 * err) * 2000 * 1.2;
                            FP_2P += (Osmotic_pressure0 * err) * 2000 * 1.2;
                        }

                    }
                    else if (T_feed >= 2)
                    {
                        // Between 2 and 5 TDS, errors above 0.1 and above 0.01 share gain 1200 and
                        // mid-size errors use 12000, reflecting the very small osmotic pressure
                        // expected here.
                        Console.WriteLine("CASE 2");
                        if (err > 0.1)
                        {
                            Console.WriteLine("if (err > 0.1)");
                            FP0 += 1000 * Osmotic_pressure0 * err * 1.2;
                            FP_2P += 1000 * Osmotic_pressure0 * err * 1.2;
                        }
                        else if (err > 0.01)
                        {
                            Console.WriteLine("if (err > 0.01)");
                            FP0 += 1000 * Osmotic_pressure0 * err * 1.2;
                            FP_2P += 1000 * Osmotic_pressure0 * err * 1.2;
                        }
                        else if (err > 0.001)
                        {
                            Console.WriteLine("else if (err > 0.001)");
                            FP0 += (Osmotic_pressure0 * err) * 1000 * 12;
                            FP_2P += (Osmotic_pressure0 * err) * 1000 * 12;
                        }
                        else if (err < 0)
                        {
                            Console.WriteLine(" else if (err < 0)");
                            FP0 += 1000 * Osmotic_pressure0 * err * 1.2 * 0.5;
                            FP_2P += 1000 * Osmotic_pressure0 * err * 1.2 * 0.5;
                        }
                        else
                        {
                            Console.WriteLine("else");
                            FP0 += (Osmotic_pressure0 * err) * 1000 * 12;
                            FP_2P += (Osmotic_pressure0 * err) * 1000 * 12;
                        }


                    }
                    else
                    {
                        // Below 2 TDS, large errors use gain 6000 and mid-size ones 60000, while
                        // negative errors use the same 600 as the band above.
                        Console.WriteLine("CASE ELSE");
                        if (err > 0.1)
                        {
                            Console.WriteLine("if (err > 0.1)");
                            FP0 += 5000 * Osmotic_pressure0 * err * 1.2;
                            FP_2P += 5000 * Osmotic_pressure0 * err * 1.2;
                        }
                        else if (err > 0.01)
                        {
                            Console.WriteLine("if (err > 0.01)");
                            FP0 += 5000 * Osmotic_pressure0 * err * 1.2;
                            FP_2P += 5000 * Osmotic_pressure0 * err * 1.2;
                        }
                        else if (err > 0.001)
                        {
                            Console.WriteLine("else if (err > 0.001)");
                            FP0 += (Osmotic_pressure0 * err) * 5000 * 12;
                            FP_2P += (Osmotic_pressure0 * err) * 5000 * 12;
                        }
                        else if (err < 0)
                        {
                            Console.WriteLine(" else if (err < 0)");
                            FP0 += 1000 * Osmotic_pressure0 * err * 1.2 * 0.5;
                            FP_2P += 1000 * Osmotic_pressure0 * err * 1.2 * 0.5;
                        }
                        else
                        {
                            Console.WriteLine("else");
                            FP0 += (Osmotic_pressure0 * err) * 2000 * 12;
                            FP_2P += (Osmotic_pressure0 * err) * 2000 * 12;
                        }
                    }




                    // S T A G E
                    for (int stageIndex = 0; stageIndex < project.passList[passIndex].StageList.Count; stageIndex++)
                    {
                        // From the second stage on, the interstage pressure change is the previous
                        // stage's boost minus the listed interstage loss. For example, a 50 psi
                        // boost with a 5 psi loss adds 45 psi to the incoming concentrate
                        // pressure.
                        if (stageIndex > 0)
                        {
                            Add_FP0 = project.passList[passIndex].StageList[stageIndex-1].boostPressurePSI;
                            Add_FP0 -= project.passList[passIndex].InterStagePressureLossList[stageIndex-1];


                        }
                        // Each stage uses its own permeate back pressure; the first stage reads
                        // the same value again into BP1 for reruns.
                        double BP_E1 = project.passList[passIndex].StageList[stageIndex].backPressurePSI;
                        Console.WriteLine("Stage Number " + stageIndex.ToString() + "*****************************************************");
                        if (stageIndex == 0)
                        {
                            Console.WriteLine("FirstStage 계산 @@@@@@@@@@@@@@@@@@@@@@@@@@@" + loopCount.ToString());
                            // The first pass feeds the first stage FP0 and later passes feed
                            // FP_2P; as noted above the two carry the same value.
                            double FP_1 = 0;
                            if (passIndex == 0)
                            {
                                FP_1 = FP0;
                            }
                            else
                            {
                                FP_1 = FP_2P;
                            }
                            // These inputs are copied into the shared fallback variables before
                            // the call, so the reruns at Zc_1 below and in later stages reuse
                            // exactly these values.
                            T_feed_1_input = T_feed;
                            Flow_F1 = Flow.F;
                            s1 = Temperature;
                            FF1 = FF;
                            PF1 = PF;
                            T_OP_input = OS_C;
                            Visco1 = Visco;
                            BP1 = project.passList[passIndex].StageList[stageIndex].backPressurePSI;
                            beta1 = beta;
                            pHFeed = pH;
                            Unc = Uncharged;

                            CB21 = CB2;
                            Console.WriteLine("OOOO    1-STAGE       OOOO");

                            // Runs the element-by-element calculation for one vessel of the first
                            // stage. By ref it fills recovery, ion and pressure arrays, flux, NDP,
                            // flow Jf, osmotic terms, pressure drop, element recovery,
                            // polarization, feed TDS, permeate ppm and permeate flow. The last row
                            // of each 2-D array is the one used everywhere below.
                            Q_Functions.Calculation20180206(ref QFCA[stageIndex].TotalRec, ref QFCA[stageIndex].Total_PPM, ref QFCA[stageIndex].Total_Fe,
                                ref QFCA[stageIndex].Total_PO4, ref QFCA[stageIndex].Total_SiO2,
                                ref QFCA[stageIndex].Total_Boron3, ref QFCA[stageIndex].FP, ref QFCA[stageIndex].Flux,
                                ref QFCA[stageIndex].NDP, ref QFCA[stageIndex].Jf, ref QFCA[stageIndex].T_OP3,
                                ref QFCA[stageIndex].Pressuredrop, ref QFCA[stageIndex].ElementRec, ref QFCA[stageIndex].Polar,
                                ref QFCA[stageIndex].T_feed_ar, ref QFCA[stageIndex].PPM, ref QFCA[stageIndex].Per_flow,
                                ref QFCA[stageIndex].Per_PPM,
                                FP_1, QFCA[stageIndex]._No_M, T_feed_1_input,
                                Flow_F1, s1, FF1, PF1, OS_C, Visco, BP_E1,
                                beta1, pH, Unc, CB21, QFCA[stageIndex].ElementNO);

                            bool isCalError = false;
                            //계산전에 초기값이 잘못원 지점에서 확인


                            if (double.IsNaN(QFCA[stageIndex].Jf[QFCA[stageIndex].Jf.GetLength(0) - 1, QFCA[stageIndex].Jf.GetLength(1) - 1]))
                            {
                                // A NaN in the last cell of Jf means the run produced no usable
                                // flow. The stage is rerun at Zc_1 so the stored arrays come from
                                // the best pressure found, and then the calculation ends with
                                // error 01.
                                isCalError = true;

                                usedCalculate2 = true;
                                Q_Functions.Calculation20180206(ref QFCA[stageIndex].TotalRec, ref QFCA[stageIndex].Total_PPM, ref QFCA[stageIndex].Total_Fe,
                                ref QFCA[stageIndex].Total_PO4, ref QFCA[stageIndex].Total_SiO2,
                                ref QFCA[stageIndex].Total_Boron3, ref QFCA[stageIndex].FP, ref QFCA[stageIndex].Flux,
                                ref QFCA[stageIndex].NDP, ref QFCA[stageIndex].Jf, ref QFCA[stageIndex].T_OP3,
                                ref QFCA[stageIndex].Pressuredrop, ref QFCA[stageIndex].ElementRec, ref QFCA[stageIndex].Polar,
                                ref QFCA[stageIndex].T_feed_ar, ref QFCA[stageIndex].PPM, ref QFCA[stageIndex].Per_flow,
                                ref QFCA[stageIndex].Per_PPM,
                                Zc_1, QFCA[stageIndex]._No_M, T_feed_1_input,
                                Flow_F1, s1, FF1, PF1, OS_C, Visco, BP_E1,
                                beta1, pH, Unc, CB21, QFCA[stageIndex].ElementNO);
                                MessageBox.Show(_Proposed_error01);
                                _IsCalculateError = true;
                                return;
                            }



                            try
                            {
                                if (!isCalError)
                                {
                                    // A negative or NaN last permeate flow also leads to a rerun
                                    // at Zc_1 and error 02. An index failure in this test lands in
                                    // the catch, which reruns and reports error 03 instead.
                                    if (QFCA[stageIndex].Per_flow[QFCA[stageIndex].Per_flow.GetLength(0) - 1, QFCA[stageIndex].Per_flow.GetLength(1) - 1] < 0 ||
                                    double.IsNaN(QFCA[stageIndex].Per_flow[QFCA[stageIndex].Per_flow.GetLength(0) - 1, QFCA[stageIndex].Per_flow.GetLength(1) - 1]))
                                    {
                                        isCalError = true;

                                        Q_Functions.Calculation20180206(ref QFCA[stageIndex].TotalRec, ref QFCA[stageIndex].Total_PPM, ref QFCA[stageIndex].Total_Fe,
                                        ref QFCA[stageIndex].Total_PO4, ref QFCA[stageIndex].Total_SiO2,
                                        ref QFCA[stageIndex].Total_Boron3, ref QFCA[stageIndex].FP, ref QFCA[stageIndex].Flux,
                                        ref QFCA[stageIndex].NDP, ref QFCA[stageIndex].Jf, ref QFCA[stageIndex].T_OP3,
                                        ref QFCA[stageIndex].Pressuredrop, ref QFCA[stageIndex].ElementRec, ref QFCA[stageIndex].Polar,
                                        ref QFCA[stageIndex].T_feed_ar, ref QFCA[stageIndex].PPM, ref QFCA[stageIndex].Per_flow,
                                        ref QFCA[stageIndex].Per_PPM,
                                        Zc_1, QFCA[stageIndex]._No_M, T_feed_1_input,
                                        Flow_F1, s1, FF1, PF1, OS_C, Visco, BP_E1,
                                        beta1, pH, Unc, CB21, QFCA[stageIndex].ElementNO);



                                        MessageBox.Show(_Proposed_error02);
                                        _IsCalculateError = true;
                                        return;

                                    }

                                }

                            }
                            catch
                            {
                                isCalError = true;

                                Q_Functions.Calculation20180206(ref QFCA[stageIndex].TotalRec, ref QFCA[stageIndex].Total_PPM, ref QFCA[stageIndex].Total_Fe,
                                ref QFCA[stageIndex].Total_PO4, ref QFCA[stageIndex].Total_SiO2,
                                ref QFCA[stageIndex].Total_Boron3, ref QFCA[stageIndex].FP, ref QFCA[stageIndex].Flux,
                                ref QFCA[stageIndex].NDP, ref QFCA[stageIndex].Jf, ref QFCA[stageIndex].T_OP3,
                                ref QFCA[stageIndex].Pressuredrop, ref QFCA[stageIndex].ElementRec, ref QFCA[stageIndex].Polar,
                                ref QFCA[stageIndex].T_feed_ar, ref QFCA[stageIndex].PPM, ref QFCA[stageIndex].Per_flow,
                                ref QFCA[stageIndex].Per_PPM,
                                Zc_1, QFCA[stageIndex]._No_M, T_feed_1_input,
                                Flow_F1, s1, FF1, PF1, OS_C, Visco, BP_E1,
                                beta1, pH, Unc, CB21, QFCA[stageIndex].ElementNO);

                                MessageBox.Show(_Proposed_error03);
                                _IsCalculateError = true;
                                return;
                            }

                            try
                            {
                                if (!isCalError)
                                {
                                    // A negative or NaN last NDP is reported after a rerun at Zc_1
                                    // but does not stop the loop. This iteration's recovery is
                                    // therefore measured from the rerun's arrays.
                                    if (QFCA[stageIndex].NDP[QFCA[stageIndex].NDP.GetLength(0) - 1, QFCA[stageIndex].NDP.GetLength(1) - 1] < 0 ||
                                    double.IsNaN(QFCA[stageIndex].NDP[QFCA[stageIndex].NDP.GetLength(0) - 1, QFCA[stageIndex].NDP.GetLength(1) - 1]))
                                    {
                                        Q_Functions.Calculation20180206(ref QFCA[stageIndex].TotalRec, ref QFCA[stageIndex].Total_PPM, ref QFCA[stageIndex].Total_Fe,
                                        ref QFCA[stageIndex].Total_PO4, ref QFCA[stageIndex].Total_SiO2,
                                        ref QFCA[stageIndex].Total_Boron3, ref QFCA[stageIndex].FP, ref QFCA[stageIndex].Flux,
                                        ref QFCA[stageIndex].NDP, ref QFCA[stageIndex].Jf, ref QFCA[stageIndex].T_OP3,
                                        ref QFCA[stageIndex].Pressuredrop, ref QFCA[stageIndex].ElementRec, ref QFCA[stageIndex].Polar,
                                        ref QFCA[stageIndex].T_feed_ar, ref QFCA[stageIndex].PPM, ref QFCA[stageIndex].Per_flow,
                                        ref QFCA[stageIndex].Per_PPM,
                                        Zc_1, QFCA[stageIndex]._No_M, T_feed_1_input,
                                        Flow_F1, s1, FF1, PF1, OS_C, Visco, BP_E1,
                                        beta1, pH, Unc, CB21, QFCA[stageIndex].ElementNO);



                                        MessageBox.Show(_Insufficient_error01);

                                    }
                                }

                            }
                            catch
                            {

                                // An exception in the NDP test is handled like a negative NDP:
                                // rerun at Zc_1, message shown, calculation continues. Setting
                                // isCalError here affects nothing later in this stage.
                                isCalError = true;

                                Q_Functions.Calculation20180206(ref QFCA[stageIndex].TotalRec, ref QFCA[stageIndex].Total_PPM, ref QFCA[stageIndex].Total_Fe,
                                ref QFCA[stageIndex].Total_PO4, ref QFCA[stageIndex].Total_SiO2,
                                ref QFCA[stageIndex].Total_Boron3, ref QFCA[stageIndex].FP, ref QFCA[stageIndex].Flux,
                                ref QFCA[stageIndex].NDP, ref QFCA[stageIndex].Jf, ref QFCA[stageIndex].T_OP3,
                                ref QFCA[stageIndex].Pressuredrop, ref QFCA[stageIndex].ElementRec, ref QFCA[stageIndex].Polar,
                                ref QFCA[stageIndex].T_feed_ar, ref QFCA[stageIndex].PPM, ref QFCA[stageIndex].Per_flow,
                                ref QFCA[stageIndex].Per_PPM,
                                Zc_1, QFCA[stageIndex]._No_M, T_feed_1_input,
                                Flow_F1, s1, FF1, PF1, OS_C, Visco, BP_E1,
                                beta1, pH, Unc, CB21, QFCA[stageIndex].ElementNO);


                                MessageBox.Show(_Insufficient_error02);

                            }

                            // Subtracts the last Fe, PO4 and SiO2 totals from the last Total_PPM
                            // value. This remainder is what the ion split works on, and for ion
                            // codes other than 2 it also becomes the stage's permeate TDS.
                            QFCA[stageIndex].Total_PPM2 = QFCA[stageIndex].Total_PPM[(QFCA[stageIndex].Total_PPM.Length - 1)] -
                                         QFCA[stageIndex].Total_Fe[QFCA[stageIndex].Total_Fe.Length - 1] -
                                         QFCA[stageIndex].Total_PO4[QFCA[stageIndex].Total_PO4.Length - 1] -
                                         QFCA[stageIndex].Total_SiO2[QFCA[stageIndex].Total_SiO2.Length - 1];
                            Console.WriteLine("2nd Pass-1st stage 계산");
                            // Splits the stage result into per-ion Feed, AdjFeed, Conc and Per
                            // compositions. It uses the pass feed balance (Conc, CB2, Uncharged,
                            // pHppm), beta and IP, plus this stage's Total_PPM2, feed TDS array,
                            // recovery and the Boron, Fe, PO4 and SiO2 totals.
                            Q_Functions.Ion_calculation2(ref QFCA[stageIndex].Feed,
                                 ref QFCA[stageIndex].AdjFeed,
                                 ref QFCA[stageIndex].Conc,
                                 ref QFCA[stageIndex].Per,
                                 Conc, CB2, QFCA[stageIndex].Total_PPM2,
                                 QFCA[stageIndex].T_feed_ar,
                                 beta, IP,
                                 QFCA[stageIndex].TotalRec,
                                 Uncharged,
                                 QFCA[stageIndex].Total_Boron3,
                                 QFCA[stageIndex].Total_Fe,
                                 QFCA[stageIndex].Total_PO4,
                                 QFCA[stageIndex].Total_SiO2,
                                 ion, FW, pHppm);


                            Console.WriteLine("\nppm\n" + string.Join(Environment.NewLine, Q_Math.PrintProperties(Conc)));
                            Console.WriteLine("\nCB2\n" + string.Join(Environment.NewLine, Q_Math.PrintProperties(CB2)));
                            Console.WriteLine("\nIonPass\n" + string.Join(Environment.NewLine, Q_Math.PrintProperties(IP)));
                            Console.WriteLine("\npHppm:\n" + string.Join(Environment.NewLine, Q_Math.PrintProperties(pHppm)));
                            Console.WriteLine("Feed:\n" + string.Join(Environment.NewLine, Q_Math.PrintProperties(QFCA[stageIndex].Feed)));
                            Console.WriteLine("AdjFeed:\n" + string.Join(Environment.NewLine, Q_Math.PrintProperties(QFCA[stageIndex].AdjFeed)));
                            Console.WriteLine("Conc:\n" + string.Join(Environment.NewLine, Q_Math.PrintProperties(QFCA[stageIndex].Conc)));
                            Console.WriteLine("Per:\n" + string.Join(Environment.NewLine, Q_Math.PrintProperties(QFCA[stageIndex].Per)));

                            if (passIndex > 0)
                            {
                                Console.WriteLine("AdjFeed 1stage");
                                Console.WriteLine(string.Join(Environment.NewLine + "\t", Q_Math.PrintProperties(QFCA[stageIndex].AdjFeed)));
                            }

                            // With ion code 2 the stage permeate TDS is the sum of the listed
                            // permeate ions, which leaves out TDS and pH fields. Other codes use
                            // Total_PPM2 directly.
                            if (ion == 2)
                            {
                                QFCA[stageIndex].T_PPM = QFCA[stageIndex].Per.NH4 + QFCA[stageIndex].Per.Na + QFCA[stageIndex].Per.K +
                                              QFCA[stageIndex].Per.Mg + QFCA[stageIndex].Per.Ca + QFCA[stageIndex].Per.Sr + QFCA[stageIndex].Per.Ba +
                                              QFCA[stageIndex].Per.F + QFCA[stageIndex].Per.Cl +
                                              QFCA[stageIndex].Per.SO4 + QFCA[stageIndex].Per.NO3 + QFCA[stageIndex].Per.Br +
                                              QFCA[stageIndex].Per.CO3 + QFCA[stageIndex].Per.HCO3 +
                                              QFCA[stageIndex].Per.B + QFCA[stageIndex].Per.Fe + QFCA[stageIndex].Per.PO4 + QFCA[stageIndex].Per.SiO2;

                            }
                            else
                            {
                                QFCA[stageIndex].T_PPM = QFCA[stageIndex].Total_PPM2;
                            }


                            //20170614 Partial split
                            if (project.passList[passIndex].PermeateSplitInfo.Partial > 0)
                            {
                                // This pass's own partial split, computed here so the next pass
                                // can use Per_PS and Per_TotalPPM3. TOTAL_PS1 is the diverted
                                // permeate flow, either a percentage of Total_P or a flow. For
                                // example, 30 % of 1000 gives 300.
                                double split_rate1 = 0;
                                double TOTAL_PS1 = 0;
                                double[] Ele_flow_total = new double[(QFCA[stageIndex].Per_flow.GetLength(1))];
                                double[] Ele_mass_flow_total = new double[(QFCA[stageIndex].Per_PPM.GetLength(1))];
                                var PS_Per_ppm = 0.0;

                                if (project.passList[passIndex].PermeateSplitInfo.Partial > 0)
                                {
                                    if (project.passList[passIndex].PermeateSplitInfo.PartialValueType == ValueType.percent)
                                    {
                                        split_rate1 = project.passList[passIndex].PermeateSplitInfo.Partial;

                                        TOTAL_PS1 = Total_P * (split_rate1 / 100);
                                    }
                                    else
                                    {
                                        TOTAL_PS1 = project.passList[passIndex].PermeateSplitInfo.Partial;

                                    }
                                }

                                Console.WriteLine(string.Format("Pass {0} partialsplit Total_PS:{1}/PS_ratio:{2}", passIndex, TOTAL_PS1, split_rate1));
                                Console.WriteLine("Partial SPLIT --------------------------------------------------------------");

                                Console.WriteLine("Per_flow");
                                Console.WriteLine(Q_Math.printArray(QFCA[stageIndex].Per_flow, QFCA[stageIndex].Per_flow.GetLength(0), QFCA[stageIndex].Per_flow.GetLength(1)));

                                Console.WriteLine("Per_PPM");
                                Console.WriteLine(Q_Math.printArray(QFCA[stageIndex].Per_PPM, QFCA[stageIndex].Per_PPM.GetLength(0), QFCA[stageIndex].Per_PPM.GetLength(1)));
                                Console.WriteLine("QFCA[stageIdx].Per_flow.GetLength(0)==>" + QFCA[stageIndex].Per_flow.GetLength(0));//=<<행갯수>>
                                Console.WriteLine("QFCA[stageIdx].Per_flow.GetLength(1)==>" + QFCA[stageIndex].Per_flow.GetLength(1));//=<<열갯수>>


                                // Converts each element's last-row permeate flow and Per_PPM value
                                // into stage totals by multiplying by the vessel count. For
                                // example, 100 per vessel in 4 vessels gives 400.
                                for (int i_m = 0; i_m < (QFCA[stageIndex].Per_flow.GetLength(1)); i_m++)
                                {
                                    Ele_flow_total[i_m] = (QFCA[stageIndex].Per_flow[(QFCA[stageIndex].Per_flow.GetLength(0) - 1), i_m] * QFCA[stageIndex]._No.H);
                                    Ele_mass_flow_total[i_m] = (QFCA[stageIndex].Per_PPM[(QFCA[stageIndex].Per_PPM.GetLength(0) - 1), i_m] * QFCA[stageIndex]._No.H);

                                }
                                Console.WriteLine("ElementPer");
                                Console.WriteLine(Q_Math.printArray(Ele_flow_total));
                                Console.WriteLine("ElementMass");
                                Console.WriteLine(Q_Math.printArray(Ele_mass_flow_total));
                                double[] S_ELE_flow_total = new double[QFCA[stageIndex]._No_M];

                                // Running sums of the stage permeate flow along the elements. For
                                // example, per-element flows 400, 300 and 200 give 400, 700 and
                                // 900, which the switch below compares with TOTAL_PS1 to find
                                // where the split falls.
                                for (int i_m = 0; i_m < QFCA[stageIndex]._No_M; i_m++)
                                {

                                    if (i_m == 0)
                                    {
                                        S_ELE_flow_total[i_m] = Ele_flow_total[i_m];
                                    }
                                    else
                                    {
                                        S_ELE_flow_total[i_m] = S_ELE_flow_total[i_m - 1] + Ele_flow_total[i_m];
                                    }
                                }

                                Console.WriteLine("S_ElementPer");
                                Console.WriteLine(Q_Math.printArray(S_ELE_flow_total));



                                var T_feed_Ca1 = 0.0;
                                var T_feed_SO41 = 0.0;
                                var T_feed_HCO31 = 0.0;
                                var T_feed_Mg1 = 0.0;
                                var T_feed_Sr1 = 0.0;
                                var T_feed_Ba1 = 0.0;
                                var T_feed_SiO21 = 0.0;
                                var T_feed_Na1 = 0.0;
                                // Each variable takes the last-row PPM value of one element
                                // column: Ca1 column 0, SO41 1, HCO31 2, Mg1 3, Sr1 4, Ba1 5,
                                // SiO21 6 and Na1 column 8. A stage without that column leaves 0
                                // through the empty catch.
                                try { T_feed_Ca1 = QFCA[stageIndex].PPM[(QFCA[stageIndex].PPM.GetLength(0) - 1), 0]; } catch { }
                                try { T_feed_SO41 = QFCA[stageIndex].PPM[(QFCA[stageIndex].PPM.GetLength(0) - 1), 1]; } catch { }
                                try { T_feed_HCO31 = QFCA[stageIndex].PPM[(QFCA[stageIndex].PPM.GetLength(0) - 1), 2]; } catch {}
                                try{  T_feed_Mg1 = QFCA[stageIndex].PPM[(QFCA[stageIndex].PPM.GetLength(0) - 1), 3];} catch {  }
                                try{  T_feed_Sr1 = QFCA[stageIndex].PPM[(QFCA[stageIndex].PPM.GetLength(0) - 1), 4];} catch {  }
                                try{  T_feed_Ba1 = QFCA[stageIndex].PPM[(QFCA[stageIndex].PPM.GetLength(0) - 1), 5];} catch {  }
                                try{  T_feed_SiO21 = QFCA[stageIndex].PPM[(QFCA[stageIndex].PPM.GetLength(0) - 1), 6];} catch {  }
                                try{  T_feed_Na1 = QFCA[stageIndex].PPM[(QFCA[stageIndex].PPM.GetLength(0) - 1), 8];} catch {  }

                                var Q_Saline1 = 0.0;
                                var Total_PPM2 = QFCA[stageIndex].Total_PPM2;

                                Console.WriteLine("QFCA[stageIdx]._No_M:" + QFCA[stageIndex]._No_M.ToString());
                                Console.WriteLine("PPM");

                                Console.WriteLine(string.Join(Environment.NewLine + "\t", Q_Math.printArray(QFCA[stageIndex].PPM, QFCA[stageIndex].PPM.GetLength(0), QFCA[stageIndex].PPM.GetLength(1))));
                                // Covers stages of 1 to 8 elements. For any other count both
                                // Q_Saline1 and PS_Per_ppm remain 0, and so do the compositions
                                // derived from them.
                                switch (QFCA[stageIndex]._No_M)
                                {
                                    case 1:
                                        // With a single element only the split permeate
                                        // concentration is set; PS_Per_ppm keeps 0.
                                        Q_Saline1 = T_feed_Ca1;
                                        break;
                                    case 2:
                                        // If the split flow fits inside the first element's
                                        // permeate, the split water takes that element's
                                        // concentration.
                                        if (TOTAL_PS1 < S_ELE_flow_total[0])
                                        {
                                            Q_Saline1 = T_feed_Ca1;

                                            // The remainder comes from a mass balance: total
                                            // permeate mass minus the split part, divided by the
                                            // flow left. For example, (200 × 1000 − 52 × 500) /
                                            // (1000 − 500) = 348. If TOTAL_PS1 equals Total_P the
                                            // divisor is zero.
                                            PS_Per_ppm = (Total_PPM2 * Total_P - (Q_Saline1 * TOTAL_PS1)) / (Total_P - TOTAL_PS1);

                                        }
                                        else
                                        {
                                            // Otherwise the split takes the first element's whole
                                            // output plus the rest from the next column at that
                                            // column's concentration. For example, with S = 400,
                                            // mass 20000, column 1 at 60 and TOTAL_PS1 = 500:
                                            // (20000 + 60 × 100) / 500 = 52.
                                            Q_Saline1 = (Ele_mass_flow_total[0] + T_feed_SO41 * (TOTAL_PS1 - S_ELE_flow_total[0])) / TOTAL_PS1;

                                            PS_Per_ppm = ((Total_PPM2 * Total_P) - (Q_Saline1 * TOTAL_PS1)) / (Total_P - TOTAL_PS1);

                                        }
                                        break;

                                    case 3:
                                        // Each larger case repeats the pattern: walk the running
                                        // sums until TOTAL_PS1 falls below one, take all earlier
                                        // elements' output whole, and take the rest from the next
                                        // column. The last branch of each case handles a split
                                        // larger than the sum before the last element.
                                        if (TOTAL_PS1 < S_ELE_flow_total[0])
                                        {
                                            Q_Saline1 = T_feed_Ca1;

                                            PS_Per_ppm = (Total_PPM2 * Total_P - (Q_Saline1 * TOTAL_PS1)) / (Total_P - TOTAL_PS1);

                                        }
                                        else if (TOTAL_PS1 < S_ELE_flow_total[1])
                                        {
                                            Q_Saline1 = (Ele_mass_flow_total[0] + T_feed_SO41 * (TOTAL_PS1 - S_ELE_flow_total[0])) / TOTAL_PS1;

                                            PS_Per_ppm = ((Total_PPM2 * Total_P) - (Q_Saline1 * TOTAL_PS1)) / (Total_P - TOTAL_PS1);

                                        }
                                        else
                                        {
                                            Q_Saline1 = (Ele_mass_flow_total[0] + Ele_mass_flow_total[1] + T_feed_HCO31 * (TOTAL_PS1 - S_ELE_flow_total[1])) / TOTAL_PS1;

                                            PS_Per_ppm = ((Total_PPM2 * Total_P) - (Q_Saline1 * TOTAL_PS1)) / (Total_P - TOTAL_PS1);

                                        }
                                        break;

                                    case 4:
                                        if (TOTAL_PS1 < S_ELE_flow_total[0])
                                        {
                                            Q_Saline1 = T_feed_Ca1;

                                            PS_Per_ppm = (Total_PPM2 * Total_P - (Q_Saline1 * TOTAL_PS1)) / (Total_P - TOTAL_PS1);

                                        }
                                        else if (TOTAL_PS1 < S_ELE_flow_total[1])
                                        {
                                            Q_Saline1 = (Ele_mass_flow_total[0] + T_feed_SO41 * (TOTAL_PS1 - S_ELE_flow_total[0])) / TOTAL_PS1;

                                            PS_Per_ppm = ((Total_PPM2 * Total_P) - (Q_Saline1 * TOTAL_PS1)) / (Total_P - TOTAL_PS1);

                                        }
                                        else if (TOTAL_PS1 < S_ELE_flow_total[2])
                                        {
                                            Q_Saline1 = (Ele_mass_flow_total[0] + Ele_mass_flow_total[1] + T_feed_HCO31 * (TOTAL_PS1 - S_ELE_flow_total[1])) / TOTAL_PS1;

                                            PS_Per_ppm = ((Total_PPM2 * Total_P) - (Q_Saline1 * TOTAL_PS1)) / (Total_P - TOTAL_PS1);

                                        }
                                        else
                                        {
                                            Q_Saline1 = (Ele_mass_flow_total[0] + Ele_mass_flow_total[1] + Ele_mass_flow_total[2] + T_feed_Mg1 * (TOTAL_PS1 - S_ELE_flow_total[2])) / TOTAL_PS1;

                                            PS_Per_ppm = ((Total_PPM2 * Total_P) - (Q_Saline1 * TOTAL_PS1)) / (Total_P - TOTAL_PS1);

                                        }
                                        break;

                                    case 5:
                                        if (TOTAL_PS1 < S_ELE_flow_total[0])
                                        {
                                            Q_Saline1 = T_feed_Ca1;

                                            PS_Per_ppm = (Total_PPM2 * Total_P - (Q_Saline1 * TOTAL_PS1)) / (Total_P - TOTAL_PS1);

                                        }
                                        else if (TOTAL_PS1 < S_ELE_flow_total[1])
                                        {
                                            Q_Saline1 = (Ele_mass_flow_total[0] + T_feed_SO41 * (TOTAL_PS1 - S_ELE_flow_total[0])) / TOTAL_PS1;

                                            PS_Per_ppm = ((Total_PPM2 * Total_P) - (Q_Saline1 * TOTAL_PS1)) / (Total_P - TOTAL_PS1);

                                        }
                                        else if (TOTAL_PS1 < S_ELE_flow_total[2])
                                        {
                                            Q_Saline1 = (Ele_mass_flow_total[0] + Ele_mass_flow_total[1] + T_feed_HCO31 * (TOTAL_PS1 - S_ELE_flow_total[1])) / TOTAL_PS1;

                                            PS_Per_ppm = ((Total_PPM2 * Total_P) - (Q_Saline1 * TOTAL_PS1)) / (Total_P - TOTAL_PS1);

                                        }
                                        else if (TOTAL_PS1 < S_ELE_flow_total[3])
                                        {
                                            Q_Saline1 = (Ele_mass_flow_total[0] + Ele_mass_flow_total[1] + Ele_mass_flow_total[2] + T_feed_Mg1 * (TOTAL_PS1 - S_ELE_flow_total[2])) / TOTAL_PS1;

                                            PS_Per_ppm = ((Total_PPM2 * Total_P) - (Q_Saline1 * TOTAL_PS1)) / (Total_P - TOTAL_PS1);

                                        }
                                        else
                                        {
                                            Q_Saline1 = (Ele_mass_flow_total[0] + Ele_mass_flow_total[1] + Ele_mass_flow_total[2] + Ele_mass_flow_total[3] + T_feed_Sr1 * (TOTAL_PS1 - S_ELE_flow_total[3])) / TOTAL_PS1;

                                            PS_Per_ppm = ((Total_PPM2 * Total_P) - (Q_Saline1 * TOTAL_PS1)) / (Total_P - TOTAL_PS1);

                                        }
                                        break;

                                    case 6:
                                        if (TOTAL_PS1 < S_ELE_flow_total[0])
                                        {
                                            Q_Saline1 = T_feed_Ca1;

                                            PS_Per_ppm = (Total_PPM2 * Total_P - (Q_Saline1 * TOTAL_PS1)) / (Total_P - TOTAL_PS1);

                                        }
                                        else if (TOTAL_PS1 < S_ELE_flow_total[1])
                                        {
                                            Q_Saline1 = (Ele_mass_flow_total[0] + T_feed_SO41 * (TOTAL_PS1 - S_ELE_flow_total[0])) / TOTAL_PS1;

                                            PS_Per_ppm = ((Total_PPM2 * Total_P) - (Q_Saline1 * TOTAL_PS1)) / (Total_P - TOTAL_PS1);

                                        }
                                        else if (TOTAL_PS1 < S_ELE_flow_total[2])
                                        {
                                            Q_Saline1 = (Ele_mass_flow_total[0] + Ele_mass_flow_total[1] + T_feed_HCO31 * (TOTAL_PS1 - S_ELE_flow_total[1])) / TOTAL_PS1;

                                            PS_Per_ppm = ((Total_PPM2 * Total_P) - (Q_Saline1 * TOTAL_PS1)) / (Total_P - TOTAL_PS1);

                                        }
                                        else if (TOTAL_PS1 < S_ELE_flow_total[3])
                                        {
                                            Q_Saline1 = (Ele_mass_flow_total[0] + Ele_mass_flow_total[1] + Ele_mass_flow_total[2] + T_feed_Mg1 * (TOTAL_PS1 - S_ELE_flow_total[2])) / TOTAL_PS1;

                                            PS_Per_ppm = ((Total_PPM2 * Total_P) - (Q_Saline1 * TOTAL_PS1)) / (Total_P - TOTAL_PS1);

                                        }
                                        else if (TOTAL_PS1 < S_ELE_flow_total[4])
                                        {
                                            Q_Saline1 = (Ele_mass_flow_total[0] + Ele_mass_flow_total[1] + Ele_mass_flow_total[2] + Ele_mass_flow_total[3] + T_feed_Sr1 * (TOTAL_PS1 - S_ELE_flow_total[3])) / TOTAL_PS1;

                                            PS_Per_ppm = ((Total_PPM2 * Total_P) - (Q_Saline1 * TOTAL_PS1)) / (Total_P - TOTAL_PS1);

                                        }
                                        else
                                        {
                                            Q_Saline1 = (Ele_mass_flow_total[0] + Ele_mass_flow_total[1] + Ele_mass_flow_total[2] + Ele_mass_flow_total[3] + Ele_mass_flow_total[4] + T_feed_Ba1 * (TOTAL_PS1 - S_ELE_flow_total[4])) / TOTAL_PS1;

                                            PS_Per_ppm = ((Total_PPM2 * Total_P) - (Q_Saline1 * TOTAL_PS1)) / (Total_P - TOTAL_PS1);

                                        }
                                        break;

                                    case 7:
                                        Console.WriteLine("Case 7");
                                        // caseCount only labels which branch was taken for the
                                        // trace.
                                        int caseCount = 0;
                                        if (TOTAL_PS1 < S_ELE_flow_total[0])
                                        {
                                            caseCount = 1;
                                            Q_Saline1 = T_feed_Ca1;

                                            PS_Per_ppm = (Total_PPM2 * Total_P - (Q_Saline1 * TOTAL_PS1)) / (Total_P - TOTAL_PS1);

                                        }
                                        else if (TOTAL_PS1 < S_ELE_flow_total[1])
                                        {
                                            caseCount = 2;
                                            Q_Saline1 = (Ele_mass_flow_total[0] + T_feed_SO41 * (TOTAL_PS1 - S_ELE_flow_total[0])) / TOTAL_PS1;

                                            PS_Per_ppm = ((Total_PPM2 * Total_P) - (Q_Saline1 * TOTAL_PS1)) / (Total_P - TOTAL_PS1);

                                        }
                                        else if (TOTAL_PS1 < S_ELE_flow_total[2])
                                        {
                                            caseCount = 3;
                                            Q_Saline1 = (Ele_mass_flow_total[0] + Ele_mass_flow_total[1] + T_feed_HCO31 * (TOTAL_PS1 - S_ELE_flow_total[1])) / TOTAL_PS1;

                                            PS_Per_ppm = ((Total_PPM2 * Total_P) - (Q_Saline1 * TOTAL_PS1)) / (Total_P - TOTAL_PS1);

                                        }
                                        else if (TOTAL_PS1 < S_ELE_flow_total[3])
                                        {
                                            caseCount = 4;
                                            Q_Saline1 = (Ele_mass_flow_total[0] + Ele_mass_flow_total[1] + Ele_mass_flow_total[2] + T_feed_Mg1 * (TOTAL_PS1 - S_ELE_flow_total[2])) / TOTAL_PS1;

                                            PS_Per_ppm = ((Total_PPM2 * Total_P) - (Q_Saline1 * TOTAL_PS1)) / (Total_P - TOTAL_PS1);

                                        }
                                        else if (TOTAL_PS1 < S_ELE_flow_total[4])
                                        {
                                            caseCount = 5;
                                            Q_Saline1 = (Ele_mass_flow_total[0] + Ele_mass_flow_total[1] + Ele_mass_flow_total[2] + Ele_mass_flow_total[3] + T_feed_Sr1 * (TOTAL_PS1 - S_ELE_flow_total[3])) / TOTAL_PS1;

                                            PS_Per_ppm = ((Total_PPM2 * Total_P) - (Q_Saline1 * TOTAL_PS1)) / (Total_P - TOTAL_PS1);

                                        }
                                        else if (TOTAL_PS1 < S_ELE_flow_total[5])
                                        {
                                            caseCount = 6;
                                            Q_Saline1 = (Ele_mass_flow_total[0] + Ele_mass_flow_total[1] + Ele_mass_flow_total[2] + Ele_mass_flow_total[3] + Ele_mass_flow_total[4] + T_feed_Ba1 * (TOTAL_PS1 - S_ELE_flow_total[4])) / TOTAL_PS1;

                                            PS_Per_ppm = ((Total_PPM2 * Total_P) - (Q_Saline1 * TOTAL_PS1)) / (Total_P - TOTAL_PS1);

                                        }
                                        else
                                        {
                                            caseCount = 7;
                                            Q_Saline1 = (Ele_mass_flow_total[0] + Ele_mass_flow_total[1] + Ele_mass_flow_total[2] + Ele_mass_flow_total[3] + Ele_mass_flow_total[4] + Ele_mass_flow_total[5] + T_feed_SiO21 * (TOTAL_PS1 - S_ELE_flow_total[5])) / TOTAL_PS1;

                                            PS_Per_ppm = ((Total_PPM2 * Total_P) - (Q_Saline1 * TOTAL_PS1)) / (Total_P - TOTAL_PS1);

                                        }
                                        Console.WriteLine("caseCount : " + caseCount.ToString());
                                        break;

                                    case 8:
                                        if (TOTAL_PS1 < S_ELE_flow_total[0])
                                        {
                                            Q_Saline1 = T_feed_Ca1;

                                            PS_Per_ppm = (Total_PPM2 * Total_P - (Q_Saline1 * TOTAL_PS1)) / (Total_P - TOTAL_PS1);

                                        }
                                        else if (TOTAL_PS1 < S_ELE_flow_total[1])
                                        {
                                            Q_Saline1 = (Ele_mass_flow_total[0] + T_feed_SO41 * (TOTAL_PS1 - S_ELE_flow_total[0])) / TOTAL_PS1;

                                            PS_Per_ppm = ((Total_PPM2 * Total_P) - (Q_Saline1 * TOTAL_PS1)) / (Total_P - TOTAL_PS1);

                                        }
                                        else if (TOTAL_PS1 < S_ELE_flow_total[2])
                                        {
                                            Q_Saline1 = (Ele_mass_flow_total[0] + Ele_mass_flow_total[1] + T_feed_HCO31 * (TOTAL_PS1 - S_ELE_flow_total[1])) / TOTAL_PS1;

                                            PS_Per_ppm = ((Total_PPM2 * Total_P) - (Q_Saline1 * TOTAL_PS1)) / (Total_P - TOTAL_PS1);

                                        }
                                        else if (TOTAL_PS1 < S_ELE_flow_total[3])
                                        {
                                            Q_Saline1 = (Ele_mass_flow_total[0] + Ele_mass_flow_total[1] + Ele_mass_flow_total[2] + T_feed_Mg1 * (TOTAL_PS1 - S_ELE_flow_total[2])) / TOTAL_PS1;

                                            PS_Per_ppm = ((Total_PPM2 * Total_P) - (Q_Saline1 * TOTAL_PS1)) / (Total_P - TOTAL_PS1);

                                        }
                                        else if (TOTAL_PS1 < S_ELE_flow_total[4])
                                        {
                                            Q_Saline1 = (Ele_mass_flow_total[0] + Ele_mass_flow_total[1] + Ele_mass_flow_total[2] + Ele_mass_flow_total[3] + T_feed_Sr1 * (TOTAL_PS1 - S_ELE_flow_total[3])) / TOTAL_PS1;

                                            PS_Per_ppm = ((Total_PPM2 * Total_P) - (Q_Saline1 * TOTAL_PS1)) / (Total_P - TOTAL_PS1);

                                        }
                                        else if (TOTAL_PS1 < S_ELE_flow_total[5])
                                        {
                                            Q_Saline1 = (Ele_mass_flow_total[0] + Ele_mass_flow_total[1] + Ele_mass_flow_total[2] + Ele_mass_flow_total[3] + Ele_mass_flow_total[4] + T_feed_Ba1 * (TOTAL_PS1 - S_ELE_flow_total[4])) / TOTAL_PS1;

                                            PS_Per_ppm = ((Total_PPM2 * Total_P) - (Q_Saline1 * TOTAL_PS1)) / (Total_P - TOTAL_PS1);

                                        }
                                        else if (TOTAL_PS1 < S_ELE_flow_total[6])
                                        {
                                            Q_Saline1 = (Ele_mass_flow_total[0] + Ele_mass_flow_total[1] + Ele_mass_flow_total[2] + Ele_mass_flow_total[3] + Ele_mass_flow_total[4] + Ele_mass_flow_total[5] + T_feed_SiO21 * (TOTAL_PS1 - S_ELE_flow_total[5])) / TOTAL_PS1;

                                            PS_Per_ppm = ((Total_PPM2 * Total_P) - (Q_Saline1 * TOTAL_PS1)) / (Total_P - TOTAL_PS1);

                                        }
                                        else
                                        {
                                            Q_Saline1 = (Ele_mass_flow_total[0] + Ele_mass_flow_total[1] + Ele_mass_flow_total[2] + Ele_mass_flow_total[3] + Ele_mass_flow_total[4] + Ele_mass_flow_total[5] + Ele_mass_flow_total[6] + T_feed_Na1 * (TOTAL_PS1 - S_ELE_flow_total[6])) / TOTAL_PS1;

                                            PS_Per_ppm = ((Total_PPM2 * Total_P) - (Q_Saline1 * TOTAL_PS1)) / (Total_P - TOTAL_PS1);

                                        }
                                        break;
                                }

                                Console.WriteLine();
                                Console.WriteLine();
                                Console.WriteLine("PS_PPM:" + Q_Saline1.ToString());
                                Console.WriteLine("Total_PPM3:" + PS_Per_ppm.ToString());

                                _Ioncomposition Per_PS = new _Ioncomposition();
                                _AdjFeed Per_PS2 = new _AdjFeed();
                                _Ioncomposition Feed1 = new _Ioncomposition();
                                _Ioncomposition Conc1 = new _Ioncomposition();
                                _Ioncomposition Per1 = new _Ioncomposition();
                               
                                // Reuses the ion split with Q_Saline1 as the total. The fourth
                                // output, the position that receives Per in the stage call, gives
                                // the split-off permeate composition, stored below as Per_PS.
                                Q_Functions.Ion_calculation2(ref Per_PS, ref Per_PS2, ref Feed1, ref Conc1, Conc, CB2,
                                                             Q_Saline1, QFCA[stageIndex].T_feed_ar, beta, IP, QFCA[stageIndex].TotalRec,
                                                             Uncharged, QFCA[stageIndex].Total_Boron3, QFCA[stageIndex].Total_Fe, QFCA[stageIndex].Total_PO4,
                                                             QFCA[stageIndex].Total_SiO2, ion, FW, pHppm
                                                            );

                                // The same split with PS_Per_ppm gives the composition of the
                                // permeate left after the split, stored as Per_TotalPPM3. The next
                                // pass uses it as its feed.
                                Q_Functions.Ion_calculation2(ref Per_PS, ref Per_PS2, ref Feed1, ref Per1, Conc, CB2,
                                                             PS_Per_ppm, QFCA[stageIndex].T_feed_ar, beta, IP, QFCA[stageIndex].TotalRec,
                                                             Uncharged, QFCA[stageIndex].Total_Boron3, QFCA[stageIndex].Total_Fe, QFCA[stageIndex].Total_PO4,
                                                             QFCA[stageIndex].Total_SiO2, ion, FW, pHppm
                                                            );

                                // Each stage overwrites these, so after the loop they hold the
                                // last stage's split results.
                                project.passList[passIndex].Per_PS = Conc1;
                                project.passList[passIndex].Per_TotalPPM3 = Per1;

                                Console.Write("Per_PS");
                               
                                Console.WriteLine(string.Join(Environment.NewLine + "\t", Q_Math.PrintProperties(Conc1)));
                                Console.Write("Per_TotalPPM3");
                                Console.WriteLine(string.Join(Environment.NewLine + "\t", Q_Math.PrintProperties(Per1)));

                            }//split 20170614

                        }
                        else //2스테이지
                        {
                            Console.WriteLine("Second Stage");
                            // The stage feed pressure is the previous stage's last-row FP at
                            // column _No.M plus the boost-minus-loss term. The energy section
                            // reads the same cell of the last stage as FP_en2.
                            double FP_1_2 = QFCA[stageIndex - 1].FP[QFCA[stageIndex - 1].FP.GetLength(0) - 1, QFCA[stageIndex - 1]._No.M] + Add_FP0;
                            // The previous stage's feed TDS array is reduced to end values by
                            // getArrayEnds; its last entry is the TDS reaching this stage.
                            double[] T_feed_1 = getArrayEnds(QFCA[stageIndex - 1].T_feed_ar);
                            // The previous stage's end flow per vessel, scaled by the ratio of
                            // vessel counts, becomes this stage's per-vessel feed. For example, 30
                            // × 4 vessels / 2 vessels gives 60.
                            double Total_P2 = QFCA[stageIndex - 1].Jf[QFCA[stageIndex - 1].Jf.GetLength(0) - 1, QFCA[stageIndex - 1].Jf.GetLength(1) - 1] * QFCA[stageIndex - 1]._No.H / QFCA[stageIndex]._No.H;
                            // A NaN feed flow per vessel stops the pass with a generic message
                            // before any chemistry runs for this stage.
                            if (Total_P2.ToString().ToLower() == "nan")
                            {
                                MessageBox.Show("Pass " + (passIndex + 1).ToString() + " Error");
                                return;
                            }
                            double Osmotic_pressure1 = 0;
                            double beta2 = 0;
                            _IonPass IP1 = new _IonPass();
                            _Ioncomposition CB2_1 = new _Ioncomposition();
                            double T_OP01 = 0;
                            _pHppm pHppm1 = new _pHppm();
                            _pHppm2 pHppm21 = new _pHppm2();
                            double T_pHppm21 = 0;
                            double T_Carbon1 = 0;
                            _MF MF1 = new _MF();
                            _M M1 = new _M();
                            double K11 = 0;
                            double K21 = 0;


                            Console.WriteLine("OOOOOOOOOOOOOOOOOOOOOOOOOOOOOOOOOOOO");
                            Console.WriteLine("Conc");
                            Console.WriteLine(string.Join(Environment.NewLine + "\t", Q_Math.PrintProperties(QFCA[stageIndex - 1].Conc)));
                            Console.WriteLine("Mixing factor:" + mixing_factor.ToString());
                            Console.WriteLine("C:" + Charge.ToString());
                            Console.WriteLine("T:" + Temperature.ToString());
                            Console.WriteLine("pH:" + pH.ToString());
                            Console.WriteLine("OOOOOOOOOOOOOOOOOOOOOOOOOOOOOOOOOOOO");

                            // The previous stage's concentrate is re-balanced as this stage's
                            // feed, so K values, CO2 and osmotic pressure reflect the concentrated
                            // water. It already carries the ERD's mixing, so the factor is 1.
                            Q_Functions.Ion_Balance1(ref CB2_1, ref T_OP01, ref pHppm1,
                                                     ref pHppm21, ref T_pHppm21, ref T_Carbon1, ref MF1,
                                                     ref M1, ref K11, ref K21, QFCA[stageIndex - 1].Conc, 1, FW, Charge, Temperature, pH);
                            // These receive the second balance for the concentrate entering this
                            // stage, parallel to CB2, T_feed, Uncharged and CO2 of the pass feed.
                            _Ioncomposition CB2_2 = new _Ioncomposition();
                            double T_feed2 = 0;
                            _Uncharged Unc2 = new _Uncharged();
                            double CO23 = 0;



                            Console.WriteLine("OOOOOOOOOO Ion_Balance2 OOOOOOOOOOOOOOO: loopCount:" + loopCount.ToString());
                            Console.WriteLine("pHppm2_2");
                            Console.WriteLine(string.Join(Environment.NewLine + "\t", Q_Math.PrintProperties(pHppm21)));
                            Console.WriteLine("T_pHppm2_2:" + T_pHppm21.ToString());
                            Console.WriteLine("BM:" + ro_feed.ToString());
                            Console.WriteLine("FW:" + FW.ToString());
                            Console.WriteLine(string.Join(Environment.NewLine + "\t", Q_Math.PrintProperties(FW)));
                            Console.WriteLine("ppm_2:" + CB2_1.ToString());
                            Console.WriteLine(string.Join(Environment.NewLine + "\t", Q_Math.PrintProperties(CB2_1)));
                            Console.WriteLine("T_Carbon_2:" + T_Carbon1.ToString());
                            Console.WriteLine("MF_2:" + T_Carbon1.ToString());
                            Console.WriteLine(string.Join(Environment.NewLine + "\t", Q_Math.PrintProperties(MF1)));
                            Console.WriteLine("OOOOOOOOOOOOOOOOOOOOOOOOOOOOOOOOOOOO");
                            if (_step멈춤) MessageBox.Show("Ion_Balance2 인풋");
                            // Completes the concentrate balance with the same ro_feed as the pass
                            // feed. CB2_2 and Unc2 become this stage's balanced feed and uncharged
                            // inputs.
                            Q_Functions.Ion_Balance2(ref CB2_2, ref T_feed2, ref Unc2, ref CO23,
                                             pHppm21, T_pHppm21, ro_feed, FW, Charge, CB2_1, T_Carbon1, MF1);
                            // Osmotic pressure of the incoming concentrate, computed from CB2_2 at
                            // the last feed TDS of the previous stage.
                            Q_Functions.Osmotic_pressure(ref Osmotic_pressure1, CB2_2, FW, ion, T_feed_1[T_feed_1.Length - 1], Temperature);

                            Console.WriteLine("CB2_2\n" + string.Join(Environment.NewLine, Q_Math.PrintProperties(CB2_2)));
                            Console.WriteLine("FW\n" + string.Join(Environment.NewLine, Q_Math.PrintProperties(FW)));
                            Console.WriteLine("ion:" + ion.ToString());



                            // beta2 and IP1 are recomputed from the concentrate, so this stage's
                            // salt passage and ion split reflect the concentrated feed instead of
                            // the pass feed.
                            Q_Functions.ComputeBeta(ref beta2, ref IP1, CB2_2, FW, ion);
                            // The stage calculation still receives the pass-level OS_C ratio, not
                            // one computed from Osmotic_pressure1.
                            double OS_C1 = OS_C;
                            double BP_E2 = project.passList[passIndex].StageList[stageIndex].backPressurePSI;
                            // This stage's feed pH is the previous stage's concentrate pH, set in
                            // the pH section at the end of that stage's iteration.
                            double pH_2 = QFCA[stageIndex - 1].Conc.pH;

                            // Refreshes the fallback inputs, so a rerun at Zc_1 for this stage
                            // uses the concentrate values rather than the first stage's.
                            T_feed_1_input = T_feed_1[T_feed_1.Length - 1];
                            Flow_F1 = Total_P2;
                            s1 = Temperature;
                            FF1 = FF;
                            PF1 = PF;
                            T_OP_input = OS_C;
                            Visco1 = Visco;
                            BP1 = project.passList[passIndex].StageList[stageIndex].backPressurePSI;
                            beta1 = beta2;
                            pHFeed = pH_2;
                            Unc = Unc2;
                            CB21 = CB2_2;
                            Console.WriteLine("OOOO    2STAGE       OOOO");
                            // Once a first-stage rerun has been used, later stages are also
                            // calculated at Zc_1 with the stored inputs.
                            if (usedCalculate2)
                            {

                                Q_Functions.Calculation20180206(ref QFCA[stageIndex].TotalRec, ref QFCA[stageIndex].Total_PPM, ref QFCA[stageIndex].Total_Fe,
                                                                ref QFCA[stageIndex].Total_PO4, ref QFCA[stageIndex].Total_SiO2,
                                                                ref QFCA[stageIndex].Total_Boron3, ref QFCA[stageIndex].FP, ref QFCA[stageIndex].Flux,
                                                                ref QFCA[stageIndex].NDP, ref QFCA[stageIndex].Jf, ref QFCA[stageIndex].T_OP3,
                                                                ref QFCA[stageIndex].Pressuredrop, ref QFCA[stageIndex].ElementRec, ref QFCA[stageIndex].Polar,
                                                                ref QFCA[stageIndex].T_feed_ar, ref QFCA[stageIndex].PPM, ref QFCA[stageIndex].Per_flow,
                                                                ref QFCA[stageIndex].Per_PPM,
                                                                Zc_1, QFCA[stageIndex]._No.M, T_feed_1_input,
                                                                Flow_F1, s1, FF1, PF1, T_OP_input, Visco1, BP1,
                                                                beta1, pHFeed, Unc, CB21, QFCA[stageIndex].ElementNO);

                            }
                            else
                            {
                                // The normal call passes the previous stage's whole end-TDS array,
                                // while the Zc_1 runs pass the single last value, so both
                                // Calculation20180206 signatures are in use.
                                Q_Functions.Calculation20180206(ref QFCA[stageIndex].TotalRec, ref QFCA[stageIndex].Total_PPM, ref QFCA[stageIndex].Total_Fe,
                                ref QFCA[stageIndex].Total_PO4, ref QFCA[stageIndex].Total_SiO2,
                                ref QFCA[stageIndex].Total_Boron3, ref QFCA[stageIndex].FP, ref QFCA[stageIndex].Flux,
                                ref QFCA[stageIndex].NDP, ref QFCA[stageIndex].Jf, ref QFCA[stageIndex].T_OP3,
                                ref QFCA[stageIndex].Pressuredrop, ref QFCA[stageIndex].ElementRec, ref QFCA[stageIndex].Polar,
                                ref QFCA[stageIndex].T_feed_ar, ref QFCA[stageIndex].PPM, ref QFCA[stageIndex].Per_flow,
                                ref QFCA[stageIndex].Per_PPM,
                                FP_1_2, QFCA[stageIndex]._No.M, T_feed_1,
                                Total_P2, Temperature, FF, PF, OS_C1, Visco, BP_E2,
                                beta2, pH_2, Unc2, CB2_2, QFCA[stageIndex].ElementNO);


                                // A NaN at the end of Jf in a later stage triggers one rerun at
                                // Zc_1 with the fallback inputs and then ends the calculation with
                                // error 04.
                                if (double.IsNaN(QFCA[stageIndex].Jf[QFCA[stageIndex].Jf.GetLength(0) - 1, QFCA[stageIndex].Jf.GetLength(1) - 1]))
                                {
                                    usedCalculate2 = true;
                                    string jfErr = "Jf is NaN:" + "(" + (QFCA[stageIndex].Jf.GetLength(0) - 1) + "," + (QFCA[stageIndex].Jf.GetLength(1) - 1) + ")" + QFCA[stageIndex].Jf[QFCA[stageIndex].Jf.GetLength(0) - 1, QFCA[stageIndex].Jf.GetLength(1) - 1];
                                    Console.WriteLine(jfErr);
                                    Console.WriteLine("JF \n" + string.Join(Environment.NewLine + "\t", Q_Math.printArray(
                                        QFCA[stageIndex].Jf, QFCA[stageIndex].Jf.GetLength(0) - 1, QFCA[stageIndex].Jf.GetLength(1) - 1
                                        )));
                                    Q_Functions.Calculation20180206(ref QFCA[stageIndex].TotalRec, ref QFCA[stageIndex].Total_PPM, ref QFCA[stageIndex].Total_Fe,
                                    ref QFCA[stageIndex].Total_PO4, ref QFCA[stageIndex].Total_SiO2,
                                    ref QFCA[stageIndex].Total_Boron3, ref QFCA[stageIndex].FP, ref QFCA[stageIndex].Flux,
                                    ref QFCA[stageIndex].NDP, ref QFCA[stageIndex].Jf, ref QFCA[stageIndex].T_OP3,
                                    ref QFCA[stageIndex].Pressuredrop, ref QFCA[stageIndex].ElementRec, ref QFCA[stageIndex].Polar,
                                    ref QFCA[stageIndex].T_feed_ar, ref QFCA[stageIndex].PPM, ref QFCA[stageIndex].Per_flow,
                                    ref QFCA[stageIndex].Per_PPM,
                                    Zc_1, QFCA[stageIndex]._No_M, T_feed_1_input,
                                    Flow_F1, s1, FF1, PF1, T_OP_input, Visco1, BP1,
                                    beta1, pHFeed, Unc, CB21, QFCA[stageIndex].ElementNO);
                                    MessageBox.Show(_Proposed_error04);
                                    _IsCalculateError = true;
                                    return;

                                }
                                // A negative last permeate flow in a later stage ends the
                                // calculation with error 05, without a rerun.
                                if (QFCA[stageIndex].Per_flow[QFCA[stageIndex].Per_flow.GetLength(0) - 1, QFCA[stageIndex].Per_flow.GetLength(1) - 1] < 0)
                                {
                                    MessageBox.Show(_Proposed_error05);
                                    _IsCalculateError = true;
                                    return;
                                }
                            }
                            // Same remainder as for the first stage: the last Total_PPM minus the
                            // last Fe, PO4 and SiO2 totals.
                            QFCA[stageIndex].Total_PPM2 = QFCA[stageIndex].Total_PPM[(QFCA[stageIndex].Total_PPM.Length - 1)] -
                             QFCA[stageIndex].Total_Fe[QFCA[stageIndex].Total_Fe.Length - 1] -
                             QFCA[stageIndex].Total_PO4[QFCA[stageIndex].Total_PO4.Length - 1] -
                             QFCA[stageIndex].Total_SiO2[QFCA[stageIndex].Total_SiO2.Length - 1];

                            Console.WriteLine("\n\n\n");
                            Console.WriteLine("2nd Pass-2nd stage 계산");
                            Console.WriteLine("Total_PPM_2({0})-Total_Fe_2({1})-Total_PO4_2({2})-Total_SiO2_2({3})",
                                QFCA[stageIndex].Total_PPM[(QFCA[stageIndex].Total_PPM.Length - 1)], QFCA[stageIndex].Total_Fe[QFCA[stageIndex].Total_Fe.Length - 1]   , QFCA[stageIndex].Total_PO4[QFCA[stageIndex].Total_PO4.Length - 1] , QFCA[stageIndex].Total_SiO2[QFCA[stageIndex].Total_SiO2.Length - 1] );
                            // The ion split for this stage starts from the previous stage's
                            // concentrate and the concentrate balance (CB2_2, beta2, IP1, Unc2,
                            // pHppm1) rather than the pass feed.
                            Q_Functions.Ion_calculation2(ref QFCA[stageIndex].Feed,
                                                         ref QFCA[stageIndex].AdjFeed,
                                                         ref QFCA[stageIndex].Conc, ref QFCA[stageIndex].Per,
                                                         QFCA[stageIndex - 1].Conc, CB2_2,
                                                         QFCA[stageIndex].Total_PPM2,
                                                         QFCA[stageIndex].T_feed_ar,
                                                         beta2, IP1,
                                                         QFCA[stageIndex].TotalRec,
                                                         Unc2,
                                                         QFCA[stageIndex].Total_Boron3,
                                                         QFCA[stageIndex].Total_Fe,
                                                         QFCA[stageIndex].Total_PO4,
                                                         QFCA[stageIndex].Total_SiO2,
                                                         ion, FW, pHppm1);

                            // Same permeate TDS rule as the first stage: with ion code 2, sum the
                            // permeate ions, otherwise take Total_PPM2.
                            if (ion == 2) //돌살! 직접입력
                            {
                                QFCA[stageIndex].T_PPM = QFCA[stageIndex].Per.NH4 + QFCA[stageIndex].Per.Na + QFCA[stageIndex].Per.K +
                                               QFCA[stageIndex].Per.Mg + QFCA[stageIndex].Per.Ca + QFCA[stageIndex].Per.Sr + QFCA[stageIndex].Per.Ba +
                                               QFCA[stageIndex].Per.F + QFCA[stageIndex].Per.Cl +
                                               QFCA[stageIndex].Per.SO4 + QFCA[stageIndex].Per.NO3 + QFCA[stageIndex].Per.Br +
                                               QFCA[stageIndex].Per.CO3 + QFCA[stageIndex].Per.HCO3 +
                                               QFCA[stageIndex].Per.B + QFCA[stageIndex].Per.Fe + QFCA[stageIndex].Per.PO4 + QFCA[stageIndex].Per.SiO2;

                            }
                            else
                            {
                                QFCA[stageIndex].T_PPM = QFCA[stageIndex].Total_PPM2;
                            }


                            //20170614 스팔릿트
                            if (project.passList[passIndex].PermeateSplitInfo.Partial > 0)
                            {
                                // Repeats the partial-split computation for this stage. Unlike the
                                // first-stage copy it also stores TOTAL_PS on the pass.
                                double split_rate1b = 0;
                                double TOTAL_PS1b = 0;

                                double[] Ele_flow_totalb = new double[(QFCA[stageIndex].Per_flow.GetLength(1))];
                                double[] Ele_mass_flow_totalb = new double[(QFCA[stageIndex].Per_PPM.GetLength(1))];
                                var PS_Per_ppmb = 0.0;
                                if (project.passList[passIndex].PermeateSplitInfo.Partial > 0)
                                {
                                    if (project.passList[passIndex].PermeateSplitInfo.PartialValueType == ValueType.percent)
                                    {
                                        split_rate1b = project.passList[passIndex].PermeateSplitInfo.Partial;

                                        TOTAL_PS1b = Total_P * (split_rate1b / 100);
                                    }
                                    else
                                    {
                                        TOTAL_PS1b = project.passList[passIndex].PermeateSplitInfo.Partial;

                                    }
                                }
                                // The next pass's blending reads this as the diverted flow; the
                                // export section recomputes it from the split settings.
                                project.passList[passIndex].TOTAL_PS = TOTAL_PS1b;
                                Console.WriteLine("Partial SPLIT --------------------------------------------------------------");

                                Console.WriteLine("Per_flow");
                                Console.WriteLine(Q_Math.printArray(QFCA[stageIndex].Per_flow, QFCA[stageIndex].Per_flow.GetLength(0), QFCA[stageIndex].Per_flow.GetLength(1)));

                                Console.WriteLine("Per_PPM");
                                Console.WriteLine(Q_Math.printArray(QFCA[stageIndex].Per_PPM, QFCA[stageIndex].Per_PPM.GetLength(0), QFCA[stageIndex].Per_PPM.GetLength(1)));
                                Console.WriteLine("QFCA[stageIdx].Per_flow.GetLength(0)==>" + QFCA[stageIndex].Per_flow.GetLength(0));//=<<행갯수>>
                                Console.WriteLine("QFCA[stageIdx].Per_flow.GetLength(1)==>" + QFCA[stageIndex].Per_flow.GetLength(1));//=<<열갯수>>


                                // Same per-element totals, running sums and column extraction as
                                // the first-stage split, using this stage's arrays.
                                for (int i_m = 0; i_m < (QFCA[stageIndex].Per_flow.GetLength(1)); i_m++)
                                {
                                    Ele_flow_totalb[i_m] = (QFCA[stageIndex].Per_flow[(QFCA[stageIndex].Per_flow.GetLength(0) - 1), i_m] * QFCA[stageIndex]._No.H);
                                    Ele_mass_flow_totalb[i_m] = (QFCA[stageIndex].Per_PPM[(QFCA[stageIndex].Per_PPM.GetLength(0) - 1), i_m] * QFCA[stageIndex]._No.H);

                                }
                                Console.WriteLine("ElementPer");
                                Console.WriteLine(Q_Math.printArray(Ele_flow_totalb));
                                Console.WriteLine("ElementMass");
                                Console.WriteLine(Q_Math.printArray(Ele_mass_flow_totalb));
                                double[] S_ELE_flow_totalb = new double[QFCA[stageIndex]._No_M];

                                for (int i_m = 0; i_m < QFCA[stageIndex]._No_M; i_m++)
                                {

                                    if (i_m == 0)
                                    {
                                        S_ELE_flow_totalb[i_m] = Ele_flow_totalb[i_m];
                                    }
                                    else
                                    {
                                        S_ELE_flow_totalb[i_m] = S_ELE_flow_totalb[i_m - 1] + Ele_flow_totalb[i_m];
                                    }
                                }

                                Console.WriteLine("S_ElementPer");
                                Console.WriteLine(Q_Math.printArray(S_ELE_flow_totalb));

                                var T_feed_Ca1b = 0.0;
                                var T_feed_SO41b = 0.0;

                                var T_feed_HCO31b = 0.0;
                                var T_feed_Mg1b = 0.0;
                                var T_feed_Sr1b = 0.0;
                                var T_feed_Ba1b = 0.0;
                                var T_feed_SiO21b = 0.0;
                                var T_feed_Na1b = 0.0;
                                try { T_feed_Ca1b = QFCA[stageIndex].PPM[(QFCA[stageIndex].PPM.GetLength(0) - 1), 0]; } catch { }
                                try { T_feed_SO41b = QFCA[stageIndex].PPM[(QFCA[stageIndex].PPM.GetLength(0) - 1), 1]; } catch { }
                                try{  T_feed_HCO31b = QFCA[stageIndex].PPM[(QFCA[stageIndex].PPM.GetLength(0) - 1), 2]; } catch  {   }
                                try{  T_feed_Mg1b = QFCA[stageIndex].PPM[(QFCA[stageIndex].PPM.GetLength(0) - 1), 3];} catch   {  }
                                try{  T_feed_Sr1b = QFCA[stageIndex].PPM[(QFCA[stageIndex].PPM.GetLength(0) - 1), 4]; } catch {  }
                                try{  T_feed_Ba1b = QFCA[stageIndex].PPM[(QFCA[stageIndex].PPM.GetLength(0) - 1), 5]; } catch  {   }
                                try{  T_feed_SiO21b = QFCA[stageIndex].PPM[(QFCA[stageIndex].PPM.GetLength(0) - 1), 6]; } catch  {   }
                                try{  T_feed_Na1b = QFCA[stageIndex].PPM[(QFCA[stageIndex].PPM.GetLength(0) - 1), 8];} catch  {   }

                                var Q_Saline1b = 0.0;
                                var Total_PPM2 = QFCA[stageIndex].Total_PPM2;

                                Console.WriteLine("QFCA[stageIdx]._No_M:" + QFCA[stageIndex]._No_M.ToString());
                                Console.WriteLine("PPM");

                                Console.WriteLine(string.Join(Environment.NewLine + "\t", Q_Math.printArray(QFCA[stageIndex].PPM, QFCA[stageIndex].PPM.GetLength(0), QFCA[stageIndex].PPM.GetLength(1))));
                                // Same 1-to-8 element case table as the first stage. Other element
                                // counts leave Q_Saline1b and PS_Per_ppmb at 0.
                                switch (QFCA[stageIndex]._No_M)
                                {
                                    case 1:
                                        Q_Saline1b = T_feed_Ca1b;
                                        break;
                                    case 2:
                                        if (TOTAL_PS1b < S_ELE_flow_totalb[0])
                                        {
                                            Q_Saline1b = T_feed_Ca1b;

                                            PS_Per_ppmb = ((Total_PPM2 * Total_P) - (Q_Saline1b * TOTAL_PS1b)) / (Total_P - TOTAL_PS1b);

                                        }
                                        else
                                        {
                                            Q_Saline1b = (Ele_mass_flow_totalb[0] + T_feed_SO41b * (TOTAL_PS1b - S_ELE_flow_totalb[0])) / TOTAL_PS1b;

                                            PS_Per_ppmb = ((Total_PPM2 * Total_P) - (Q_Saline1b * TOTAL_PS1b)) / (Total_P - TOTAL_PS1b);

                                        }
                                        break;

                                    case 3:
                                        if (TOTAL_PS1b < S_ELE_flow_totalb[0])
                                        {
                                            Q_Saline1b = T_feed_Ca1b;

                                            PS_Per_ppmb = ((Total_PPM2 * Total_P) - (Q_Saline1b * TOTAL_PS1b)) / (Total_P - TOTAL_PS1b);

                                        }
                                        else if (TOTAL_PS1b < S_ELE_flow_totalb[1])
                                        {
                                            Q_Saline1b = (Ele_mass_flow_totalb[0] + T_feed_SO41b * (TOTAL_PS1b - S_ELE_flow_totalb[0])) / TOTAL_PS1b;

                                            PS_Per_ppmb = ((Total_PPM2 * Total_P) - (Q_Saline1b * TOTAL_PS1b)) / (Total_P - TOTAL_PS1b);

                                        }
                                        else
                                        {
                                            Q_Saline1b = (Ele_mass_flow_totalb[0] + Ele_mass_flow_totalb[1] + T_feed_HCO31b * (TOTAL_PS1b - S_ELE_flow_totalb[1])) / TOTAL_PS1b;

                                            PS_Per_ppmb = ((Total_PPM2 * Total_P) - (Q_Saline1b * TOTAL_PS1b)) / (Total_P - TOTAL_PS1b);

                                        }
                                        break;

                                    case 4:
                                        if (TOTAL_PS1b < S_ELE_flow_totalb[0])
                                        {
                                            Q_Saline1b = T_feed_Ca1b;

                                            PS_Per_ppmb = ((Total_PPM2 * Total_P) - (Q_Saline1b * TOTAL_PS1b)) / (Total_P - TOTAL_PS1b);

                                        }
                                        else if (TOTAL_PS1b < S_ELE_flow_totalb[1])
                                        {
                                            Q_Saline1b = (Ele_mass_flow_totalb[0] + T_feed_SO41b * (TOTAL_PS1b - S_ELE_flow_totalb[0])) / TOTAL_PS1b;

                                            PS_Per_ppmb = ((Total_PPM2 * Total_P) - (Q_Saline1b * TOTAL_PS1b)) / (Total_P - TOTAL_PS1b);

                                        }
                                        else if (TOTAL_PS1b < S_ELE_flow_totalb[2])
                                        {
                                            Q_Saline1b = (Ele_mass_flow_totalb[0] + Ele_mass_flow_totalb[1] + T_feed_HCO31b * (TOTAL_PS1b - S_ELE_flow_totalb[1])) / TOTAL_PS1b;

                                            PS_Per_ppmb = ((Total_PPM2 * Total_P) - (Q_Saline1b * TOTAL_PS1b)) / (Total_P - TOTAL_PS1b);

                                        }
                                        else
                                        {
                                            Q_Saline1b = (Ele_mass_flow_totalb[0] + Ele_mass_flow_totalb[1] + Ele_mass_flow_totalb[2] + T_feed_Mg1b * (TOTAL_PS1b - S_ELE_flow_totalb[2])) / TOTAL_PS1b;

                                            PS_Per_ppmb = ((Total_PPM2 * Total_P) - (Q_Saline1b * TOTAL_PS1b)) / (Total_P - TOTAL_PS1b);

                                        }
                                        break;

                                    case 5:
                                        if (TOTAL_PS1b < S_ELE_flow_totalb[0])
                                        {
                                            Q_Saline1b = T_feed_Ca1b;

                                            PS_Per_ppmb = ((Total_PPM2 * Total_P) - (Q_Saline1b * TOTAL_PS1b)) / (Total_P - TOTAL_PS1b);

                                        }
                                        else if (TOTAL_PS1b < S_ELE_flow_totalb[1])
                                        {
                                            Q_Saline1b = (Ele_mass_flow_totalb[0] + T_feed_SO41b * (TOTAL_PS1b - S_ELE_flow_totalb[0])) / TOTAL_PS1b;

                                            PS_Per_ppmb = ((Total_PPM2 * Total_P) - (Q_Saline1b * TOTAL_PS1b)) / (Total_P - TOTAL_PS1b);

                                        }
                                        else if (TOTAL_PS1b < S_ELE_flow_totalb[2])
                                        {
                                            Q_Saline1b = (Ele_mass_flow_totalb[0] + Ele_mass_flow_totalb[1] + T_feed_HCO31b * (TOTAL_PS1b - S_ELE_flow_totalb[1])) / TOTAL_PS1b;

                                            PS_Per_ppmb = ((Total_PPM2 * Total_P) - (Q_Saline1b * TOTAL_PS1b)) / (Total_P - TOTAL_PS1b);

                                        }
                                        else if (TOTAL_PS1b < S_ELE_flow_totalb[3])
                                        {
                                            Q_Saline1b = (Ele_mass_flow_totalb[0] + Ele_mass_flow_totalb[1] + Ele_mass_flow_totalb[2] + T_feed_Mg1b * (TOTAL_PS1b - S_ELE_flow_totalb[2])) / TOTAL_PS1b;

                                            PS_Per_ppmb = ((Total_PPM2 * Total_P) - (Q_Saline1b * TOTAL_PS1b)) / (Total_P - TOTAL_PS1b);

                                        }
                                        else
                                        {
                                            Q_Saline1b = (Ele_mass_flow_totalb[0] + Ele_mass_flow_totalb[1] + Ele_mass_flow_totalb[2] + Ele_mass_flow_totalb[3] + T_feed_Sr1b * (TOTAL_PS1b - S_ELE_flow_totalb[3])) / TOTAL_PS1b;

                                            PS_Per_ppmb = ((Total_PPM2 * Total_P) - (Q_Saline1b * TOTAL_PS1b)) / (Total_P - TOTAL_PS1b);

                                        }
                                        break;

                                    case 6:
                                        if (TOTAL_PS1b < S_ELE_flow_totalb[0])
                                        {
                                            Q_Saline1b = T_feed_Ca1b;

                                            PS_Per_ppmb = ((Total_PPM2 * Total_P) - (Q_Saline1b * TOTAL_PS1b)) / (Total_P - TOTAL_PS1b);

                                        }
                                        else if (TOTAL_PS1b < S_ELE_flow_totalb[1])
                                        {
                                            Q_Saline1b = (Ele_mass_flow_totalb[0] + T_feed_SO41b * (TOTAL_PS1b - S_ELE_flow_totalb[0])) / TOTAL_PS1b;

                                            PS_Per_ppmb = ((Total_PPM2 * Total_P) - (Q_Saline1b * TOTAL_PS1b)) / (Total_P - TOTAL_PS1b);

                                        }
                                        else if (TOTAL_PS1b < S_ELE_flow_totalb[2])
                                        {
                                            Q_Saline1b = (Ele_mass_flow_totalb[0] + Ele_mass_flow_totalb[1] + T_feed_HCO31b * (TOTAL_PS1b - S_ELE_flow_totalb[1])) / TOTAL_PS1b;

                                            PS_Per_ppmb = ((Total_PPM2 * Total_P) - (Q_Saline1b * TOTAL_PS1b)) / (Total_P - TOTAL_PS1b);

                                        }
                                        else if (TOTAL_PS1b < S_ELE_flow_totalb[3])
                                        {
                                            Q_Saline1b = (Ele_mass_flow_totalb[0] + Ele_mass_flow_totalb[1] + Ele_mass_flow_totalb[2] + T_feed_Mg1b * (TOTAL_PS1b - S_ELE_flow_totalb[2])) / TOTAL_PS1b;

                                            PS_Per_ppmb = ((Total_PPM2 * Total_P) - (Q_Saline1b * TOTAL_PS1b)) / (Total_P - TOTAL_PS1b);

                                        }
                                        else if (TOTAL_PS1b < S_ELE_flow_totalb[4])
                                        {
                                            Q_Saline1b = (Ele_mass_flow_totalb[0] + Ele_mass_flow_totalb[1] + Ele_mass_flow_totalb[2] + Ele_mass_flow_totalb[3] + T_feed_Sr1b * (TOTAL_PS1b - S_ELE_flow_totalb[3])) / TOTAL_PS1b;

                                            PS_Per_ppmb = ((Total_PPM2 * Total_P) - (Q_Saline1b * TOTAL_PS1b)) / (Total_P - TOTAL_PS1b);

                                        }
                                        else
                                        {
                                            Q_Saline1b = (Ele_mass_flow_totalb[0] + Ele_mass_flow_totalb[1] + Ele_mass_flow_totalb[2] + Ele_mass_flow_totalb[3] + Ele_mass_flow_totalb[4] + T_feed_Ba1b * (TOTAL_PS1b - S_ELE_flow_totalb[4])) / TOTAL_PS1b;

                                            PS_Per_ppmb = ((Total_PPM2 * Total_P) - (Q_Saline1b * TOTAL_PS1b)) / (Total_P - TOTAL_PS1b);

                                        }
                                        break;

                                    case 7:
                                        Console.WriteLine("Case 7");
                                        int caseCount = 0;
                                        if (TOTAL_PS1b < S_ELE_flow_totalb[0])
                                        {
                                            caseCount = 1;
                                            Q_Saline1b = T_feed_Ca1b;

                                            PS_Per_ppmb = ((Total_PPM2 * Total_P) - (Q_Saline1b * TOTAL_PS1b)) / (Total_P - TOTAL_PS1b);

                                        }
                                        else if (TOTAL_PS1b < S_ELE_flow_totalb[1])
                                        {
                                            caseCount = 2;
                                            Q_Saline1b = (Ele_mass_flow_totalb[0] + T_feed_SO41b * (TOTAL_PS1b - S_ELE_flow_totalb[0])) / TOTAL_PS1b;

                                            PS_Per_ppmb = ((Total_PPM2 * Total_P) - (Q_Saline1b * TOTAL_PS1b)) / (Total_P - TOTAL_PS1b);

                                        }
                                        else if (TOTAL_PS1b < S_ELE_flow_totalb[2])
                                        {
                                            caseCount = 3;
                                            Q_Saline1b = (Ele_mass_flow_totalb[0] + Ele_mass_flow_totalb[1] + T_feed_HCO31b * (TOTAL_PS1b - S_ELE_flow_totalb[1])) / TOTAL_PS1b;

                                            PS_Per_ppmb = ((Total_PPM2 * Total_P) - (Q_Saline1b * TOTAL_PS1b)) / (Total_P - TOTAL_PS1b);

                                        }
                                        else if (TOTAL_PS1b < S_ELE_flow_totalb[3])
                                        {
                                            caseCount = 4;
                                            Q_Saline1b = (Ele_mass_flow_totalb[0] + Ele_mass_flow_totalb[1] + Ele_mass_flow_totalb[2] + T_feed_Mg1b * (TOTAL_PS1b - S_ELE_flow_totalb[2])) / TOTAL_PS1b;

                                            PS_Per_ppmb = ((Total_PPM2 * Total_P) - (Q_Saline1b * TOTAL_PS1b)) / (Total_P - TOTAL_PS1b);

                                        }
                                        else if (TOTAL_PS1b < S_ELE_flow_totalb[4])
                                        {
                                            caseCount = 5;
                                            Q_Saline1b = (Ele_mass_flow_totalb[0] + Ele_mass_flow_totalb[1] + Ele_mass_flow_totalb[2] + Ele_mass_flow_totalb[3] + T_feed_Sr1b * (TOTAL_PS1b - S_ELE_flow_totalb[3])) / TOTAL_PS1b;

                                            PS_Per_ppmb = ((Total_PPM2 * Total_P) - (Q_Saline1b * TOTAL_PS1b)) / (Total_P - TOTAL_PS1b);

                                        }
                                        else if (TOTAL_PS1b < S_ELE_flow_totalb[5])
                                        {
                                            caseCount = 6;
                                            Q_Saline1b = (Ele_mass_flow_totalb[0] + Ele_mass_flow_totalb[1] + Ele_mass_flow_totalb[2] + Ele_mass_flow_totalb[3] + Ele_mass_flow_totalb[4] + T_feed_Ba1b * (TOTAL_PS1b - S_ELE_flow_totalb[4])) / TOTAL_PS1b;

                                            PS_Per_ppmb = ((Total_PPM2 * Total_P) - (Q_Saline1b * TOTAL_PS1b)) / (Total_P - TOTAL_PS1b);

                                        }
                                        else
                                        {
                                            caseCount = 7;
                                            Q_Saline1b = (Ele_mass_flow_totalb[0] + Ele_mass_flow_totalb[1] + Ele_mass_flow_totalb[2] + Ele_mass_flow_totalb[3] + Ele_mass_flow_totalb[4] + Ele_mass_flow_totalb[5] + T_feed_SiO21b * (TOTAL_PS1b - S_ELE_flow_totalb[5])) / TOTAL_PS1b;

                                            PS_Per_ppmb = ((Total_PPM2 * Total_P) - (Q_Saline1b * TOTAL_PS1b)) / (Total_P - TOTAL_PS1b);

                                        }
                                        Console.WriteLine("caseCount : " + caseCount.ToString());
                                        break;

                                    case 8:
                                        if (TOTAL_PS1b < S_ELE_flow_totalb[0])
                                        {
                                            Q_Saline1b = T_feed_Ca1b;

                                            PS_Per_ppmb = ((Total_PPM2 * Total_P) - (Q_Saline1b * TOTAL_PS1b)) / (Total_P - TOTAL_PS1b);

                                        }
                                        else if (TOTAL_PS1b < S_ELE_flow_totalb[1])
                                        {
                                            Q_Saline1b = (Ele_mass_flow_totalb[0] + T_feed_SO41b * (TOTAL_PS1b - S_ELE_flow_totalb[0])) / TOTAL_PS1b;

                                            PS_Per_ppmb = ((Total_PPM2 * Total_P) - (Q_Saline1b * TOTAL_PS1b)) / (Total_P - TOTAL_PS1b);

                                        }
                                        else if (TOTAL_PS1b < S_ELE_flow_totalb[2])
                                        {
                                            Q_Saline1b = (Ele_mass_flow_totalb[0] + Ele_mass_flow_totalb[1] + T_feed_HCO31b * (TOTAL_PS1b - S_ELE_flow_totalb[1])) / TOTAL_PS1b;

                                            PS_Per_ppmb = ((Total_PPM2 * Total_P) - (Q_Saline1b * TOTAL_PS1b)) / (Total_P - TOTAL_PS1b);

                                        }
                                        else if (TOTAL_PS1b < S_ELE_flow_totalb[3])
                                        {
                                            Q_Saline1b = (Ele_mass_flow_totalb[0] + Ele_mass_flow_totalb[1] + Ele_mass_flow_totalb[2] + T_feed_Mg1b * (TOTAL_PS1b - S_ELE_flow_totalb[2])) / TOTAL_PS1b;

                                            PS_Per_ppmb = ((Total_PPM2 * Total_P) - (Q_Saline1b * TOTAL_PS1b)) / (Total_P - TOTAL_PS1b);

                                        }
                                        else if (TOTAL_PS1b < S_ELE_flow_totalb[4])
                                        {
                                            Q_Saline1b = (Ele_mass_flow_totalb[0] + Ele_mass_flow_totalb[1] + Ele_mass_flow_totalb[2] + Ele_mass_flow_totalb[3] + T_feed_Sr1b * (TOTAL_PS1b - S_ELE_flow_totalb[3])) / TOTAL_PS1b;

                                            PS_Per_ppmb = ((Total_PPM2 * Total_P) - (Q_Saline1b * TOTAL_PS1b)) / (Total_P - TOTAL_PS1b);

                                        }
                                        else if (TOTAL_PS1b < S_ELE_flow_totalb[5])
                                        {
                                            Q_Saline1b = (Ele_mass_flow_totalb[0] + Ele_mass_flow_totalb[1] + Ele_mass_flow_totalb[2] + Ele_mass_flow_totalb[3] + Ele_mass_flow_totalb[4] + T_feed_Ba1b * (TOTAL_PS1b - S_ELE_flow_totalb[4])) / TOTAL_PS1b;

                                            PS_Per_ppmb = ((Total_PPM2 * Total_P) - (Q_Saline1b * TOTAL_PS1b)) / (Total_P - TOTAL_PS1b);

                                        }
                                        else if (TOTAL_PS1b < S_ELE_flow_totalb[6])
                                        {
                                            Q_Saline1b = (Ele_mass_flow_totalb[0] + Ele_mass_flow_totalb[1] + Ele_mass_flow_totalb[2] + Ele_mass_flow_totalb[3] + Ele_mass_flow_totalb[4] + Ele_mass_flow_totalb[5] + T_feed_SiO21b * (TOTAL_PS1b - S_ELE_flow_totalb[5])) / TOTAL_PS1b;

                                            PS_Per_ppmb = ((Total_PPM2 * Total_P) - (Q_Saline1b * TOTAL_PS1b)) / (Total_P - TOTAL_PS1b);

                                        }
                                        else
                                        {
                                            Q_Saline1b = (Ele_mass_flow_totalb[0] + Ele_mass_flow_totalb[1] + Ele_mass_flow_totalb[2] + Ele_mass_flow_totalb[3] + Ele_mass_flow_totalb[4] + Ele_mass_flow_totalb[5] + Ele_mass_flow_totalb[6] + T_feed_Na1b * (TOTAL_PS1b - S_ELE_flow_totalb[6])) / TOTAL_PS1b;

                                            PS_Per_ppmb = ((Total_PPM2 * Total_P) - (Q_Saline1b * TOTAL_PS1b)) / (Total_P - TOTAL_PS1b);

                                        }
                                        break;
                                }

                                Console.WriteLine();
                                Console.WriteLine();
                                Console.WriteLine("PS_PPM:" + Q_Saline1b.ToString());
                                Console.WriteLine("Total_PPM3:" + PS_Per_ppmb.ToString());

                                _Ioncomposition Per_PS2 = new _Ioncomposition();
                                _AdjFeed Per_PS22 = new _AdjFeed();
                                _Ioncomposition Feed1 = new _Ioncomposition();
                                _Ioncomposition Conc1 = new _Ioncomposition();
                                _Ioncomposition Per1 = new _Ioncomposition();

                                // Both split compositions are derived from the pass feed balance
                                // and the first stage's beta and IP, not this stage's concentrate
                                // values, together with this stage's totals.
                                Q_Functions.Ion_calculation2(ref Per_PS2, ref Per_PS22, ref Feed1, ref Conc1, Conc, CB2,
                                                            Q_Saline1b, QFCA[stageIndex].T_feed_ar, beta, IP, QFCA[stageIndex].TotalRec,
                                                            Uncharged, QFCA[stageIndex].Total_Boron3, QFCA[stageIndex].Total_Fe, QFCA[stageIndex].Total_PO4,
                                                            QFCA[stageIndex].Total_SiO2, ion, FW, pHppm
                                                           );

                                Q_Functions.Ion_calculation2(ref Per_PS2, ref Per_PS22, ref Feed1, ref Per1, Conc, CB2,
                                                             PS_Per_ppmb, QFCA[stageIndex].T_feed_ar, beta, IP, QFCA[stageIndex].TotalRec,
                                                             Uncharged, QFCA[stageIndex].Total_Boron3, QFCA[stageIndex].Total_Fe, QFCA[stageIndex].Total_PO4,
                                                             QFCA[stageIndex].Total_SiO2, ion, FW, pHppm
                                                            );

                                // The last stage's split results overwrite those of earlier stages
                                // on the pass.
                                project.passList[passIndex].Per_PS = Conc1;
                                project.passList[passIndex].Per_TotalPPM3 = Per1;
                                Console.Write("Per_PS");

                                Console.WriteLine(string.Join(Environment.NewLine + "\t", Q_Math.PrintProperties(Conc1)));
                                Console.Write("Per_TotalPPM3");
                                Console.WriteLine(string.Join(Environment.NewLine + "\t", Q_Math.PrintProperties(Per1)));

                            }//split 20170614
                        }

                        // Assigns pH to the stage's four compositions. The first stage depends on
                        // whether a target pH was dosed and whether the feed has carbonate; later
                        // stages depend on carbonate in their AdjFeed. The CO2 and T_Carbon values
                        // set here carry over to the following stages and to the final Per_PS pH.
                        if (stageIndex == 0)
                        {
                            if (ph_Target > 0)
                            {
                                // With no carbonate in the balanced feed there is no CO2 ratio to
                                // use, so every composition gets the dosed pH, except that the raw
                                // Feed keeps pH_old.
                                if (Conc.CO3 + Conc.HCO3 == 0)
                                {

                                    QFCA[stageIndex].Feed.pH = pH_old;
                                    QFCA[stageIndex].AdjFeed.pH = pH;
                                    QFCA[stageIndex].Per.pH = pH;
                                    Console.WriteLine("PH찾기(1) K1:{0}/CO2:{1}/HCO3:{2}", K1, CO2, QFCA[stageIndex].Per.HCO3);

                                    QFCA[stageIndex].Conc.pH = pH;
                                }
                                else
                                {
                                    QFCA[stageIndex].Feed.pH = pH_old;

                                    QFCA[stageIndex].AdjFeed.pH = pH;

                                    // With carbonate present, permeate pH is −log10(K1 × CO2 /
                                    // HCO3) using the dosed feed's CO2. A zero permeate HCO3 makes
                                    // the ratio infinite and the pH negative infinity.
                                    QFCA[stageIndex].Per.pH = -Math.Log10(K1 * project.passList[passIndex].CO2_AdjFeed / QFCA[stageIndex].Per.HCO3);
                                    Console.WriteLine("PH찾기(2) K1:{0}/CO2:{1}/HCO3:{2}", K1, project.passList[passIndex].CO2_AdjFeed, QFCA[stageIndex].Per.HCO3);
                                    Console.Write("PHFIND(5):" + QFCA[stageIndex].Per.pH.ToString());

                                    QFCA[stageIndex].Conc.pH = pH;
                                }
                            }
                            else if (Conc.CO3 + Conc.HCO3 == 0)
                            {

                                QFCA[stageIndex].Feed.pH = pH;
                                QFCA[stageIndex].AdjFeed.pH = pH;
                                QFCA[stageIndex].Per.pH = pH;
                                Console.WriteLine("PH찾기(3) K1:{0}/CO2:{1}/HCO3:{2}", K1, CO2, QFCA[stageIndex].Per.HCO3);

                                QFCA[stageIndex].Conc.pH = pH;
                            }
                            else
                            {
                                // Without dosing, Feed and AdjFeed keep the working pH; the two
                                // branches of the CO3 test on AdjFeed assign the same value.
                                QFCA[stageIndex].Feed.pH = pH;
                                if (QFCA[stageIndex].AdjFeed.CO3 == 0)
                                {
                                    QFCA[stageIndex].AdjFeed.pH = pH;
                                }
                                else
                                {
                                    QFCA[stageIndex].AdjFeed.pH = pH;
                                }
                                if (QFCA[stageIndex].Per.CO3 == 0)
                                {
                                    double carbon1 = Q_Math.MathPow(10, -pH);

                                    // T_Carbon is rebuilt from M.HCO3 + M.CO3 and turned into CO2
                                    // through MF.CO2. Permeate pH then uses that CO2 against the
                                    // permeate's own HCO3. Both branches of the CO3 test apply the
                                    // same expression.
                                    T_Carbon = M.HCO3 + M.CO3;
                                    CO2 = MF.CO2 * T_Carbon * 44.009 * 1000;
                                    QFCA[stageIndex].Per.pH = -Math.Log10(K1 * CO2 / QFCA[stageIndex].Per.HCO3);
                                    Console.WriteLine("PH찾기(4) K1:{0}/CO2:{1}/HCO3:{2}", K1, CO2, QFCA[stageIndex].Per.HCO3);
                                }
                                else
                                {

                                    double carbon1 = Q_Math.MathPow(10, -pH);

                                    T_Carbon = M.HCO3 + M.CO3;
                                    CO2 = MF.CO2 * T_Carbon * 44.009 * 1000;
                                    QFCA[stageIndex].Per.pH = -Math.Log10(K1 * CO2 / QFCA[stageIndex].Per.HCO3);
                                    Console.WriteLine("PH찾기(5) K1:{0}/CO2:{1}/HCO3:{2}", K1, CO2, QFCA[stageIndex].Per.HCO3);

                                    Console.WriteLine(string.Format("K2:{0}/HCO3:{1}/CO3:{2}", K2, QFCA[stageIndex].Per.HCO3, QFCA[stageIndex].Per.CO3));
                                    Console.Write("PHFIND(6):" + QFCA[stageIndex].Per.pH.ToString());

                                }

                                if (QFCA[stageIndex].Conc.CO3 == 0)
                                {

                                    var carbon1 = Q_Math.MathPow(10, -pH);

                                    // For the concentrate the carbon total adds 10^−pH × Conc.HCO3
                                    // / K1 / 44.01 / 1000 to the same base. The resulting CO2 is
                                    // kept, so later stages' AdjFeed pH uses this
                                    // concentrate-based value.
                                    T_Carbon = M.HCO3 + M.CO3 + (carbon1 * Conc.HCO3 / K1 / 44.01 / 1000);
                                    CO2 = MF.CO2 * T_Carbon * 44.009 * 1000;

                                    QFCA[stageIndex].Conc.pH = -Math.Log10(K1 * CO2 / QFCA[stageIndex].Conc.HCO3);

                                }
                                else
                                {
                                    var carbon1 = Q_Math.MathPow(10, -pH);
                                    T_Carbon = M.HCO3 + M.CO3 + (carbon1 * Conc.HCO3 / K1 / 44.01 / 1000);
                                    CO2 = MF.CO2 * T_Carbon * 44.009 * 1000;
                                    QFCA[stageIndex].Conc.pH = -Math.Log10(K1 * CO2 / QFCA[stageIndex].Conc.HCO3);

                                }
                                Console.WriteLine(string.Format("Per.pH:{0}", QFCA[stageIndex].Per.pH));
                                Console.WriteLine(string.Format("Per.pH2:{0}", QFCA[stageIndex].Per.pH2));
                            }

                        }
                        else if (QFCA[stageIndex].AdjFeed.CO3 + QFCA[stageIndex].AdjFeed.HCO3 == 0)
                        {
                            // A later stage with no carbonate in its adjusted feed gives all four
                            // compositions the working pH.
                            QFCA[stageIndex].Feed.pH = pH;
                            QFCA[stageIndex].AdjFeed.pH = pH;
                            QFCA[stageIndex].Per.pH = pH;
                            Console.WriteLine("PH찾기(6) K1:{0}/CO2:{1}/HCO3:{2}", K1, CO2, QFCA[stageIndex].Per.HCO3);

                            QFCA[stageIndex].Conc.pH = pH;
                        }
                        else
                        {
                            QFCA[stageIndex].Feed.pH = pH;
                            if (QFCA[stageIndex].AdjFeed.CO3 == 0)
                            {
                                // Otherwise AdjFeed pH uses the CO2 left by the previous stage's
                                // concentrate step against this stage's AdjFeed HCO3. Permeate and
                                // concentrate then repeat the first stage's formulas.
                                QFCA[stageIndex].AdjFeed.pH = -Math.Log10(K1 * CO2 / QFCA[stageIndex].AdjFeed.HCO3);
                            }
                            else
                            {
                                QFCA[stageIndex].AdjFeed.pH = -Math.Log10(K1 * CO2 / QFCA[stageIndex].AdjFeed.HCO3);
                            }
                            if (QFCA[stageIndex].Per.CO3 == 0)
                            {
                                double carbon1 = Q_Math.MathPow(10, -pH);

                                T_Carbon = M.HCO3 + M.CO3;
                                CO2 = MF.CO2 * T_Carbon * 44.009 * 1000;
                                QFCA[stageIndex].Per.pH = -Math.Log10(K1 * CO2 / QFCA[stageIndex].Per.HCO3);
                                Console.WriteLine("PH찾기(7) K1:{0}/CO2:{1}/HCO3:{2}", K1, CO2, QFCA[stageIndex].Per.HCO3);
                            }
                            else
                            {
                                double carbon1 = Q_Math.MathPow(10, -pH);

                                T_Carbon = M.HCO3 + M.CO3;
                                CO2 = MF.CO2 * T_Carbon * 44.009 * 1000;
                                QFCA[stageIndex].Per.pH = -Math.Log10(K1 * CO2 / QFCA[stageIndex].Per.HCO3);
                                Console.WriteLine("PH찾기(8) K1:{0}/CO2:{1}/HCO3:{2}", K1, CO2, QFCA[stageIndex].Per.HCO3);

                                Console.WriteLine(string.Format("K2:{0}/HCO3:{1}/CO3:{2}", K2, QFCA[stageIndex].Per.HCO3, QFCA[stageIndex].Per.CO3));
                                Console.Write("PHFIND(7):" + QFCA[stageIndex].Per.pH.ToString());
                            }

                            if (QFCA[stageIndex].Conc.CO3 == 0)
                            {
                                var carbon1 = Q_Math.MathPow(10, -pH);

                                T_Carbon = M.HCO3 + M.CO3 + (carbon1 * Conc.HCO3 / K1 / 44.01 / 1000);
                                CO2 = MF.CO2 * T_Carbon * 44.009 * 1000;

                                QFCA[stageIndex].Conc.pH = -Math.Log10(K1 * CO2 / QFCA[stageIndex].Conc.HCO3);
                            }
                            else
                            {
                                var carbon1 = Q_Math.MathPow(10, -pH);
                                T_Carbon = M.HCO3 + M.CO3 + (carbon1 * Conc.HCO3 / K1 / 44.01 / 1000);
                                CO2 = MF.CO2 * T_Carbon * 44.009 * 1000;
                                QFCA[stageIndex].Conc.pH = -Math.Log10(K1 * CO2 / QFCA[stageIndex].Conc.HCO3);
                            }
                        }

                        Console.WriteLine(string.Format("Stage  Index:{0}%%%%%%%%%%%%%%%%%%%%%%%%%%%%%%%%%%", stageIndex.ToString()));
                        Console.WriteLine(string.Join(Environment.NewLine, Q_Math.PrintProperties(QFCA[stageIndex].Per)));
                        Console.WriteLine(string.Join(Environment.NewLine, Q_Math.PrintProperties(QFCA[stageIndex].Conc)));




                    }




                    // The total of per-stage Qp is only traced; the recovery used for convergence
                    // comes from getTRec.
                    double TQp = 0;
 
                    foreach (QFlowComposition q in QFCA)
                    {
                        TQp += q.Qp;
                    }
                    Console.WriteLine("Tqp:" + TQp.ToString());
                    // Total_Rec and Qc1 are taken from all stages together after the stage loop,
                    // so both reflect the pressure of this iteration.
                    Total_Rec = getTRec(QFCA);
                    Qc1 = getQc1(QFCA);
                    // Relative shortfall of recovery. For example, a target of 75 and a result of
                    // 72 give 0.04, which raises the pressure next time; a result of 75.05 gives
                    // about −0.00067 and ends the loop.
                    err = (project.passList[passIndex].Recovery - Total_Rec) / project.passList[passIndex].Recovery;

                    Console.WriteLine("project.passList[passIndex].Recovery:" + project.passList[passIndex].Recovery.ToString());
                    Console.WriteLine("TRec:" + Total_Rec.ToString());
                    // A NaN error is replaced by 0.1, so the loop keeps going and the next step
                    // behaves like the first iteration's.
                    if (double.IsNaN(err))
                    {
                        Console.WriteLine("err is NaN");
                        err = 0.1;
                    }

                    
                    Console.WriteLine("WhileTrec:" + Total_Rec.ToString());
                    if(_이터레이션중감멈춤 && passIndex>0) MessageBox.Show("이터레이션 "+loopCount.ToString());
                    // After a stage has been run at Zc_1 the loop ends with that result instead of
                    // trying more pressures.
                    if (usedCalculate2)
                    {
                        break;
                    }
                }
                Console.WriteLine(" ");
                Console.WriteLine("while ENDED~~~~~~~~~~~~~~~~~~~~~~~~~~~~~ loop count:" + loopCount.ToString());
                Console.WriteLine(" ");
                #endregion
 


                // Combines the stage permeates into one per-ion permeate for the pass.
                // getIonCompositionPermeate is called once per field, pH included.
                _Ioncomposition TPer = new _Ioncomposition();
                TPer.NH4 = getIonCompositionPermeate(QFCA, IonType.NH4);
                TPer.Na = getIonCompositionPermeate(QFCA, IonType.Na);
                TPer.K = getIonCompositionPermeate(QFCA, IonType.K);
                TPer.Mg = getIonCompositionPermeate(QFCA, IonType.Mg);
                TPer.Ca = getIonCompositionPermeate(QFCA, IonType.Ca);
                TPer.Sr = getIonCompositionPermeate(QFCA, IonType.Sr);
                TPer.Ba = getIonCompositionPermeate(QFCA, IonType.Ba);
                TPer.Fe = getIonCompositionPermeate(QFCA, IonType.Fe);
                TPer.F = getIonCompositionPermeate(QFCA, IonType.F);
                TPer.Cl = getIonCompositionPermeate(QFCA, IonType.Cl);
                TPer.SO4 = getIonCompositionPermeate(QFCA, IonType.SO4);
                TPer.NO3 = getIonCompositionPermeate(QFCA, IonType.NO3);
                TPer.Br = getIonCompositionPermeate(QFCA, IonType.Br);
                TPer.CO3 = getIonCompositionPermeate(QFCA, IonType.CO3);
                TPer.HCO3 = getIonCompositionPermeate(QFCA, IonType.HCO3);
                TPer.B = getIonCompositionPermeate(QFCA, IonType.B);
                TPer.PO4 = getIonCompositionPermeate(QFCA, IonType.PO4);
                TPer.SiO2 = getIonCompositionPermeate(QFCA, IonType.SiO2);
                TPer.TDS = getIonCompositionPermeate(QFCA, IonType.TDS);
                TPer.pH = getIonCompositionPermeate(QFCA, IonType.pH);


                _Ioncomposition Per_origin = new _Ioncomposition();
                _Ioncomposition Per_origin2 = new _Ioncomposition();
                if (passIndex > 0)
                {
                    try
                    {
                        // For a later pass, keeps the previous pass's permeate and this pass's
                        // combined permeate for the simple-split blend below. A missing previous
                        // export entry ends the constructor with the generic message.
                        int stageIndex = project.passList[passIndex].StageList.Count - 1;
                        Console.WriteLine();
                        Console.WriteLine();
                        Console.WriteLine();
                        Console.WriteLine();
                        Console.WriteLine("T_Per simple split 적용전 QFCA[stageIndex].Per");
                        Console.WriteLine(string.Join(Environment.NewLine + "\t", Q_Math.PrintProperties(QFCA[stageIndex].Per)));

                        Console.WriteLine("before pass TPer");
                        Console.WriteLine(string.Join(Environment.NewLine + "\t", Q_Math.PrintProperties(project.passExportList[passIndex - 1].TPer)));
                        Per_origin = project.passExportList[passIndex - 1].TPer;
                        Per_origin2 = TPer;
                        Console.WriteLine();
                        Console.WriteLine();
                        Console.WriteLine();

                    }
                    catch (Exception)
                    {
                        MessageBox.Show(_moreInformation);
                        return;
                    }
                    
                }


                // Combined concentrate per ion across stages, with pH taken from the first stage's
                // concentrate rather than combined.
                _Ioncomposition TConc = new _Ioncomposition();
                TConc.NH4 = getIonCompositionConc(QFCA, IonType.NH4);
                TConc.Na = getIonCompositionConc(QFCA, IonType.Na);
                TConc.K = getIonCompositionConc(QFCA, IonType.K);
                TConc.Mg = getIonCompositionConc(QFCA, IonType.Mg);
                TConc.Ca = getIonCompositionConc(QFCA, IonType.Ca);
                TConc.Sr = getIonCompositionConc(QFCA, IonType.Sr);
                TConc.Ba = getIonCompositionConc(QFCA, IonType.Ba);
                TConc.Fe = getIonCompositionConc(QFCA, IonType.Fe);
                TConc.F = getIonCompositionConc(QFCA, IonType.F);
                TConc.Cl = getIonCompositionConc(QFCA, IonType.Cl);
                TConc.SO4 = getIonCompositionConc(QFCA, IonType.SO4);
                TConc.NO3 = getIonCompositionConc(QFCA, IonType.NO3);
                TConc.Br = getIonCompositionConc(QFCA, IonType.Br);
                TConc.CO3 = getIonCompositionConc(QFCA, IonType.CO3);
                TConc.HCO3 = getIonCompositionConc(QFCA, IonType.HCO3);
                TConc.B = getIonCompositionConc(QFCA, IonType.B);
                TConc.PO4 = getIonCompositionConc(QFCA, IonType.PO4);
                TConc.SiO2 = getIonCompositionConc(QFCA, IonType.SiO2);
                TConc.TDS = getIonCompositionConc(QFCA, IonType.TDS);
                TConc.pH = QFCA[0].Conc.pH; ;

                Console.WriteLine("TPer------------------------------------------");
                Console.WriteLine(string.Join(Environment.NewLine + "\t", Q_Math.PrintProperties(TPer)));
                Console.WriteLine("TConc------------------------------------------");
                Console.WriteLine(string.Join(Environment.NewLine + "\t", Q_Math.PrintProperties(TConc)));

                // With raw-water blending on the first pass, permeate pH is recomputed from K1 and
                // the pass CO2. The blending block further down recomputes it again when there is
                // no concentrate recirculation.
                if (passIndex == 0 && project.RawWaterBlending > 0)
                {
                    TPer.pH = -Math.Log10(K1 * project.passList[0].CO2 / TPer.HCO3);

                }


                // Simple split without bypass: the diverted part of the previous permeate is mixed
                // back into this pass's permeate, weighting each ion by flow.
                if (passIndex > 0 && project.passList[passIndex - 1].PermeateSplitInfo.Simple > 0 && project.passList[passIndex - 1].PermeateSplitInfo.useBypass == false)
                {
                    double before_Total_P = project.passList[passIndex - 1].PermeateFlow;
                    Per_origin2 = TPer;
                    double now_Total_P = project.passList[passIndex].PermeateFlow;
                    double bpRatio = Converted1;
                    // Flow-weighted mix of both permeates. For example, Na 10 from 1000 × 20 % =
                    // 200 and Na 1 from 700 give (2000 + 700) / 900 = 3. Each field is read before
                    // it is reassigned.
                    TPer.NH4 = ((Per_origin.NH4 * before_Total_P * bpRatio / 100) + (Per_origin2.NH4 * now_Total_P)) / ((before_Total_P * bpRatio / 100) + now_Total_P);
                    TPer.Na = ((Per_origin.Na * before_Total_P * bpRatio / 100) + (Per_origin2.Na * now_Total_P)) / ((before_Total_P * bpRatio / 100) + now_Total_P);
                    List<string> testERR = new List<string>();
                    testERR.Add("beforePer.Na:" + Per_origin.Na.ToString());
                    testERR.Add("beforePassTotal_P:" + before_Total_P.ToString());
                    testERR.Add("S_ratio:" + bpRatio.ToString());
                    testERR.Add("nowPer.Na:" + Per_origin2.Na.ToString());
                    testERR.Add("nowTotal_P:" + now_Total_P.ToString());

                    TPer.K = ((Per_origin.K * before_Total_P * bpRatio / 100) + (Per_origin2.K * now_Total_P)) / ((before_Total_P * bpRatio / 100) + now_Total_P);
                    TPer.Mg = ((Per_origin.Mg * before_Total_P * bpRatio / 100) + (Per_origin2.Mg * now_Total_P)) / ((before_Total_P * bpRatio / 100) + now_Total_P);
                    TPer.Ca = ((Per_origin.Ca * before_Total_P * bpRatio / 100) + (Per_origin2.Ca * now_Total_P)) / ((before_Total_P * bpRatio / 100) + now_Total_P);
                    TPer.Sr = ((Per_origin.Sr * before_Total_P * bpRatio / 100) + (Per_origin2.Sr * now_Total_P)) / ((before_Total_P * bpRatio / 100) + now_Total_P);
                    TPer.Ba = ((Per_origin.Ba * before_Total_P * bpRatio / 100) + (Per_origin2.Ba * now_Total_P)) / ((before_Total_P * bpRatio / 100) + now_Total_P);
                    TPer.Fe = ((Per_origin.Fe * before_Total_P * bpRatio / 100) + (Per_origin2.Fe * now_Total_P)) / ((before_Total_P * bpRatio / 100) + now_Total_P);
                    TPer.F = ((Per_origin.F * before_Total_P * bpRatio / 100) + (Per_origin2.F * now_Total_P)) / ((before_Total_P * bpRatio / 100) + now_Total_P);
                    TPer.Cl = ((Per_origin.Cl * before_Total_P * bpRatio / 100) + (Per_origin2.Cl * now_Total_P)) / ((before_Total_P * bpRatio / 100) + now_Total_P);
                    TPer.SO4 = ((Per_origin.SO4 * before_Total_P * bpRatio / 100) + (Per_origin2.SO4 * now_Total_P)) / ((before_Total_P * bpRatio / 100) + now_Total_P);
                    TPer.NO3 = ((Per_origin.NO3 * before_Total_P * bpRatio / 100) + (Per_origin2.NO3 * now_Total_P)) / ((before_Total_P * bpRatio / 100) + now_Total_P);
                    TPer.Br = ((Per_origin.Br * before_Total_P * bpRatio / 100) + (Per_origin2.Br * now_Total_P)) / ((before_Total_P * bpRatio / 100) + now_Total_P);
                    TPer.CO3 = ((Per_origin.CO3 * before_Total_P * bpRatio / 100) + (Per_origin2.CO3 * now_Total_P)) / ((before_Total_P * bpRatio / 100) + now_Total_P);
                    TPer.HCO3 = ((Per_origin.HCO3 * before_Total_P * bpRatio / 100) + (Per_origin2.HCO3 * now_Total_P)) / ((before_Total_P * bpRatio / 100) + now_Total_P);
                    TPer.B = ((Per_origin.B * before_Total_P * bpRatio / 100) + (Per_origin2.B * now_Total_P)) / ((before_Total_P * bpRatio / 100) + now_Total_P);
                    TPer.PO4 = ((Per_origin.PO4 * before_Total_P * bpRatio / 100) + (Per_origin2.PO4 * now_Total_P)) / ((before_Total_P * bpRatio / 100) + now_Total_P);
                    TPer.SiO2 = ((Per_origin.SiO2 * before_Total_P * bpRatio / 100) + (Per_origin2.SiO2 * now_Total_P)) / ((before_Total_P * bpRatio / 100) + now_Total_P);
                    TPer.TDS = ((Per_origin.TDS * before_Total_P * bpRatio / 100) + (Per_origin2.TDS * now_Total_P)) / ((before_Total_P * bpRatio / 100) + now_Total_P);
                    TPer.pH = ((Per_origin.pH * before_Total_P * bpRatio / 100) + (Per_origin2.pH * now_Total_P)) / ((before_Total_P * bpRatio / 100) + now_Total_P);



                    Console.WriteLine("split 이 합쳐진 TPer-----");
                    Console.WriteLine(string.Join(Environment.NewLine + "\t", Q_Math.PrintProperties(TPer)));
                    Console.WriteLine();
                    Console.WriteLine();
                    // Concentrates are mixed the same way, weighted by the previous pass's
                    // concentrate flow and this pass's Total_C. For example, Cl 100 at 300 and Cl
                    // 400 at 200 give 220. pH is recomputed instead of averaged.
                    double before_Conc_Flow = project.passList[passIndex - 1].ConcentrateFlow;
                    double Conc_Flow = Total_C;
                    _Ioncomposition beforeConc = project.passExportList[passIndex - 1].TConc;
                    _Ioncomposition nowConc = TConc;
                    TConc.NH4 = ((beforeConc.NH4 * before_Conc_Flow) + (nowConc.NH4 * Conc_Flow)) / (before_Conc_Flow + Conc_Flow);
                    TConc.Na = ((beforeConc.Na * before_Conc_Flow) + (nowConc.Na * Conc_Flow)) / (before_Conc_Flow + Conc_Flow);
                    TConc.K = ((beforeConc.K * before_Conc_Flow) + (nowConc.K * Conc_Flow)) / (before_Conc_Flow + Conc_Flow);
                    TConc.Mg = ((beforeConc.Mg * before_Conc_Flow) + (nowConc.Mg * Conc_Flow)) / (before_Conc_Flow + Conc_Flow);
                    TConc.Ca = ((beforeConc.Ca * before_Conc_Flow) + (nowConc.Ca * Conc_Flow)) / (before_Conc_Flow + Conc_Flow);
                    TConc.Sr = ((beforeConc.Sr * before_Conc_Flow) + (nowConc.Sr * Conc_Flow)) / (before_Conc_Flow + Conc_Flow);
                    TConc.Ba = ((beforeConc.Ba * before_Conc_Flow) + (nowConc.Ba * Conc_Flow)) / (before_Conc_Flow + Conc_Flow);
                    TConc.Fe = ((beforeConc.Fe * before_Conc_Flow) + (nowConc.Fe * Conc_Flow)) / (before_Conc_Flow + Conc_Flow);
                    TConc.F = ((beforeConc.F * before_Conc_Flow) + (nowConc.F * Conc_Flow)) / (before_Conc_Flow + Conc_Flow);
                    TConc.Cl = ((beforeConc.Cl * before_Conc_Flow) + (nowConc.Cl * Conc_Flow)) / (before_Conc_Flow + Conc_Flow);
                    TConc.SO4 = ((beforeConc.SO4 * before_Conc_Flow) + (nowConc.SO4 * Conc_Flow)) / (before_Conc_Flow + Conc_Flow);
                    TConc.NO3 = ((beforeConc.NO3 * before_Conc_Flow) + (nowConc.NO3 * Conc_Flow)) / (before_Conc_Flow + Conc_Flow);
                    TConc.Br = ((beforeConc.Br * before_Conc_Flow) + (nowConc.Br * Conc_Flow)) / (before_Conc_Flow + Conc_Flow);
                    TConc.CO3 = ((beforeConc.CO3 * before_Conc_Flow) + (nowConc.CO3 * Conc_Flow)) / (before_Conc_Flow + Conc_Flow);
                    TConc.HCO3 = ((beforeConc.HCO3 * before_Conc_Flow) + (nowConc.HCO3 * Conc_Flow)) / (before_Conc_Flow + Conc_Flow);
                    TConc.B = ((beforeConc.B * before_Conc_Flow) + (nowConc.B * Conc_Flow)) / (before_Conc_Flow + Conc_Flow);
                    TConc.PO4 = ((beforeConc.PO4 * before_Conc_Flow) + (nowConc.PO4 * Conc_Flow)) / (before_Conc_Flow + Conc_Flow);
                    TConc.SiO2 = ((beforeConc.SiO2 * before_Conc_Flow) + (nowConc.SiO2 * Conc_Flow)) / (before_Conc_Flow + Conc_Flow);
                    TConc.TDS = ((beforeConc.TDS * before_Conc_Flow) + (nowConc.TDS * Conc_Flow)) / (before_Conc_Flow + Conc_Flow);


                    Console.WriteLine("split 이 합쳐진 TConc-----");
                    Console.WriteLine(string.Join(Environment.NewLine + "\t", Q_Math.PrintProperties(TConc)));
                    Console.WriteLine();
                    Console.WriteLine();

                    // Both pHs follow from K2 and the blended HCO3 to CO3 ratio. A CO3 of 0 makes
                    // the ratio infinite and the pH negative infinity.
                    TPer.pH2 = -Math.Log10(K2 * TPer.HCO3 / TPer.CO3);
                    TConc.pH = -Math.Log10(K2 * TConc.HCO3 / TConc.CO3);
                    Console.WriteLine(string.Format("K1:{0}", K1));
                    Console.WriteLine(string.Format("K2:{0}", K2));
                    Console.WriteLine(string.Format("before CO2:{0}", project.passList[passIndex - 1].CO2));
                    Console.WriteLine(string.Format("TPer.HCO3:{0}", TPer.HCO3));
                    Console.WriteLine(string.Format("TPer.CO3:{0}", TPer.CO3));
                    Console.WriteLine(string.Format("TConc.HCO3:{0}", TConc.HCO3));
                    Console.WriteLine(string.Format("TConc.CO3:{0}", TConc.CO3));
                    Console.WriteLine(string.Format("TPer.pH:{0}", TPer.pH));
                    Console.WriteLine(string.Format("TPer.pH2:{0}", TPer.pH2));

                    Console.WriteLine(string.Format("TConc.pH:{0}", TConc.pH));



                }//simple split

                //Partial
                if (passIndex > 0 && project.passList[passIndex - 1].PermeateSplitInfo.Partial > 0 && project.passList[passIndex - 1].PermeateSplitInfo.useBypass == false)
                {
                    // Partial split without bypass: the split-off permeate of the previous pass
                    // (its Per_PS, flow valueC) is mixed into this pass's permeate, weighting each
                    // ion by flow.
                    double before_Total_P = project.passList[passIndex - 1].PermeateFlow;
                    double now_Total_P = Total_P;
                    double valueC = 0;
                    if (project.passList[passIndex - 1].PermeateSplitInfo.PartialValueType  == ValueType.percent)
                    {
                        // In percent mode the split flow is the previous permeate times the
                        // percentage, for example 1000 × 30 % = 300; otherwise the value is taken
                        // as a flow.
                        valueC = project.passList[passIndex - 1].PermeateFlow * (project.passList[passIndex - 1].PermeateSplitInfo.Partial / 100);
                    }
                    else
                    {
                        valueC = project.passList[passIndex - 1].PermeateSplitInfo.Partial;
                    }
                    _Ioncomposition beforePer_PS = project.passList[passIndex - 1].Per_PS;
                    _Ioncomposition nowTPer = TPer;

                    double before_Total_Flux = Q_Conversion.flowChangeForPrint(valueC, project.nowUnit.Flow, false);
                    double now_Total_Flux = Q_Conversion.flowChangeForPrint(now_Total_P, project.nowUnit.Flow, false);



                    // Flow-weighted mix, pH included. For example, Na 2 at 300 and Na 5 at 600
                    // give (600 + 3000) / 900 = 4.
                    TPer.NH4 = ((beforePer_PS.NH4 * valueC) + (nowTPer.NH4 * now_Total_P)) / (valueC+ now_Total_P);
                    TPer.Na = ((beforePer_PS.Na * valueC) + (nowTPer.Na * now_Total_P)) / (valueC + now_Total_P);
                    TPer.K = ((beforePer_PS.K * valueC) + (nowTPer.K * now_Total_P)) / (valueC + now_Total_P);
                    TPer.Mg = ((beforePer_PS.Mg * valueC) + (nowTPer.Mg * now_Total_P)) / (valueC + now_Total_P);
                    TPer.Ca = ((beforePer_PS.Ca * valueC) + (nowTPer.Ca * now_Total_P)) / (valueC + now_Total_P);
                    TPer.Sr = ((beforePer_PS.Sr * valueC) + (nowTPer.Sr * now_Total_P)) / (valueC + now_Total_P);
                    TPer.Ba = ((beforePer_PS.Ba * valueC) + (nowTPer.Ba * now_Total_P)) / (valueC + now_Total_P);
                    TPer.Fe = ((beforePer_PS.Fe * valueC) + (nowTPer.Fe * now_Total_P)) / (valueC + now_Total_P);
                    TPer.F = ((beforePer_PS.F * valueC) + (nowTPer.F * now_Total_P)) / (valueC + now_Total_P);
                    TPer.Cl = ((beforePer_PS.Cl * valueC) + (nowTPer.Cl * now_Total_P)) / (valueC + now_Total_P);
                    TPer.SO4 = ((beforePer_PS.SO4 * valueC) + (nowTPer.SO4 * now_Total_P)) / (valueC + now_Total_P);
                    TPer.NO3 = ((beforePer_PS.NO3 * valueC) + (nowTPer.NO3 * now_Total_P)) / (valueC + now_Total_P);
                    TPer.Br = ((beforePer_PS.Br * valueC) + (nowTPer.Br * now_Total_P)) / (valueC + now_Total_P);
                    TPer.CO3 = ((beforePer_PS.CO3 * valueC) + (nowTPer.CO3 * now_Total_P)) / (valueC+ now_Total_P);
                    TPer.HCO3 = ((beforePer_PS.HCO3 * valueC) + (nowTPer.HCO3 * now_Total_P)) / (valueC + now_Total_P);
                    TPer.B = ((beforePer_PS.B * valueC) + (nowTPer.B * now_Total_P)) / (valueC + now_Total_P);
                    TPer.PO4 = ((beforePer_PS.PO4 * valueC) + (nowTPer.PO4 * now_Total_P)) / (valueC + now_Total_P);
                    TPer.SiO2 = ((beforePer_PS.SiO2 * valueC) + (nowTPer.SiO2 * now_Total_P)) / (valueC + now_Total_P);
                    TPer.TDS = ((beforePer_PS.TDS * valueC) + (nowTPer.TDS * now_Total_P)) / (valueC + now_Total_P);
                    TPer.pH = ((beforePer_PS.pH * valueC) + (nowTPer.pH * now_Total_P)) / (valueC + now_Total_P);
                }//Partial


                #region EnergyConsumption
                // Rebuilds a concentrate osmotic pressure from the combined concentrate TDS with
                // the same expression and OS_C ratio as the feed. It is exported as the
                // concentrate osmotic pressure.
                double OP_FD = 1.8 * (TConc.TDS / 55850) * 0.0821 * ((273 + Temperature) * 14.7) * OS_C;
                double pump_efficiency = project.energyEfficiency.PumpEfficiency;
                double EC1 = 0; double EC2 = 0; double EC3 = 0;
                double FP_en1 = 0;
                double FP_en2 = 0;
                double isobaric_hpDiff = 0;
                double isobaric_leakage = 0;
                double isobaric_efficiency = 0;
                double FP1_erd = 0;
                double FP2_erd = 0;

                // All three energy formulas use the first stage's inlet pressure FP_en1 and the
                // last stage's end pressure FP_en2, both from the last row of FP.
                if (ERD_TYPE == 1)
                {
                    FP_en1 = QFCA[0].FP[QFCA[0].FP.GetLength(0) - 1, 0];
                    FP_en2 = QFCA[QFCA.Length - 1].FP[QFCA[QFCA.Length - 1].FP.GetLength(0) - 1, QFCA[QFCA.Length - 1]._No.M];
                    // Pump energy per unit permeate: inlet pressure divided by recovery, by 137.95
                    // and by pump efficiency. For example, 800 / 0.4 / 137.95 / 0.8 ≈ 18.12. A
                    // recovery or efficiency of 0 makes it infinite.
                    EC1 = (FP_en1 / (Rec / 100)) / 137.95 / (pump_efficiency / 100);
                    // Interstage boost energy uses Qc1 and the last stage's boost-minus-loss. For
                    // example, Qc1 = 1000, Add_FP0 = 20, efficiency 80 and Total_P = 10000 give
                    // 1000 × 20 / 0.8 / 10000 × 0.00725 ≈ 0.018.
                    EC2 = (Qc1 * Add_FP0 / (pump_efficiency / 100)) / Total_P * 7.25 * Q_Math.MathPow(10, -3);
                    EC3 = EC1 + EC2;
                }
                else if (ERD_TYPE == 2)
                {
                    isobaric_hpDiff = project.ERD.isobaric_HPDifferential;
                    isobaric_leakage = project.ERD.isobaric_Leakage;
                    isobaric_efficiency = 100 - isobaric_leakage;
                    FP_en1 = QFCA[0].FP[QFCA[0].FP.GetLength(0) - 1, 0];
                    FP_en2 = QFCA[QFCA.Length - 1].FP[QFCA[QFCA.Length - 1].FP.GetLength(0) - 1, QFCA[QFCA.Length - 1]._No.M];
                    EC1 = (FP_en1 / (Rec / 100)) / 137.95 / (pump_efficiency / 100);
                    EC2 = (Qc1 * Add_FP0 / (pump_efficiency / 100)) / Total_P * 7.25 * Q_Math.MathPow(10, -3);

                    // The isobaric device credits the pressure left at the last stage minus the HP
                    // differential, times the concentrate-to-permeate ratio, times 1 − leakage.
                    // For example, (770 − 30) × 1.5 / 137.95 × 0.98 ≈ 7.89, which is subtracted
                    // from EC1 + EC2.
                    EC3 = (FP_en2 - isobaric_hpDiff) * (1 / (Rec / 100) - 1) / 137.95 * (isobaric_efficiency / 100);
                    EC3 = EC1 + EC2 - EC3;


                    Console.WriteLine(Q_Math.printArray(QFCA[0].FP, QFCA[0].FP.GetLength(0), QFCA[0].FP.GetLength(1)));
                    Console.WriteLine("FP_end_1:" + FP_en1.ToString());
                    Console.WriteLine("FP_end_end:" + FP_en2.ToString());
                    Console.WriteLine("Qc1:" + Qc1.ToString());
                    Console.WriteLine("Add_FP0:" + Add_FP0.ToString());
                    Console.WriteLine("Total_P:" + Total_P.ToString());
                    Console.WriteLine("HP_Diff:" + isobaric_hpDiff.ToString());
                    Console.WriteLine("Q_Math.MathPow(10,-3):" + Q_Math.MathPow(10, -3).ToString());
                    Console.WriteLine("Energy_consumption1:" + EC1.ToString());
                    Console.WriteLine("Energy_consumption2:" + EC2.ToString());
                    Console.WriteLine("Energy_consumption3:" + EC3.ToString());

                    Console.WriteLine("Qc1:" + Qc1.ToString());


                }
                else
                {
                    double turboCharger_ExhaustPressure = project.ERD.turboCharger_ExhaustPressure;
                    double turboCharger_efficiency = project.ERD.turboCharger_TurboEfficiency;
                    // The turbo pressure is the last stage's Qp share of the feed times its end
                    // pressure above exhaust, times turbo efficiency; it is only traced.
                    Turbo_P = ((QFCA[QFCA.Length - 1].Qp) / Total_F) * ((QFCA[QFCA.Length - 1].FP[QFCA[QFCA.Length - 1].FP.GetLength(0) - 1, QFCA[QFCA.Length - 1]._No.M] - turboCharger_ExhaustPressure)) * (turboCharger_efficiency / 100);

                    //Total_P: permeat flow in GPD

                    FP_en1 = QFCA[0].FP[QFCA[0].FP.GetLength(0) - 1, 0];
                    FP_en2 = QFCA[QFCA.Length - 1].FP[QFCA[QFCA.Length - 1].FP.GetLength(0) - 1, QFCA[QFCA.Length - 1]._No.M];
                    EC1 = (FP_en1 / (Rec / 100)) / 137.95 / (pump_efficiency / 100);
                    EC2 = (Qc1 * Add_FP0 / (pump_efficiency / 100)) / Total_P * 7.25 * Q_Math.MathPow(10, -3);
                    // The turbocharger credit has the same form as the isobaric one, with exhaust
                    // pressure in place of the HP differential and turbo efficiency in place of 1
                    // − leakage.
                    EC3 = (FP_en2 - turboCharger_ExhaustPressure) * (1 / (Rec / 100) - 1) / 137.95 * (turboCharger_efficiency / 100);
                    EC3 = EC1 + EC2 - EC3;

                }

                // Both the First_ and the plain end-pressure fields receive the same values here.
                project.passList[passIndex].First_FP_end_1 = FP_en1;
                project.passList[passIndex].First_FP_end_end = FP_en2;
                project.passList[passIndex].FP_end_1 = FP_en1;
                project.passList[passIndex].FP_end_end = FP_en2;

                Console.WriteLine("ERD_TYPE:" + ERD_TYPE.ToString());
                Console.WriteLine("Turbo_P:" + Turbo_P.ToString());
                Console.WriteLine("Energy_consumption:" + EC3.ToString());
                #endregion


                for (int i = 0; i < (QFCA.Length); i++)

                {

                    double[] temp_area = new double[QFCA[i]._No.M];

                    Q_Math.printArray(QFCA[i].Flux, QFCA[i].Flux.GetLength(0), (QFCA[i].Flux.GetLength(1) - 1));

                    for (int j = 0; j < (QFCA[i]._No.M); j++)
                    {

                        // For each element, the product of last-row flux and last-row NDP, so the
                        // stage NDP below is weighted by flux.
                        temp_area[j] = (QFCA[i].Flux[(QFCA[i].Flux.GetLength(0) - 1), j] * QFCA[i].NDP[(QFCA[i].NDP.GetLength(0) - 1), j]);



                    }




                    // SNDP is the mean of flux × NDP over the stage's elements; getAverageNDP
                    // later reads the stage values.
                    QFCA[i].SNDP = Q_Math.Mean(temp_area);


                    // Dividing by mean flux gives the flux-weighted NDP. For example, fluxes 20
                    // and 10 with NDP 100 and 60 give 1300 / 15 ≈ 86.7. A stage with zero mean
                    // flux gives an infinite or NaN value.
                    QFCA[i].NNDP_double = QFCA[i].SNDP / Q_Math.Mean(QFCA[i].Flux, QFCA[i].Flux.GetLength(0) - 1, (QFCA[i]._No.M));



                }

                _S_Conc s_Conc = default;

                _S_AdjFeed s_AdjFeed = default;

                List<string> solubility = new List<string>();


                solubility.Add("solubility");
                solubility.Add(Environment.NewLine);
                solubility.Add("Feed\n" + string.Join(Environment.NewLine, Q_Math.PrintProperties(Feed)));
                solubility.Add(Environment.NewLine);
                solubility.Add("C\n" + string.Join(Environment.NewLine, Q_Math.PrintProperties(Charge)));
                solubility.Add(Environment.NewLine);
                solubility.Add("AdjFeed\n" + string.Join(Environment.NewLine, Q_Math.PrintProperties(QFCA[0].AdjFeed)));
                solubility.Add(Environment.NewLine);
                solubility.Add("Conc\n" + string.Join(Environment.NewLine, Q_Math.PrintProperties(QFCA[0].Conc)));
                solubility.Add(Environment.NewLine);
                solubility.Add("pH\n" + pH.ToString());
                var AdjFeed1 = new _Ioncomposition();
                // The concentrate used for solubility is a deep copy of the last stage's
                // concentrate, so setting its pH does not touch the stored stage result.
                AdjFeed1 = DeepCopy(QFCA[QFCA.Length - 1].Conc);

                // Its pH is taken from the first stage's concentrate, the same value used for
                // TConc.pH.
                AdjFeed1.pH=QFCA[0].Conc.pH;

                // Computes saturation results for the first stage's adjusted feed and for the
                // final concentrate. s_AdjFeed and s_Conc are exported in the solubility section
                // near the end.
                Q_Functions.Solubility(ref s_AdjFeed, ref s_Conc, QFCA[0].AdjFeed, FW, Charge, Temperature, Feed,
                                          AdjFeed1, pH
                                      );


                string.Join(Environment.NewLine, Q_Math.PrintProperties(s_AdjFeed));

                string.Join(Environment.NewLine, Q_Math.PrintProperties(s_Conc));


                List<string> debugList = new List<string>();

                Console.WriteLine("~~~~~Ion :" + ion.ToString());


                // The stage compositions are exported as they stand after the final iteration, or
                // after a rerun at Zc_1.
                project.passExportList[passIndex].QFlowDataList = QFCA;
                Q_Math.PrintProperties(TPer);
                project.passExportList[passIndex].TPer = TPer;
                // Permeate CO2 is computed from the exported permeate, its own pH, the mixing
                // factor and ro_feed.
                project.passList[passIndex].CO2_Permeate = getCO2(project.passExportList[passIndex].TPer, mixing_factor, FW, Charge, Temperature, project.passExportList[passIndex].TPer.pH, ro_feed);


                Q_Math.PrintProperties(QFCA[0].AdjFeed);

                // Raw-water blending on the first pass, used only when there is no concentrate
                // recirculation: raw feed water is mixed into the exported permeate by flow.
                if (passIndex == 0 && project.RawWaterBlending > 0 && project.passList[0].RecirculationInfo.Concentrate <= 0)
                {
                    double Total_f_b = project.RawWaterBlending;
                    double Total_P2 = Total_P + Total_f_b;
                    _Ioncomposition TPer1 = new _Ioncomposition();
                    // Each ion is the flow-weighted mix of permeate and raw water. For example, Cl
                    // 5 at 900 and Cl 500 at 100 give (4500 + 50000) / 1000 = 54.5.
                    TPer1.NH4 = ((project.passExportList[passIndex].TPer.NH4 * Total_P) + (project.FeedWaterSource.WaterType.NH4.ppm * Total_f_b)) / Total_P2;
                    TPer1.Na = ((project.passExportList[passIndex].TPer.Na * Total_P) + (project.FeedWaterSource.WaterType.Na.ppm * Total_f_b)) / Total_P2;
                    TPer1.K = ((project.passExportList[passIndex].TPer.K * Total_P) + (project.FeedWaterSource.WaterType.K.ppm * Total_f_b)) / Total_P2;
                    TPer1.Mg = ((project.passExportList[passIndex].TPer.Mg * Total_P) + (project.FeedWaterSource.WaterType.Mg.ppm * Total_f_b)) / Total_P2;
                    TPer1.Ca = ((project.passExportList[passIndex].TPer.Ca * Total_P) + (project.FeedWaterSource.WaterType.Ca.ppm * Total_f_b)) / Total_P2;
                    TPer1.Sr = ((project.passExportList[passIndex].TPer.Sr * Total_P) + (project.FeedWaterSource.WaterType.Sr.ppm * Total_f_b)) / Total_P2;
                    TPer1.Ba = ((project.passExportList[passIndex].TPer.Ba * Total_P) + (project.FeedWaterSource.WaterType.Ba.ppm * Total_f_b)) / Total_P2;
                    TPer1.Fe = ((project.passExportList[passIndex].TPer.Fe * Total_P) + (project.FeedWaterSource.WaterType.Fe.ppm * Total_f_b)) / Total_P2;
                    TPer1.F = ((project.passExportList[passIndex].TPer.F * Total_P) + (project.FeedWaterSource.WaterType.F.ppm * Total_f_b)) / Total_P2;
                    TPer1.Cl = ((project.passExportList[passIndex].TPer.Cl * Total_P) + (project.FeedWaterSource.WaterType.Cl.ppm * Total_f_b)) / Total_P2;
                    Console.WriteLine(string.Format("TPER:{4}/Total_P:{0}/FeedCl:{1}/Total_f_b:{2}/Total_P2:{3}",
                       Total_P,
                       QFCA[0].Feed.Cl,
                       Total_f_b,
                       Total_P2,
                       project.passExportList[passIndex].TPer.Cl));
                    TPer1.SO4 = ((project.passExportList[passIndex].TPer.SO4 * Total_P) + (project.FeedWaterSource.WaterType.SO4.ppm * Total_f_b)) / Total_P2;
                    TPer1.NO3 = ((project.passExportList[passIndex].TPer.NO3 * Total_P) + (project.FeedWaterSource.WaterType.NO3.ppm * Total_f_b)) / Total_P2;
                    TPer1.Br = ((project.passExportList[passIndex].TPer.Br * Total_P) + (project.FeedWaterSource.WaterType.Br.ppm * Total_f_b)) / Total_P2;
                    TPer1.CO3 = ((project.passExportList[passIndex].TPer.CO3 * Total_P) + (project.FeedWaterSource.WaterType.CO3.ppm * Total_f_b)) / Total_P2;
                    TPer1.HCO3 = ((project.passExportList[passIndex].TPer.HCO3 * Total_P) + (project.FeedWaterSource.WaterType.HCO3.ppm * Total_f_b)) / Total_P2;
                    TPer1.B = ((project.passExportList[passIndex].TPer.B * Total_P) + (project.FeedWaterSource.WaterType.B.ppm * Total_f_b)) / Total_P2;
                    TPer1.PO4 = ((project.passExportList[passIndex].TPer.PO4 * Total_P) + (project.FeedWaterSource.WaterType.PO4.ppm * Total_f_b)) / Total_P2;
                    TPer1.SiO2 = ((project.passExportList[passIndex].TPer.SiO2 * Total_P) + (project.FeedWaterSource.WaterType.SiO2.ppm * Total_f_b)) / Total_P2;

                    // TDS is recomputed from the blended ions with Q_Functions.GetTDS instead of
                    // mixing the TDS values.
                    TPer1.TDS = Q_Functions.GetTDS(TPer1);
                    project.passExportList[passIndex].TPer = TPer1;
                    TPer = TPer1;
                    // The blended pH uses K1 and the first pass CO2 against the blended HCO3,
                    // replacing the value set earlier for blending.
                    TPer.pH = -Math.Log10(K1 * project.passList[0].CO2 / TPer.HCO3);
                    Q_Math.PrintProperties(project.passExportList[passIndex].TPer);
                }
                double B_diff = 0;
                double NH4_diff = 0;
                double beforeB = project.passList[passIndex].Per_PS.B;
                double beforeTP3B = project.passList[passIndex].Per_TotalPPM3.B;

                double beforeNH4 = project.passList[passIndex].Per_PS.NH4;
                double beforeTP3NH4 = project.passList[passIndex].Per_TotalPPM3.NH4;
                // B and NH4 in both split permeates are scaled by the ratio of that permeate's TDS
                // to the pass permeate TDS. For example, TDS 50 against 100 halves B from 2 to 1.
                // A TPer.TDS of 0 makes the ratio infinite or NaN.
                project.passList[passIndex].Per_PS.B = (project.passList[passIndex].Per_PS.TDS / TPer.TDS) * project.passList[passIndex].Per_PS.B;
                project.passList[passIndex].Per_TotalPPM3.B = (project.passList[passIndex].Per_TotalPPM3.TDS / TPer.TDS) * project.passList[passIndex].Per_TotalPPM3.B;
                project.passList[passIndex].Per_PS.NH4 = (project.passList[passIndex].Per_PS.TDS / TPer.TDS) * project.passList[passIndex].Per_PS.NH4;
                project.passList[passIndex].Per_TotalPPM3.NH4 = (project.passList[passIndex].Per_TotalPPM3.TDS / TPer.TDS) * project.passList[passIndex].Per_TotalPPM3.NH4;
                // B_diff sums the B and NH4 reductions of Per_PS, while NH4_diff sums those of
                // Per_TotalPPM3.
                B_diff = beforeB - project.passList[passIndex].Per_PS.B;
                B_diff += beforeNH4 - project.passList[passIndex].Per_PS.NH4;
 
                            
                NH4_diff = beforeTP3B - project.passList[passIndex].Per_TotalPPM3.B;
                NH4_diff += beforeTP3NH4 - project.passList[passIndex].Per_TotalPPM3.NH4;

                // Each split permeate's TDS is lowered by its own reductions. For example, B 2 to
                // 1 and NH4 4 to 2 give a total of 3, so TDS 50 becomes 47.
                project.passList[passIndex].Per_PS.TDS = project.passList[passIndex].Per_PS.TDS - B_diff;
                project.passList[passIndex].Per_TotalPPM3.TDS = project.passList[passIndex].Per_TotalPPM3.TDS - NH4_diff;

               // Whatever the CO3 level, all three branches give Per_PS pH as −log10(K1 × CO2 /
               // HCO3). CO2 is the value left by the last stage's pH step.
               bool use_CO2 = true;
               if (project.passList[passIndex].Per_PS.CO3 < 0.1)
               {
                  project.passList[passIndex].Per_PS.pH = -Math.Log10(K1 * CO2 / project.passList[passIndex].Per_PS.HCO3);
               }
               else if (use_CO2)
               {
                  project.passList[passIndex].Per_PS.pH = -Math.Log10(K1 * CO2 / project.passList[passIndex].Per_PS.HCO3);
                            
               }
               else
               {
                 project.passList[passIndex].Per_PS.pH = -Math.Log10(K1 * CO2 / project.passList[passIndex].Per_PS.HCO3);
               }




                // Per_TotalPPM3 receives its pH from the same expression in all three branches.
                if (project.passList[passIndex].Per_TotalPPM3.CO3 < 0.1)
                {
                    project.passList[passIndex].Per_TotalPPM3.pH = -Math.Log10(K1 * CO2 / project.passList[passIndex].Per_TotalPPM3.HCO3);
                }
                else if (use_CO2)
                {
                    project.passList[passIndex].Per_TotalPPM3.pH = -Math.Log10(K1 * CO2 / project.passList[passIndex].Per_TotalPPM3.HCO3);

                }
                else
                {
                    project.passList[passIndex].Per_TotalPPM3.pH = -Math.Log10(K1 * CO2 / project.passList[passIndex].Per_TotalPPM3.HCO3);
                }

                // Kept on the pass as the first stage's adjusted feed for later reads.
                project.passList[passIndex].FirstAdjFeed = QFCA[0].AdjFeed;

                // From here on, debugList collects a text report for the console, and each line
                // with a result is paired with a store into passExportList.
                debugList.Add((string.Format("Project Name = 코드없음")));
                debugList.Add((string.Format("Company Name = 코드없음")));
                debugList.Add((string.Format("User Name = 코드없음")));
                debugList.Add((string.Format("Water Type = 코드없음")));
                debugList.Add((string.Format("Flux Loss per year = {0} [%]", flux_decline)));
                debugList.Add((string.Format("Approved By = 코드없음")));
                debugList.Add((string.Format("Membrane age = {0} [%]", Y)));
                debugList.Add((string.Format("Safety Factor = {0} [%]", SF)));
                debugList.Add((string.Format("Salt Passage Increase = {0} [%]", pass_increase)));
                debugList.Add((string.Format("Pass 1")));

                debugList.Add((string.Format("Permeate Flow = {0} [GPD]", Total_P)));
                project.passExportList[passIndex].PermeateFlow_gpd = Total_P;

                debugList.Add((string.Format("Feed Flow = {0} [GPD]", Total_F)));
                project.passExportList[passIndex].FeedFlow_gpd = Total_F;

                debugList.Add((string.Format("Concentrate Flow = {0} [GPD]", Total_C)));
                project.passExportList[passIndex].ConcentrateFlow_gpd = Total_C;

                debugList.Add((string.Format("Recovery = {0} [%]", Total_Rec)));
                // The exported recovery is the one computed in the last iteration, not the target
                // entered for the pass.
                project.passExportList[passIndex].Recovery = Total_Rec;

                debugList.Add((string.Format("Number of Elements = {0} ", getNumberOfElementsCount(QFCA))));
                project.passExportList[passIndex].numberOfElementsCount = getNumberOfElementsCount(QFCA);

                debugList.Add((string.Format("ERD Type = {0} [1=None, 2=PX, 3=Turbo]", ERD_TYPE)));
                // Dosing and chemical are reported only when a target pH was set; otherwise the
                // exported dosing is 0.
                if (ph_Target > 0)
                {
                    debugList.Add((string.Format("Chemical Dosing= {0} [mg/L]", Dosing)));
                    project.passExportList[passIndex].ChemicalDosing = Dosing;
                }
                else
                {
                    debugList.Add((string.Format("Chemical Dosing= {0} [mg/L]", 0)));
                    project.passExportList[passIndex].ChemicalDosing = 0;
                }
                if (ph_Target > 0)
                {
                    debugList.Add(string.Format("Chemical= {0} [1=HCl, 2=H2SO4, 3=NaOH]", chemical));
                }
                else
                {
                    debugList.Add(string.Format("Chemical= None"));
                }



                // Cleared first so a repeated calculation does not append to the previous run's
                // per-stage fluxes.
                project.passExportList[passIndex].stageAverageFluxList.Clear();

                for (int k = 0; k < (QFCA.Length); k++)
                {
                    debugList.Add(string.Format("No:{1} stage Average flux = {0} [gfd]", Q_Math.Mean(QFCA[k].Flux, QFCA[k].Flux.GetLength(0) - 1, QFCA[k]._No.M), (k + 1).ToString()));

                    project.passExportList[passIndex].stageAverageFluxList.Add(Q_Math.Mean(QFCA[k].Flux, QFCA[k].Flux.GetLength(0) - 1, QFCA[k]._No.M));
                }
                debugList.Add((string.Format("Average flux = {0} [gfd]", AverageFlux.ToString())));
                project.passExportList[passIndex].AverageFlux = AverageFlux;
                project.passList[passIndex].AverageFlux = project.passExportList[passIndex].AverageFlux;

                debugList.Add((string.Format("Water Source = 코드없음")));
                // Feed salinity is taken from the first cell of the first stage's feed TDS array.
                debugList.Add((string.Format("Feed salinity ={0} [ppm]", QFCA[0].T_feed_ar[0, 0])));
                project.passExportList[passIndex].Feedsalinity_ppm = QFCA[0].T_feed_ar[0, 0];

                debugList.Add((string.Format("Osmotic pressure Feed ={0} [psi]", T_OP0)));
                project.passExportList[passIndex].OsmoticPressureFeed_psi = T_OP0;

                debugList.Add((string.Format("Osmotic pressure Concentrate ={0} [psi]", OP_FD)));
                project.passExportList[passIndex].OsmoticPressureConcentrate_psi = OP_FD;

                debugList.Add((string.Format("Pump Efficiency ={0} [%]", pump_efficiency)));

                project.passExportList[passIndex].PumpEfficiency_percent = pump_efficiency;

                debugList.Add((string.Format("Temperature ={0} [oC]", Temperature)));

                // getAverageNDP reads the stages' flux-weighted NDP values computed above.
                debugList.Add((string.Format("Average NDP ={0} [psi]", getAverageNDP(QFCA))));
                project.passExportList[passIndex].AverageNDP_psi = getAverageNDP(QFCA);

                debugList.Add((string.Format("Specific Energy ={0} [kWh/kgal]", EC3)));
                project.passExportList[passIndex].SpecificEnergy_kwh = EC3;


                // The pass feed pressure is the first cell of the first stage's FP array.
                debugList.Add((string.Format("Feed pressure ={0} [psi]", QFCA[0].FP[0, 0])));
                project.passExportList[passIndex].FeedPressure_psi = QFCA[0].FP[0, 0];

                debugList.Add((string.Format("Permeate TDS ={0} [PPM]", project.passExportList[passIndex].TPer.TDS.ToString())));
                project.passExportList[passIndex].PermeateTDS_ppm = project.passExportList[passIndex].TPer.TDS;
                debugList.Add((string.Format("Fouling Factor ={0}", FF)));
                debugList.Add((string.Format("Table ==-----------------------------------------------")));
                int stageIndex2 = 0;
                // The stage tables are rebuilt from scratch, and the element loop below relies on
                // their order matching QFCA.
                project.passExportList[passIndex].stageTableList.Clear();

                foreach (QFlowComposition q in QFCA)
                {
                    StageTable stageTable = new StageTable();
                    stageIndex2++;
                    debugList.Add((string.Format("Stage{0}", (stageIndex2).ToString())));

                    stageTable.stageNumber = stageIndex2;
                    debugList.Add(string.Format("# of Vessels = {0} ", q._No.H));

                    stageTable.numberOfVessels = q._No.H;
                    debugList.Add(string.Format("# of Elements = {0} ", q._No.M));
                    stageTable.numberOfElements = q._No.M;
                    // From the last row of Jf: feed per vessel in the first column, concentrate in
                    // the last, each times vessels. For example, 50 and 41 with 4 vessels give
                    // feed 200, permeate 36 and concentrate 164.
                    debugList.Add((string.Format("RO Feed Flow = {0} [GPD]", q.Jf[q.Jf.GetLength(0) - 1, 0] * q._No.H)));
                    stageTable.RoFeedFlow_gpd = q.Jf[q.Jf.GetLength(0) - 1, 0] * q._No.H;
                    debugList.Add((string.Format("Permeate Flow = {0} [GPD]", (q.Jf[q.Jf.GetLength(0) - 1, 0] - q.Jf[q.Jf.GetLength(0) - 1, q.Jf.GetLength(1) - 1]) * q._No.H)));
                    stageTable.PermeateFlow_gpd = (q.Jf[q.Jf.GetLength(0) - 1, 0] - q.Jf[q.Jf.GetLength(0) - 1, q.Jf.GetLength(1) - 1]) * q._No.H;
                    debugList.Add((string.Format("Concentrate Flow = {0} [GPD]", (q.Jf[q.Jf.GetLength(0) - 1, q.Jf.GetLength(1) - 1] * q._No.H))));
                    stageTable.ConcentrateFlow_gpd = q.Jf[q.Jf.GetLength(0) - 1, q.Jf.GetLength(1) - 1] * q._No.H;
                    debugList.Add((string.Format("RO Feed pressure = {0} [psi]", q.FP[0, 0])));
                    stageTable.ROFeedPressure_psi = q.FP[0, 0];

                    debugList.Add((string.Format("Concentrate pressure = {0} [psi]", q.FP[q.FP.GetLength(0) - 1, q.FP.GetLength(1) - 1])));
                    stageTable.ConcentratePressure_psi = q.FP[q.FP.GetLength(0) - 1, q.FP.GetLength(1) - 1];

                    // Vessel pressure drop is the sum of the last row of Pressuredrop.
                    debugList.Add((string.Format("Vessel pressure drop = {0} [psi]", Q_Math.SumArray(q.Pressuredrop, q.Pressuredrop.GetLength(0) - 1))));
                    stageTable.VesselPressureDrop_psi = Q_Math.SumArray(q.Pressuredrop, q.Pressuredrop.GetLength(0) - 1);

                    debugList.Add((string.Format("Boost Pressure = None")));
                    // stageIndex2 has already been incremented, so stageIndex2 − 1 addresses the
                    // stage that matches q.
                    debugList.Add((string.Format("Permeate Back Pressre = {0} [psi]", project.passList[passIndex].StageList[stageIndex2 - 1].backPressurePSI)));
                    stageTable.PermeateBackPressure_psi = project.passList[passIndex].StageList[stageIndex2 - 1].backPressurePSI;

                    debugList.Add((string.Format("Average flux = {0} [gfd]", Q_Math.Mean(q.Flux, q.Flux.GetLength(0) - 1, q._No.M))));
                    stageTable.AverageFlux_gfd = Q_Math.Mean(q.Flux, q.Flux.GetLength(0) - 1, q._No.M);

                    debugList.Add((string.Format("Permeate TDS = {0} [PPM]", q.T_PPM)));
                    stageTable.PermeateTDS_ppm = q.T_PPM;
                    project.passExportList[passIndex].stageTableList.Add(stageTable);
                }
                debugList.Add((string.Format("Water Analysis==-----------------------------------------------")));
                int stageIndex3 = 0;

                debugList.Add("Feed");
                debugList.Add(string.Join(Environment.NewLine + "\t", Q_Math.PrintProperties(Feed)));
                debugList.Add("TPer");
                debugList.Add(string.Join(Environment.NewLine + "\t", Q_Math.PrintProperties(TPer)));
                project.passExportList[passIndex].AdjFeed = QFCA[0].AdjFeed;
                project.passExportList[passIndex].Feed = Feed;
                project.passExportList[passIndex].TPer = TPer;
                project.passExportList[passIndex].TConc = TConc;
                // Fills the per-element lists of each stage table, clearing them first so a rerun
                // starts empty.
                foreach (QFlowComposition q in QFCA)
                {
                    stageIndex3++;

                    project.passExportList[passIndex].stageTableList[stageIndex3 - 1].ROFeedFlowList.Clear();
                    project.passExportList[passIndex].stageTableList[stageIndex3 - 1].PermeateFlowList.Clear();
                    project.passExportList[passIndex].stageTableList[stageIndex3 - 1].FluxList.Clear();
                    project.passExportList[passIndex].stageTableList[stageIndex3 - 1].ElementRecoveryList.Clear();
                    project.passExportList[passIndex].stageTableList[stageIndex3 - 1].PressuredropList.Clear();
                    project.passExportList[passIndex].stageTableList[stageIndex3 - 1].NetDrivingPressureList.Clear();
                    project.passExportList[passIndex].stageTableList[stageIndex3 - 1].PolarizationList.Clear();
                    project.passExportList[passIndex].stageTableList[stageIndex3 - 1].FeedSalinityList.Clear();
                    project.passExportList[passIndex].stageTableList[stageIndex3 - 1].PermeateSalinityList.Clear();

                    debugList.Add((string.Format("Within Vessels")));
                    debugList.Add((string.Format("stage {0}==-----------------------------------------------", (stageIndex3).ToString())));
                    for (int j = 1; j <= q._No.M; j++)
                    {
                        debugList.Add(string.Format("{0} RO Feed Flow = {1} [GPD]", j.ToString(), q.Jf[q.Jf.GetLength(0) - 1, j - 1]));
                        project.passExportList[passIndex].stageTableList[stageIndex3 - 1].ROFeedFlowList.Add(q.Jf[q.Jf.GetLength(0) - 1, j - 1]);
                    }
                    // Element permeate is the drop in Jf between consecutive columns. For example,
                    // 50, 45 and 41 give 5 and 4. Jf therefore needs _No.M + 1 columns.
                    for (int j = 1; j <= q._No.M; j++)
                    {
                        debugList.Add(string.Format("{0} Permeate Flow = {1} [GPD]", j.ToString(), q.Jf[q.Jf.GetLength(0) - 1, j - 1] - q.Jf[q.Jf.GetLength(0) - 1, j + 1 - 1]));
                        project.passExportList[passIndex].stageTableList[stageIndex3 - 1].PermeateFlowList.Add(q.Jf[q.Jf.GetLength(0) - 1, j - 1] - q.Jf[q.Jf.GetLength(0) - 1, j + 1 - 1]);
                    }
                    for (int j = 1; j <= q._No.M; j++)
                    {
                        debugList.Add(string.Format("{0} Flux = {1} [gfd]", j.ToString(), q.Flux[q.Flux.GetLength(0) - 1, j - 1]));
                        project.passExportList[passIndex].stageTableList[stageIndex3 - 1].FluxList.Add(q.Flux[q.Flux.GetLength(0) - 1, j - 1]);
                    }
                    for (int j = 1; j <= q._No.M; j++)
                    {
                        debugList.Add(string.Format("{0} Element Recovery= {1} [%]", j.ToString(), q.ElementRec[q.ElementRec.GetLength(0) - 1, j - 1]));
                        project.passExportList[passIndex].stageTableList[stageIndex3 - 1].ElementRecoveryList.Add(q.ElementRec[q.ElementRec.GetLength(0) - 1, j - 1]);
                    }
                    for (int j = 1; j <= q._No.M; j++)
                    {
                        debugList.Add(string.Format("{0} Pressure drop= {1} [psi]", j.ToString(), q.Pressuredrop[q.Pressuredrop.GetLength(0) - 1, j - 1]));
                        project.passExportList[passIndex].stageTableList[stageIndex3 - 1].PressuredropList.Add(q.Pressuredrop[q.Pressuredrop.GetLength(0) - 1, j - 1]);
                    }
                    for (int j = 1; j <= q._No.M; j++)
                    {
                        debugList.Add(string.Format("{0} Net Driving Pressure= {1}", j.ToString(), q.NDP[q.NDP.GetLength(0) - 1, j - 1]));
                        project.passExportList[passIndex].stageTableList[stageIndex3 - 1].NetDrivingPressureList.Add(q.NDP[q.NDP.GetLength(0) - 1, j - 1]);

                        if (!use_CO2 && q.NDP[q.NDP.GetLength(0) - 1, j - 1] < 0)
                        {
                            MessageBox.Show(_Insufficient_error07);
                            _IsCalculateError = true;

                        }

                    }
                    for (int j = 1; j <= q._No.M; j++)
                    {
                        debugList.Add(string.Format("{0} Polarization= {1}", j.ToString(), q.Polar[q.Polar.GetLength(0) - 1, j - 1]));
                        project.passExportList[passIndex].stageTableList[stageIndex3 - 1].PolarizationList.Add(q.Polar[q.Polar.GetLength(0) - 1, j - 1]);
                    }

                    for (int j = 1; j <= q._No.M; j++)
                    {
                        debugList.Add(string.Format("{0} Feed Salinity= {1}", j.ToString(), q.T_feed_ar[q.T_feed_ar.GetLength(0) - 1, j - 1]));
                        project.passExportList[passIndex].stageTableList[stageIndex3 - 1].FeedSalinityList.Add(q.T_feed_ar[q.T_feed_ar.GetLength(0) - 1, j - 1]);
                    }
                    for (int j = 1; j <= q._No.M; j++)
                    {
                        debugList.Add(string.Format("{0} Permeate Salinity= {1} [mg/L]", j.ToString(), q.PPM[q.PPM.GetLength(0) - 1, j - 1]));
                        project.passExportList[passIndex].stageTableList[stageIndex3 - 1].PermeateSalinityList.Add(q.PPM[q.PPM.GetLength(0) - 1, j - 1]);
                    }


                }

                // Each solubility result is both reported and stored in the pass export, first for
                // the adjusted feed and then for the concentrate.
                debugList.Add(string.Format("Solubility"));
                debugList.Add(string.Format("Feed LSI = {0} ", s_AdjFeed.LSI));
                project.passExportList[passIndex].solubility.Feed_LSI = s_AdjFeed.LSI;
                debugList.Add(string.Format("Feed CaSO4 = {0} [%] ", s_AdjFeed.CaSO4));
                project.passExportList[passIndex].solubility.Feed_CaSO4_percent = s_AdjFeed.CaSO4;
                debugList.Add(string.Format("Feed SrSO4 = {0} [%] ", s_AdjFeed.SrSO4));
                project.passExportList[passIndex].solubility.Feed_SrSO4_percent = s_AdjFeed.SrSO4;
                debugList.Add(string.Format("Feed BaSO4 = {0} [%] ", s_AdjFeed.BaSO4));
                project.passExportList[passIndex].solubility.Feed_BaSO4_percent = s_AdjFeed.BaSO4;
                debugList.Add(string.Format("Feed CaF2 = {0} [%] ", s_AdjFeed.CaF2));
                project.passExportList[passIndex].solubility.Feed_CaF2_percent = s_AdjFeed.CaF2;
                debugList.Add(string.Format("Feed SiO2 = {0} [%] ", s_AdjFeed.SiO2));
                project.passExportList[passIndex].solubility.Feed_SiO2_percent = s_AdjFeed.SiO2;
                debugList.Add(string.Format("Feed Stiff Davis Index = {0} ", s_AdjFeed.Stiff_Davis_Index));
                project.passExportList[passIndex].solubility.Feed_StiffDavisIndex = s_AdjFeed.Stiff_Davis_Index;
                debugList.Add(string.Format("Concentrate LSI = {0} ", s_Conc.LSI));
                project.passExportList[passIndex].solubility.Concentrate_LSI = s_Conc.LSI;
                debugList.Add(string.Format("Concentrate CaSO4 = {0} [%] ", s_Conc.CaSO4));
                project.passExportList[passIndex].solubility.Concentrate_CaSO4_percent = s_Conc.CaSO4;
                debugList.Add(string.Format("Concentrate SrSO4 = {0} [%] ", s_Conc.SrSO4));
                project.passExportList[passIndex].solubility.Concentrate_SrSO4_percent=s_Conc.SrSO4;
                debugList.Add(string.Format("Concentrate BaSO4 = {0} [%] ", s_Conc.BaSO4));
                project.passExportList[passIndex].solubility.Concentrate_BaSO4_percent = s_Conc.BaSO4;
                debugList.Add(string.Format("Concentrate CaF2 = {0} [%] ", s_Conc.CaF2));
                project.passExportList[passIndex].solubility.Concentrate_CaF2_percent = s_Conc.CaF2;
                debugList.Add(string.Format("Conc SiO2 = {0} [%] ", s_Conc.SiO2));
                project.passExportList[passIndex].solubility.Concentrate_SiO2_percent = s_Conc.SiO2;
                debugList.Add(string.Format("Concentrate Stiff Davis Index = {0} ", s_Conc.Stiff_Davis_Index));
                project.passExportList[passIndex].solubility.Concentrate_StiffDavisIndex = s_Conc.Stiff_Davis_Index;


                // The whole report is printed once; it is not stored on the project.
                Console.WriteLine(string.Join(Environment.NewLine, debugList));

                // With raw-water blending on the first pass, the blended flows are the permeate
                // plus the blending flow.
                if (passIndex == 0 && project.RawWaterBlending > 0)
                {
                    double afterBlending = project.passList[0].PermeateFlow + project.RawWaterBlending;

                    project.passList[passIndex].pass1_feedEndProductFlow = project.RawWaterBlending;
                    project.passList[passIndex].pass2_productflow = project.passList[passIndex].PermeateFlow;
                    project.passList[passIndex].Total_blendedFlow = afterBlending;
                }
                if (passIndex > 0 && project.passList[passIndex - 1].PermeateSplitInfo.Simple > 0)
                {

                    Console.WriteLine(string.Format("Blended Flow -Pass {0}", (passIndex + 1).ToString()));
                    // The simple-split blend adds the diverted share of the previous permeate to
                    // this pass's permeate. For example, 1000 × 20 / 100 + 700 gives 900.
                    double bfFlow = project.passList[passIndex - 1].PermeateFlow * (Converted1 / 100) + project.passList[passIndex].PermeateFlow;
                    Console.WriteLine(string.Format("Total Blended Flow = {0}[{1}]", bfFlow, project.nowUnit.Flow.ToString()));
                    Console.WriteLine(" Blended Permeate =");
                    Console.WriteLine(string.Join(Environment.NewLine + "\t", Q_Math.PrintProperties(TPer)));

                    project.passList[passIndex].pass1_feedEndProductFlow = project.passList[passIndex - 1].PermeateFlow * (Converted1 / 100);
                    project.passList[passIndex].pass2_productflow = project.passList[passIndex].PermeateFlow;
                    project.passList[passIndex].Total_blendedFlow = bfFlow;

                }
                if (passIndex > 0 && project.passList[passIndex - 1].PermeateSplitInfo.Partial > 0)
                {
                    Console.WriteLine(string.Format("Split permeate Analysis"));
                    Console.WriteLine(string.Format("Feed end = %f [mg/L]"));
                    Console.WriteLine("Per_PS");
                    Console.WriteLine(string.Join(Environment.NewLine + "\t", Q_Math.PrintProperties(project.passList[passIndex - 1].Per_PS)));
                    Console.WriteLine("Tail end = %f [mg/L]");
                    Console.WriteLine(string.Join(Environment.NewLine + "\t", Q_Math.PrintProperties(project.passList[passIndex - 1].Per_TotalPPM3)));

                    Console.WriteLine(string.Format("Blended Flow - Pass {0}", passIndex + 1));
                    // The diverted flow is recomputed from the previous pass's split settings, the
                    // same way as in the partial blending above.
                    double valueC = 0;
                    if (project.passList[passIndex - 1].PermeateSplitInfo.PartialValueType == ValueType.percent)
                    {

                        valueC = project.passList[passIndex - 1].PermeateFlow * (project.passList[passIndex - 1].PermeateSplitInfo.Partial / 100);
                    }
                    else
                    {
                        valueC = project.passList[passIndex - 1].PermeateSplitInfo.Partial;
                    }


                    Console.WriteLine(string.Format("{0}P Feed End Product Flow = {1} [{2}]",
                        passIndex,
                        valueC,
                        project.nowUnit.Flow.ToString()));
                    Console.WriteLine(string.Format("{0}P Product Flow = {1} [{2}]",
                        passIndex + 1,
                        Total_P,
                        project.nowUnit.Flow.ToString()));
                    Console.WriteLine(string.Format("Total Blended Flow = {0} [{1}]",
                        valueC + Total_P,
                        project.nowUnit.Flow.ToString()));

                    Console.WriteLine(string.Format("Total Blended Flow = {0} [{1}]",
                        valueC + Total_P,
                        project.nowUnit.Flow.ToString()));
                    Console.WriteLine(string.Format("Water Analysis - Pass {0}", (passIndex + 1)));
                    Console.WriteLine(string.Format("Blended Permeate = %f [mg/L]"));
                    Console.WriteLine(string.Join(Environment.NewLine + "\t", Q_Math.PrintProperties(TPer)));

                    // The product, feed-end and total blended flows are stored in flow units of
                    // the previous pass's settings, with valueC plus Total_P as the total.
                    project.passList[passIndex].pass1_feedEndProductFlow = valueC;
                    project.passList[passIndex].pass2_productflow = Total_P;
                    project.passList[passIndex].Total_blendedFlow = valueC + Total_P;

                }

            }
            // Reached after the last pass results are stored; only trace separators follow.
            Console.WriteLine();
            Console.WriteLine();
            Console.WriteLine("+++++++++++++++++++++++++++++++++++++++++++++++++++++++++++++");
            Console.WriteLine();
            Console.WriteLine("+++++++++++++++++++++++++++++++++++++++++++++++++++++++++++++");
            Console.WriteLine();

            Console.WriteLine();


        }

    }
}
