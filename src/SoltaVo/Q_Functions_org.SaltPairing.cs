/*
 * Splits an ion composition into 49 simple salts and computes two outputs from that split: a
 * weighted factor Beta and a per-ion ratio set IonPass. ComputeBeta first divides each CB2 entry
 * by the matching FeedWaterIons entry and by 1000 to build a working profile m. It then walks one
 * fixed chain of salt records. Each record pairs as much of one cation with one anion as the
 * amounts left over by the earlier records allow, and passes the reduced profile on to the next
 * record. Every salt carries a fixed factor f, a ppm weight built from FW, and beta = ppm × f.
 * Beta is the ppm-weighted mean of those factors, and each IonPass entry is an f-weighted share of
 * its ion's starting amount, so the order of the salt steps decides both results.
 */
namespace SoltaVo
{
    public static partial class Q_Functions_org
    {
        /// <summary>
        /// Beta is always overwritten, and the IonPass entries listed at the end are overwritten
        /// too. Their incoming values are never read. CB2 supplies the amounts. FW divides them
        /// here, and through each record's cation and anion fields it weights that salt's ppm
        /// again. No argument is checked. A zero FW entry makes the matching m entry infinite or
        /// NaN under double arithmetic, because double division does not throw. A zero m entry
        /// later turns the matching IonPass division into NaN, since that ion's paired amount is
        /// then zero as well.
        /// </summary>
        public static void ComputeBeta(ref double Beta, ref _IonPass IonPass, _Ioncomposition CB2, FeedWaterIons FW, double ion) {
            // Every later amount, remainder and mol is in the units of m. Example: CB2.Ca of 40
            // with FW.Ca of 20 gives m.Ca = 40 / 20 / 1000 = 0.002. The later ppm step multiplies
            // by FW and by 1000 again, which undoes this scaling for the paired part.
            MembraneIonProfile m = new MembraneIonProfile
            {
                NH4 = (CB2.NH4 / FW.NH4) / 1000.0,
                Na = (CB2.Na / FW.Na) / 1000.0,
                K = (CB2.K / FW.K) / 1000.0,
                Mg = (CB2.Mg / FW.Mg) / 1000.0,
                Ca = (CB2.Ca / FW.Ca) / 1000.0,
                Sr = (CB2.Sr / FW.Sr) / 1000.0,
                Ba = (CB2.Ba / FW.Ba) / 1000.0,
                F = (CB2.F / FW.F) / 1000.0,
                Cl = (CB2.Cl / FW.Cl) / 1000.0,
                SO4 = (CB2.SO4 / FW.SO4) / 1000.0,
                NO3 = (CB2.NO3 / FW.NO3) / 1000.0,
                Br = (CB2.Br / FW.Br) / 1000.0,
                CO3 = (CB2.CO3 / FW.CO3) / 1000.0,
                HCO3 = (CB2.HCO3 / FW.HCO3) / 1000.0,
                B = (CB2.B / FW.B) / 1000.0
            };
            // Each record holds one salt's inputs and results: its factor f, the amount mol that
            // was paired, the FW weights of its cation and anion, their formula sum, ppm and beta.
            // It also holds the full ion profile left after that salt took its share. Records are
            // filled strictly in the order declared here, and each step reads the profile written
            // by the step before it. Moving a step changes what later steps can pair.
            BariumSulfate baSo = default(BariumSulfate);
            StrontiumSulfate srSo = default(StrontiumSulfate);
            CalciumSulfate caSo = default(CalciumSulfate);
            MagnesiumSulfate mgSo = default(MagnesiumSulfate);
            BariumCarbonate baCo = default(BariumCarbonate);
            CalciumCarbonate caCo = default(CalciumCarbonate);
            StrontiumCarbonate srCo = default(StrontiumCarbonate);
            MagnesiumCarbonate mgCo = default(MagnesiumCarbonate);
            SodiumSulfate na2SO = default(SodiumSulfate);
            PotassiumSulfate k2SO = default(PotassiumSulfate);
            AmmoniumSulfate nH42SO = default(AmmoniumSulfate);
            BariumBorateSalt baBOH42 = default(BariumBorateSalt);
            StrontiumBorateSalt srBOH42 = default(StrontiumBorateSalt);
            CalciumBorateSalt caBOH42 = default(CalciumBorateSalt);
            MagnesiumBorateSalt mgBOH42 = default(MagnesiumBorateSalt);
            BariumChloride baCl = default(BariumChloride);
            StrontiumChloride srCl = default(StrontiumChloride);
            CalciumChloride caCl = default(CalciumChloride);
            MagnesiumChloride mgCl = default(MagnesiumChloride);
            BariumFluoride baF = default(BariumFluoride);
            CalciumFluoride caF = default(CalciumFluoride);
            StrontiumFluoride srF = default(StrontiumFluoride);
            MagnesiumFluoride mgF = default(MagnesiumFluoride);
            BariumBicarbonate baHCO = default(BariumBicarbonate);
            CalciumBicarbonate caHCO = default(CalciumBicarbonate);
            StrontiumBicarbonate srHCO = default(StrontiumBicarbonate);
            MagnesiumBicarbonate mgHCO = default(MagnesiumBicarbonate);
            BariumNitrate baNO = default(BariumNitrate);
            CalciumNitrate caNO = default(CalciumNitrate);
            StrontiumNitrate srNO = default(StrontiumNitrate);
            MagnesiumNitrate mgNO = default(MagnesiumNitrate);
            SodiumCarbonate na2CO = default(SodiumCarbonate);
            PotassiumCarbonate k2CO = default(PotassiumCarbonate);
            SodiumBorateSalt naBOH = default(SodiumBorateSalt);
            PotassiumBorateSalt kBOH = default(PotassiumBorateSalt);
            AmmoniumBorateSalt nH4BOH = default(AmmoniumBorateSalt);
            SodiumChloride naCl = default(SodiumChloride);
            AmmoniumCarbonate nH42CO = default(AmmoniumCarbonate);
            SodiumBicarbonate naHCO = default(SodiumBicarbonate);
            SodiumFluoride naF = default(SodiumFluoride);
            PotassiumChloride kCl = default(PotassiumChloride);
            PotassiumBicarbonate kHCO = default(PotassiumBicarbonate);
            PotassiumFluoride kF = default(PotassiumFluoride);
            AmmoniumChloride nH4Cl = default(AmmoniumChloride);
            AmmoniumBicarbonate nH4HCO = default(AmmoniumBicarbonate);
            AmmoniumFluoride nH4F = default(AmmoniumFluoride);
            SodiumNitrate naNO = default(SodiumNitrate);
            PotassiumNitrate kNO = default(PotassiumNitrate);
            AmmoniumNitrate nH4NO = default(AmmoniumNitrate);
            // This is the total of the four divalent cations in m units. It decides whether the
            // sulfate is large enough to take all of them.
            double num = m.Mg + m.Ca + m.Sr + m.Ba;
            // Each cation's share of num, as a percent; the four shares add up to 100 when num is
            // nonzero. When num is zero these are NaN, but they are then used only if num exceeds
            // m.SO4, which needs a negative sulfate amount.
            double num2 = m.Mg / num * 100.0;
            double num3 = m.Ca / num * 100.0;
            double num4 = m.Sr / num * 100.0;
            double num5 = m.Ba / num * 100.0;
            // f is this salt's fixed factor. It scales beta here, and the same value scales this
            // salt's terms in the IonPass sums at the end.
            baSo.f = 0.090706001436654;
            // If the four divalent cations together fit within the sulfate, each cation takes all
            // of itself. Otherwise the sulfate is split among them by their percent shares.
            // Example: Mg 1, Ca 2, Sr 0.5 and Ba 0.5 with SO4 2 gives num 4 > 2. Ba then gets
            // 12.5% of 2 = 0.25, Sr gets 0.25, Ca gets 1.0 and Mg gets 0.5, which together use
            // exactly 2.
            if (num <= m.SO4) {
                baSo.mol = m.Ba;
            } else {
                baSo.mol = (num5 / 100.0) * m.SO4;
            }
            // cation and anion copy the FW entries for barium and sulfate. sum is their total
            // because this formula holds one of each.
            baSo.cation = FW.Ba;
            baSo.anion = FW.SO4;
            baSo.sum = baSo.cation + baSo.anion;
            // ppm is mol × (FW cation + FW anion) × 1000. Example: a mol of 0.002 with FW values
            // 20 and 30 gives 0.002 × 50 × 1000 = 100. These ppm values are the weights in the
            // final Beta mean.
            baSo.ppm = baSo.mol * baSo.sum * 1000.0;
            baSo.beta = baSo.ppm * baSo.f;
            // The remaining profile starts as a copy of m with only Ba and SO4 reduced by mol.
            // Every later record copies its predecessor field by field and reduces only its own
            // two ions.
            baSo.NH4 = m.NH4;
            baSo.Na = m.Na;
            baSo.K = m.K;
            baSo.Mg = m.Mg;
            baSo.Ca = m.Ca;
            baSo.Sr = m.Sr;
            baSo.Ba = m.Ba - baSo.mol;
            baSo.F = m.F;
            baSo.Cl = m.Cl;
            // In the split case the four sulfate steps together remove all of m.SO4, up to
            // rounding. In the full case they leave m.SO4 minus num.
            baSo.SO4 = m.SO4 - baSo.mol;
            baSo.NO3 = m.NO3;
            baSo.Br = m.Br;
            baSo.CO3 = m.CO3;
            baSo.HCO3 = m.HCO3;
            baSo.B = m.B;
            // This step reuses the num test and the starting m.Sr rather than a remainder. That
            // gives the same value, because the barium step left Sr untouched.
            srSo.f = 0.0911087490709706;
            if (num <= m.SO4) {
                srSo.mol = m.Sr;
            } else {
                // This is the strontium share of the starting sulfate, not of the sulfate left
                // after barium. That share rule keeps the four sulfate steps from taking more than
                // m.SO4 in total.
                srSo.mol = (num4 / 100.0) * m.SO4;
            }
            srSo.cation = FW.Sr;
            srSo.anion = FW.SO4;
            srSo.sum = srSo.cation + srSo.anion;
            srSo.ppm = srSo.mol * srSo.sum * 1000.0;
            srSo.beta = srSo.ppm * srSo.f;
            srSo.NH4 = baSo.NH4;
            srSo.Na = baSo.Na;
            srSo.K = baSo.K;
            srSo.Mg = baSo.Mg;
            srSo.Ca = baSo.Ca;
            srSo.Sr = baSo.Sr - srSo.mol;
            srSo.Ba = baSo.Ba;
            srSo.F = baSo.F;
            srSo.Cl = baSo.Cl;
            // Sulfate keeps shrinking by each divalent cation's mol, so the alkali and ammonium
            // sulfate steps later see only what the four alkaline-earth steps left.
            srSo.SO4 = baSo.SO4 - srSo.mol;
            srSo.NO3 = baSo.NO3;
            srSo.Br = baSo.Br;
            srSo.CO3 = baSo.CO3;
            srSo.HCO3 = baSo.HCO3;
            srSo.B = baSo.B;
            // Calcium follows the same share rule, using num3 and the starting m.Ca.
            caSo.f = 0.0912423455707402;
            if (num <= m.SO4) {
                caSo.mol = m.Ca;
            } else {
                caSo.mol = (num3 / 100.0) * m.SO4;
            }
            caSo.cation = FW.Ca;
            caSo.anion = FW.SO4;
            caSo.sum = caSo.cation + caSo.anion;
            caSo.ppm = caSo.mol * caSo.sum * 1000.0;
            caSo.beta = caSo.ppm * caSo.f;
            caSo.NH4 = srSo.NH4;
            caSo.Na = srSo.Na;
            caSo.K = srSo.K;
            caSo.Mg = srSo.Mg;
            caSo.Ca = srSo.Ca - caSo.mol;
            caSo.Sr = srSo.Sr;
            caSo.Ba = srSo.Ba;
            caSo.F = srSo.F;
            caSo.Cl = srSo.Cl;
            caSo.SO4 = srSo.SO4 - caSo.mol;
            caSo.NO3 = srSo.NO3;
            caSo.Br = srSo.Br;
            caSo.CO3 = srSo.CO3;
            caSo.HCO3 = srSo.HCO3;
            caSo.B = srSo.B;
            // Magnesium is the last of the share-based steps. From here on, every step pairs by
            // what is left.
            mgSo.f = 0.0917190926099345;
            if (num <= m.SO4) {
                mgSo.mol = m.Mg;
            } else {
                mgSo.mol = (num2 / 100.0) * m.SO4;
            }
            mgSo.cation = FW.Mg;
            mgSo.anion = FW.SO4;
            mgSo.sum = mgSo.cation + mgSo.anion;
            mgSo.ppm = mgSo.mol * mgSo.sum * 1000.0;
            mgSo.beta = mgSo.ppm * mgSo.f;
            mgSo.NH4 = caSo.NH4;
            mgSo.Na = caSo.Na;
            mgSo.K = caSo.K;
            // After this record, each divalent cation has been reduced by its sulfate amount. In
            // the full case that is all of it, so those cations have zero left for the carbonate
            // steps.
            mgSo.Mg = caSo.Mg - mgSo.mol;
            mgSo.Ca = caSo.Ca;
            mgSo.Sr = caSo.Sr;
            mgSo.Ba = caSo.Ba;
            mgSo.F = caSo.F;
            mgSo.Cl = caSo.Cl;
            mgSo.SO4 = caSo.SO4 - mgSo.mol;
            mgSo.NO3 = caSo.NO3;
            mgSo.Br = caSo.Br;
            mgSo.CO3 = caSo.CO3;
            mgSo.HCO3 = caSo.HCO3;
            mgSo.B = caSo.B;
            // From here on, mol is the smaller of the cation and anion left in the previous
            // record, so the step uses up one side and never takes more of either than is
            // available. On a tie the else branch runs and picks the same value.
            baCo.f = 0.101940495949118;
            // Example: with Ba 0.1 left and CO3 0.4, mol is 0.1. Ba then drops to 0 and CO3 to 0.3
            // for the calcium step.
            if (mgSo.Ba < mgSo.CO3) {
                baCo.mol = mgSo.Ba;
            } else {
                baCo.mol = mgSo.CO3;
            }
            baCo.cation = FW.Ba;
            baCo.anion = FW.CO3;
            baCo.sum = baCo.cation + baCo.anion;
            baCo.ppm = baCo.mol * baCo.sum * 1000.0;
            baCo.beta = baCo.ppm * baCo.f;
            baCo.NH4 = mgSo.NH4;
            baCo.Na = mgSo.Na;
            baCo.K = mgSo.K;
            baCo.Mg = mgSo.Mg;
            baCo.Ca = mgSo.Ca;
            baCo.Sr = mgSo.Sr;
            baCo.Ba = mgSo.Ba - baCo.mol;
            baCo.F = mgSo.F;
            baCo.Cl = mgSo.Cl;
            baCo.SO4 = mgSo.SO4;
            baCo.NO3 = mgSo.NO3;
            baCo.Br = mgSo.Br;
            // Only the carbonate and barium fields change here; all other fields are copied
            // forward unchanged.
            baCo.CO3 = mgSo.CO3 - baCo.mol;
            baCo.HCO3 = mgSo.HCO3;
            baCo.B = mgSo.B;
            // Calcium pairs with whatever carbonate barium left, so barium has priority over
            // calcium for carbonate.
            caCo.f = 0.102451475878688;
            if (baCo.Ca < baCo.CO3) {
                caCo.mol = baCo.Ca;
            } else {
                caCo.mol = baCo.CO3;
            }
            caCo.cation = FW.Ca;
            caCo.anion = FW.CO3;
            caCo.sum = caCo.cation + caCo.anion;
            caCo.ppm = caCo.mol * caCo.sum * 1000.0;
            caCo.beta = caCo.ppm * caCo.f;
            caCo.NH4 = baCo.NH4;
            caCo.Na = baCo.Na;
            caCo.K = baCo.K;
            caCo.Mg = baCo.Mg;
            caCo.Ca = baCo.Ca - caCo.mol;
            caCo.Sr = baCo.Sr;
            caCo.Ba = baCo.Ba;
            caCo.F = baCo.F;
            caCo.Cl = baCo.Cl;
            caCo.SO4 = baCo.SO4;
            caCo.NO3 = baCo.NO3;
            caCo.Br = baCo.Br;
            caCo.CO3 = baCo.CO3 - caCo.mol;
            caCo.HCO3 = baCo.HCO3;
            caCo.B = baCo.B;
            // Strontium comes after calcium in the carbonate order, the reverse of their sulfate
            // order.
            srCo.f = 0.102706965843473;
            if (caCo.Sr < caCo.CO3) {
                srCo.mol = caCo.Sr;
            } else {
                srCo.mol = caCo.CO3;
            }
            srCo.cation = FW.Sr;
            srCo.anion = FW.CO3;
            srCo.sum = srCo.cation + srCo.anion;
            srCo.ppm = srCo.mol * srCo.sum * 1000.0;
            srCo.beta = srCo.ppm * srCo.f;
            srCo.NH4 = caCo.NH4;
            srCo.Na = caCo.Na;
            srCo.K = caCo.K;
            srCo.Mg = caCo.Mg;
            srCo.Ca = caCo.Ca;
            srCo.Sr = caCo.Sr - srCo.mol;
            srCo.Ba = caCo.Ba;
            srCo.F = caCo.F;
            srCo.Cl = caCo.Cl;
            srCo.SO4 = caCo.SO4;
            srCo.NO3 = caCo.NO3;
            srCo.Br = caCo.Br;
            srCo.CO3 = caCo.CO3 - srCo.mol;
            srCo.HCO3 = caCo.HCO3;
            srCo.B = caCo.B;
            // Magnesium takes the last carbonate available to divalent cations. Sodium, potassium
            // and ammonium carbonates later use only what remains after this step.
            mgCo.f = 0.103984415667396;
            if (srCo.Mg < srCo.CO3) {
                mgCo.mol = srCo.Mg;
            } else {
                mgCo.mol = srCo.CO3;
            }
            mgCo.cation = FW.Mg;
            mgCo.anion = FW.CO3;
            mgCo.sum = mgCo.cation + mgCo.anion;
            mgCo.ppm = mgCo.mol * mgCo.sum * 1000.0;
            mgCo.beta = mgCo.ppm * mgCo.f;
            mgCo.NH4 = srCo.NH4;
            mgCo.Na = srCo.Na;
            mgCo.K = srCo.K;
            mgCo.Mg = srCo.Mg - mgCo.mol;
            mgCo.Ca = srCo.Ca;
            mgCo.Sr = srCo.Sr;
            mgCo.Ba = srCo.Ba;
            mgCo.F = srCo.F;
            mgCo.Cl = srCo.Cl;
            mgCo.SO4 = srCo.SO4;
            mgCo.NO3 = srCo.NO3;
            mgCo.Br = srCo.Br;
            mgCo.CO3 = srCo.CO3 - mgCo.mol;
            mgCo.HCO3 = srCo.HCO3;
            mgCo.B = srCo.B;
            // Two sodium per sulfate, so the sodium limit is half the remaining Na. Example: Na 3
            // and SO4 1 gives 1.5, which is not below 1, so mol is 1. Na is left at 3 − 2 = 1 and
            // SO4 at 0.
            na2SO.f = 0.169414807630133;
            if (mgCo.Na / 2.0 < mgCo.SO4) {
                na2SO.mol = mgCo.Na / 2.0;
            } else {
                na2SO.mol = mgCo.SO4;
            }
            na2SO.cation = FW.Na;
            na2SO.anion = FW.SO4;
            // The cation weight counts twice because the formula holds two sodium.
            na2SO.sum = 2.0 * na2SO.cation + na2SO.anion;
            na2SO.ppm = na2SO.mol * na2SO.sum * 1000.0;
            na2SO.beta = na2SO.ppm * na2SO.f;
            na2SO.NH4 = mgCo.NH4;
            // Sodium drops by twice mol, matching the two sodium per formula unit.
            na2SO.Na = mgCo.Na - na2SO.mol * 2.0;
            na2SO.K = mgCo.K;
            na2SO.Mg = mgCo.Mg;
            na2SO.Ca = mgCo.Ca;
            na2SO.Sr = mgCo.Sr;
            na2SO.Ba = mgCo.Ba;
            na2SO.F = mgCo.F;
            na2SO.Cl = mgCo.Cl;
            na2SO.SO4 = mgCo.SO4 - na2SO.mol;
            na2SO.NO3 = mgCo.NO3;
            na2SO.Br = mgCo.Br;
            na2SO.CO3 = mgCo.CO3;
            na2SO.HCO3 = mgCo.HCO3;
            na2SO.B = mgCo.B;
            // Potassium sulfate uses the same two-to-one rule on the sulfate left after sodium.
            k2SO.f = 0.171271441152641;
            if (na2SO.K / 2.0 < na2SO.SO4) {
                k2SO.mol = na2SO.K / 2.0;
            } else {
                k2SO.mol = na2SO.SO4;
            }
            k2SO.cation = FW.K;
            k2SO.anion = FW.SO4;
            k2SO.sum = 2.0 * k2SO.cation + k2SO.anion;
            k2SO.ppm = k2SO.mol * k2SO.sum * 1000.0;
            k2SO.beta = k2SO.ppm * k2SO.f;
            k2SO.NH4 = na2SO.NH4;
            k2SO.Na = na2SO.Na;
            k2SO.K = na2SO.K - k2SO.mol * 2.0;
            k2SO.Mg = na2SO.Mg;
            k2SO.Ca = na2SO.Ca;
            k2SO.Sr = na2SO.Sr;
            k2SO.Ba = na2SO.Ba;
            k2SO.F = na2SO.F;
            k2SO.Cl = na2SO.Cl;
            k2SO.SO4 = na2SO.SO4 - k2SO.mol;
            k2SO.NO3 = na2SO.NO3;
            k2SO.Br = na2SO.Br;
            k2SO.CO3 = na2SO.CO3;
            k2SO.HCO3 = na2SO.HCO3;
            k2SO.B = na2SO.B;
            // Ammonium sulfate takes the last sulfate, again at two ammonium per sulfate.
            nH42SO.f = 0.175123866716263;
            if (k2SO.NH4 / 2.0 < k2SO.SO4) {
                nH42SO.mol = k2SO.NH4 / 2.0;
            } else {
                nH42SO.mol = k2SO.SO4;
            }
            nH42SO.cation = FW.NH4;
            nH42SO.anion = FW.SO4;
            nH42SO.sum = 2.0 * nH42SO.cation + nH42SO.anion;
            nH42SO.ppm = nH42SO.mol * nH42SO.sum * 1000.0;
            nH42SO.beta = nH42SO.ppm * nH42SO.f;
            // Ammonium drops by twice mol. The ammonium, carbonate and nitrate steps further on
            // pair from this reduced amount.
            nH42SO.NH4 = k2SO.NH4 - nH42SO.mol * 2.0;
            nH42SO.Na = k2SO.Na;
            nH42SO.K = k2SO.K;
            nH42SO.Mg = k2SO.Mg;
            nH42SO.Ca = k2SO.Ca;
            nH42SO.Sr = k2SO.Sr;
            nH42SO.Ba = k2SO.Ba;
            nH42SO.F = k2SO.F;
            nH42SO.Cl = k2SO.Cl;
            nH42SO.SO4 = k2SO.SO4 - nH42SO.mol;
            nH42SO.NO3 = k2SO.NO3;
            nH42SO.Br = k2SO.Br;
            nH42SO.CO3 = k2SO.CO3;
            nH42SO.HCO3 = k2SO.HCO3;
            nH42SO.B = k2SO.B;
            // Boron salts of the divalent cations take two B per cation, so the boron limit is
            // half the remaining B. Example: Ba 0.1 and B 0.5 gives mol 0.1, and B is left at 0.5
            // − 0.2 = 0.3. All four of these salts share the factor 0.25.
            baBOH42.f = 0.25;
            if (nH42SO.Ba < nH42SO.B / 2.0) {
                baBOH42.mol = nH42SO.Ba;
            } else {
                baBOH42.mol = nH42SO.B / 2.0;
            }
            baBOH42.cation = FW.Ba;
            baBOH42.anion = FW.B;
            // The anion weight counts twice to match the two boron per formula unit.
            baBOH42.sum = baBOH42.cation + 2.0 * baBOH42.anion;
            baBOH42.ppm = baBOH42.mol * baBOH42.sum * 1000.0;
            baBOH42.beta = baBOH42.ppm * baBOH42.f;
            baBOH42.NH4 = nH42SO.NH4;
            baBOH42.Na = nH42SO.Na;
            baBOH42.K = nH42SO.K;
            baBOH42.Mg = nH42SO.Mg;
            baBOH42.Ca = nH42SO.Ca;
            baBOH42.Sr = nH42SO.Sr;
            baBOH42.Ba = nH42SO.Ba - baBOH42.mol;
            baBOH42.F = nH42SO.F;
            baBOH42.Cl = nH42SO.Cl;
            baBOH42.SO4 = nH42SO.SO4;
            baBOH42.NO3 = nH42SO.NO3;
            baBOH42.Br = nH42SO.Br;
            baBOH42.CO3 = nH42SO.CO3;
            baBOH42.HCO3 = nH42SO.HCO3;
            // Boron drops by twice mol, and the next boron step reads this reduced amount.
            baBOH42.B = nH42SO.B - baBOH42.mol * 2.0;
            srBOH42.f = 0.25;
            // Strontium pairs with the boron barium left, using the same half-boron limit.
            if (baBOH42.Sr < baBOH42.B / 2.0) {
                srBOH42.mol = baBOH42.Sr;
            } else {
                srBOH42.mol = baBOH42.B / 2.0;
            }
            srBOH42.cation = FW.Sr;
            srBOH42.anion = FW.B;
            srBOH42.sum = srBOH42.cation + 2.0 * srBOH42.anion;
            srBOH42.ppm = srBOH42.mol * srBOH42.sum * 1000.0;
            srBOH42.beta = srBOH42.ppm * srBOH42.f;
            srBOH42.NH4 = baBOH42.NH4;
            srBOH42.Na = baBOH42.Na;
            srBOH42.K = baBOH42.K;
            srBOH42.Mg = baBOH42.Mg;
            srBOH42.Ca = baBOH42.Ca;
            srBOH42.Sr = nH42SO.Sr - srBOH42.mol;
            srBOH42.Ba = baBOH42.Ba;
            srBOH42.F = baBOH42.F;
            srBOH42.Cl = baBOH42.Cl;
            srBOH42.SO4 = baBOH42.SO4;
            srBOH42.NO3 = baBOH42.NO3;
            srBOH42.Br = baBOH42.Br;
            srBOH42.CO3 = baBOH42.CO3;
            srBOH42.HCO3 = baBOH42.HCO3;
            srBOH42.B = baBOH42.B - srBOH42.mol * 2.0;
            caBOH42.f = 0.25;
            // Calcium pairs with the boron left after barium and strontium.
            if (srBOH42.Ca < srBOH42.B / 2.0) {
                caBOH42.mol = srBOH42.Ca;
            } else {
                caBOH42.mol = srBOH42.B / 2.0;
            }
            caBOH42.cation = FW.Ca;
            caBOH42.anion = FW.B;
            caBOH42.sum = caBOH42.cation + 2.0 * caBOH42.anion;
            caBOH42.ppm = caBOH42.mol * caBOH42.sum * 1000.0;
            caBOH42.beta = caBOH42.ppm * caBOH42.f;
            caBOH42.NH4 = srBOH42.NH4;
            caBOH42.Na = srBOH42.Na;
            caBOH42.K = srBOH42.K;
            caBOH42.Mg = srBOH42.Mg;
            caBOH42.Ca = srBOH42.Ca - caBOH42.mol;
            caBOH42.Sr = srBOH42.Sr;
            caBOH42.Ba = srBOH42.Ba;
            caBOH42.F = srBOH42.F;
            caBOH42.Cl = srBOH42.Cl;
            caBOH42.SO4 = srBOH42.SO4;
            caBOH42.NO3 = srBOH42.NO3;
            caBOH42.Br = srBOH42.Br;
            caBOH42.CO3 = srBOH42.CO3;
            caBOH42.HCO3 = srBOH42.HCO3;
            caBOH42.B = srBOH42.B - caBOH42.mol * 2.0;
            mgBOH42.f = 0.25;
            // Magnesium takes the last boron available to divalent cations. Sodium, potassium and
            // ammonium take what remains later.
            if (caBOH42.Mg < caBOH42.B / 2.0) {
                mgBOH42.mol = caBOH42.Mg;
            } else {
                mgBOH42.mol = caBOH42.B / 2.0;
            }
            mgBOH42.cation = FW.Mg;
            mgBOH42.anion = FW.B;
            mgBOH42.sum = mgBOH42.cation + 2.0 * mgBOH42.anion;
            mgBOH42.ppm = mgBOH42.mol * mgBOH42.sum * 1000.0;
            mgBOH42.beta = mgBOH42.ppm * mgBOH42.f;
            mgBOH42.NH4 = caBOH42.NH4;
            mgBOH42.Na = caBOH42.Na;
            mgBOH42.K = caBOH42.K;
            mgBOH42.Mg = caBOH42.Mg - mgBOH42.mol;
            mgBOH42.Ca = caBOH42.Ca;
            mgBOH42.Sr = caBOH42.Sr;
            mgBOH42.Ba = caBOH42.Ba;
            mgBOH42.F = caBOH42.F;
            mgBOH42.Cl = caBOH42.Cl;
            mgBOH42.SO4 = caBOH42.SO4;
            mgBOH42.NO3 = caBOH42.NO3;
            mgBOH42.Br = caBOH42.Br;
            mgBOH42.CO3 = caBOH42.CO3;
            mgBOH42.HCO3 = caBOH42.HCO3;
            mgBOH42.B = caBOH42.B - mgBOH42.mol * 2.0;
            // Chlorides of the divalent cations take two Cl per cation, so the chloride limit is
            // half the remaining Cl.
            baCl.f = 0.330351690196501;
            // nH42SO.Cl equals mgBOH42.Cl here, because none of the boron steps changes Cl.
            if (mgBOH42.Ba < nH42SO.Cl / 2.0) {
                baCl.mol = mgBOH42.Ba;
            } else {
                baCl.mol = nH42SO.Cl / 2.0;
            }
            baCl.cation = FW.Ba;
            baCl.anion = FW.Cl;
            // The anion weight counts twice for the two chlorides per formula unit.
            baCl.sum = baCl.cation + 2.0 * baCl.anion;
            baCl.ppm = baCl.mol * baCl.sum * 1000.0;
            baCl.beta = baCl.ppm * baCl.f;
            baCl.NH4 = mgBOH42.NH4;
            baCl.Na = mgBOH42.Na;
            baCl.K = mgBOH42.K;
            baCl.Mg = mgBOH42.Mg;
            baCl.Ca = mgBOH42.Ca;
            baCl.Sr = mgBOH42.Sr;
            baCl.Ba = mgBOH42.Ba - baCl.mol;
            baCl.F = mgBOH42.F;
            // Chloride drops by twice mol. The later NaCl, KCl and NH4Cl steps pair only from what
            // the four divalent chlorides leave.
            baCl.Cl = mgBOH42.Cl - baCl.mol * 2.0;
            baCl.SO4 = mgBOH42.SO4;
            baCl.NO3 = mgBOH42.NO3;
            baCl.Br = mgBOH42.Br;
            baCl.CO3 = mgBOH42.CO3;
            baCl.HCO3 = mgBOH42.HCO3;
            baCl.B = mgBOH42.B;
            srCl.f = 0.331520476135338;
            // Strontium reads Sr and Cl from the barium chloride record, the same chain pattern
            // used throughout.
            if (baCl.Sr < baCl.Cl / 2.0) {
                srCl.mol = baCl.Sr;
            } else {
                srCl.mol = baCl.Cl / 2.0;
            }
            srCl.cation = FW.Sr;
            srCl.anion = FW.Cl;
            srCl.sum = srCl.cation + 2.0 * srCl.anion;
            srCl.ppm = srCl.mol * srCl.sum * 1000.0;
            srCl.beta = srCl.ppm * srCl.f;
            srCl.NH4 = baCl.NH4;
            srCl.Na = baCl.Na;
            srCl.K = baCl.K;
            srCl.Mg = baCl.Mg;
            srCl.Ca = baCl.Ca;
            srCl.Sr = baCl.Sr - srCl.mol;
            srCl.Ba = baCl.Ba;
            srCl.F = baCl.F;
            srCl.Cl = baCl.Cl - srCl.mol * 2.0;
            srCl.SO4 = baCl.SO4;
            srCl.NO3 = baCl.NO3;
            srCl.Br = baCl.Br;
            srCl.CO3 = baCl.CO3;
            srCl.HCO3 = baCl.HCO3;
            srCl.B = baCl.B;
            caCl.f = 0.331588036342446;
            // Calcium chloride follows strontium, again with two chloride per calcium.
            if (srCl.Ca < srCl.Cl / 2.0) {
                caCl.mol = srCl.Ca;
            } else {
                caCl.mol = srCl.Cl / 2.0;
            }
            caCl.cation = FW.Ca;
            caCl.anion = FW.Cl;
            caCl.sum = caCl.cation + 2.0 * caCl.anion;
            caCl.ppm = caCl.mol * caCl.sum * 1000.0;
            caCl.beta = caCl.ppm * caCl.f;
            caCl.NH4 = srCl.NH4;
            caCl.Na = srCl.Na;
            caCl.K = srCl.K;
            caCl.Mg = srCl.Mg;
            caCl.Ca = srCl.Ca - caCl.mol;
            caCl.Sr = srCl.Sr;
            caCl.Ba = srCl.Ba;
            caCl.F = srCl.F;
            caCl.Cl = srCl.Cl - caCl.mol * 2.0;
            caCl.SO4 = srCl.SO4;
            caCl.NO3 = srCl.NO3;
            caCl.Br = srCl.Br;
            caCl.CO3 = srCl.CO3;
            caCl.HCO3 = srCl.HCO3;
            caCl.B = srCl.B;
            mgCl.f = 0.333857497100161;
            // Magnesium is the last divalent chloride. Example: Mg 0.3 and Cl 0.4 gives 0.3, which
            // is not below 0.2, so mol is 0.2. Mg is left at 0.1 and Cl at 0.
            if (caCl.Mg < caCl.Cl / 2.0) {
                mgCl.mol = caCl.Mg;
            } else {
                mgCl.mol = caCl.Cl / 2.0;
            }
            mgCl.cation = FW.Mg;
            mgCl.anion = FW.Cl;
            mgCl.sum = mgCl.cation + 2.0 * mgCl.anion;
            mgCl.ppm = mgCl.mol * mgCl.sum * 1000.0;
            mgCl.beta = mgCl.ppm * mgCl.f;
            mgCl.NH4 = caCl.NH4;
            mgCl.Na = caCl.Na;
            mgCl.K = caCl.K;
            mgCl.Mg = caCl.Mg - mgCl.mol;
            mgCl.Ca = caCl.Ca;
            mgCl.Sr = caCl.Sr;
            mgCl.Ba = caCl.Ba;
            mgCl.F = caCl.F;
            mgCl.Cl = caCl.Cl - mgCl.mol * 2.0;
            mgCl.SO4 = caCl.SO4;
            mgCl.NO3 = caCl.NO3;
            mgCl.Br = caCl.Br;
            mgCl.CO3 = caCl.CO3;
            mgCl.HCO3 = caCl.HCO3;
            mgCl.B = caCl.B;
            // Fluorides of the divalent cations follow the same two-anion pattern, with the limit
            // at half the remaining F.
            baF.f = 0.34604664271239;
            if (mgCl.Ba < mgCl.F / 2.0) {
                baF.mol = mgCl.Ba;
            } else {
                baF.mol = mgCl.F / 2.0;
            }
            baF.cation = FW.Ba;
            baF.anion = FW.F;
            baF.sum = baF.cation + 2.0 * baF.anion;
            baF.ppm = baF.mol * baF.sum * 1000.0;
            baF.beta = baF.ppm * baF.f;
            baF.NH4 = mgCl.NH4;
            baF.Na = mgCl.Na;
            baF.K = mgCl.K;
            baF.Mg = mgCl.Mg;
            baF.Ca = mgCl.Ca;
            baF.Sr = mgCl.Sr;
            baF.Ba = mgCl.Ba - baF.mol;
            baF.F = mgCl.F - baF.mol * 2.0;
            baF.Cl = mgCl.Cl;
            baF.SO4 = mgCl.SO4;
            baF.NO3 = mgCl.NO3;
            baF.Br = mgCl.Br;
            baF.CO3 = mgCl.CO3;
            baF.HCO3 = mgCl.HCO3;
            baF.B = mgCl.B;
            caF.f = 0.347165997781353;
            // Calcium fluoride reads from the barium fluoride record.
            if (baF.Ca < baF.F / 2.0) {
                caF.mol = baF.Ca;
            } else {
                caF.mol = baF.F / 2.0;
            }
            caF.cation = FW.Ca;
            caF.anion = FW.F;
            caF.sum = caF.cation + 2.0 * caF.anion;
            caF.ppm = caF.mol * caF.sum * 1000.0;
            caF.beta = caF.ppm * caF.f;
            caF.NH4 = baF.NH4;
            caF.Na = baF.Na;
            caF.K = baF.K;
            caF.Mg = baF.Mg;
            caF.Ca = baF.Ca - caF.mol;
            caF.Sr = baF.Sr;
            caF.Ba = baF.Ba;
            caF.F = baF.F - caF.mol * 2.0;
            caF.Cl = baF.Cl;
            caF.SO4 = baF.SO4;
            caF.NO3 = baF.NO3;
            caF.Br = baF.Br;
            caF.CO3 = baF.CO3;
            caF.HCO3 = baF.HCO3;
            caF.B = baF.B;
            srF.f = 0.34729908630964;
            // The barium fluoride step changed only Ba and F, so baF.Sr equals caF.Sr here. F has
            // to come from caF, because the calcium step reduced it.
            if (baF.Sr < caF.F / 2.0) {
                srF.mol = baF.Sr;
            } else {
                srF.mol = caF.F / 2.0;
            }
            srF.cation = FW.Sr;
            srF.anion = FW.F;
            srF.sum = srF.cation + 2.0 * srF.anion;
            srF.ppm = srF.mol * srF.sum * 1000.0;
            srF.beta = srF.ppm * srF.f;
            srF.NH4 = baF.NH4;
            srF.Na = baF.Na;
            srF.K = baF.K;
            srF.Mg = baF.Mg;
            // Fields read from baF in this record are ones the calcium fluoride step left as they
            // were, so they match caF. Ca and F come from caF because that step changed them.
            srF.Ca = caF.Ca;
            srF.Sr = baF.Sr - srF.mol;
            srF.Ba = baF.Ba;
            srF.F = caF.F - srF.mol * 2.0;
            srF.Cl = baF.Cl;
            srF.SO4 = baF.SO4;
            srF.NO3 = baF.NO3;
            srF.Br = baF.Br;
            srF.CO3 = baF.CO3;
            srF.HCO3 = baF.HCO3;
            srF.B = baF.B;
            mgF.f = 0.34914401253515;
            // Magnesium takes the last fluoride available to divalent cations. NaF, KF and NH4F
            // later use only the remainder.
            if (srF.Mg < srF.F / 2.0) {
                mgF.mol = srF.Mg;
            } else {
                mgF.mol = srF.F / 2.0;
            }
            mgF.cation = FW.Mg;
            mgF.anion = FW.F;
            mgF.sum = mgF.cation + 2.0 * mgF.anion;
            mgF.ppm = mgF.mol * mgF.sum * 1000.0;
            mgF.beta = mgF.ppm * mgF.f;
            mgF.NH4 = srF.NH4;
            mgF.Na = srF.Na;
            mgF.K = srF.K;
            mgF.Mg = srF.Mg - mgF.mol;
            mgF.Ca = srF.Ca;
            mgF.Sr = srF.Sr;
            mgF.Ba = srF.Ba;
            mgF.F = srF.F - mgF.mol * 2.0;
            mgF.Cl = srF.Cl;
            mgF.SO4 = srF.SO4;
            mgF.NO3 = srF.NO3;
            mgF.Br = srF.Br;
            mgF.CO3 = srF.CO3;
            mgF.HCO3 = srF.HCO3;
            mgF.B = srF.B;
            // Bicarbonates of the divalent cations take two HCO3 per cation, so the limit is half
            // the remaining HCO3.
            baHCO.f = 0.375194888969121;
            if (mgF.Ba < mgF.HCO3 / 2.0) {
                baHCO.mol = mgF.Ba;
            } else {
                baHCO.mol = mgF.HCO3 / 2.0;
            }
            baHCO.cation = FW.Ba;
            baHCO.anion = FW.HCO3;
            baHCO.sum = baHCO.cation + 2.0 * baHCO.anion;
            baHCO.ppm = baHCO.mol * baHCO.sum * 1000.0;
            baHCO.beta = baHCO.ppm * baHCO.f;
            baHCO.NH4 = mgF.NH4;
            baHCO.Na = mgF.Na;
            baHCO.K = mgF.K;
            baHCO.Mg = mgF.Mg;
            baHCO.Ca = mgF.Ca;
            baHCO.Sr = mgF.Sr;
            baHCO.Ba = mgF.Ba - baHCO.mol;
            baHCO.F = mgF.F;
            baHCO.Cl = mgF.Cl;
            baHCO.SO4 = mgF.SO4;
            baHCO.NO3 = mgF.NO3;
            baHCO.Br = mgF.Br;
            baHCO.CO3 = mgF.CO3;
            // Bicarbonate drops by twice mol for each divalent cation paired.
            baHCO.HCO3 = mgF.HCO3 - baHCO.mol * 2.0;
            baHCO.B = mgF.B;
            caHCO.f = 0.3760714086119;
            // Calcium bicarbonate pairs with the bicarbonate barium left.
            if (baHCO.Ca < baHCO.HCO3 / 2.0) {
                caHCO.mol = baHCO.Ca;
            } else {
                caHCO.mol = baHCO.HCO3 / 2.0;
            }
            caHCO.cation = FW.Ca;
            caHCO.anion = FW.HCO3;
            caHCO.sum = caHCO.cation + 2.0 * caHCO.anion;
            caHCO.ppm = caHCO.mol * caHCO.sum * 1000.0;
            caHCO.beta = caHCO.ppm * caHCO.f;
            caHCO.NH4 = baHCO.NH4;
            caHCO.Na = baHCO.Na;
            caHCO.K = baHCO.K;
            caHCO.Mg = baHCO.Mg;
            caHCO.Ca = baHCO.Ca - caHCO.mol;
            caHCO.Sr = baHCO.Sr;
            caHCO.Ba = baHCO.Ba;
            caHCO.F = baHCO.F;
            caHCO.Cl = baHCO.Cl;
            caHCO.SO4 = baHCO.SO4;
            caHCO.NO3 = baHCO.NO3;
            caHCO.Br = baHCO.Br;
            caHCO.CO3 = baHCO.CO3;
            caHCO.HCO3 = baHCO.HCO3 - caHCO.mol * 2.0;
            caHCO.B = baHCO.B;
            srHCO.f = 0.37619680754775;
            // Strontium bicarbonate reads from the calcium bicarbonate record.
            if (caHCO.Sr < caHCO.HCO3 / 2.0) {
                srHCO.mol = caHCO.Sr;
            } else {
                srHCO.mol = caHCO.HCO3 / 2.0;
            }
            srHCO.cation = FW.Sr;
            srHCO.anion = FW.HCO3;
            srHCO.sum = srHCO.cation + 2.0 * srHCO.anion;
            srHCO.ppm = srHCO.mol * srHCO.sum * 1000.0;
            srHCO.beta = srHCO.ppm * srHCO.f;
            srHCO.NH4 = caHCO.NH4;
            srHCO.Na = caHCO.Na;
            srHCO.K = caHCO.K;
            srHCO.Mg = caHCO.Mg;
            srHCO.Ca = caHCO.Ca;
            srHCO.Sr = caHCO.Sr - srHCO.mol;
            srHCO.Ba = caHCO.Ba;
            srHCO.F = caHCO.F;
            srHCO.Cl = caHCO.Cl;
            srHCO.SO4 = caHCO.SO4;
            srHCO.NO3 = caHCO.NO3;
            srHCO.Br = caHCO.Br;
            srHCO.CO3 = caHCO.CO3;
            srHCO.HCO3 = caHCO.HCO3 - srHCO.mol * 2.0;
            srHCO.B = caHCO.B;
            mgHCO.f = 0.378203190521338;
            // After magnesium, only NaHCO3, KHCO3 and NH4HCO3 can still take bicarbonate.
            if (srHCO.Mg < srHCO.HCO3 / 2.0) {
                mgHCO.mol = srHCO.Mg;
            } else {
                mgHCO.mol = srHCO.HCO3 / 2.0;
            }
            mgHCO.cation = FW.Mg;
            mgHCO.anion = FW.HCO3;
            mgHCO.sum = mgHCO.cation + 2.0 * mgHCO.anion;
            mgHCO.ppm = mgHCO.mol * mgHCO.sum * 1000.0;
            mgHCO.beta = mgHCO.ppm * mgHCO.f;
            mgHCO.NH4 = srHCO.NH4;
            mgHCO.Na = srHCO.Na;
            mgHCO.K = srHCO.K;
            mgHCO.Mg = srHCO.Mg - mgHCO.mol;
            mgHCO.Ca = srHCO.Ca;
            mgHCO.Sr = srHCO.Sr;
            mgHCO.Ba = srHCO.Ba;
            mgHCO.F = srHCO.F;
            mgHCO.Cl = srHCO.Cl;
            mgHCO.SO4 = srHCO.SO4;
            mgHCO.NO3 = srHCO.NO3;
            mgHCO.Br = srHCO.Br;
            mgHCO.CO3 = srHCO.CO3;
            mgHCO.HCO3 = srHCO.HCO3 - mgHCO.mol * 2.0;
            mgHCO.B = srHCO.B;
            // Nitrates of the divalent cations take two NO3 per cation. These are the last steps
            // for the divalent cations; whatever Ba, Sr, Ca or Mg is still left afterwards stays
            // unpaired.
            baNO.f = 0.479291377519694;
            if (mgHCO.Ba < mgHCO.NO3 / 2.0) {
                baNO.mol = mgHCO.Ba;
            } else {
                baNO.mol = mgHCO.NO3 / 2.0;
            }
            baNO.cation = FW.Ba;
            baNO.anion = FW.NO3;
            baNO.sum = baNO.cation + 2.0 * baNO.anion;
            baNO.ppm = baNO.mol * baNO.sum * 1000.0;
            baNO.beta = baNO.ppm * baNO.f;
            baNO.NH4 = mgHCO.NH4;
            baNO.Na = mgHCO.Na;
            baNO.K = mgHCO.K;
            baNO.Mg = mgHCO.Mg;
            baNO.Ca = mgHCO.Ca;
            baNO.Sr = mgHCO.Sr;
            baNO.Ba = mgHCO.Ba - baNO.mol;
            baNO.F = mgHCO.F;
            baNO.Cl = mgHCO.Cl;
            baNO.SO4 = mgHCO.SO4;
            baNO.NO3 = mgHCO.NO3 - baNO.mol * 2.0;
            baNO.Br = mgHCO.Br;
            baNO.CO3 = mgHCO.CO3;
            baNO.HCO3 = mgHCO.HCO3;
            baNO.B = mgHCO.B;
            caNO.f = 0.480691381543412;
            // Calcium nitrate follows barium, with the same half-nitrate limit.
            if (baNO.Ca < baNO.NO3 / 2.0) {
                caNO.mol = baNO.Ca;
            } else {
                caNO.mol = baNO.NO3 / 2.0;
            }
            caNO.cation = FW.Ca;
            caNO.anion = FW.NO3;
            caNO.sum = caNO.cation + 2.0 * caNO.anion;
            caNO.ppm = caNO.mol * caNO.sum * 1000.0;
            caNO.beta = caNO.ppm * caNO.f;
            caNO.NH4 = baNO.NH4;
            caNO.Na = baNO.Na;
            caNO.K = baNO.K;
            caNO.Mg = baNO.Mg;
            caNO.Ca = baNO.Ca - caNO.mol;
            caNO.Sr = baNO.Sr;
            caNO.Ba = baNO.Ba;
            caNO.F = baNO.F;
            caNO.Cl = baNO.Cl;
            caNO.SO4 = baNO.SO4;
            caNO.NO3 = baNO.NO3 - caNO.mol * 2.0;
            caNO.Br = baNO.Br;
            caNO.CO3 = baNO.CO3;
            caNO.HCO3 = baNO.HCO3;
            caNO.B = baNO.B;
            srNO.f = 0.480823454128735;
            // Strontium nitrate reads from the calcium nitrate record.
            if (caNO.Sr < caNO.NO3 / 2.0) {
                srNO.mol = caNO.Sr;
            } else {
                srNO.mol = caNO.NO3 / 2.0;
            }
            srNO.cation = FW.Sr;
            srNO.anion = FW.NO3;
            srNO.sum = srNO.cation + 2.0 * srNO.anion;
            srNO.ppm = srNO.mol * srNO.sum * 1000.0;
            srNO.beta = srNO.ppm * srNO.f;
            srNO.NH4 = caNO.NH4;
            srNO.Na = caNO.Na;
            srNO.K = caNO.K;
            srNO.Mg = caNO.Mg;
            srNO.Ca = caNO.Ca;
            srNO.Sr = caNO.Sr - srNO.mol;
            srNO.Ba = caNO.Ba;
            srNO.F = caNO.F;
            srNO.Cl = caNO.Cl;
            srNO.SO4 = caNO.SO4;
            srNO.NO3 = caNO.NO3 - srNO.mol * 2.0;
            srNO.Br = caNO.Br;
            srNO.CO3 = caNO.CO3;
            srNO.HCO3 = caNO.HCO3;
            srNO.B = caNO.B;
            mgNO.f = 0.484276808980454;
            // Magnesium nitrate closes the divalent group. The remaining nitrate then goes to
            // sodium, potassium and ammonium in that order.
            if (srNO.Mg < srNO.NO3 / 2.0) {
                mgNO.mol = srNO.Mg;
            } else {
                mgNO.mol = srNO.NO3 / 2.0;
            }
            mgNO.cation = FW.Mg;
            mgNO.anion = FW.NO3;
            mgNO.sum = mgNO.cation + 2.0 * mgNO.anion;
            mgNO.ppm = mgNO.mol * mgNO.sum * 1000.0;
            mgNO.beta = mgNO.ppm * mgNO.f;
            mgNO.NH4 = srNO.NH4;
            mgNO.Na = srNO.Na;
            mgNO.K = srNO.K;
            mgNO.Mg = srNO.Mg - mgNO.mol;
            mgNO.Ca = srNO.Ca;
            mgNO.Sr = srNO.Sr;
            mgNO.Ba = srNO.Ba;
            mgNO.F = srNO.F;
            mgNO.Cl = srNO.Cl;
            mgNO.SO4 = srNO.SO4;
            mgNO.NO3 = srNO.NO3 - mgNO.mol * 2.0;
            mgNO.Br = srNO.Br;
            mgNO.CO3 = srNO.CO3;
            mgNO.HCO3 = srNO.HCO3;
            mgNO.B = srNO.B;
            // Sodium carbonate pairs two Na per CO3 from the carbonate left after all four
            // divalent carbonate steps.
            na2CO.f = 0.658653129215105;
            if (mgNO.Na / 2.0 < mgNO.CO3) {
                na2CO.mol = mgNO.Na / 2.0;
            } else {
                na2CO.mol = mgNO.CO3;
            }
            na2CO.cation = FW.Na;
            na2CO.anion = FW.CO3;
            na2CO.sum = 2.0 * na2CO.cation + na2CO.anion;
            na2CO.ppm = na2CO.mol * na2CO.sum * 1000.0;
            na2CO.beta = na2CO.ppm * na2CO.f;
            na2CO.NH4 = mgNO.NH4;
            na2CO.Na = mgNO.Na - na2CO.mol * 2.0;
            na2CO.K = mgNO.K;
            na2CO.Mg = mgNO.Mg;
            na2CO.Ca = mgNO.Ca;
            na2CO.Sr = mgNO.Sr;
            na2CO.Ba = mgNO.Ba;
            na2CO.F = mgNO.F;
            na2CO.Cl = mgNO.Cl;
            na2CO.SO4 = mgNO.SO4;
            na2CO.NO3 = mgNO.NO3;
            na2CO.Br = mgNO.Br;
            na2CO.CO3 = mgNO.CO3 - na2CO.mol;
            na2CO.HCO3 = mgNO.HCO3;
            na2CO.B = mgNO.B;
            // Potassium carbonate uses the carbonate that sodium left.
            k2CO.f = 0.843372373754485;
            if (na2CO.K / 2.0 < na2CO.CO3) {
                k2CO.mol = na2CO.K / 2.0;
            } else {
                k2CO.mol = na2CO.CO3;
            }
            k2CO.cation = FW.K;
            k2CO.anion = FW.CO3;
            k2CO.sum = 2.0 * k2CO.cation + k2CO.anion;
            k2CO.ppm = k2CO.mol * k2CO.sum * 1000.0;
            k2CO.beta = k2CO.ppm * k2CO.f;
            k2CO.NH4 = na2CO.NH4;
            k2CO.Na = na2CO.Na;
            // Potassium drops by twice mol, written here as 2.0 × mol rather than mol × 2.0, with
            // the same result.
            k2CO.K = na2CO.K - 2.0 * k2CO.mol;
            k2CO.Mg = na2CO.Mg;
            k2CO.Ca = na2CO.Ca;
            k2CO.Sr = na2CO.Sr;
            k2CO.Ba = na2CO.Ba;
            k2CO.F = na2CO.F;
            k2CO.Cl = na2CO.Cl;
            k2CO.SO4 = na2CO.SO4;
            k2CO.NO3 = na2CO.NO3;
            k2CO.Br = na2CO.Br;
            k2CO.CO3 = na2CO.CO3 - k2CO.mol;
            k2CO.HCO3 = na2CO.HCO3;
            k2CO.B = na2CO.B;
            // Sodium, potassium and ammonium boron salts are 1:1, so mol is just the smaller of
            // the cation and the remaining B, with no halving.
            naBOH.f = 0.88;
            if (k2CO.Na < k2CO.B) {
                naBOH.mol = k2CO.Na;
            } else {
                naBOH.mol = k2CO.B;
            }
            naBOH.cation = FW.Na;
            naBOH.anion = FW.B;
            // With one cation and one anion per formula, sum adds the two FW weights once each.
            naBOH.sum = naBOH.cation + naBOH.anion;
            naBOH.ppm = naBOH.mol * naBOH.sum * 1000.0;
            naBOH.beta = naBOH.ppm * naBOH.f;
            naBOH.NH4 = k2CO.NH4;
            naBOH.Na = k2CO.Na - naBOH.mol;
            naBOH.K = k2CO.K;
            naBOH.Mg = k2CO.Mg;
            naBOH.Ca = k2CO.Ca;
            naBOH.Sr = k2CO.Sr;
            naBOH.Ba = k2CO.Ba;
            naBOH.F = k2CO.F;
            naBOH.Cl = k2CO.Cl;
            naBOH.SO4 = k2CO.SO4;
            naBOH.NO3 = k2CO.NO3;
            naBOH.Br = k2CO.Br;
            naBOH.CO3 = k2CO.CO3;
            naBOH.HCO3 = k2CO.HCO3;
            naBOH.B = k2CO.B - naBOH.mol;
            // Potassium pairs with the boron sodium left.
            kBOH.f = 0.89;
            if (naBOH.K < naBOH.B) {
                kBOH.mol = naBOH.K;
            } else {
                kBOH.mol = naBOH.B;
            }
            kBOH.cation = FW.K;
            kBOH.anion = FW.B;
            kBOH.sum = kBOH.cation + kBOH.anion;
            kBOH.ppm = kBOH.mol * kBOH.sum * 1000.0;
            kBOH.beta = kBOH.ppm * kBOH.f;
            kBOH.NH4 = naBOH.NH4;
            kBOH.Na = naBOH.Na;
            kBOH.K = naBOH.K - kBOH.mol;
            kBOH.Mg = naBOH.Mg;
            kBOH.Ca = naBOH.Ca;
            kBOH.Sr = naBOH.Sr;
            kBOH.Ba = naBOH.Ba;
            kBOH.F = naBOH.F;
            kBOH.Cl = naBOH.Cl;
            kBOH.SO4 = naBOH.SO4;
            kBOH.NO3 = naBOH.NO3;
            kBOH.Br = naBOH.Br;
            kBOH.CO3 = naBOH.CO3;
            kBOH.HCO3 = naBOH.HCO3;
            kBOH.B = naBOH.B - kBOH.mol;
            // Ammonium takes the last boron. Any boron still left after this step stays unpaired.
            nH4BOH.f = 0.97;
            if (kBOH.NH4 < kBOH.B) {
                nH4BOH.mol = kBOH.NH4;
            } else {
                nH4BOH.mol = kBOH.B;
            }
            nH4BOH.cation = FW.NH4;
            nH4BOH.anion = FW.B;
            nH4BOH.sum = nH4BOH.cation + nH4BOH.anion;
            nH4BOH.ppm = nH4BOH.mol * nH4BOH.sum * 1000.0;
            nH4BOH.beta = nH4BOH.ppm * nH4BOH.f;
            nH4BOH.NH4 = kBOH.NH4 - nH4BOH.mol;
            nH4BOH.Na = kBOH.Na;
            nH4BOH.K = kBOH.K;
            nH4BOH.Mg = kBOH.Mg;
            nH4BOH.Ca = kBOH.Ca;
            nH4BOH.Sr = kBOH.Sr;
            nH4BOH.Ba = kBOH.Ba;
            nH4BOH.F = kBOH.F;
            nH4BOH.Cl = kBOH.Cl;
            nH4BOH.SO4 = kBOH.SO4;
            nH4BOH.NO3 = kBOH.NO3;
            nH4BOH.Br = kBOH.Br;
            nH4BOH.CO3 = kBOH.CO3;
            nH4BOH.HCO3 = kBOH.HCO3;
            nH4BOH.B = kBOH.B - nH4BOH.mol;
            // Sodium chloride pairs 1:1 from the chloride the divalent chlorides left. Its factor
            // of 1.0 means its beta equals its ppm.
            naCl.f = 1.0;
            if (nH4BOH.Na < nH4BOH.Cl) {
                naCl.mol = nH4BOH.Na;
            } else {
                naCl.mol = nH4BOH.Cl;
            }
            naCl.cation = FW.Na;
            naCl.anion = FW.Cl;
            naCl.sum = naCl.cation + naCl.anion;
            naCl.ppm = naCl.mol * naCl.sum * 1000.0;
            naCl.beta = naCl.ppm * naCl.f;
            naCl.NH4 = nH4BOH.NH4;
            naCl.Na = nH4BOH.Na - naCl.mol;
            naCl.K = nH4BOH.K;
            naCl.Mg = nH4BOH.Mg;
            naCl.Ca = nH4BOH.Ca;
            naCl.Sr = nH4BOH.Sr;
            naCl.Ba = nH4BOH.Ba;
            naCl.F = nH4BOH.F;
            naCl.Cl = nH4BOH.Cl - naCl.mol;
            naCl.SO4 = nH4BOH.SO4;
            naCl.NO3 = nH4BOH.NO3;
            naCl.Br = nH4BOH.Br;
            naCl.CO3 = nH4BOH.CO3;
            naCl.HCO3 = nH4BOH.HCO3;
            naCl.B = nH4BOH.B;
            // Ammonium carbonate runs after sodium chloride but uses carbonate, so its only link
            // to the NaCl step is the profile copy. It takes two NH4 per CO3 from what sodium and
            // potassium carbonate left.
            nH42CO.f = 1.06360472339895;
            if (naCl.NH4 / 2.0 < naCl.CO3) {
                nH42CO.mol = naCl.NH4 / 2.0;
            } else {
                nH42CO.mol = naCl.CO3;
            }
            nH42CO.cation = FW.NH4;
            nH42CO.anion = FW.CO3;
            nH42CO.sum = 2.0 * nH42CO.cation + nH42CO.anion;
            nH42CO.ppm = nH42CO.mol * nH42CO.sum * 1000.0;
            nH42CO.beta = nH42CO.ppm * nH42CO.f;
            // Ammonium drops by twice mol. NH4Cl, NH4HCO3, NH4F and NH4NO3 then pair from this
            // reduced amount.
            nH42CO.NH4 = naCl.NH4 - nH42CO.mol * 2.0;
            nH42CO.Na = naCl.Na;
            nH42CO.K = naCl.K;
            nH42CO.Mg = naCl.Mg;
            nH42CO.Ca = naCl.Ca;
            nH42CO.Sr = naCl.Sr;
            nH42CO.Ba = naCl.Ba;
            nH42CO.F = naCl.F;
            nH42CO.Cl = naCl.Cl;
            nH42CO.SO4 = naCl.SO4;
            nH42CO.NO3 = naCl.NO3;
            nH42CO.Br = naCl.Br;
            nH42CO.CO3 = naCl.CO3 - nH42CO.mol;
            nH42CO.HCO3 = naCl.HCO3;
            nH42CO.B = naCl.B;
            // Sodium bicarbonate is 1:1 and uses the bicarbonate left after the divalent
            // bicarbonates.
            naHCO.f = 1.06727034301297;
            if (nH42CO.Na < nH42CO.HCO3) {
                naHCO.mol = nH42CO.Na;
            } else {
                naHCO.mol = nH42CO.HCO3;
            }
            naHCO.cation = FW.Na;
            naHCO.anion = FW.HCO3;
            naHCO.sum = naHCO.cation + naHCO.anion;
            naHCO.ppm = naHCO.mol * naHCO.sum * 1000.0;
            naHCO.beta = naHCO.ppm * naHCO.f;
            naHCO.NH4 = nH42CO.NH4;
            naHCO.Na = nH42CO.Na - naHCO.mol;
            naHCO.K = nH42CO.K;
            naHCO.Mg = nH42CO.Mg;
            naHCO.Ca = nH42CO.Ca;
            naHCO.Sr = nH42CO.Sr;
            naHCO.Ba = nH42CO.Ba;
            naHCO.F = nH42CO.F;
            naHCO.Cl = nH42CO.Cl;
            naHCO.SO4 = nH42CO.SO4;
            naHCO.NO3 = nH42CO.NO3;
            naHCO.Br = nH42CO.Br;
            naHCO.CO3 = nH42CO.CO3;
            naHCO.HCO3 = nH42CO.HCO3 - naHCO.mol;
            naHCO.B = nH42CO.B;
            // Sodium fluoride is 1:1 with the fluoride left after the divalent fluorides.
            naF.f = 1.0860006466214;
            if (naHCO.Na < naHCO.F) {
                naF.mol = naHCO.Na;
            } else {
                naF.mol = naHCO.F;
            }
            naF.cation = FW.Na;
            naF.anion = FW.F;
            naF.sum = naF.cation + naF.anion;
            naF.ppm = naF.mol * naF.sum * 1000.0;
            naF.beta = naF.ppm * naF.f;
            naF.NH4 = naHCO.NH4;
            naF.Na = naHCO.Na - naF.mol;
            naF.K = naHCO.K;
            naF.Mg = naHCO.Mg;
            naF.Ca = naHCO.Ca;
            naF.Sr = naHCO.Sr;
            naF.Ba = naHCO.Ba;
            naF.F = naHCO.F - naF.mol;
            naF.Cl = naHCO.Cl;
            naF.SO4 = naHCO.SO4;
            naF.NO3 = naHCO.NO3;
            naF.Br = naHCO.Br;
            naF.CO3 = naHCO.CO3;
            naF.HCO3 = naHCO.HCO3;
            naF.B = naHCO.B;
            // Potassium chloride is 1:1 with the chloride left after NaCl.
            kCl.f = 1.15308830414197;
            if (naF.K < naF.Cl) {
                kCl.mol = naF.K;
            } else {
                kCl.mol = naF.Cl;
            }
            kCl.cation = FW.K;
            kCl.anion = FW.Cl;
            kCl.sum = kCl.cation + kCl.anion;
            kCl.ppm = kCl.mol * kCl.sum * 1000.0;
            kCl.beta = kCl.ppm * kCl.f;
            // The NaF step changed only Na and F, so fields read from naHCO here match naF. Na and
            // F come from naF so that its reductions carry forward.
            kCl.NH4 = naHCO.NH4;
            kCl.Na = naF.Na;
            kCl.K = naHCO.K - kCl.mol;
            kCl.Mg = naHCO.Mg;
            kCl.Ca = naHCO.Ca;
            kCl.Sr = naHCO.Sr;
            kCl.Ba = naHCO.Ba;
            kCl.F = naF.F;
            kCl.Cl = naHCO.Cl - kCl.mol;
            kCl.SO4 = naHCO.SO4;
            kCl.NO3 = naHCO.NO3;
            kCl.Br = naHCO.Br;
            kCl.CO3 = naHCO.CO3;
            kCl.HCO3 = naHCO.HCO3;
            kCl.B = naHCO.B;
            // Potassium bicarbonate pairs with the bicarbonate sodium left.
            kHCO.f = 1.23129215110378;
            if (kCl.K < kCl.HCO3) {
                kHCO.mol = kCl.K;
            } else {
                kHCO.mol = kCl.HCO3;
            }
            kHCO.cation = FW.K;
            kHCO.anion = FW.HCO3;
            kHCO.sum = kHCO.cation + kHCO.anion;
            kHCO.ppm = kHCO.mol * kHCO.sum * 1000.0;
            kHCO.beta = kHCO.ppm * kHCO.f;
            kHCO.NH4 = kCl.NH4;
            kHCO.Na = kCl.Na;
            kHCO.K = kCl.K - kHCO.mol;
            kHCO.Mg = kCl.Mg;
            kHCO.Ca = kCl.Ca;
            kHCO.Sr = kCl.Sr;
            kHCO.Ba = kCl.Ba;
            kHCO.F = kCl.F;
            kHCO.Cl = kCl.Cl;
            kHCO.SO4 = kCl.SO4;
            kHCO.NO3 = kCl.NO3;
            kHCO.Br = kCl.Br;
            kHCO.CO3 = kCl.CO3;
            kHCO.HCO3 = kCl.HCO3 - kHCO.mol;
            kHCO.B = kCl.B;
            // Potassium fluoride pairs with the fluoride sodium left.
            kF.f = 1.26923353227101;
            if (kHCO.K < kHCO.F) {
                kF.mol = kHCO.K;
            } else {
                kF.mol = kHCO.F;
            }
            kF.cation = FW.K;
            kF.anion = FW.F;
            kF.sum = kF.cation + kF.anion;
            kF.ppm = kF.mol * kF.sum * 1000.0;
            kF.beta = kF.ppm * kF.f;
            kF.NH4 = kHCO.NH4;
            kF.Na = kHCO.Na;
            kF.K = kHCO.K - kF.mol;
            kF.Mg = kHCO.Mg;
            kF.Ca = kHCO.Ca;
            kF.Sr = kHCO.Sr;
            kF.Ba = kHCO.Ba;
            kF.F = kHCO.F - kF.mol;
            kF.Cl = kHCO.Cl;
            kF.SO4 = kHCO.SO4;
            kF.NO3 = kHCO.NO3;
            kF.Br = kHCO.Br;
            kF.CO3 = kHCO.CO3;
            kF.HCO3 = kHCO.HCO3;
            kF.B = kHCO.B;
            // Ammonium chloride takes the chloride left after sodium and potassium.
            nH4Cl.f = 1.31322297229349;
            if (kF.NH4 < kF.Cl) {
                nH4Cl.mol = kF.NH4;
            } else {
                nH4Cl.mol = kF.Cl;
            }
            nH4Cl.cation = FW.NH4;
            nH4Cl.anion = FW.Cl;
            nH4Cl.sum = nH4Cl.cation + nH4Cl.anion;
            nH4Cl.ppm = nH4Cl.mol * nH4Cl.sum * 1000.0;
            nH4Cl.beta = nH4Cl.ppm * nH4Cl.f;
            nH4Cl.NH4 = kF.NH4 - nH4Cl.mol;
            nH4Cl.Na = kF.Na;
            nH4Cl.K = kF.K;
            nH4Cl.Mg = kF.Mg;
            nH4Cl.Ca = kF.Ca;
            nH4Cl.Sr = kF.Sr;
            nH4Cl.Ba = kF.Ba;
            nH4Cl.F = kF.F;
            nH4Cl.Cl = kF.Cl - nH4Cl.mol;
            nH4Cl.SO4 = kF.SO4;
            nH4Cl.NO3 = kF.NO3;
            nH4Cl.Br = kF.Br;
            nH4Cl.CO3 = kF.CO3;
            nH4Cl.HCO3 = kF.HCO3;
            nH4Cl.B = kF.B;
            // Ammonium bicarbonate takes the bicarbonate left after sodium and potassium.
            nH4HCO.f = 1.40246169853801;
            if (nH4Cl.NH4 < nH4Cl.HCO3) {
                nH4HCO.mol = nH4Cl.NH4;
            } else {
                nH4HCO.mol = nH4Cl.HCO3;
            }
            nH4HCO.cation = FW.NH4;
            nH4HCO.anion = FW.HCO3;
            nH4HCO.sum = nH4HCO.cation + nH4HCO.anion;
            nH4HCO.ppm = nH4HCO.mol * nH4HCO.sum * 1000.0;
            nH4HCO.beta = nH4HCO.ppm * nH4HCO.f;
            nH4HCO.NH4 = nH4Cl.NH4 - nH4HCO.mol;
            nH4HCO.Na = nH4Cl.Na;
            nH4HCO.K = nH4Cl.K;
            nH4HCO.Mg = nH4Cl.Mg;
            nH4HCO.Ca = nH4Cl.Ca;
            nH4HCO.Sr = nH4Cl.Sr;
            nH4HCO.Ba = nH4Cl.Ba;
            nH4HCO.F = nH4Cl.F;
            nH4HCO.Cl = nH4Cl.Cl;
            nH4HCO.SO4 = nH4Cl.SO4;
            nH4HCO.NO3 = nH4Cl.NO3;
            nH4HCO.Br = nH4Cl.Br;
            nH4HCO.CO3 = nH4Cl.CO3;
            nH4HCO.HCO3 = nH4Cl.HCO3 - nH4HCO.mol;
            nH4HCO.B = nH4Cl.B;
            // Ammonium fluoride takes the fluoride left after sodium and potassium.
            nH4F.f = 1.463211413434;
            if (nH4HCO.NH4 < nH4HCO.F) {
                nH4F.mol = nH4HCO.NH4;
            } else {
                nH4F.mol = nH4HCO.F;
            }
            nH4F.cation = FW.NH4;
            nH4F.anion = FW.F;
            nH4F.sum = nH4F.cation + nH4F.anion;
            nH4F.ppm = nH4F.mol * nH4F.sum * 1000.0;
            nH4F.beta = nH4F.ppm * nH4F.f;
            nH4F.NH4 = nH4HCO.NH4 - nH4F.mol;
            nH4F.Na = nH4HCO.Na;
            nH4F.K = nH4HCO.K;
            nH4F.Mg = nH4HCO.Mg;
            nH4F.Ca = nH4HCO.Ca;
            nH4F.Sr = nH4HCO.Sr;
            nH4F.Ba = nH4HCO.Ba;
            nH4F.F = nH4HCO.F - nH4F.mol;
            nH4F.Cl = nH4HCO.Cl;
            nH4F.SO4 = nH4HCO.SO4;
            nH4F.NO3 = nH4HCO.NO3;
            nH4F.Br = nH4HCO.Br;
            nH4F.CO3 = nH4HCO.CO3;
            nH4F.HCO3 = nH4HCO.HCO3;
            nH4F.B = nH4HCO.B;
            // Sodium nitrate is 1:1 with the nitrate the divalent nitrates left.
            naNO.f = 3.45877788554801;
            if (nH4F.Na < nH4F.NO3) {
                naNO.mol = nH4F.Na;
            } else {
                naNO.mol = nH4F.NO3;
            }
            naNO.cation = FW.Na;
            naNO.anion = FW.NO3;
            naNO.sum = naNO.cation + naNO.anion;
            naNO.ppm = naNO.mol * naNO.sum * 1000.0;
            naNO.beta = naNO.ppm * naNO.f;
            naNO.NH4 = nH4F.NH4;
            naNO.Na = nH4F.Na - naNO.mol;
            naNO.K = nH4F.K;
            naNO.Mg = nH4F.Mg;
            naNO.Ca = nH4F.Ca;
            naNO.Sr = nH4F.Sr;
            naNO.Ba = nH4F.Ba;
            naNO.F = nH4F.F;
            naNO.Cl = nH4F.Cl;
            naNO.SO4 = nH4F.SO4;
            naNO.NO3 = nH4F.NO3 - naNO.mol;
            naNO.Br = nH4F.Br;
            naNO.CO3 = nH4F.CO3;
            naNO.HCO3 = nH4F.HCO3;
            naNO.B = nH4F.B;
            // Potassium nitrate takes the nitrate that sodium left.
            kNO.f = 6.95274609500442;
            if (naNO.K < naNO.NO3) {
                kNO.mol = naNO.K;
            } else {
                kNO.mol = naNO.NO3;
            }
            kNO.cation = FW.K;
            kNO.anion = FW.NO3;
            kNO.sum = kNO.cation + kNO.anion;
            kNO.ppm = kNO.mol * kNO.sum * 1000.0;
            kNO.beta = kNO.ppm * kNO.f;
            kNO.NH4 = naNO.NH4;
            kNO.Na = naNO.Na;
            kNO.K = naNO.K - kNO.mol;
            kNO.Mg = naNO.Mg;
            kNO.Ca = naNO.Ca;
            kNO.Sr = naNO.Sr;
            kNO.Ba = naNO.Ba;
            kNO.F = naNO.F;
            kNO.Cl = naNO.Cl;
            kNO.SO4 = naNO.SO4;
            kNO.NO3 = naNO.NO3 - kNO.mol;
            kNO.Br = naNO.Br;
            kNO.CO3 = naNO.CO3;
            kNO.HCO3 = naNO.HCO3;
            kNO.B = naNO.B;
            // Ammonium nitrate is the last step. No later code reads the remaining profile in this
            // record.
            nH4NO.f = 8.27;
            if (kNO.NH4 < kNO.NO3) {
                nH4NO.mol = kNO.NH4;
            } else {
                nH4NO.mol = kNO.NO3;
            }
            nH4NO.cation = FW.NH4;
            nH4NO.anion = FW.NO3;
            nH4NO.sum = nH4NO.cation + nH4NO.anion;
            nH4NO.ppm = nH4NO.mol * nH4NO.sum * 1000.0;
            nH4NO.beta = nH4NO.ppm * nH4NO.f;
            nH4NO.NH4 = kNO.NH4 - nH4NO.mol;
            nH4NO.K = kNO.K;
            nH4NO.Mg = kNO.Mg;
            nH4NO.Ca = kNO.Ca;
            nH4NO.Sr = kNO.Sr;
            nH4NO.Ba = kNO.Ba;
            nH4NO.F = kNO.F;
            nH4NO.Cl = kNO.Cl;
            nH4NO.SO4 = kNO.SO4;
            nH4NO.NO3 = kNO.NO3 - nH4NO.mol;
            nH4NO.Br = kNO.Br;
            nH4NO.CO3 = kNO.CO3;
            nH4NO.HCO3 = kNO.HCO3;
            nH4NO.B = kNO.B;
            // Each IonPass entry is the f-weighted amount of that ion placed in salts, divided by
            // its starting amount in m. Terms double where the formula holds two of the ion.
            // Example: m.NH4 0.01, (NH4)2SO4 mol 0.002 and NH4Cl mol 0.006, with the rest zero,
            // give (0.002 × 0.1751 × 2 + 0.006 × 1.3132) / 0.01 ≈ 0.858.
            IonPass.NH4 = (((nH42SO.mol * nH42SO.f * 2.0) + (nH42CO.mol * nH42CO.f * 2.0) + (nH4Cl.mol * nH4Cl.f) + (nH4HCO.mol * nH4HCO.f) + (nH4F.mol * nH4F.f) + (nH4NO.mol * nH4NO.f) + (nH4BOH.mol * nH4BOH.f)) / m.NH4);
            // Sodium sulfate and sodium carbonate count two sodium per formula; every other sodium
            // salt counts one.
            IonPass.Na = (((na2SO.mol * na2SO.f * 2.0) + (na2CO.mol * na2CO.f * 2.0) + (naBOH.mol * naBOH.f) + (naCl.mol * naCl.f) + (naHCO.mol * naHCO.f) + (naF.mol * naF.f) + (naNO.mol * naNO.f)) / m.Na);
            IonPass.K = (((k2SO.mol * k2SO.f * 2.0) + (k2CO.mol * k2CO.f * 2.0) + (kBOH.mol * kBOH.f) + (kCl.mol * kCl.f) + (kHCO.mol * kHCO.f) + (kF.mol * kF.f) + (kNO.mol * kNO.f)) / m.K);
            // Each divalent cation appears once per formula in all of its salts, so none of its
            // terms doubles.
            IonPass.Mg = (((mgSo.mol * mgSo.f) + (mgCo.mol * mgCo.f) + (mgBOH42.mol * mgBOH42.f) + (mgCl.mol * mgCl.f) + (mgF.mol * mgF.f) + (mgHCO.mol * mgHCO.f) + (mgNO.mol * mgNO.f)) / m.Mg);
            IonPass.Ca = (((caSo.mol * caSo.f) + (caCo.mol * caCo.f) + (caBOH42.mol * caBOH42.f) + (caCl.mol * caCl.f) + (caF.mol * caF.f) + (caHCO.mol * caHCO.f) + (caNO.mol * caNO.f)) / m.Ca);
            IonPass.Sr = (((srSo.mol * srSo.f) + (srCo.mol * srCo.f) + (srBOH42.mol * srBOH42.f) + (srCl.mol * srCl.f) + (srF.mol * srF.f) + (srHCO.mol * srHCO.f) + (srNO.mol * srNO.f)) / m.Sr);
            IonPass.Ba = (((baSo.mol * baSo.f) + (baCo.mol * baCo.f) + (baBOH42.mol * baBOH42.f) + (baCl.mol * baCl.f) + (baF.mol * baF.f) + (baHCO.mol * baHCO.f) + (baNO.mol * baNO.f)) / m.Ba);
            // The divalent fluorides hold two fluoride per formula, so their terms double, while
            // NaF, KF and NH4F count once.
            IonPass.F = (((baF.mol * baF.f * 2.0) + (caF.mol * caF.f * 2.0) + (srF.mol * srF.f * 2.0) + (mgF.mol * mgF.f * 2.0) + (naF.mol * naF.f) + (kF.mol * kF.f) + (nH4F.mol * nH4F.f)) / m.F);
            // Chloride doubles for the four divalent chlorides, following the same rule.
            IonPass.Cl = (((baCl.mol * baCl.f * 2.0) + (srCl.mol * srCl.f * 2.0) + (caCl.mol * caCl.f * 2.0) + (mgCl.mol * mgCl.f * 2.0) + (naCl.mol * naCl.f) + (kCl.mol * kCl.f) + (nH4Cl.mol * nH4Cl.f)) / m.Cl);
            // Every sulfate salt holds one sulfate per formula, so none of these terms doubles.
            IonPass.SO4 = (((baSo.mol * baSo.f) + (srSo.mol * srSo.f) + (caSo.mol * caSo.f) + (mgSo.mol * mgSo.f) + (na2SO.mol * na2SO.f) + (k2SO.mol * k2SO.f) + (nH42SO.mol * nH42SO.f)) / m.SO4);
            IonPass.NO3 = (((baNO.mol * baNO.f * 2.0) + (caNO.mol * caNO.f * 2.0) + (srNO.mol * srNO.f * 2.0) + (mgNO.mol * mgNO.f * 2.0) + (naNO.mol * naNO.f) + (kNO.mol * kNO.f) + (nH4NO.mol * nH4NO.f)) / m.NO3);
            // Every carbonate salt holds one carbonate per formula, so none of these terms
            // doubles.
            IonPass.CO3 = (((baCo.mol * baCo.f) + (caCo.mol * caCo.f) + (srCo.mol * srCo.f) + (mgCo.mol * mgCo.f) + (na2CO.mol * na2CO.f) + (k2CO.mol * k2CO.f) + (nH42CO.mol * nH42CO.f)) / m.CO3);
            // Bicarbonate doubles for the four divalent bicarbonates and counts once for the
            // ammonium, potassium and sodium bicarbonates.
            IonPass.HCO3 = (((baHCO.mol * baHCO.f * 2.0) + (caHCO.mol * caHCO.f * 2.0) + (srHCO.mol * srHCO.f * 2.0) + (mgHCO.mol * mgHCO.f * 2.0) + (nH4HCO.mol * nH4HCO.f) + (kHCO.mol * kHCO.f) + (naHCO.mol * naHCO.f)) / m.HCO3);
            // Boron doubles for the four divalent boron salts and counts once for the 1:1 sodium,
            // potassium and ammonium boron salts.
            IonPass.B = (((baBOH42.mol * baBOH42.f * 2.0) + (srBOH42.mol * srBOH42.f * 2.0) + (caBOH42.mol * caBOH42.f * 2.0) + (mgBOH42.mol * mgBOH42.f * 2.0) + (naBOH.mol * naBOH.f) + (kBOH.mol * kBOH.f) + (nH4BOH.mol * nH4BOH.f)) / m.B);
            // This is the total ppm over all 49 salt records, the denominator of the Beta mean.
            double num6 = baSo.ppm + srSo.ppm + caSo.ppm + mgSo.ppm + baCo.ppm + caCo.ppm + srCo.ppm + mgCo.ppm + na2SO.ppm + k2SO.ppm + nH42SO.ppm + baBOH42.ppm + srBOH42.ppm + caBOH42.ppm + mgBOH42.ppm + baCl.ppm + srCl.ppm + caCl.ppm + mgCl.ppm + baF.ppm + caF.ppm + srF.ppm + mgF.ppm + baHCO.ppm + caHCO.ppm + srHCO.ppm + mgHCO.ppm + baNO.ppm + caNO.ppm + srNO.ppm + mgNO.ppm + na2CO.ppm + k2CO.ppm + naBOH.ppm + kBOH.ppm + nH4BOH.ppm + naCl.ppm + nH42CO.ppm + naHCO.ppm + naF.ppm + kCl.ppm + kHCO.ppm + kF.ppm + nH4Cl.ppm + nH4HCO.ppm + nH4F.ppm + naNO.ppm + kNO.ppm + nH4NO.ppm;
            // This is the total beta over the same 49 records, each one being that salt's ppm
            // times its f.
            double num7 = baSo.beta + srSo.beta + caSo.beta + mgSo.beta + baCo.beta + caCo.beta + srCo.beta + mgCo.beta + na2SO.beta + k2SO.beta + nH42SO.beta + baBOH42.beta + srBOH42.beta + caBOH42.beta + mgBOH42.beta + baCl.beta + srCl.beta + caCl.beta + mgCl.beta + baF.beta + caF.beta + srF.beta + mgF.beta + baHCO.beta + caHCO.beta + srHCO.beta + mgHCO.beta + baNO.beta + caNO.beta + srNO.beta + mgNO.beta + na2CO.beta + k2CO.beta + naBOH.beta + kBOH.beta + nH4BOH.beta + naCl.beta + nH42CO.beta + naHCO.beta + naF.beta + kCl.beta + kHCO.beta + kF.beta + nH4Cl.beta + nH4HCO.beta + nH4F.beta + naNO.beta + kNO.beta + nH4NO.beta;
            // Beta is the ppm-weighted mean of f. Example: two salts at ppm 100 with f 1.0 and ppm
            // 300 with f 0.5 give (100 + 150) / 400 = 0.625. If nothing was paired, num6 is 0 and
            // the result is NaN.
            Beta = num7 / num6;
            // This is an exact double comparison: only an ion of exactly 2.0 keeps the computed
            // value, and any other value sets Beta to 1.0. So a NaN from an empty pairing survives
            // only when ion is 2.0.
            Beta = ((ion == 2.0) ? Beta : 1.0);
            // Every IonPass entry written above goes through SetMinusToZero. Beta is already fixed
            // at this point, so these calls do not affect it.
            IonPass.NH4 = SetMinusToZero(IonPass.NH4);
            IonPass.Na = SetMinusToZero(IonPass.Na);
            IonPass.K = SetMinusToZero(IonPass.K);
            IonPass.Mg = SetMinusToZero(IonPass.Mg);
            IonPass.Ca = SetMinusToZero(IonPass.Ca);
            IonPass.Sr = SetMinusToZero(IonPass.Sr);
            IonPass.Ba = SetMinusToZero(IonPass.Ba);
            IonPass.F = SetMinusToZero(IonPass.F);
            IonPass.Cl = SetMinusToZero(IonPass.Cl);
            IonPass.SO4 = SetMinusToZero(IonPass.SO4);
            IonPass.NO3 = SetMinusToZero(IonPass.NO3);
            IonPass.CO3 = SetMinusToZero(IonPass.CO3);
            IonPass.HCO3 = SetMinusToZero(IonPass.HCO3);
            IonPass.B = SetMinusToZero(IonPass.B);
        }
    }
}
