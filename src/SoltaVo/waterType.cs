/*
 * Describes a feed water by type, number and name, holding its ions both in IonList and in one
 * field per ion. setIons copies entries from IonList into the per-ion fields by matching ionType,
 * so the list must be filled first. updateIon replaces list entries in place, and getIonType maps
 * a label with a bracketed symbol to an IonType. Failures surface as modal alerts from MessageBox
 * rather than as exceptions.
 */
using System;
using System.Collections.Generic;
using System.Linq;

namespace SoltaVo
{
    [Serializable]
    public class waterType
    {
        public enumWaterType Type;
        public int No { get; set; }
        public string Name { get; set; }
        /// <summary>
        /// Source for setIons; entries are matched by ionType, and only the first match per type is
        /// used.
        /// </summary>
        public List<CFeedWaterIon> IonList = new List<CFeedWaterIon>();

        /// <summary>
        /// Per-ion fields start as fresh empty ions; setIons overwrites the ones it looks up with
        /// the IonList entry itself, so both then refer to one object.
        /// </summary>
        public CFeedWaterIon NH4 = new CFeedWaterIon();
        public CFeedWaterIon Na = new CFeedWaterIon();
        public CFeedWaterIon K = new CFeedWaterIon();
        public CFeedWaterIon Mg = new CFeedWaterIon();
        public CFeedWaterIon Ca = new CFeedWaterIon();
        public CFeedWaterIon Sr = new CFeedWaterIon();
        public CFeedWaterIon Ba = new CFeedWaterIon();
        public CFeedWaterIon Fe = new CFeedWaterIon();
        public CFeedWaterIon F = new CFeedWaterIon();
        public CFeedWaterIon Cl = new CFeedWaterIon();
        public CFeedWaterIon SO4 = new CFeedWaterIon();
        public CFeedWaterIon NO3 = new CFeedWaterIon();
        public CFeedWaterIon CO3 = new CFeedWaterIon();
        public CFeedWaterIon HCO3 = new CFeedWaterIon();
        public CFeedWaterIon B = new CFeedWaterIon();
        public CFeedWaterIon Br = new CFeedWaterIon();
        public CFeedWaterIon SiO2 = new CFeedWaterIon();
        public CFeedWaterIon PO4 = new CFeedWaterIon();
        public CFeedWaterIon TDS = new CFeedWaterIon();

        public CFeedWaterIon None = new CFeedWaterIon();

        /// <summary>
        /// Replaces every entry whose ionType equals type with the same ion object and shows an
        /// alert with its ppmAsCACo3 and BalancedPPM for each replacement; with no matching entry
        /// nothing changes and no alert appears.
        /// </summary>
        private void updateIon(IonType type, CFeedWaterIon ion)
        {
            for (int i = 0; i < IonList.Count; i++)
            {
                if (IonList[i].ionType == type)
                {
                    IonList[i] = ion;
                    MessageBox.Show(ion.ppmAsCACo3.ToString() +","+ ion.BalancedPPM.ToString());
                }
            }
        }

        IonType getIonType(string str)
        {
            // Takes the text after the first '(' and drops ')' characters, so "Sodium (Na)" yields
            // "Na"; a label without '(' throws IndexOutOfRangeException.
            string ionName = str.Split('(')[1].Replace(")", "");
            IonType output = IonType.None;

            switch (ionName)
            {
                case "NH4": output = IonType.NH4; break;
                case "Na": output = IonType.Na; break;
                case "K":  output = IonType.K; break;
                case "Mg": output = IonType.Mg; break;
                case "Ca": output = IonType.Ca; break;
                case "Sr": output = IonType.Sr; break;
                case "Ba": output = IonType.Ba; break;
                case "F": output = IonType.F; break;
                case "Cl": output = IonType.Cl; break;
                case "SO4": output = IonType.SO4; break;
                case "NO3": output = IonType.NO3; break;
                case "CO3": output = IonType.CO3; break;
                case "HCO3": output = IonType.HCO3; break;
                case "B": output = IonType.B; break;
                case "Br": output = IonType.Br; break;
                case "SiO2": output = IonType.SiO2; break;
                case "TDS": output = IonType.TDS; break;
                case "None": output = IonType.None; break;
                // Symbols not listed fall through and leave IonType.None.
                default: break;
            }
            return output;

        }

        public int updateToList()
        {
            return 0;

        }

        /// <summary>
        /// Assigns fields in a fixed order; First throws InvalidOperationException when a type has
        /// no entry, leaving earlier fields set and later ones unchanged.
        /// </summary>
        public int setIons()
        {
            // ERRCODE records progress: after Mg it is 2 and rises by one per ion up to 12 after
            // B, then becomes 88 after Br and 101 after SiO2. If Cl is missing, the assignments up
            // to F have run and the alert shows ERR:6; 101 means every lookup succeeded.
            int ERRCODE = 0;
            try
            {
           
              
                this.NH4 = this.IonList.Where(x => x.ionType == IonType.NH4).First();
               ERRCODE = 1;
                this.Na = this.IonList.Where(x => x.ionType == IonType.Na).First();
               ERRCODE = 1;
                this.K = this.IonList.Where(x => x.ionType == IonType.K).First();
               ERRCODE = 1;
                this.Mg = this.IonList.Where(x => x.ionType == IonType.Mg).First();
               ERRCODE = ERRCODE +1;
                this.Ca = this.IonList.Where(x => x.ionType == IonType.Ca).First();
               ERRCODE = ERRCODE + 1;
                this.Sr = this.IonList.Where(x => x.ionType == IonType.Sr).First();
               ERRCODE = ERRCODE + 1;
                this.Ba = this.IonList.Where(x => x.ionType == IonType.Ba).First();
               ERRCODE = ERRCODE + 1;
                this.F = this.IonList.Where(x => x.ionType == IonType.F).First();
               ERRCODE = ERRCODE + 1;
                this.Cl = this.IonList.Where(x => x.ionType == IonType.Cl).First();
               ERRCODE = ERRCODE + 1;
                this.SO4 = this.IonList.Where(x => x.ionType == IonType.SO4).First();
               ERRCODE = ERRCODE + 1;
                this.NO3 = this.IonList.Where(x => x.ionType == IonType.NO3).First();
               ERRCODE = ERRCODE + 1;
                this.CO3 = this.IonList.Where(x => x.ionType == IonType.CO3).First();
               ERRCODE = ERRCODE + 1;
                this.HCO3 = this.IonList.Where(x => x.ionType == IonType.HCO3).First();
               ERRCODE = ERRCODE + 1;
                this.B = this.IonList.Where(x => x.ionType == IonType.B).First();
               ERRCODE = ERRCODE + 1;
                this.Br = this.IonList.Where(x => x.ionType == IonType.Br).First();
               ERRCODE = 88;
                this.SiO2 = this.IonList.Where(x => x.ionType == IonType.SiO2).First();
               ERRCODE = 101;
            }
            catch(Exception err)
            {
            
                // Shows the exception message followed by the progress code, and the same code is
                // then returned to the caller.
                MessageBox.Show(err.Message +"ERR:" + ERRCODE.ToString());
            }

            return ERRCODE;
       
        }

    }
}
