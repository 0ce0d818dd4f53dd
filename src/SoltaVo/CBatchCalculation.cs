/*
 * Stores batch calculation settings: case type, calculation type, start, end and increment rows,
 * and a fixed array for specific cases.
 */
using System;

namespace SoltaVo
{
    [Serializable()]
    public class CBatchCalculation
    {
        public NomalCaseType nomalCaseType;
        public BatchCalculationType CalculationType;
        public BatckCalculationOneRow StartPoint;
        public BatckCalculationOneRow EndPoint;
        public BatckCalculationOneRow Increment;
        /// <summary>
        /// Always created with length 7.
        /// </summary>
        public BatckCalculationOneRow[] SpecificCase = new BatckCalculationOneRow[7];
    }
}
