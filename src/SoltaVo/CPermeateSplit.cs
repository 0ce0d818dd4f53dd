/*
 * Holds permeate split options: whether to split, simple and partial amounts with their value
 * types, and bypass use.
 */
using System;

namespace SoltaVo
{
    [Serializable()]
    public class CPermeateSplit
    {
        public bool UsePermeateSplit;
        public ValueType SimpleValueType;
        public ValueType PartialValueType;
        public double Simple;
        public double Partial;
        public bool useBypass = false;

        /// <summary>
        /// UsePermeateSplit is not set here, so it starts false as a bool field default.
        /// </summary>
        public CPermeateSplit()
        {
            this.useBypass = false;
            this.Simple = 0;
            this.Partial = 0;
        }
    }
}
