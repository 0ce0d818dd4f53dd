/*
 * Holds Q_Calculate's shared inputs and flags, plus helpers for deep-copying objects and pulling
 * the last column from a 2D array.
 */
using System.Collections.Generic;
using System.Linq;
using System.IO;
using Newtonsoft.Json;
using System.Collections.Concurrent;

namespace SoltaVo
{
    public partial class Q_Calculate
    {
        public _Flow Flow;
        public _Ioncomposition Feed;
        public _CaCO3 CaCO3;
        public _FW FW;
        public _Uncharged Uncharged;

        bool _step멈춤;
        bool _이터레이션중감멈춤;
        bool _recirculationStepWait;
        public bool _IsCalculateError;

        public static T DeepCopy<T>(T other)
        {            
            using (var Releaser = new MemoryStream())
            {
                // The copy is a JSON round trip, so only members that Json.NET serializes and can
                // set back are carried over.
                return JsonConvert.DeserializeObject<T>(JsonConvert.SerializeObject(other));
            }
        }
        public double[] getArrayEnds(double[,] numArray)
        {
            var numList = new List<double>();

            for (int i = 0; i < numArray.GetLength(0); i++)
            {
                // Takes the last column of each row, so {{1,2},{3,4}} gives {2,4}.
                numList.Add(numArray[i, numArray.GetLength(1) - 1]);
            }

            return numList.ToArray();
        }
    }
}
