/*
 * Runs the per-pass design calculation for a staged, multi-pass vessel layout held in a Project.
 * It resolves the pass flows, builds the feed ion composition and charge-balances it, applies an
 * optional pH-adjusting chemical dose, then computes osmotic pressure and an average flux, writing
 * each result back into the project. startIonbanceCalculate runs that whole chain, getAverageFlux
 * repeats only its flow and flux parts, and startIonbanceCalculate_OLD is a pass-0 form built on
 * the instance fields No and Flow. A pass after the first takes its feed flow from the previous
 * pass's PermeateFlow, and its ions and pH from passExportList of the previous pass, so passes
 * must be calculated in index order. The Feed, CaCO3 and Uncharged fields are scratch state that
 * each call overwrites, and the private helpers classify water analyses and average per-stage
 * results weighted by Qp.
 */
using System;
using System.Collections.Generic;
using SoltaVo;

namespace SoltaVo
{
    /// <summary>
    /// Keeps no project data of its own beyond the scratch fields below, so one instance can be
    /// reused pass after pass, but two calls running at once would share Feed, CaCO3 and Uncharged.
    /// </summary>
    public class QCalculate
    { 
        /// <summary>
        /// Only the old method fills No, from the first stage's vessel count and the length of its
        /// first element list; the pass methods keep per-stage counts in each QFlowComposition's
        /// _No instead.
        /// </summary>
        public _No No; // 요소 갯수 No.H = vessel갯수, No.M = 한 vessel의 요소 갯수
        /// <summary>
        /// The pass methods write only Flow.F, as the pass feed divided by the first stage's vessel
        /// count; P and C are set only by the old method.
        /// </summary>
        public _Flow Flow; //유량정보 Flow.P = f / No.H, Flow.F = k / No.H, Flow.C = Flow.F - Flow.P 
        /// <summary>
        /// Overwritten by the ion-type branch on each call; the TDS-only branch and the pass-0
        /// sodium-chloride branch do not assign Feed.pH, so it keeps whatever an earlier call left
        /// there.
        /// </summary>
        public _Ioncomposition Feed; // 사용자 입력 수질정보
        /// <summary>
        /// Each ion as ppm CaCO3 equivalent, filled only where the full-analysis branch runs; the
        /// other branches leave the previous call's values in place.
        /// </summary>
        public _CaCO3 CaCO3;
        public _FW FW;
        /// <summary>
        /// Written by Ion_Balance2, read by Chemical_Dose, then written again by Ion_Balance4 only
        /// when the pass index is 0.
        /// </summary>
        public _Uncharged Uncharged;
        public _AdjFeed AdjFeed;
        public _Ioncomposition Conc; //  농축수 ionComposition
        public _Ioncomposition Per; // 투과수 ionComposition

        public event resultCreatedHandler onResultCreated;

        public delegate void resultCreatedHandler(List<string> results);

        /// <summary>
        /// Only No is created here; the calculation methods assign members of the other fields
        /// directly.
        /// </summary>
        public QCalculate()
        {
            this.No = new _No();
        }

        /// <summary>
        /// Recomputes a pass's flow balance and average flux without touching the water chemistry.
        /// Returns null when project is null and otherwise an empty list; the results go into
        /// project.passList[passIndex]. For passIndex above 0, passList[passIndex - 1] must already
        /// hold its permeate flow, and pass 0's permeate is also read by the split rules.
        /// </summary>
        public List<string> getAverageFlux(ref Project project, int passIndex = 0)
        {
            System.Console.WriteLine("getAverageFlux pass index:" + passIndex);
            if (project == null)
            {
                MessageBox.Show("project is null");
                return null;
            }
            // Percent of the first pass's permeate taken off by a simple split; it stays 0 when no
            // simple split is set and is only logged afterwards.
            double splitRatio = 0;
            System.Console.WriteLine("PASS " + (passIndex + 1) + " 계산시작~~~~~~~~~~~~~~~~~~~~~~~~~~~");
            // Every stage slot is created before any is configured, so each entry is non-null when
            // the configuring loop runs.
            QFlowComposition[] QFC = new QFlowComposition[project.passList[passIndex].StageList.Count];
            for (int i = 0; i < project.passList[passIndex].StageList.Count; i++)
            {
                QFC[i] = new QFlowComposition();
            }
            for (int i = 0; i < project.passList[passIndex].StageList.Count; i++)
            {
                try
                {
                    // The exception from the count lookup is swallowed here, whereas
                    // startIonbanceCalculate shows it in a message box.
                    QFC[i].element_No = project.getElementTotalCount(passIndex, i);
                }
                catch (Exception)
                {
                }
                // Setup is sized by the number of entries in element_No, and the stage's vessel
                // count in _No.H later divides the pass feed and multiplies the stage's flux
                // total.
                QFC[i].QFlowCompositionSetup(QFC[i].element_No.Count);
                QFC[i]._No.H = project.passList[passIndex].StageList[i].NumberOfVessels;
            }

            // All four start at 0 and are seeded only when this pass's design-condition flag for
            // them is on; Flowrate then receives all four by ref.
            double TOTAL_P = 0;
            double ft_Recovery = 0;
            double Total_F = 0;
            double Concentrate_P = 0;
            // Pass 0 reads the unsuffixed flags, pass 1 the flags ending in 2, and every later
            // pass the flags ending in 3; only pass 0 can seed the feed flow from its own entry.
            if (passIndex == 0)
            {
                if (project.DesignCondition.usePermeate)
                    TOTAL_P = project.passList[passIndex].PermeateFlow;
                if (project.DesignCondition.useRecovery)
                    ft_Recovery = project.passList[passIndex].Recovery;
                if (project.DesignCondition.useFeed)
                    Total_F = project.passList[passIndex].FeedFlow;
                if (project.DesignCondition.useConcentrate)
                    Concentrate_P = project.passList[passIndex].ConcentrateFlow;
            }
            else
            {
                // Passes 1 and 2 differ only in which flag set they read; the feed and split
                // handling after this choice is shared.
                if (passIndex == 1)
                {
                    if (project.DesignCondition.usePermeate2)
                        TOTAL_P = project.passList[passIndex].PermeateFlow;
                    if (project.DesignCondition.useRecovery2)
                        ft_Recovery = project.passList[passIndex].Recovery;
                    if (project.DesignCondition.useConcentrate2)
                        Concentrate_P = project.passList[passIndex].ConcentrateFlow;
                }
                else
                {
                    if (project.DesignCondition.usePermeate3)
                        TOTAL_P = project.passList[passIndex].PermeateFlow;
                    if (project.DesignCondition.useRecovery3)
                        ft_Recovery = project.passList[passIndex].Recovery;
                    if (project.DesignCondition.useConcentrate3)
                        Concentrate_P = project.passList[passIndex].ConcentrateFlow;
                }
                // A later pass is fed by the previous pass's permeate by default; the split rules
                // below can replace that figure.
                Total_F = project.passList[passIndex - 1].PermeateFlow;
                // A simple split given as a percent is used as is, and one given as a flow is
                // turned into a percent of pass 0's permeate; both then take the feed from
                // passList[0].PermeateFlow rather than the previous pass. Example: pass 0 permeate
                // 100 with Simple 20 % gives Total_F 80, and Simple 25 as a flow gives ratio 25
                // and Total_F 75.
                if (project.passList[passIndex - 1].PermeateSplitInfo.Simple > 0)
                {
                    if (project.passList[passIndex - 1].PermeateSplitInfo.SimpleValueType == ValueType.percent)
                    {
                        splitRatio = project.passList[passIndex - 1].PermeateSplitInfo.Simple;
                        Total_F = project.passList[0].PermeateFlow * (1.0 - splitRatio / 100.0);
                        System.Console.WriteLine("Total_F:" + Total_F);
                    }
                    else
                    {
                        // Divides by pass 0's permeate, so a zero permeate there gives an infinite
                        // or NaN ratio rather than an exception.
                        splitRatio = project.passList[passIndex - 1].PermeateSplitInfo.Simple * 100.0 / project.passList[0].PermeateFlow;
                        Total_F = project.passList[0].PermeateFlow * (1.0 - splitRatio / 100.0);
                        System.Console.WriteLine("Total_F:" + Total_F);
                    }
                }
                System.Console.WriteLine("simple split Ratio =" + splitRatio);
                // A partial split replaces any simple-split result: the feed becomes the previous
                // pass's permeate minus the partial draw. Example: previous permeate 80 with
                // Partial 10 % removes 8, giving 72; Partial 10 as a flow gives 70.
                if (project.passList[passIndex - 1].PermeateSplitInfo.Partial > 0)
                {
                    double prevPermeate = project.passList[passIndex - 1].PermeateFlow;
                    double partialFlow = 0;
                    if (project.passList[passIndex - 1].PermeateSplitInfo.PartialValueType == ValueType.percent)
                        partialFlow = prevPermeate * (project.passList[passIndex - 1].PermeateSplitInfo.Partial / 100.0);
                    else
                        partialFlow = project.passList[passIndex - 1].PermeateSplitInfo.Partial;
                    Total_F = prevPermeate - partialFlow;
                }
                // A later pass's concentrate is never seeded, so Flowrate always receives it as 0.
                Concentrate_P = 0;
            }
            System.Console.WriteLine("PASS {4} 계산전 TP:{0}/Rec:{1}/TF:{2}/Conc:{3}", new object[] { TOTAL_P, ft_Recovery, Total_F, Concentrate_P, passIndex + 1 });
            // Whatever Flowrate leaves in the four values is stored on the pass, overwriting the
            // user's entries, so the next call reads these computed figures back as its inputs.
            Q_Functions.Flowrate(ref TOTAL_P, ref ft_Recovery, ref Total_F, ref Concentrate_P);
            project.passList[passIndex].PermeateFlow = TOTAL_P;
            project.passList[passIndex].Recovery = ft_Recovery;
            project.passList[passIndex].FeedFlow = Total_F;
            project.passList[passIndex].ConcentrateFlow = Concentrate_P;
            System.Console.WriteLine("Q_Functions.Flowrate");
            System.Console.WriteLine(string.Format("{0} pass Flowrate Total_P:{1}/Rec:{2}/Total_F:{3}/Total_C:{4}/Rec:{5}", new object[] { passIndex + 1, TOTAL_P, ft_Recovery, Total_F, Concentrate_P.ToString(), ft_Recovery.ToString() }));

            double TemperatureC = project.DesignCondition.temperature;
            double FlowLossPerYear = project.passList[passIndex].FlowLossPerYear;
            double SaltPassageIncreasePerYear = project.passList[passIndex].SaltPassageIncreasePerYear;
            double Membrane_Age = project.passList[passIndex].MembraneAge;
            double Safety_factor = project.passList[passIndex].SafetyFactor;
            // The fouling factor passes 1 − loss/100 as the base and membrane age as the exponent
            // to MathPow; the passage factor does the same with 1 + increase/100 and is then
            // scaled by the safety factor. Example: a loss of 7 and an increase of 10 give bases
            // 0.93 and 1.10.
            double ft_FoulingFactor = Q_Math.MathPow(1.0 - FlowLossPerYear / 100.0, Membrane_Age);
            double fs_PassageFactor = Q_Math.MathPow(1.0 + SaltPassageIncreasePerYear / 100.0, Membrane_Age) * Safety_factor;
            System.Console.WriteLine(string.Format("Flux_decline:{0}/Pass_increase:{1}/Y:{2}/SF:{3}", new object[] { FlowLossPerYear, SaltPassageIncreasePerYear, Membrane_Age, Safety_factor }));
            System.Console.WriteLine("FF:{0}/PF:{1}", ft_FoulingFactor.ToString(), fs_PassageFactor.ToString());

            // Feed per vessel uses the first stage's vessel count; zero vessels there make this
            // infinite or NaN in double arithmetic instead of throwing.
            Flow.F = Total_F / QFC[0]._No.H;
            System.Console.WriteLine("Flow.F:" + Flow.F);
            System.Console.WriteLine("Total_F:" + Total_F);
            System.Console.WriteLine("No_M:" + QFC[0]._No.M);

            // Any exception in the flux loop is logged and swallowed, leaving AverageFlux at its
            // previous value.
            try
            {
                List<string> ls = new List<string>();
                double sum = 0;
                for (var i = 0; i < project.passList[passIndex].StageList.Count; i++)
                {
                    // Element_selection fills this stage's Flux and the 10-row PerE matrix, which
                    // is kept on the stage as ElementNO; Per_Boost is a scratch output that is not
                    // stored.
                    double[,] PerE = new double[10, QFC[i]._No_M];
                    double[,] Per_Boost = new double[10, QFC[i]._No_M];
                    Q_Functions.Element_selection(ref QFC[i].Flux, ref PerE, ref Per_Boost, TemperatureC, ft_FoulingFactor, fs_PassageFactor, QFC[i]._No.M, QFC[i].element_No.ToArray());
                    QFC[i].ElementNO = PerE;

                    // T_flux is a running total of Flux row 0, so its last entry is that row's
                    // sum. Example: row 0 of 37, 37, 37 gives 37, 74, 111.
                    double[] T_flux = new double[QFC[i]._No_M];
                    for (var j = 0; j < QFC[i]._No_M; j++)
                    {
                        if (j == 0)
                            T_flux[0] = QFC[i].Flux[0, 0];
                        else
                            T_flux[j] = T_flux[j - 1] + QFC[i].Flux[0, j];
                        ls.Add("area(" + j + "):" + T_flux[j]);
                    }
                    // Each stage adds its row-0 total times its vessel count. Example: a total of
                    // 111 with 4 vessels plus a total of 74 with 2 vessels gives sum 592.
                    sum = sum + T_flux[QFC[i]._No_M - 1] * QFC[i]._No.H;
                }
                // Average flux is the pass permeate over that sum; Total_P 5920 with sum 592 gives
                // 10. A zero sum stores an infinite or NaN value rather than throwing.
                double average_flux1 = TOTAL_P / sum;
                project.passList[passIndex].AverageFlux = average_flux1;
                System.Console.WriteLine(string.Format("Total_P:{0}/sum:{1}/AverageFlux:{2}", TOTAL_P.ToString(), sum.ToString(), average_flux1.ToString()));
            }
            catch (Exception ex33)
            {
                System.Console.WriteLine("pass " + passIndex + " Average Flux err:" + ex33.Message);
            }

            return new List<string>();
        }

