/*
 * Holds recirculation settings: on or off, permeate and concentrate amounts with value types,
 * target pass and pump position.
 */
using System;

namespace SoltaVo
{
    [Serializable()]
    public class CRecirculation
    {
        public bool UseRecirculation;
        public double Permeate;
        public ValueType PermeateValueType;
        public double Concentrate;
        public ValueType ConcentrateValueType;
        public int targetPassNumber;
        public beforeAfterPump pumpBeforeAfter;

        /// <summary>
        /// Starts with recirculation off and both amounts zero; targetPassNumber stays 0.
        /// </summary>
        public CRecirculation()
        {
            this.UseRecirculation = false;
            this.Permeate = 0;
            this.Concentrate = 0;
        }
    }
}
