/*
 * Holds a numbered, named water type and its ion list, which starts empty.
 */
using System;
using System.Collections.Generic;

namespace SoltaVo
{
    [Serializable()]
    public class CWaterType
    {
        public int No;
        public string Name;

        public List<CFeedWaterIon> IonList = new List<CFeedWaterIon>();

    }
}
