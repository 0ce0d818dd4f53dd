/*
 * Holds a serializable product record and a static Q_Math helper class of numeric and text
 * routines. Q_Math averages and sums rows of 2D arrays, parses strings to doubles, allocates
 * zeroed arrays and formats arrays or an object's public fields as text. Its helpers share no
 * state. Several helpers handle bad input by showing a MessageBox and returning a fallback value
 * rather than throwing.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Newtonsoft.Json;
using System.Reflection;

using Q_Plus_Projection_Software_v3._1;
using System.Net.Sockets;
using SoltaVo;

namespace Q_Plus_Projection_Software_v3._1
{
    class common
    {
         public common() { }
    }
   
    /// <summary>
    /// Plain serializable record with auto-properties only; nothing here checks or relates the
    /// values.
    /// </summary>
    [Serializable]
    public class products
    {
        public WaterType waterType { get; set; }
        public int No { get; set; }
        public string productsName
        {
            get; set;
        }
        public string testCondition
        {
            get; set;
        }
        public string testConditionString
        {
            get; set;
        }
        public float elementSize
        {
            get;
            set;
        }
        public float rejection { get; set; }
        public float gpd { get; set; }
        public float m3hr { get; set; }
        public float ft2 { get; set; }
        public float m2 { get; set; }
        public float feedSpacer { get; set; }
        public float boronRejection { get; set; }
    }
    public static class Q_Math
    {
        /// <summary>
        /// Averages the whole array; an empty array gives 0/0, which is NaN.
        /// </summary>
        public static double Mean(double[] ar)
        {
            List<string> strs = new List<string>();
            double tot = 0;
            for (int i = 0; i < ar.Length; i++)
            {
                strs.Add(ar[i].ToString());
               tot += ar[i];
            }
            tot /= ar.Length;
            return tot;
        }
        /// <summary>
        /// Returns 0 for null, empty or all-space input and for "nan" in any letter case. Parsing
        /// uses the current culture. On a parse failure it shows the error and the input in a
        /// MessageBox, then returns 0.
        /// </summary>
        public static double doubleParse(string s)
        {
            if(s != null && s.ToLower() == "nan")
            {
                return 0;
            }
            if(s!=null&&s.Replace(" ","")!="")
            {
                try
                {
                    return double.Parse(s);
                }
                catch (Exception ex)
                {
                    MessageBox.Show(ex.Message+"->"+s);
                }
            }
            return 0;
        }
        /// <summary>
        /// Averages the first length entries of row index, e.g. row {2, 4, 9} with length 2 gives
        /// 3. A length past the row end throws, and a length of 0 gives NaN.
        /// </summary>
        public static double Mean(double[,] ar, int index, int length)
        {
            double tot = 0;
            
            for (int i = 0; i < length; i++)
            {
                tot += ar[index,i];
            }
            tot /= length;
            return tot;
        }
        /// <summary>
        /// Averages every column of row index by using GetLength(1) as the divisor.
        /// </summary>
        public static double Mean(double[,] ar, int index)
        {
            double tot = 0;
          
            for (int i = 0; i < ar.GetLength(1); i++)
            {
                tot += ar[index, i];
            }
            tot /= ar.GetLength(1);
            return tot;
        }
        /// <summary>
        /// Adds the row's values but skips NaN entries, so row {1, NaN, 2} gives 3. A bad index is
        /// caught, shown in a MessageBox, and gives -1.
        /// </summary>
        public static double SumArray(double[,] ar, int index)
        {
            try
            {
                double result = 0;
                for (int i = 0; i < ar.GetLength(1); i++)
                {
                    if (!double.IsNaN( ar[index, i]))
                    {
                        result += ar[index, i];
                    }
                }
               
                return result;
            }
            catch (Exception ex)
            {
                MessageBox.Show(ex.Message+"index:"+index.ToString());
            }
            return -1;
        }
        private enum format
        {
            Long, Short, LongE, ShortE
        };
        public static List<string> PrintProperties(object myObj)
        {
            List<string> strs = new List<string>();
            // GetFields with no flags returns only public fields, so property values are not
            // listed.
            FieldInfo[] class1 = myObj.GetType().GetFields();
           
            foreach (FieldInfo _property in class1)
            {

                // A field whose value is null or can't be parsed as a double throws here and is
                // left out of the list.
                try
                {
                    string value = 소숫점길면자르기(double.Parse(_property.GetValue(myObj).ToString()));
                        strs.Add(_property.Name + "   : " + value);

                }
                catch { }
            }
            return strs;
        }

        /// <summary>
        /// Allocates y + 1 columns, so newDouble(3, 4) returns a 3 by 5 array.
        /// </summary>
        public static double[,] newDouble(int x, int y)
        {
            double[,] dou = new double[x, y + 1];
            for (int i = 0; i < x; i++)
            {
                for (int j = 0; j <= y; j++)
                {
                    dou[i, j] = 0;
                }
            }
            return dou;
        }
        /// <summary>
        /// Rows are written as tab-joined values and joined by newlines, covering only the first x
        /// rows and y columns.
        /// </summary>
        public static string printArray(double[,] array,int x,int y)
        {
            List<string> doubles = new List<string>();
            for (int i = 0; i < x; i++)
            {
                List<string> doubles2 = new List<string>();
                for (int j = 0; j < y; j++)
                {
                    doubles2.Add(array[i, j].ToString());
                }
                doubles.Add(String.Join("\t",doubles2));
            }
            return String.Join(System.Environment.NewLine, doubles);

        }
        public static string printArray(double[] array)
        {
            List<string> strs = new List<string>();
            for (int i = 0; i < array.Length; i++)
            {
                strs.Add(array[i].ToString());
            }
            return String.Join(System.Environment.NewLine, strs);

        }
        /// <summary>
        /// Returns the default ToString of value with no rounding or trimming.
        /// </summary>
        public static string 소숫점길면자르기(double value)
        {
            return  value.ToString();
        }
        /// <summary>
        /// Returns its input unchanged, so MathPow yields exactly Math.Pow.
        /// </summary>
        public static double MathRound(double x)
        {
            return x;
        }
        /// <summary>
        /// Natural logarithm; zero gives negative infinity and a negative input gives NaN.
        /// </summary>
        public static double log(double n)
        {
            return Math.Log(n);
        }
        public static double MathPow(double x, double y)
        {
            return MathRound(Math.Pow(x, y));
        }
    }
}
