/*
 * Holds one Ion value per ion species plus TDS, and two lookup tables keyed by short ion codes
 * such as "Cl": nameDB gives display names, valueDB the Ion values added at construction.
 * IonCodeToName reads nameDB, while IonValueByCode reads the field of the same name by reflection
 * and so sees its current value.
 */
using System;

namespace SoltaVo
{
    [Serializable()]
    public class CTankInfo
    {
        public Ion NH4;
        public Ion Na;
        public Ion K;
        public Ion Mg;
        public Ion Ca;
        public Ion Sr;
        public Ion Ba;
        public Ion F;
        public Ion Cl;
        public Ion SO4;
        public Ion NO3;
        public Ion CO3;
        public Ion HCO3;
        public Ion B;
        public Ion Br;
        public Ion SiO2;
        public Ion TDS;

        public string[] selectedIonTypes = new string[3];
        public System.Collections.Hashtable nameDB = new System.Collections.Hashtable();
        public System.Collections.Hashtable valueDB = new System.Collections.Hashtable();


        public CTankInfo()
        {
            this.selectedIonTypes[0] = "TDS";
            this.selectedIonTypes[1] = "Cl";
            this.selectedIonTypes[2] = "B";

            this.NH4.Type = IonType.NH4;
            this.Na.Type = IonType.Na; this.K.Type = IonType.K; this.Mg.Type = IonType.Mg; this.Ca.Type = IonType.Ca;
            this.Sr.Type = IonType.Sr; this.Ba.Type = IonType.Ba; this.F.Type = IonType.F; this.Cl.Type = IonType.Cl;
            this.SO4.Type = IonType.SO4; this.NO3.Type = IonType.NO3; this.CO3.Type = IonType.CO3; this.HCO3.Type = IonType.HCO3;
            this.B.Type = IonType.B; this.Br.Type = IonType.Br; this.SiO2.Type = IonType.SiO2; this.TDS.Type = IonType.TDS;

            // Hashtable.Add throws on a repeated key, so each code may appear once; Add1 to Add3
            // have names but no Ion field.
            this.nameDB.Add("NH4", "Ammonium");
            this.nameDB.Add("Na", "Sodium");
            this.nameDB.Add("K", "Potassium");
            this.nameDB.Add("Mg", "Magnesium");
            this.nameDB.Add("Ca", "Calcium");
            this.nameDB.Add("Sr", "Strontium");
            this.nameDB.Add("Ba", "Barium");
            this.nameDB.Add("F", "Fluoride");
            this.nameDB.Add("Cl", "Chloride");
            this.nameDB.Add("SO4", "Sulfate");
            this.nameDB.Add("NO3", "Nitrate");
            this.nameDB.Add("CO3", "Carbonate");
            this.nameDB.Add("HCO3", "Bicarbonate");
            this.nameDB.Add("B", "Boron");
            this.nameDB.Add("Br", "Bromide");
            this.nameDB.Add("SiO2", "Silica");
            this.nameDB.Add("Add1", "Add1");
            this.nameDB.Add("Add2", "Add2");
            this.nameDB.Add("Add3", "Add3");
            this.nameDB.Add("TDS", "TDS");

            this.valueDB.Add("NH4", this.NH4);
            this.valueDB.Add("Na", this.Na);
            this.valueDB.Add("K", this.K);
            this.valueDB.Add("Mg", this.Mg);
            this.valueDB.Add("Ca", this.Ca);
            this.valueDB.Add("Sr", this.Sr);
            this.valueDB.Add("Ba", this.Ba);
            this.valueDB.Add("F", this.F);
            this.valueDB.Add("Cl", this.Cl);
            this.valueDB.Add("SO4", this.SO4);
            this.valueDB.Add("NO3", this.NO3);
            this.valueDB.Add("CO3", this.CO3);
            this.valueDB.Add("HCO3", this.HCO3);
            this.valueDB.Add("B", this.B);
            this.valueDB.Add("Br", this.Br);
            this.valueDB.Add("SiO2", this.SiO2);
            // The Add entries hold null values, which Hashtable allows.
            this.valueDB.Add("Add1", null);
            this.valueDB.Add("Add2", null);
            this.valueDB.Add("Add3", null);
            this.valueDB.Add("TDS", this.TDS);
        }
        /// <summary>
        /// For "Cl" this returns "Chloride(Cl)"; a code missing from nameDB makes the indexer
        /// return null and ToString throw NullReferenceException.
        /// </summary>
        public string IonCodeToName(string code)
        {
            return this.nameDB[code].ToString() + "(" + code + ")";
        }

        /// <summary>
        /// The code must equal a public field name of this class; for Add1 to Add3 or unknown codes
        /// GetField returns null and the call throws NullReferenceException.
        /// </summary>
        public double IonValueByCode(string code)
        {
            return ((Ion)typeof(CTankInfo).GetField(code).GetValue(this)).RawWater;
        }
    }
}
