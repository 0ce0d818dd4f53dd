using System;
using System.Collections.Generic;

namespace SoltaVo
{
    /// <summary>
    /// Per-element arrays are sized by QFlowCompositionSetup to 10 rows by MembraneCount columns,
    /// and are null until it runs.
    /// </summary>
    [Serializable]
    public class QFlowComposition //이온변환 자료구조
    {
        public CountPair Vessel;
        public int MembraneCount;
        public _Ioncomposition Feed;
        public _AdjFeed AdjFeed;
        public _Ioncomposition Conc;
        public _Ioncomposition Permeate; //퍼미에이트량
        public double[,] Per_flow; //배출량
        public double[,] PermeatePpm; //PPM
        public double OperatingTemperature;
        public double T_feed0;
        public double OsmoticPressureCoefficient;
        public double InitialFeedPressure;
        public double[,] FeedPressures;
        public double[,] Flux;
        public double[,] NetDrivingPressure;
        public double[,] ElementFlows;
        public double[,] OperatingTemperatures;
        public double[,] Pressuredrop;
        public double[,] ElementRec;
        public double[,] Polar;
        public double[,] T_feed_ar;
        public double[,] PpmProfile;
        public double PpmTemperature;
        public double Total_PPM2;
        public double TotalRec;
        public double SumNetDrivingPressure;
        public double NNDP_double;
        /// <summary>
        /// Uses the last row: column 0 minus column Vessel.M, times Vessel.H. With values 10 and 7
        /// and H = 4, the result is (10 - 7) * 4 = 12.
        /// </summary>
        public double PermeateFlow => (ElementFlows[ElementFlows.GetLength(0) - 1, 0] - ElementFlows[ElementFlows.GetLength(0) - 1, Vessel.M]) * Vessel.H;
        /// <summary>
        /// Last row and last column of ElementFlows, times Vessel.H. It throws while ElementFlows
        /// is null.
        /// </summary>
        public double ConcentrateFlow => ElementFlows[ElementFlows.GetLength(0) - 1, ElementFlows.GetLength(1) - 1] * Vessel.H;
        /// <summary>
        /// The fixed length of 10 matches the 10 rows allocated in QFlowCompositionSetup.
        /// </summary>
        public double[] Total_PPM = new double[10];
        public double[] Total_Fe = new double[10];
        public double[] Total_PO4 = new double[10];
        public double[] Total_SiO2 = new double[10];
        public double[] Total_Boron3 = new double[10];

        public double[,] ElementNO { get; internal set; }

        public List<int> element_No = new List<int>();

        /// <summary>
        /// Must run before PermeateFlow or ConcentrateFlow are read. It sets Vessel.M to the same
        /// count so the column index follows MembraneCount. Calling it again replaces every profile
        /// array.
        /// </summary>
        public void QFlowCompositionSetup(int No_M)
        {
            MembraneCount = No_M;
            Vessel.M = No_M;
            System.Console.WriteLine("QFlowCompositionSetup ==> _NO_M:" + MembraneCount.ToString());
            FeedPressures = Q_Math.newDouble(10, MembraneCount);
            Flux = Q_Math.newDouble(10, MembraneCount);
            NetDrivingPressure = Q_Math.newDouble(10, MembraneCount);
            ElementFlows = Q_Math.newDouble(10, MembraneCount);
            OperatingTemperatures = Q_Math.newDouble(10, MembraneCount);
            Pressuredrop = Q_Math.newDouble(10, MembraneCount);
            ElementRec = Q_Math.newDouble(10, MembraneCount);
            Polar = Q_Math.newDouble(10, MembraneCount);
            T_feed_ar = Q_Math.newDouble(10, MembraneCount);
            PpmProfile = Q_Math.newDouble(10, MembraneCount);
        }
    }

    public class rowInfo
    {
        private List<사건정보> 사건정보List = new List<사건정보>();
        private int 시작시간;
        private int 끝시간;
        private int 총사건갯수;
    }

    public class 사건정보
    {
        public string 사건코드;
        public string 사건갯수;
    }
}
