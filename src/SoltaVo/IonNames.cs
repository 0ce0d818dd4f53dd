/*
 * Holds display names for ions, read from one XML language file, and looks them up either by
 * symbol string or by IonType value. LoadFile must run first; until then every name field is null.
 */
using System.Xml;

namespace SoltaVo
{
	public class IonNames
	{
		public string NH4;
		public string Na;
		public string K;
		public string Mg;
		public string Ca;
		public string Sr;
		public string Ba;
		public string F;
		public string Cl;
		public string SO4;
		public string NO3;
		public string CO3;
		public string HCO3;
		public string B;
		public string Br;
		public string SiO2;
		public string TDS;
		public string CO2;

		/// <summary>
		/// Reads one attribute of the lanStrings/lang element into each field. A missing element or
		/// attribute throws NullReferenceException, and fields after that point keep their old
		/// values. Calling it again overwrites the fields from the new file.
		/// </summary>
		public void LoadFile(string ionNameFile)
		{
			XmlDocument _xdoc = new XmlDocument();
			_xdoc.Load(ionNameFile);
			XmlNode _node = _xdoc.SelectSingleNode("lanStrings/lang");

			NH4 = _node.Attributes["NH4"].Value.ToString();
			Na = _node.Attributes["Na"].Value.ToString();
			K = _node.Attributes["K"].Value.ToString();
			Mg = _node.Attributes["Mg"].Value.ToString();
			Ca = _node.Attributes["Ca"].Value.ToString();
			Sr = _node.Attributes["Sr"].Value.ToString();
			Ba = _node.Attributes["Ba"].Value.ToString();
			F = _node.Attributes["F"].Value.ToString();
			Cl = _node.Attributes["Cl"].Value.ToString();
			SO4 = _node.Attributes["SO4"].Value.ToString();
			NO3 = _node.Attributes["NO3"].Value.ToString();
			CO3 = _node.Attributes["CO3"].Value.ToString();
			HCO3 = _node.Attributes["HCO3"].Value.ToString();
			B = _node.Attributes["B"].Value.ToString();
			Br = _node.Attributes["Br"].Value.ToString();
			SiO2 = _node.Attributes["SiO2"].Value.ToString();
			TDS = _node.Attributes["TDS"].Value.ToString();
			CO2 = _node.Attributes["CO2"].Value.ToString();
		}


		/// <summary>
		/// The symbol is matched case-sensitively against the field names, so a symbol such as "na"
		/// returns an empty string rather than throwing.
		/// </summary>
		public string GetIonName(string Ion)
		{
			string ret = string.Empty;
			switch (Ion)
			{
				case "NH4":
					ret = NH4;
					break;
				case "Na":
					ret = Na.ToString();
					break;
				case "K":
					ret = K.ToString();
					break;
				case "Mg":
					ret = Mg;
					break;
				case "Ca":
					ret = Ca;
					break;
				case "Sr":
					ret = Sr;
					break;
				case "Ba":
					ret = Ba;
					break;
				case "F":
					ret = F.ToString();
					break;
				case "Cl":
					ret = Cl.ToString();
					break;
				case "SO4":
					ret = SO4;
					break;
				case "NO3":
					ret = NO3;
					break;
				case "CO3":
					ret = CO3;
					break;
				case "HCO3":
					ret = HCO3;
					break;
				case "B":
					ret = B;
					break;
				case "Br":
					ret = Br.ToString();
					break;
				case "SiO2":
					ret = SiO2;
					break;
				case "TDS":
					ret = TDS;
					break;
				case "CO2":
					ret = CO2;
					break;
			}
			return ret;


		}

		/// <summary>
		/// Has cases for sixteen ion types and none for TDS or CO2. Any value without a case falls
		/// through with an empty result.
		/// </summary>
		public string GetIonName(IonType type)
		{
			string ret = string.Empty;
			switch (type)
			{
				case IonType.NH4:
					ret = NH4;
					break;
				case IonType.Na:
					ret = Na;
					break;
				case IonType.K:
					ret = K;
					break;
				case IonType.Mg:
					ret = Mg;
					break;
				case IonType.Ca:
					ret = Ca;
					break;
				case IonType.Sr:
					ret = Sr;
					break;
				case IonType.Ba:
					ret = Ba;
					break;
				case IonType.F:
					ret = F;
					break;
				case IonType.Cl:
					ret = Cl;
					break;
				case IonType.SO4:
					ret = SO4;
					break;
				case IonType.NO3:
					ret = NO3;
					break;
				case IonType.CO3:
					ret = CO3;
					break;
				case IonType.HCO3:
					ret = HCO3;
					break;
				case IonType.B:
					ret = B;
					break;
				case IonType.Br:
					ret = Br;
					break;
				case IonType.SiO2:
					ret = SiO2;
					break;
			}
			// Both an unmatched type and an empty name from the file become the placeholder
			// "XXXX". A null name stays null, because only the empty string is replaced.
			if (ret == "") ret = "XXXX";
			return ret;


		}

	}

}