        /// <summary>
        /// Full pass calculation: flows, feed ions, charge balance, optional chemical dose, osmotic
        /// pressure and average flux, all written into project. Returns null when project is null
        /// or passExportList has no slot for this pass, and otherwise an empty list. For passIndex
        /// above 0, the previous pass must already have its PermeateFlow in passList and its TPer
        /// in passExportList.
        /// </summary>
        public List<string> startIonbanceCalculate(ref Project project, int passIndex = 0)
        {
            if (project == null)
            {
                MessageBox.Show("project is null");
                return null;
            }
            double splitRatio = 0;
            System.Console.WriteLine("PASS " + (passIndex + 1) + " 계산시작~~~~~~~~~~~~~~~~~~~~~~~~~~~");
            QFlowComposition[] QFC = new QFlowComposition[project.passList[passIndex].StageList.Count];
            for (int i = 0; i < project.passList[passIndex].StageList.Count; i++)
            {
                QFC[i] = new QFlowComposition();
            }
            for (int i = 0; i < project.passList[passIndex].StageList.Count; i++)
            {
                try
                {
                    // Unlike getAverageFlux, a failed count lookup is shown in a message box
                    // before Setup runs.
                    QFC[i].element_No = project.getElementTotalCount(passIndex, i);
                }
                catch (Exception ex)
                {
                    MessageBox.Show(ex.Message);
                }
                QFC[i].QFlowCompositionSetup(QFC[i].element_No.Count);
                QFC[i]._No.H = project.passList[passIndex].StageList[i].NumberOfVessels;
            }

            double TOTAL_P = 0;
            double ft_Recovery = 0;
            double Total_F = 0;
            double Concentrate_P = 0;
            if (passIndex == 0)
            {
                if (project.DesignCondition.usePermeate)
                    TOTAL_P = project.passList[passIndex].PermeateFlow;
                if (project.DesignCondition.useRecovery)
                    ft_Recovery = project.passList[passIndex].Recovery;
                if (project.DesignCondition.useFeed)
                    Total_F = project.passList[passIndex].FeedFlow;
                if (project.DesignCondition.useConcentrate)
                    Concentrate_P = project.passList[passIndex].ConcentrateFlow;
            }
            else
            {
                // For later passes the permeate is always left at 0 for Flowrate, and the pass
                // recovery is read whatever the design flags say; feed and split handling then
                // match getAverageFlux.
                TOTAL_P = 0;
                ft_Recovery = project.passList[passIndex].Recovery;
                Total_F = project.passList[passIndex - 1].PermeateFlow;
                if (project.passList[passIndex - 1].PermeateSplitInfo.Simple > 0)
                {
                    if (project.passList[passIndex - 1].PermeateSplitInfo.SimpleValueType == ValueType.percent)
                    {
                        splitRatio = project.passList[passIndex - 1].PermeateSplitInfo.Simple;
                        Total_F = project.passList[0].PermeateFlow * (1.0 - splitRatio / 100.0);
                        System.Console.WriteLine("Total_F:" + Total_F);
                    }
                    else
                    {
                        splitRatio = project.passList[passIndex - 1].PermeateSplitInfo.Simple * 100.0 / project.passList[0].PermeateFlow;
                        Total_F = project.passList[0].PermeateFlow * (1.0 - splitRatio / 100.0);
                        System.Console.WriteLine("Total_F:" + Total_F);
                    }
                }
                System.Console.WriteLine("simple split Ratio =" + splitRatio);
                if (project.passList[passIndex - 1].PermeateSplitInfo.Partial > 0)
                {
                    double prevPermeate = project.passList[passIndex - 1].PermeateFlow;
                    double partialFlow = 0;
                    if (project.passList[passIndex - 1].PermeateSplitInfo.PartialValueType == ValueType.percent)
                        partialFlow = prevPermeate * (project.passList[passIndex - 1].PermeateSplitInfo.Partial / 100.0);
                    else
                        partialFlow = project.passList[passIndex - 1].PermeateSplitInfo.Partial;
                    Total_F = prevPermeate - partialFlow;
                }
                Concentrate_P = 0;
            }
            System.Console.WriteLine("PASS {4} 계산전 TP:{0}/Rec:{1}/TF:{2}/Conc:{3}", new object[] { TOTAL_P, ft_Recovery, Total_F, Concentrate_P, passIndex + 1 });
            Q_Functions.Flowrate(ref TOTAL_P, ref ft_Recovery, ref Total_F, ref Concentrate_P);
            project.passList[passIndex].PermeateFlow = TOTAL_P;
            project.passList[passIndex].Recovery = ft_Recovery;
            project.passList[passIndex].FeedFlow = Total_F;
            project.passList[passIndex].ConcentrateFlow = Concentrate_P;
            System.Console.WriteLine("Q_Functions.Flowrate");
            System.Console.WriteLine(string.Format("{0} pass Flowrate Total_P:{1}/Rec:{2}/Total_F:{3}/Total_C:{4}/Rec:{5}", new object[] { passIndex + 1, TOTAL_P, ft_Recovery, Total_F, Concentrate_P.ToString(), ft_Recovery.ToString() }));

            double TemperatureC = project.DesignCondition.temperature;
            // pH for pass 0 comes from the design condition; later passes use the previous pass's
            // permeate pH, which then drives Ion_Balance1 and Chemical_Dose.
            double pH = 0;
            if (passIndex == 0)
                pH = project.DesignCondition.ph;
            else
                pH = project.passExportList[passIndex - 1].TPer.pH;
            double FlowLossPerYear = project.passList[passIndex].FlowLossPerYear;
            double SaltPassageIncreasePerYear = project.passList[passIndex].SaltPassageIncreasePerYear;
            double Membrane_Age = project.passList[passIndex].MembraneAge;
            double Safety_factor = project.passList[passIndex].SafetyFactor;
            double ft_FoulingFactor = Q_Math.MathPow(1.0 - FlowLossPerYear / 100.0, Membrane_Age);
            double fs_PassageFactor = Q_Math.MathPow(1.0 + SaltPassageIncreasePerYear / 100.0, Membrane_Age) * Safety_factor;
            System.Console.WriteLine("pH:" + pH);
            System.Console.WriteLine(string.Format("Flux_decline:{0}/Pass_increase:{1}/Y:{2}/SF:{3}", new object[] { FlowLossPerYear, SaltPassageIncreasePerYear, Membrane_Age, Safety_factor }));
            System.Console.WriteLine("FF:{0}/PF:{1}", ft_FoulingFactor.ToString(), fs_PassageFactor.ToString());

            // Same feed-per-vessel figure as in getAverageFlux, with the same zero-vessel
            // behaviour.
            Flow.F = Total_F / QFC[0]._No.H;
            System.Console.WriteLine("Flow.F:" + Flow.F);
            System.Console.WriteLine("Total_F:" + Total_F);
            System.Console.WriteLine("No_M:" + QFC[0]._No.M);

            // ERD codes: None 1, Isobaric 2, TurboCharger 3; any other type keeps the starting
            // value 3.
            int ERD_Type = 3;
            switch (project.ERD.type)
            {
                case ERDType.None:
                    ERD_Type = 1;
                    break;

                case ERDType.Isobaric:
                    ERD_Type = 2;
                    break;

                case ERDType.TurboCharger:
                    ERD_Type = 3;
                    break;

                default:
                    break;
            }
            // The mixing factor goes into Ion_Balance1 together with the feed; codes 1 and 3 use
            // exactly 1.0.
            double Mixing_factor;
            if (ERD_Type == 1)
                Mixing_factor = 1.0;
            else if (ERD_Type == 2)
            {
                int IsobaricEffi = 0;
                Mixing_factor = 1.0 + IsobaricEffi / 100 * ft_Recovery / 100.0 / (1.0 - ft_Recovery / 100.0);
            }
            else
                Mixing_factor = 1.0;

            // Molecular weights used by the TDS split, the CaCO3 conversions, both ion balances,
            // the dose and the osmotic pressure.
            _FW FW1 = Q_Functions.Molecular_weight();
            // Ion type decides how Feed is built: 0 for a plain TDS value, 1 for a
            // sodium-plus-chloride analysis, 2 for a full analysis. Pass 0 classifies the user's
            // water type and later passes classify the previous permeate; the same number is later
            // passed to Osmotic_pressure.
            int Ion_type = 2;
            if (passIndex == 0)
                Ion_type = getIonType(project.FeedWaterSource.WaterType);
            else
                Ion_type = getIonType2(project.passExportList[passIndex - 1].TPer);

            // TDS-only water is treated as sodium chloride: TDS is split between Na and Cl in
            // proportion to their weights, so the two parts add back to TDS. If the table held 23
            // and 35.5, TDS 1000 would give about 393 Na and 607 Cl.
            if (Ion_type == 0)
            {
                Feed.TDS = passIndex == 0 ? project.FeedWaterSource.WaterType.TDS.ppm : project.passExportList[passIndex - 1].TPer.TDS;
                Feed.NH4 = 0;
                Feed.Na = Feed.TDS * FW1.Na / (FW1.Na + FW1.Cl);
                Feed.K = 0.0e+00;
                Feed.Mg = 0.0e+00;
                Feed.Ca = 0.0e+00;
                Feed.Sr = 0.0e+00;
                Feed.Ba = 0.0e+00;
                Feed.Fe = 0.0e+00;
                Feed.F = 0.0e+00;
                Feed.Cl = Feed.TDS * FW1.Cl / (FW1.Na + FW1.Cl);
                Feed.SO4 = 0.0e+00;
                Feed.NO3 = 0.0e+00;
                Feed.Br = 0.0e+00;
                Feed.CO3 = 0.0e+00;
                Feed.HCO3 = 0.0e+00;
                Feed.B = 0.0e+00;
                Feed.PO4 = 0.0e+00;
                Feed.SiO2 = 0.0e+00;
            }
            else if (Ion_type == 1)
            {
                // Pass 0 copies only Na and Cl from the water type and zeroes every other entry,
                // TDS included; a later pass copies the whole previous permeate with its pH,
                // exactly as the full-analysis branch does.
                if (passIndex == 0)
                {
                    Feed.TDS = 0.000e+00;
                    Feed.NH4 = 0.000e+00;
                    Feed.Na = project.FeedWaterSource.WaterType.Na.ppm;
                    Feed.K = 0.000e+00;
                    Feed.Mg = 0.000e+00;
                    Feed.Ca = 0.000e+00;
                    Feed.Sr = 0.000e+00;
                    Feed.Ba = 0.000e+00;
                    Feed.Fe = 0.000e+00;
                    Feed.F = 0.000e+00;
                    Feed.Cl = project.FeedWaterSource.WaterType.Cl.ppm;
                    Feed.SO4 = 0.000e+00;
                    Feed.NO3 = 0.000e+00;
                    Feed.Br = 0.000e+00;
                    Feed.CO3 = 0.000e+00;
                    Feed.HCO3 = 0.000e+00;
                    Feed.B = 0.000e+00;
                    Feed.PO4 = 0.000e+00;
                    Feed.SiO2 = 0.000e+00;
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
            else
            {
                // Full analysis: pass 0 takes every ion from the water type, sets TDS to 0 and
                // takes pH from the design condition; a later pass copies the previous permeate
                // entry by entry.
                if (passIndex == 0)
                {
                    Feed.TDS = 0.000e+00;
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
                // CaCO3 equivalents use 100 over twice the weight for ions counted as singly
                // charged (including HCO3, B and SiO2), 100 over the weight for doubly charged
                // ones and 100 over two thirds of the weight for PO4. Example: 40 ppm of a
                // divalent ion weighing 40 gives 100, and 23 ppm of a monovalent ion weighing 23
                // gives 50.
                CaCO3.NH4 = Feed.NH4 * 100 / (FW1.NH4 * 2);
                CaCO3.Na = Feed.Na * 100 / (FW1.Na * 2);
                CaCO3.K = Feed.K * 100 / (FW1.K * 2);
                CaCO3.Mg = Feed.Mg * 100 / FW1.Mg;
                CaCO3.Ca = Feed.Ca * 100 / FW1.Ca;
                CaCO3.Sr = Feed.Sr * 100 / FW1.Sr;
                CaCO3.Ba = Feed.Ba * 100 / FW1.Ba;
                CaCO3.Fe = Feed.Fe * 100 / FW1.Fe;
                CaCO3.F = Feed.F * 100 / (FW1.F * 2);
                CaCO3.Cl = Feed.Cl * 100 / (FW1.Cl * 2);
                CaCO3.SO4 = Feed.SO4 * 100 / FW1.SO4;
                CaCO3.NO3 = Feed.NO3 * 100 / (FW1.NO3 * 2);
                CaCO3.Br = Feed.Br * 100 / (FW1.Br * 2);
                CaCO3.CO3 = Feed.CO3 * 100 / FW1.CO3;
                CaCO3.HCO3 = Feed.HCO3 * 100 / (FW1.HCO3 * 2);
                CaCO3.B = Feed.B * 100 / (FW1.B * 2);
                CaCO3.PO4 = Feed.PO4 * 100 / (FW1.PO4 * 2 / 3);
                CaCO3.SiO2 = Feed.SiO2 * 100 / (FW1.SiO2 * 2);
            }
            try
            {
                // The prepared feed is stored on this pass's export entry; when passExportList has
                // no entry at passIndex, the exception ends the method with null before any
                // balancing.
                project.passExportList[passIndex].Feed = Feed;
            }
            catch (Exception)
            {
                return null;
            }

            //전하밸런스지점
            _C C = Q_Functions.Charge();
            // Outputs of the ion-balance calls, all passed by ref; they start empty or zero and
            // are filled below.
            _Ioncomposition ppm = new _Ioncomposition();
            double T_ppm = 0;
            _pHppm2 pHppm2 = new _pHppm2();
            double T_pHppm2 = 0;
            double T_Carbon = 0;
            _MF MF = new _MF();
            _M M = new _M();
            double pp_CO2 = 0, pp_O2 = 0;
            _Ioncomposition B2 = new _Ioncomposition();
            double CO2 = 0;
            double OP = 0.0;
            double T_Feed = 0;
            System.Console.WriteLine("Q_Functions.Ion_Balance1 -------INPUT-----------------------");
            System.Console.WriteLine("Feed:");
            System.Console.WriteLine(string.Join(System.Environment.NewLine + "\t", Q_Math.PrintProperties(Feed)));
            System.Console.WriteLine("Mixing_factor:" + Mixing_factor);
            System.Console.WriteLine("FW:");
            System.Console.WriteLine(string.Join(System.Environment.NewLine + "\t", Q_Math.PrintProperties(FW1)));
            System.Console.WriteLine("C:");
            System.Console.WriteLine(string.Join(System.Environment.NewLine + "\t", Q_Math.PrintProperties(C)));
            System.Console.WriteLine("T:" + TemperatureC);
            System.Console.WriteLine("pH:" + pH);
            System.Console.WriteLine("Q_Functions.Ion_Balance1  OUTPUT --------------------------");
            _pHppm pHppm = new _pHppm();
            // First balance step on the raw feed at the chosen pH and temperature, using the
            // charges in C from Q_Functions.Charge. It yields ppm, pHppm, pHppm2, their totals,
            // the carbon total, MF, M and the CO2 and O2 partial pressures, which Ion_Balance2 and
            // Chemical_Dose consume.
            Q_Functions.Ion_Balance1(ref ppm, ref T_ppm, ref pHppm, ref pHppm2, ref T_pHppm2, ref T_Carbon, ref MF, ref M, ref pp_CO2, ref pp_O2, Feed, Mixing_factor, FW1, C, TemperatureC, pH);
            System.Console.WriteLine("ppm:");
            System.Console.WriteLine(string.Join(System.Environment.NewLine + "\t", Q_Math.PrintProperties(ppm)));
            System.Console.WriteLine("T_ppm:" + T_ppm);
            System.Console.WriteLine("pHppm2:");
            System.Console.WriteLine(string.Join(System.Environment.NewLine + "\t", Q_Math.PrintProperties(pHppm2)));
            System.Console.WriteLine("T_pHppm2:" + T_pHppm2);
            System.Console.WriteLine("T_Carbon:" + T_Carbon);
            System.Console.WriteLine("MF:");
            System.Console.WriteLine(string.Join(System.Environment.NewLine + "\t", Q_Math.PrintProperties(MF)));

            // BM selects how Ion_Balance2 balances charge; it comes from the feed-water settings,
            // but every pass after the first uses 1.
            double BM = 1;
            BM = project.FeedWaterSource.getBM();
            if (passIndex > 0)
            {
                BM = 1;
            }
            System.Console.WriteLine("BM:" + BM);
            // Ion_Balance2 yields the balanced ion set B2, the total T_Feed, the uncharged species
            // in the Uncharged field, and the CO2 that is stored on the pass.
            Q_Functions.Ion_Balance2(ref B2, ref T_Feed, ref Uncharged, ref CO2, pHppm2, T_pHppm2, BM, FW1, C, ppm, T_Carbon, MF);
            project.passList[passIndex].CO2 = CO2;
            System.Console.WriteLine("Q_Functions.Ion_Balance2 OUTPUT -------------------------------------");

            // BalancedPPM starts from B2, and its B and NH4 entries are then set to ppm + B2 −
            // pHppm for each ion.
            _Ioncomposition BalancedPPM = B2;
            BalancedPPM.B = ppm.B + B2.B - pHppm.B;
            BalancedPPM.NH4 = ppm.NH4 + B2.NH4 - pHppm.NH4;
            System.Console.WriteLine("CB2---------------");
            System.Console.WriteLine(string.Join(System.Environment.NewLine + "\t", Q_Math.PrintProperties(B2)));
            System.Console.WriteLine(string.Format("T_feed:{0}", T_Feed));
            System.Console.WriteLine("Uncharged---------------");
            System.Console.WriteLine(string.Join(System.Environment.NewLine + "\t", Q_Math.PrintProperties(Uncharged)));
            System.Console.WriteLine(string.Format("CO2:{0}", CO2));
            System.Console.WriteLine("pHppm2---------------");
            System.Console.WriteLine(string.Join(System.Environment.NewLine + "\t", Q_Math.PrintProperties(pHppm2)));
            System.Console.WriteLine("BalancedPPM---------------");
            System.Console.WriteLine(string.Join(System.Environment.NewLine + "\t", Q_Math.PrintProperties(BalancedPPM)));
            // These writes run for every pass index, so the feed-water analysis and
            // project.BalancedPPM end up holding the values of whichever pass was calculated last.
            project.FeedWaterSource.WaterType.NH4.BalancedPPM = BalancedPPM.NH4;
            project.FeedWaterSource.WaterType.Na.BalancedPPM = BalancedPPM.Na;
            project.FeedWaterSource.WaterType.K.BalancedPPM = BalancedPPM.K;
            project.FeedWaterSource.WaterType.Mg.BalancedPPM = BalancedPPM.Mg;
            project.FeedWaterSource.WaterType.Ca.BalancedPPM = BalancedPPM.Ca;
            project.FeedWaterSource.WaterType.Sr.BalancedPPM = BalancedPPM.Sr;
            project.FeedWaterSource.WaterType.Ba.BalancedPPM = BalancedPPM.Ba;
            project.FeedWaterSource.WaterType.Fe.BalancedPPM = BalancedPPM.Fe;
            project.FeedWaterSource.WaterType.F.BalancedPPM = BalancedPPM.F;
            project.FeedWaterSource.WaterType.Cl.BalancedPPM = BalancedPPM.Cl;
            project.FeedWaterSource.WaterType.SO4.BalancedPPM = BalancedPPM.SO4;
            project.FeedWaterSource.WaterType.NO3.BalancedPPM = BalancedPPM.NO3;
            project.FeedWaterSource.WaterType.Br.BalancedPPM = BalancedPPM.Br;
            project.FeedWaterSource.WaterType.CO3.BalancedPPM = BalancedPPM.CO3;
            project.FeedWaterSource.WaterType.HCO3.BalancedPPM = BalancedPPM.HCO3;
            project.FeedWaterSource.WaterType.B.BalancedPPM = BalancedPPM.B;
            project.FeedWaterSource.WaterType.PO4.BalancedPPM = BalancedPPM.PO4;
            project.FeedWaterSource.WaterType.SiO2.BalancedPPM = BalancedPPM.SiO2;
            project.BalancedPPM = BalancedPPM;

            // A target pH above 0 turns dosing on; 0 or less skips it and keeps B2, T_Feed and
            // Uncharged from Ion_Balance2. Chemical codes: HCl 1, H2SO4 2, NaOH 3, and any other
            // type keeps 1.
            double ChemDoseWork = project.passList[passIndex].Chemical.TargetpH;
            System.Console.WriteLine("ph_Target:" + ChemDoseWork);
            double Chemical_total_Type = 1;
            switch (project.passList[passIndex].Chemical.Chemical)
            {
                case ChemicalType.HCl:
                    Chemical_total_Type = 1;
                    break;
                case ChemicalType.H2SO4:
                    Chemical_total_Type = 2;
                    break;
                case ChemicalType.NaOH:
                    Chemical_total_Type = 3;
                    break;
                default:
                    break;
            }

            double CaCO3total = 100;
            double HCl = 0, H2SO4 = 0, NaOH = 0, Na2CO3 = 0, CO3_MMC2 = 0;
            double return_pH = 0;
            // CaCO3total is passed to Chemical_Dose as a fixed 100.
            if (ChemDoseWork > 0.0)
            {
                System.Console.WriteLine(string.Format("Chemical Type:{0}", Chemical_total_Type));
                CaCO3total = 100;
                // Chemical_Dose returns each chemical's dose by ref and can update pH, which the
                // second Ion_Balance1 run then uses.
                Q_Functions.Chemical_Dose(ref HCl, ref H2SO4, ref NaOH, ref Na2CO3, ref CO3_MMC2, ref return_pH, ref pH, ChemDoseWork, MF, pHppm2, C, M, pp_CO2, pp_O2, Chemical_total_Type, CaCO3total, FW1, Uncharged, B2);

                // Doses are added to the balanced ions: NaOH to Na, H2SO4 to SO4, HCl to Cl and
                // Na2CO3 to HCO3. For codes 1 and 2 the same Na2CO3 amount is also taken from CO3,
                // while code 3 leaves CO3 unchanged.
                if (Chemical_total_Type == 3)
                {
                    B2.Na = B2.Na + NaOH;
                    B2.SO4 = B2.SO4 + H2SO4;
                    B2.Cl = B2.Cl + HCl;
                    B2.HCO3 = B2.HCO3 + Na2CO3;
                    B2.CO3 = B2.CO3;
                }
                else if (Chemical_total_Type == 2)
                {
                    B2.Na = B2.Na + NaOH;
                    B2.SO4 = B2.SO4 + H2SO4;
                    B2.Cl = B2.Cl + HCl;
                    B2.HCO3 = B2.HCO3 + Na2CO3;
                    B2.CO3 = B2.CO3 - Na2CO3;
                }
                else
                {
                    B2.Na = B2.Na + NaOH;
                    B2.SO4 = B2.SO4 + H2SO4;
                    B2.Cl = B2.Cl + HCl;
                    B2.HCO3 = B2.HCO3 + Na2CO3;
                    B2.CO3 = B2.CO3 - Na2CO3;
                }
                System.Console.WriteLine("CB2 -- if chemical after ----------------------");
                System.Console.WriteLine(string.Join(System.Environment.NewLine + "\t", Q_Math.PrintProperties(B2)));
                System.Console.WriteLine("CB2--------------------");
                // The dosed B2 is rebalanced at the possibly updated pH, refreshing ppm, pHppm2,
                // T_Carbon and MF for Ion_Balance4.
                Q_Functions.Ion_Balance1(ref ppm, ref T_ppm, ref pHppm, ref pHppm2, ref T_pHppm2, ref T_Carbon, ref MF, ref M, ref pp_CO2, ref pp_O2, B2, Mixing_factor, FW1, C, TemperatureC, pH);
                _Uncharged passUncharged = new _Uncharged();
                // Ion_Balance4 updates B2, T_Feed and CO2 in both cases; only pass 0 lets it
                // overwrite the Uncharged field, while later passes send that output to a local,
                // so the field keeps this call's Ion_Balance2 result.
                if (passIndex == 0)
                {
                    Q_Functions.Ion_Balance4(ref B2, ref T_Feed, ref Uncharged, ref CO2, pHppm2, T_pHppm2, Chemical_total_Type, FW1, C, ppm, T_Carbon, MF);
                    project.passList[passIndex].CO2 = CO2;
                }
                else
                {
                    Q_Functions.Ion_Balance4(ref B2, ref T_Feed, ref passUncharged, ref CO2, pHppm2, T_pHppm2, Chemical_total_Type, FW1, C, ppm, T_Carbon, MF);
                    project.passList[passIndex].CO2 = CO2;
                }
            }
            System.Console.WriteLine();
            System.Console.WriteLine();
            System.Console.WriteLine();
            System.Console.WriteLine("%% 6.Osmotic pressure -----------------------");
            System.Console.WriteLine();
            System.Console.WriteLine();
            System.Console.WriteLine("CB2----------------------");
            System.Console.WriteLine(string.Join(System.Environment.NewLine + "\t", Q_Math.PrintProperties(B2)));
            System.Console.WriteLine("FW-----------------------");
            System.Console.WriteLine(string.Join(System.Environment.NewLine + "\t", Q_Math.PrintProperties(FW1)));
            System.Console.WriteLine("ion:" + Ion_type);
            System.Console.WriteLine("T_feed:" + T_Feed);
            System.Console.WriteLine("T:" + TemperatureC);
            // Osmotic pressure is computed from B2 after any dosing, the total T_Feed, the ion
            // type and the temperature; both totals are then stored on the feed-water source,
            // again for every pass.
            Q_Functions.Osmotic_pressure(ref OP, B2, FW1, Ion_type, T_Feed, TemperatureC);
            System.Console.WriteLine("T_OP:" + OP);
            try
            {
                project.FeedWaterSource.TotalDissolvedSolid = T_Feed;
                project.FeedWaterSource.TotalOsmoticPressure = OP;
            }
            catch (System.Exception ex2)
            {
                MessageBox.Show(ex2.Message);
            }

            // Same stage-by-stage flux total and AverageFlux as in getAverageFlux, using this
            // call's flow results and fouling and passage factors.
            try
            {
                List<string> ls = new List<string>();
                double sum = 0;
                for (var i = 0; i < project.passList[passIndex].StageList.Count; i++)
                {
                    double[,] PerE = new double[10, QFC[i]._No_M];
                    double[,] Per_Boost = new double[10, QFC[i]._No_M];
                    Q_Functions.Element_selection(ref QFC[i].Flux, ref PerE, ref Per_Boost, TemperatureC, ft_FoulingFactor, fs_PassageFactor, QFC[i]._No.M, QFC[i].element_No.ToArray());
                    QFC[i].ElementNO = PerE;

                    double[] T_flux = new double[QFC[i]._No_M];
                    for (var j = 0; j < QFC[i]._No_M; j++)
                    {
                        if (j == 0)
                            T_flux[0] = QFC[i].Flux[0, 0];
                        else
                            T_flux[j] = T_flux[j - 1] + QFC[i].Flux[0, j];
                        ls.Add("area(" + j + "):" + T_flux[j]);
                    }
                    sum = sum + T_flux[QFC[i]._No_M - 1] * QFC[i]._No.H;
                }
                double average_flux1 = TOTAL_P / sum;
                project.passList[passIndex].AverageFlux = average_flux1;
                System.Console.WriteLine(string.Format("Total_P:{0}/sum:{1}/AverageFlux:{2}", TOTAL_P.ToString(), sum.ToString(), average_flux1.ToString()));
            }
            catch (Exception ex33)
            {
                System.Console.WriteLine("pass " + passIndex + " Average Flux err:" + ex33.Message);
            }
            return new List<string>();
        }

        /// <summary>
        /// Qp-weighted mean flux over stages: each stage adds Q_Math.Mean of its Flux, called with
        /// the last row index and _No.M, times its Qp, and the total is divided by the sum of Qp.
        /// Example: means 12 and 8 with Qp 30 and 10 give (360 + 80) / 40 = 11. An empty array
        /// gives NaN, and a zero total Qp gives NaN or infinity.
        /// </summary>
        private double getAverageFlux(QFlowComposition[] qFCA)
        {
            double sum = 0;
            double sum2 = 0;
            int loopCount = 0;
            System.Console.WriteLine("getAverageFlux ===============================");
            foreach (QFlowComposition qf in qFCA)
            {
                loopCount++;
                System.Console.WriteLine("qf.flux:" + qf.Flux + " / qf.Flux.GetLength(0) - 1:" + (qf.Flux.GetLength(0) - 1) + " / qf._No.M:" + qf._No.M + " / qf.Qp:" + qf.Qp);

                sum = sum + Q_Math.Mean(qf.Flux, qf.Flux.GetLength(0) - 1, qf._No.M) * qf.Qp;
                sum2 = sum2 + qf.Qp;
                System.Console.WriteLine("sum:" + sum);
                System.Console.WriteLine("sum2:" + sum2);
            }
            System.Console.WriteLine("getAverageFlux:" + (sum / sum2));
            System.Console.WriteLine("sum:" + sum);
            System.Console.WriteLine("sum2:" + sum2);
            System.Console.WriteLine("loopCount:" + loopCount);
            System.Console.WriteLine("getAverageFlux ===============================END ");
            return sum / sum2;
        }

        /// <summary>
        /// Pass-0 form of the calculation that uses the instance fields No and Flow, with stage 0
        /// and its first element list standing for the whole pass. Errors from Flowrate,
        /// Ion_Balance1 and Ion_Balance2 are collected instead of thrown, and progress is shown in
        /// message boxes. Returns null when the first element list is empty and otherwise an empty
        /// list.
        /// </summary>
        public List<string> startIonbanceCalculate_OLD(ref Project project)
        {
            List<string> errors = new List<string>();
            int step = 0;

            // All four stored pass-0 flow values are passed to Flowrate, whatever the design flags
            // say.
            double TOTAL_P = project.passList[0].PermeateFlow;
            double ft_Recovery = project.passList[0].Recovery;
            double ft_Feed = project.passList[0].FeedFlow;
            double Concentrate_P = project.passList[0].ConcentrateFlow;
            try
            {
                // If Flowrate throws, the four values stay as read from the pass and the method
                // continues with them.
                Q_Functions.Flowrate(ref TOTAL_P, ref ft_Recovery, ref ft_Feed, ref Concentrate_P);
            }
            catch (Exception ex)
            {
                errors.Add(ex.Message + "step:" + step);
            }

            double TemperatureC = project.DesignCondition.temperature;
            double pH = project.DesignCondition.ph;
            double FlowLossPerYear = project.passList[0].FlowLossPerYear;
            double SaltPassageIncreasePerYear = project.passList[0].SaltPassageIncreasePerYear;
            double Membrane_Age = project.passList[0].MembraneAge;
            double Safety_factor = project.passList[0].SafetyFactor;
            double backPressurePSI = project.passList[0].StageList[0].backPressurePSI;
            // Same fouling and passage factors as in the pass methods, but here each one is also
            // stored on pass 0.
            double ft_FoulingFactor = Q_Math.MathPow(1.0 - FlowLossPerYear / 100, Membrane_Age);
            project.passList[0].FoulingFactor = ft_FoulingFactor;
            double fs_PassageFactor = Q_Math.MathPow(1.0 + SaltPassageIncreasePerYear / 100, Membrane_Age) * Safety_factor;
            project.passList[0].PassageFactor = fs_PassageFactor;

            // No.H is the first stage's vessel count and No.M the length of its first element
            // list; an empty list stops the method with null.
            No.H = project.passList[0].StageList[0].NumberOfVessels;
            No.M = project.passList[0].StageList[0].ElementList[0].Length;
            if (No.M == 0)
            {
                MessageBox.Show("No.M is null");
                return null;
            }
            // Per-vessel flows, where the concentrate is feed minus permeate. Example: Total_P
            // 100, feed 250 and 5 vessels give P 20, F 50 and C 30.
            Flow.P = TOTAL_P / No.H;
            Flow.F = ft_Feed / No.H;
            Flow.C = Flow.F - Flow.P;

            // The ERD code starts at 1 here, so an unlisted type counts as None.
            int ERD_Type = 1;
            switch (project.ERD.type)
            {
                case ERDType.None:
                    ERD_Type = 1;
                    break;

                case ERDType.Isobaric:
                    ERD_Type = 2;
                    break;

                case ERDType.TurboCharger:
                    ERD_Type = 3;
                    break;

                default:
                    break;
            }
            double Mixing_factor;
            if (ERD_Type == 1)
                Mixing_factor = 1.0;
            else if (ERD_Type == 2)
            {
                int IsobaricEffi = 0;
                Mixing_factor = 1.0 + IsobaricEffi / 100 * ft_Recovery / 100.0 / (1.0 - ft_Recovery / 100.0);
            }
            else
                Mixing_factor = 1.0;

            _FW FW1 = Q_Functions.Molecular_weight();
            int Ion_type = 2;
            // SS records the last ion read, so a failure during the feed setup names its step in
            // the message box.
            string SS = "1";

            try
            {
                // Branch 0 splits a fixed TDS of 2700 between Na and Cl by weight, and branch 1
                // uses fixed Na and Cl values.
                if (Ion_type == 0)
                {
                    Feed.TDS = 2700;
                    Feed.NH4 = 0;
                    Feed.Na = Feed.TDS * FW1.Na / (FW1.Na + FW1.Cl);
                    Feed.K = 0.0e+00;
                    Feed.Mg = 0.0e+00;
                    Feed.Ca = 0.0e+00;
                    Feed.Sr = 0.0e+00;
                    Feed.Ba = 0.0e+00;
                    Feed.Fe = 0.0e+00;
                    Feed.F = 0.0e+00;
                    Feed.Cl = Feed.TDS * FW1.Cl / (FW1.Na + FW1.Cl);
                    Feed.SO4 = 0.0e+00;
                    Feed.NO3 = 0.0e+00;
                    Feed.Br = 0.0e+00;
                    Feed.CO3 = 0.0e+00;
                    Feed.HCO3 = 0.0e+00;
                    Feed.B = 0.0e+00;
                    Feed.PO4 = 0.0e+00;
                    Feed.SiO2 = 0.0e+00;
                }
                else if (Ion_type == 1)
                {
                    Feed.TDS = 0.000e+00;
                    Feed.NH4 = 0.000e+00;
                    Feed.Na = 1.000e+03;
                    Feed.K = 0.000e+00;
                    Feed.Mg = 0.000e+00;
                    Feed.Ca = 0.000e+00;
                    Feed.Sr = 0.000e+00;
                    Feed.Ba = 0.000e+00;
                    Feed.Fe = 0.000e+00;
                    Feed.F = 0.000e+00;
                    Feed.Cl = 1.600e+03;
                    Feed.SO4 = 0.000e+00;
                    Feed.NO3 = 0.000e+00;
                    Feed.Br = 0.000e+00;
                    Feed.CO3 = 0.000e+00;
                    Feed.HCO3 = 0.000e+00;
                    Feed.B = 0.000e+00;
                    Feed.PO4 = 0.000e+00;
                    Feed.SiO2 = 0.000e+00;
                }
                else if (Ion_type == 2)
                {
                    // Full analysis from the water type; each CaCO3 equivalent is also written
                    // back to the analysis as ppmAsCACo3, using the same factors as the pass
                    // method.
                    Feed.TDS = 0.000e+00;

                    Feed.NH4 = project.FeedWaterSource.WaterType.NH4.ppm;
                    SS = "1";

                    Feed.Na = project.FeedWaterSource.WaterType.Na.ppm;
                    SS = "2";

                    Feed.K = project.FeedWaterSource.WaterType.K.ppm;
                    SS = "3";

                    Feed.Mg = project.FeedWaterSource.WaterType.Mg.ppm;
                    SS = "4";

                    Feed.Ca = project.FeedWaterSource.WaterType.Ca.ppm;
                    SS = "5";

                    Feed.Sr = project.FeedWaterSource.WaterType.Sr.ppm;
                    SS = "6";

                    Feed.Ba = project.FeedWaterSource.WaterType.Ba.ppm;
                    SS = "7";

                    Feed.Fe = project.FeedWaterSource.WaterType.Fe.ppm;
                    SS = "8";

                    Feed.F = project.FeedWaterSource.WaterType.F.ppm;
                    SS = "9";

                    Feed.Cl = project.FeedWaterSource.WaterType.Cl.ppm;
                    SS = "10";

                    Feed.SO4 = project.FeedWaterSource.WaterType.SO4.ppm;
                    SS = "11";

                    Feed.NO3 = project.FeedWaterSource.WaterType.NO3.ppm;
                    SS = "12";

                    Feed.Br = project.FeedWaterSource.WaterType.Br.ppm;
                    SS = "13";

                    Feed.CO3 = project.FeedWaterSource.WaterType.CO3.ppm;
                    SS = "14";

                    Feed.HCO3 = project.FeedWaterSource.WaterType.HCO3.ppm;
                    SS = "15";

                    Feed.B = project.FeedWaterSource.WaterType.B.ppm;
                    SS = "16";

                    Feed.PO4 = project.FeedWaterSource.WaterType.PO4.ppm;
                    SS = "17";

                    Feed.SiO2 = project.FeedWaterSource.WaterType.SiO2.ppm;
                    SS = "18";

                    CaCO3.NH4 = Feed.NH4 * 100 / (FW1.NH4 * 2);
                    project.FeedWaterSource.WaterType.NH4.ppmAsCACo3 = CaCO3.NH4;
                    CaCO3.Na = Feed.Na * 100 / (FW1.Na * 2);
                    project.FeedWaterSource.WaterType.Na.ppmAsCACo3 = CaCO3.Na;
                    CaCO3.K = Feed.K * 100 / (FW1.K * 2);
                    project.FeedWaterSource.WaterType.K.ppmAsCACo3 = CaCO3.K;
                    CaCO3.Mg = Feed.Mg * 100 / FW1.Mg;
                    project.FeedWaterSource.WaterType.Mg.ppmAsCACo3 = CaCO3.Mg;
                    CaCO3.Ca = Feed.Ca * 100 / FW1.Ca;
                    project.FeedWaterSource.WaterType.Ca.ppmAsCACo3 = CaCO3.Ca;
                    CaCO3.Sr = Feed.Sr * 100 / FW1.Sr;
                    project.FeedWaterSource.WaterType.Sr.ppmAsCACo3 = CaCO3.Sr;
                    CaCO3.Ba = Feed.Ba * 100 / FW1.Ba;
                    project.FeedWaterSource.WaterType.Ba.ppmAsCACo3 = CaCO3.Ba;
                    CaCO3.Fe = Feed.Fe * 100 / FW1.Fe;
                    project.FeedWaterSource.WaterType.Fe.ppmAsCACo3 = CaCO3.Fe;
                    CaCO3.F = Feed.F * 100 / (FW1.F * 2);
                    project.FeedWaterSource.WaterType.F.ppmAsCACo3 = CaCO3.F;
                    CaCO3.Cl = Feed.Cl * 100 / (FW1.Cl * 2);
                    project.FeedWaterSource.WaterType.Cl.ppmAsCACo3 = CaCO3.Cl;
                    CaCO3.SO4 = Feed.SO4 * 100 / FW1.SO4;
                    project.FeedWaterSource.WaterType.SO4.ppmAsCACo3 = CaCO3.SO4;
                    CaCO3.NO3 = Feed.NO3 * 100 / (FW1.NO3 * 2);
                    project.FeedWaterSource.WaterType.NO3.ppmAsCACo3 = CaCO3.NO3;
                    CaCO3.Br = Feed.Br * 100 / (FW1.Br * 2);
                    project.FeedWaterSource.WaterType.Br.ppmAsCACo3 = CaCO3.Br;
                    CaCO3.CO3 = Feed.CO3 * 100 / FW1.CO3;
                    project.FeedWaterSource.WaterType.CO3.ppmAsCACo3 = CaCO3.CO3;
                    CaCO3.HCO3 = Feed.HCO3 * 100 / (FW1.HCO3 * 2);
                    project.FeedWaterSource.WaterType.HCO3.ppmAsCACo3 = CaCO3.HCO3;
                    CaCO3.B = Feed.B * 100 / (FW1.B * 2);
                    project.FeedWaterSource.WaterType.B.ppmAsCACo3 = CaCO3.B;
                    CaCO3.PO4 = Feed.PO4 * 100 / (FW1.PO4 * 2 / 3);
                    project.FeedWaterSource.WaterType.PO4.ppmAsCACo3 = CaCO3.PO4;
                    CaCO3.SiO2 = Feed.SiO2 * 100 / (FW1.SiO2 * 2);
                    project.FeedWaterSource.WaterType.SiO2.ppmAsCACo3 = CaCO3.SiO2;
                }
                else
                {
                    // Fallback branch: fixed CaCO3 equivalents are turned back into ppm by
                    // reversing the factors. Example: a divalent value of 100 with weight 40
                    // becomes 40 ppm.
                    CaCO3.NH4 = 0.000e+00;
                    CaCO3.Na = 1350.6;
                    CaCO3.K = 11.509;
                    CaCO3.Mg = 427.8075;
                    CaCO3.Ca = 1052.9;
                    CaCO3.Sr = 0.000e+00;
                    CaCO3.Ba = 0.000e+00;
                    CaCO3.Fe = 0.000e+00;
                    CaCO3.F = 0.000e+00;
                    CaCO3.Cl = 1207.3;
                    CaCO3.SO4 = 832.8128;
                    CaCO3.NO3 = 645.1613;
                    CaCO3.Br = 0.000e+00;
                    CaCO3.CO3 = 0.000e+00;
                    CaCO3.HCO3 = 0.000e+00;
                    CaCO3.B = 13.876;
                    CaCO3.PO4 = 0.000e+00;
                    CaCO3.SiO2 = 0.000e+00;

                    Feed.NH4 = CaCO3.NH4 / 100 * (FW1.NH4 * 2);
                    Feed.Na = CaCO3.Na / 100 * (FW1.Na * 2);
                    Feed.K = CaCO3.K / 100 * (FW1.K * 2);
                    Feed.Mg = CaCO3.Mg / 100 * FW1.Mg;
                    Feed.Ca = CaCO3.Ca / 100 * FW1.Ca;
                    Feed.Sr = CaCO3.Sr / 100 * FW1.Sr;
                    Feed.Ba = CaCO3.Ba / 100 * FW1.Ba;
                    Feed.Fe = CaCO3.Fe / 100 * FW1.Fe;
                    Feed.F = CaCO3.F / 100 * (FW1.F * 2);
                    Feed.Cl = CaCO3.Cl / 100 * (FW1.Cl * 2);
                    Feed.SO4 = CaCO3.SO4 / 100 * FW1.SO4;
                    Feed.NO3 = CaCO3.NO3 / 100 * (FW1.NO3 * 2);
                    Feed.Br = CaCO3.Br / 100 * (FW1.Br * 2);
                    Feed.CO3 = CaCO3.CO3 / 100 * FW1.CO3;
                    Feed.HCO3 = CaCO3.HCO3 / 100 * (FW1.HCO3 * 2);
                    Feed.B = CaCO3.B / 100 * (FW1.B * 2);
                    Feed.PO4 = CaCO3.PO4 / 100 * (FW1.PO4 * 2 / 3);
                    Feed.SiO2 = CaCO3.SiO2 / 100 * (FW1.SiO2 * 2 / 3);
                }
            }
            catch (Exception ex)
            {
                MessageBox.Show("feed ion set:" + ex.Message + "/errstep:" + SS);
            }

            //전하밸런스지점
            _C C = Q_Functions.Charge();
            _Ioncomposition ppm = new _Ioncomposition();
            double T_ppm = 0;
            _pHppm2 pHppm2 = new _pHppm2();
            double T_pHppm2 = 0;
            double T_Carbon = 0;
            _MF MF = new _MF();
            _M M = new _M();
            double pp_CO2 = 0, pp_O2 = 0;
            _Ioncomposition B2 = new _Ioncomposition();
            double CO2 = 0;
            double OP = 0.0;
            double T_Feed = 0;
            _pHppm pHppm = new _pHppm();
            try
            {
                // A failure here is logged in errors and the method carries on with the outputs at
                // their empty or zero start values.
                Q_Functions.Ion_Balance1(ref ppm, ref T_ppm, ref pHppm, ref pHppm2, ref T_pHppm2, ref T_Carbon, ref MF, ref M, ref pp_CO2, ref pp_O2, Feed, Mixing_factor, FW1, C, TemperatureC, pH);
            }
            catch (Exception err)
            {
                errors.Add("Ion_Balance1:" + err.Message + "step:" + step);
            }

            double BM = 1;

            // Charge-balance mode: all ions and all cations give 1, all anions 3, and specified
            // ions 4 to 8 for sodium, magnesium, calcium, chloride and sulfate. When several are
            // ticked the last check wins. Example: sodium and chloride both set give 7. With none
            // ticked, BM stays 1.
            switch (project.FeedWaterSource.ChargeBalance)
            {
                case ChargeBalanceType.AllIons:
                    BM = 1;
                    break;

                case ChargeBalanceType.AllCations:
                    BM = 1;
                    break;

                case ChargeBalanceType.AllAnions:
                    BM = 3;
                    break;

                case ChargeBalanceType.SpecifiedIons:
                    if (project.FeedWaterSource.SpecifiedIons_Sodium)
                        BM = 4;
                    if (project.FeedWaterSource.SpecifiedIons_Magnesium)
                        BM = 5;
                    if (project.FeedWaterSource.SpecifiedIons_Calcium)
                        BM = 6;
                    if (project.FeedWaterSource.SpecifiedIons_Chloride)
                        BM = 7;
                    if (project.FeedWaterSource.SpecifiedIons_Sulfate)
                        BM = 8;
                    break;

                default:
                    break;
            }

            try
            {
                // As with Ion_Balance1, a failure is logged and B2, T_Feed and CO2 keep their
                // start values.
                Q_Functions.Ion_Balance2(ref B2, ref T_Feed, ref Uncharged, ref CO2, pHppm2, T_pHppm2, BM, FW1, C, ppm, T_Carbon, MF);
            }
            catch (Exception err)
            {
                errors.Add("Ion_Balance2:" + err.Message);
            }

            // Balanced values come straight from B2 here, without the B and NH4 adjustment the
            // pass method applies, and project.BalancedPPM is not set.
            MessageBox.Show("balanced set");
            project.FeedWaterSource.WaterType.NH4.BalancedPPM = B2.NH4;
            project.FeedWaterSource.WaterType.Na.BalancedPPM = B2.Na;
            project.FeedWaterSource.WaterType.K.BalancedPPM = B2.K;
            project.FeedWaterSource.WaterType.Mg.BalancedPPM = B2.Mg;
            project.FeedWaterSource.WaterType.Ca.BalancedPPM = B2.Ca;
            project.FeedWaterSource.WaterType.Sr.BalancedPPM = B2.Sr;
            project.FeedWaterSource.WaterType.Ba.BalancedPPM = B2.Ba;
            project.FeedWaterSource.WaterType.Fe.BalancedPPM = B2.Fe;
            project.FeedWaterSource.WaterType.F.BalancedPPM = B2.F;
            project.FeedWaterSource.WaterType.Cl.BalancedPPM = B2.Cl;
            project.FeedWaterSource.WaterType.SO4.BalancedPPM = B2.SO4;
            project.FeedWaterSource.WaterType.NO3.BalancedPPM = B2.NO3;
            project.FeedWaterSource.WaterType.Br.BalancedPPM = B2.Br;
            project.FeedWaterSource.WaterType.CO3.BalancedPPM = B2.CO3;
            project.FeedWaterSource.WaterType.HCO3.BalancedPPM = B2.HCO3;
            project.FeedWaterSource.WaterType.B.BalancedPPM = B2.B;
            project.FeedWaterSource.WaterType.PO4.BalancedPPM = B2.PO4;
            project.FeedWaterSource.WaterType.SiO2.BalancedPPM = B2.SiO2;
            MessageBox.Show("balanced set ok");
            // The chemical is mapped to a code the same way as in the pass method.
            double ChemDoseWork = project.passList[0].Chemical.TargetpH;

            double Chemical_total_Type = 1;
            switch (project.passList[0].Chemical.Chemical)
            {
                case ChemicalType.HCl:
                    Chemical_total_Type = 1;
                    break;
                case ChemicalType.H2SO4:
                    Chemical_total_Type = 2;
                    break;
                case ChemicalType.NaOH:
                    Chemical_total_Type = 3;
                    break;
                default:
                    break;
            }

            double CaCO3total = 100;
            double HCl = 0, H2SO4 = 0, NaOH = 0, Na2CO3 = 0, CO3_MMC2 = 0;
            double return_pH = 0;
            if (ChemDoseWork > 0.0)
            {
                Chemical_total_Type = 2;
                CaCO3total = 100;
                Q_Functions.Chemical_Dose(ref HCl, ref H2SO4, ref NaOH, ref Na2CO3, ref CO3_MMC2, ref return_pH, ref pH, ChemDoseWork, MF, pHppm2, C, M, pp_CO2, pp_O2, Chemical_total_Type, CaCO3total, FW1, Uncharged, B2);

                if (Chemical_total_Type == 3)
                {
                    B2.Na = B2.Na + NaOH;
                    B2.SO4 = B2.SO4 + H2SO4;
                    B2.Cl = B2.Cl + HCl;
                    B2.HCO3 = B2.HCO3 + Na2CO3;
                    B2.CO3 = B2.CO3;
                }
                else if (Chemical_total_Type == 2)
                {
                    B2.Na = B2.Na + NaOH;
                    B2.SO4 = B2.SO4 + H2SO4;
                    B2.Cl = B2.Cl + HCl;
                    B2.HCO3 = B2.HCO3 + Na2CO3;
                    B2.CO3 = B2.CO3 - Na2CO3;
                }
                else
                {
                    B2.Na = B2.Na + NaOH;
                    B2.SO4 = B2.SO4 + H2SO4;
                    B2.Cl = B2.Cl + HCl;
                    B2.HCO3 = B2.HCO3 + Na2CO3;
                    B2.CO3 = B2.CO3 - Na2CO3;
                }
                // Ion_Balance4 then refreshes B2, T_Feed, Uncharged and CO2 before the osmotic
                // pressure step.
                Q_Functions.Ion_Balance1(ref ppm, ref T_ppm, ref pHppm, ref pHppm2, ref T_pHppm2, ref T_Carbon, ref MF, ref M, ref pp_CO2, ref pp_O2, Feed, Mixing_factor, FW1, C, TemperatureC, pH);
                Q_Functions.Ion_Balance4(ref B2, ref T_Feed, ref Uncharged, ref CO2, pHppm2, T_pHppm2, Chemical_total_Type, FW1, C, ppm, T_Carbon, MF);
            }

            try
            {
                // Osmotic pressure and the totals are stored as in the pass method; a failure
                // shows a message box and leaves the earlier project values in place.
                Q_Functions.Osmotic_pressure(ref OP, B2, FW1, Ion_type, T_Feed, TemperatureC);
            }
            catch (System.Exception e3)
            {
                MessageBox.Show("Osmotic_pressure:" + e3.Message);
            }
            try
            {
                project.FeedWaterSource.TotalDissolvedSolid = T_Feed;
                project.FeedWaterSource.TotalOsmoticPressure = OP;
            }
            catch (System.Exception e3)
            {
                MessageBox.Show(e3.Message);
            }
            return new List<string>();
        }

        /// <summary>
        /// Applies the same tests as getIonType2 to an ion composition, returning 0, 1 or 2.
        /// </summary>
        private int getIonType3(_Ioncomposition per)
        {
            if(per.TDS != 0   && per.NH4 == 0 &&
               per.Na  == 0 &&
               per.K == 0 &&
               per.Mg == 0 &&
               per.Ca == 0 &&
               per.Sr == 0 &&
               per.Ba == 0 &&
               per.Fe == 0 &&
               per.F == 0 &&
               per.Cl == 0 &&
               per.SO4 == 0 &&
               per.NO3 == 0 &&
               per.Br == 0 &&
               per.CO3 == 0 &&
               per.HCO3 == 0 &&
               per.B == 0 &&
               per.PO4 == 0 &&
               per.SiO2 == 0)
            {
                return 0;
            }else if(per.NH4 == 0   &&
               per.Na != 0 &&
               per.K == 0 &&
               per.Mg == 0 &&
               per.Ca == 0 &&
               per.Sr == 0 &&
               per.Ba == 0 &&
               per.Fe == 0 &&
               per.F == 0 &&
               per.Cl != 0 &&
               per.SO4 == 0 &&
               per.NO3 == 0 &&
               per.Br == 0 &&
               per.CO3 == 0 &&
               per.HCO3 == 0 &&
               per.B == 0 &&
               per.PO4 == 0 &&
               per.SiO2 == 0)
            {
                return 1;
            }
            else
            {
                return 2;
            }
        }
        /// <summary>
        /// Classifies a permeate composition: 0 when TDS is nonzero and every listed ion is exactly
        /// 0; 1 when Na and Cl are nonzero and every other ion is 0, with TDS not checked;
        /// otherwise 2. Example: TDS 50 with only Na 15 and Cl 25 gives 1, and adding K 1 gives 2.
        /// The tests use exact equality, so any tiny nonzero value moves a composition to 2.
        /// </summary>
        private int getIonType2(_Ioncomposition per)
        {
            if(per.TDS != 0   && per.NH4 == 0 &&
               per.Na  == 0 &&
               per.K == 0 &&
               per.Mg == 0 &&
               per.Ca == 0 &&
               per.Sr == 0 &&
               per.Ba == 0 &&
               per.Fe == 0 &&
               per.F == 0 &&
               per.Cl == 0 &&
               per.SO4 == 0 &&
               per.NO3 == 0 &&
               per.Br == 0 &&
               per.CO3 == 0 &&
               per.HCO3 == 0 &&
               per.B == 0 &&
               per.PO4 == 0 &&
               per.SiO2 == 0)
            {
                return 0;
            }else if(per.NH4 == 0   &&
               per.Na != 0 &&
               per.K == 0 &&
               per.Mg == 0 &&
               per.Ca == 0 &&
               per.Sr == 0 &&
               per.Ba == 0 &&
               per.Fe == 0 &&
               per.F == 0 &&
               per.Cl != 0 &&
               per.SO4 == 0 &&
               per.NO3 == 0 &&
               per.Br == 0 &&
               per.CO3 == 0 &&
               per.HCO3 == 0 &&
               per.B == 0 &&
               per.PO4 == 0 &&
               per.SiO2 == 0)
            {
                return 1;
            }
            else
            {
                return 2;
            }
        }
        /// <summary>
        /// Classifies the user's analysis by its ppm entries: any nonzero TDS gives 0 even when
        /// ions are also filled in; otherwise Na and Cl nonzero with every other ion 0 gives 1;
        /// anything else, an all-zero analysis included, gives 2.
        /// </summary>
        private int getIonType(waterType wt)
        {
            if (wt.TDS.ppm != 0)
            {
                return 0;
            }
            else if (wt.TDS.ppm == 0 &&
                wt.NH4.ppm == 0 &&
                wt.Na.ppm != 0 &&
                wt.K.ppm == 0 &&
                wt.Mg.ppm == 0 &&
                wt.Ca.ppm == 0 &&
                wt.Sr.ppm == 0 &&
                wt.Ba.ppm == 0 &&
                wt.Fe.ppm == 0 &&
                wt.F.ppm == 0 &&
                wt.Cl.ppm != 0 &&
                wt.SO4.ppm == 0 &&
                wt.NO3.ppm == 0 &&
                wt.Br.ppm == 0 &&
                wt.CO3.ppm == 0 &&
                wt.HCO3.ppm == 0 &&
                wt.B.ppm == 0 &&
                wt.PO4.ppm == 0 &&
                wt.SiO2.ppm == 0)
            {
                return 1;
            }
            else
            {
                return 2;
            }
        }
        /// <summary>
        /// Removes spaces from the product name and maps each of the fourteen listed names to 1 to
        /// 14 in listed order; an unknown name gives -1, and a null name throws when Replace is
        /// called.
        /// </summary>
        private int getProjectNo(string productName)
        {
            switch (productName.Replace(" ", ""))
            {
                case "LGSW400ES":
                    return 1;
                case "LGSW400R":
                    return 2;
                case "LGSW400SR":
                    return 3;
                case "LGSW400GR":
                    return 4;
                case "LGSW440ES":
                    return 5;
                case "LGSW440R":
                    return 6;
                case "LGSW440SR":
                    return 7;
                case "LGSW440GR":
                    return 8;
                case "LGBW400R":
                    return 9;
                case "LGBW400AFR":
                    return 10;
                case "LGBW400ES":
                    return 11;
                case "LGBW440R":
                    return 12;
                case "LGBW440AFR":
                    return 13;
                case "LGBW440ES":
                    return 14;
                default:
                    return -1;
            }
        }
        /// <summary>
        /// Qp-weighted average of one ion across the stages' permeate compositions: the sum of each
        /// Per value times Qp, divided by the sum of Qp. Example: Na 2 at Qp 30 and Na 6 at Qp 10
        /// give (60 + 60) / 40 = 3. An IonType without a case, an empty array or all-zero Qp leaves
        /// both sums at 0 and returns NaN.
        /// </summary>
        private double getIonCompositionPermeate(QFlowComposition[] qFCA, IonType ionType)
        {
            double sum = 0;
            double sum2 = 0;
            switch (ionType)
            {
                case IonType.NH4:
                    foreach (QFlowComposition qf in qFCA)
                    {
                        sum = sum + qf.Per.NH4 * qf.Qp;
                        sum2 = sum2 + qf.Qp;
                    }
                    break;

                case IonType.Na:
                    foreach (QFlowComposition qf in qFCA)
                    {
                        sum = sum + qf.Per.Na * qf.Qp;
                        sum2 = sum2 + qf.Qp;
                    }
                    break;

                case IonType.K:
                    foreach (QFlowComposition qf in qFCA)
                    {
                        sum = sum + qf.Per.K * qf.Qp;
                        sum2 = sum2 + qf.Qp;
                    }
                    break;

                case IonType.Mg:
                    foreach (QFlowComposition qf in qFCA)
                    {
                        sum = sum + qf.Per.Mg * qf.Qp;
                        sum2 = sum2 + qf.Qp;
                    }
                    break;

                case IonType.Ca:
                    foreach (QFlowComposition qf in qFCA)
                    {
                        sum = sum + qf.Per.Ca * qf.Qp;
                        sum2 = sum2 + qf.Qp;
                    }
                    break;

                case IonType.Sr:
                    foreach (QFlowComposition qf in qFCA)
                    {
                        sum = sum + qf.Per.Sr * qf.Qp;
                        sum2 = sum2 + qf.Qp;
                    }
                    break;

                case IonType.Ba:
                    foreach (QFlowComposition qf in qFCA)
                    {
                        sum = sum + qf.Per.Ba * qf.Qp;
                        sum2 = sum2 + qf.Qp;
                    }
                    break;

                case IonType.Fe:
                    foreach (QFlowComposition qf in qFCA)
                    {
                        sum = sum + qf.Per.Fe * qf.Qp;
                        sum2 = sum2 + qf.Qp;
                    }
                    break;

                case IonType.F:
                    foreach (QFlowComposition qf in qFCA)
                    {
                        sum = sum + qf.Per.F * qf.Qp;
                        sum2 = sum2 + qf.Qp;
                    }
                    break;

                case IonType.Cl:
                    foreach (QFlowComposition qf in qFCA)
                    {
                        sum = sum + qf.Per.Cl * qf.Qp;
                        sum2 = sum2 + qf.Qp;
                    }
                    break;

                case IonType.SO4:
                    foreach (QFlowComposition qf in qFCA)
                    {
                        sum = sum + qf.Per.SO4 * qf.Qp;
                        sum2 = sum2 + qf.Qp;
                    }
                    break;

                case IonType.NO3:
                    foreach (QFlowComposition qf in qFCA)
                    {
                        sum = sum + qf.Per.NO3 * qf.Qp;
                        sum2 = sum2 + qf.Qp;
                    }
                    break;

                case IonType.Br:
                    foreach (QFlowComposition qf in qFCA)
                    {
                        sum = sum + qf.Per.Br * qf.Qp;
                        sum2 = sum2 + qf.Qp;
                    }
                    break;

                case IonType.CO3:
                    foreach (QFlowComposition qf in qFCA)
                    {
                        sum = sum + qf.Per.CO3 * qf.Qp;
                        sum2 = sum2 + qf.Qp;
                    }
                    break;

                case IonType.HCO3:
                    foreach (QFlowComposition qf in qFCA)
                    {
                        sum = sum + qf.Per.HCO3 * qf.Qp;
                        sum2 = sum2 + qf.Qp;
                    }
                    break;

                case IonType.B:
                    foreach (QFlowComposition qf in qFCA)
                    {
                        sum = sum + qf.Per.B * qf.Qp;
                        sum2 = sum2 + qf.Qp;
                    }
                    break;

                case IonType.PO4:
                    foreach (QFlowComposition qf in qFCA)
                    {
                        sum = sum + qf.Per.PO4 * qf.Qp;
                        sum2 = sum2 + qf.Qp;
                    }
                    break;

                case IonType.SiO2:
                    foreach (QFlowComposition qf in qFCA)
                    {
                        sum = sum + qf.Per.SiO2 * qf.Qp;
                        sum2 = sum2 + qf.Qp;
                    }
                    break;

                case IonType.TDS:
                    foreach (QFlowComposition qf in qFCA)
                    {
                        sum = sum + qf.Per.TDS * qf.Qp;
                        sum2 = sum2 + qf.Qp;
                    }
                    break;

                default:
                    break;
            }

            return (sum / sum2);
        }
        /// <summary>
        /// Same averaging over the stages' concentrate compositions, still weighted by each stage's
        /// Qp, with the same NaN result for an empty array, all-zero Qp or an unhandled IonType.
        /// </summary>
        private double getIonCompositionConc(QFlowComposition[] qFCA, IonType ionType)
        {
            double sum = 0;
            double sum2 = 0;
            switch (ionType)
            {
                case IonType.NH4:
                    foreach (QFlowComposition qf in qFCA)
                    {
                        sum = sum + qf.Conc.NH4 * qf.Qp;
                        sum2 = sum2 + qf.Qp;
                    }
                    break;

                case IonType.Na:
                    foreach (QFlowComposition qf in qFCA)
                    {
                        sum = sum + qf.Conc.Na * qf.Qp;
                        sum2 = sum2 + qf.Qp;
                    }
                    break;

                case IonType.K:
                    foreach (QFlowComposition qf in qFCA)
                    {
                        sum = sum + qf.Conc.K * qf.Qp;
                        sum2 = sum2 + qf.Qp;
                    }
                    break;

                case IonType.Mg:
                    foreach (QFlowComposition qf in qFCA)
                    {
                        sum = sum + qf.Conc.Mg * qf.Qp;
                        sum2 = sum2 + qf.Qp;
                    }
                    break;

                case IonType.Ca:
                    foreach (QFlowComposition qf in qFCA)
                    {
                        sum = sum + qf.Conc.Ca * qf.Qp;
                        sum2 = sum2 + qf.Qp;
                    }
                    break;

                case IonType.Sr:
                    foreach (QFlowComposition qf in qFCA)
                    {
                        sum = sum + qf.Conc.Sr * qf.Qp;
                        sum2 = sum2 + qf.Qp;
                    }
                    break;

                case IonType.Ba:
                    foreach (QFlowComposition qf in qFCA)
                    {
                        sum = sum + qf.Conc.Ba * qf.Qp;
                        sum2 = sum2 + qf.Qp;
                    }
                    break;

                case IonType.Fe:
                    foreach (QFlowComposition qf in qFCA)
                    {
                        sum = sum + qf.Conc.Fe * qf.Qp;
                        sum2 = sum2 + qf.Qp;
                    }
                    break;

                case IonType.F:
                    foreach (QFlowComposition qf in qFCA)
                    {
                        sum = sum + qf.Conc.F * qf.Qp;
                        sum2 = sum2 + qf.Qp;
                    }
                    break;

                case IonType.Cl:
                    foreach (QFlowComposition qf in qFCA)
                    {
                        sum = sum + qf.Conc.Cl * qf.Qp;
                        sum2 = sum2 + qf.Qp;
                    }
                    break;

                case IonType.SO4:
                    foreach (QFlowComposition qf in qFCA)
                    {
                        sum = sum + qf.Conc.SO4 * qf.Qp;
                        sum2 = sum2 + qf.Qp;
                    }
                    break;

                case IonType.NO3:
                    foreach (QFlowComposition qf in qFCA)
                    {
                        sum = sum + qf.Conc.NO3 * qf.Qp;
                        sum2 = sum2 + qf.Qp;
                    }
                    break;

                case IonType.Br:
                    foreach (QFlowComposition qf in qFCA)
                    {
                        sum = sum + qf.Conc.Br * qf.Qp;
                        sum2 = sum2 + qf.Qp;
                    }
                    break;

                case IonType.CO3:
                    foreach (QFlowComposition qf in qFCA)
                    {
                        sum = sum + qf.Conc.CO3 * qf.Qp;
                        sum2 = sum2 + qf.Qp;
                    }
                    break;

                case IonType.HCO3:
                    foreach (QFlowComposition qf in qFCA)
                    {
                        sum = sum + qf.Conc.HCO3 * qf.Qp;
                        sum2 = sum2 + qf.Qp;
                    }
                    break;

                case IonType.B:
                    foreach (QFlowComposition qf in qFCA)
                    {
                        sum = sum + qf.Conc.B * qf.Qp;
                        sum2 = sum2 + qf.Qp;
                    }
                    break;

                case IonType.PO4:
                    foreach (QFlowComposition qf in qFCA)
                    {
                        sum = sum + qf.Conc.PO4 * qf.Qp;
                        sum2 = sum2 + qf.Qp;
                    }
                    break;

                case IonType.SiO2:
                    foreach (QFlowComposition qf in qFCA)
                    {
                        sum = sum + qf.Conc.SiO2 * qf.Qp;
                        sum2 = sum2 + qf.Qp;
                    }
                    break;

                case IonType.TDS:
                    foreach (QFlowComposition qf in qFCA)
                    {
                        sum = sum + qf.Conc.TDS * qf.Qp;
                        sum2 = sum2 + qf.Qp;
                    }
                    break;

                default:
                    break;
            }

            return (sum / sum2);
        }
        /// <summary>
        /// Percentage from the last row of each stage's Jf: each stage adds the drop from column 0
        /// to column _No.M times its vessel count, and the total is divided by the first stage's
        /// column-0 value times its vessels. Example: 10 to 6 over 4 vessels adds 16, 6 to 4 over 2
        /// vessels adds 4, and with a denominator of 40 the result is 50. Jf needs at least _No.M +
        /// 1 columns, and the array at least one stage.
        /// </summary>
        private double getTRec(QFlowComposition[] qFCA)
        {
            double sum = 0;
            double denominator = qFCA[0].Jf[qFCA[0].Jf.GetLength(0) - 1, 0] * qFCA[0]._No.H;
            foreach (QFlowComposition qf in qFCA)
            {
                sum = sum + (qf.Jf[qf.Jf.GetLength(0) - 1, 0] - qf.Jf[qf.Jf.GetLength(0) - 1, qf._No.M]) * qf._No.H;
            }
            return (sum / denominator) * 100;
        }


    }

}
