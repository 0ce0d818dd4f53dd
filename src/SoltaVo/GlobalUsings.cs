// Names the callers use for types that are declared under another name.
global using Q_Plus_Projection_Software_v3._1;
global using _FW = FeedWaterIons;
global using _C = ConcentrationProfile;
global using _MF = MassFlowCarbonate;
global using _M = MembraneIonProfile;
global using _CB = ConcentrateBlendIons;
global using _Per = PermeateIonProfile;
global using _IS = IonicStrengthIons;
global using _OP = OsmoticPressureIons;
global using _Rej = RejectionData;
global using _TCF = TemperatureCorrection;
global using _Con = BoronConcentration;
global using _No = CountPair;
