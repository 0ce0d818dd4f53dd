using System;
using System.Collections.Generic;

namespace SoltaVo
{
    /// <summary>
    /// Per-element arrays are sized by QFlowCompositionSetup to 10 rows by _No_M columns,
    /// and are null until it runs.
    /// </summary>
    [Serializable]
    public class QFlowComposition //이온변환 자료구조
    {
        public CountPair _No;
        public int _No_M;
        public _Ioncomposition Feed;
        public _AdjFeed AdjFeed;
        public _Ioncomposition Conc;
        public _Ioncomposition Per; //퍼미에이트량
        public double[,] Per_flow; //배출량
        public double[,] Per_PPM; //PPM
        public double OperatingTemperature;
        public double T_feed0;
        public double OsmoticPressureCoefficient;
        public double InitialFeedPressure;
        public double[,] FP;
        public double[,] Flux;
        public double[,] NDP;
        public double[,] Jf;
        public double[,] T_OP3;
        public double[,] Pressuredrop;
        public double[,] ElementRec;
        public double[,] Polar;
        public double[,] T_feed_ar;
        public double[,] PPM;
        public double T_PPM;
        public double Total_PPM2;
        public double TotalRec;
        public double SNDP;
        public double NNDP_double;
        /// <summary>
        /// Uses the last row: column 0 minus column _No.M, times _No.H. With values 10 and 7
        /// and H = 4, the result is (10 - 7) * 4 = 12.
        /// </summary>
        public double Qp => (Jf[Jf.GetLength(0) - 1, 0] - Jf[Jf.GetLength(0) - 1, _No.M]) * _No.H;
        /// <summary>
        /// Last row and last column of Jf, times _No.H. It throws while Jf
        /// is null.
        /// </summary>
        public double Qc => Jf[Jf.GetLength(0) - 1, Jf.GetLength(1) - 1] * _No.H;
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
        /// Must run before Qp or Qc are read. It sets _No.M to the same
        /// count so the column index follows _No_M. Calling it again replaces every profile
        /// array.
        /// </summary>
        public void QFlowCompositionSetup(int No_M)
        {
            _No_M = No_M;
            _No.M = No_M;
            System.Console.WriteLine("QFlowCompositionSetup ==> _NO_M:" + _No_M.ToString());
            FP = Q_Math.newDouble(10, _No_M);
            Flux = Q_Math.newDouble(10, _No_M);
            NDP = Q_Math.newDouble(10, _No_M);
            Jf = Q_Math.newDouble(10, _No_M);
            T_OP3 = Q_Math.newDouble(10, _No_M);
            Pressuredrop = Q_Math.newDouble(10, _No_M);
            ElementRec = Q_Math.newDouble(10, _No_M);
            Polar = Q_Math.newDouble(10, _No_M);
            T_feed_ar = Q_Math.newDouble(10, _No_M);
            PPM = Q_Math.newDouble(10, _No_M);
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
