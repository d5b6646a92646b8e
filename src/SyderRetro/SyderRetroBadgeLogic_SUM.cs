/*
 * Level-end score badges. Each badge reads one stat of the finished level through
 * SyderRetroStats.Self.GetLevelStat, and its Check returns whether the badge applies. SUM badges
 * return the score passed to Compute plus a fixed bonus. MUL badges leave that score alone and
 * fold their factor into the shared static SyderRetroBadgeLogic.LASTMUL instead. Most stats come
 * in three tiers: L1 and L2 cover half-open ranges and L3 is open-ended, so for any one value at
 * most one tier of a family passes, and values below L1 earn nothing. For example, 15 player hits
 * gives the 250 bonus, 25 gives 500, 40 gives 1000 and 9 gives none.
 */
namespace SyderRetro
{
    /// <summary>
    /// Additive badge: subclasses supply the bonus through GetValueToSum.
    /// </summary>
    public class SyderRetroBadgeLogic_SUM : SyderRetroBadgeLogic
    {
        /// <summary>
        /// Adds the bonus to the incoming score; for example, 1200 with a 250 bonus returns 1450.
        /// The result depends only on val and the bonus, so additive badges can be applied in any
        /// order and give the same total.
        /// </summary>
        public override float Compute(float val)
        {
            return val + GetValueToSum();
        }
    }

    /// <summary>
    /// Multiplicative badge: it contributes to the shared LASTMUL product and never changes the
    /// score passed through Compute.
    /// </summary>
    public class SyderRetroBadgeLogic_MUL : SyderRetroBadgeLogic
    {
        public override float Compute(float val)
        {
            // Multiplication is commutative, so the final LASTMUL does not depend on the order in
            // which these badges run. For example, if LASTMUL is 2, applying 1.25 and then 1.1
            // leaves it at 2.75 either way.
            SyderRetroBadgeLogic.LASTMUL *= GetValueToMul();
            // The score is returned untouched; the multiplier acts only through LASTMUL.
            return val;
        }
    }

    public class Badge_DodgyDancer : SyderRetroBadgeLogic_MUL
    {
        /// <summary>
        /// Needs exactly zero for both hit stats and a won level. WIN is set by the win or lose
        /// outro state just before badges are processed, so on a loss this badge never passes.
        /// </summary>
        public override bool Check()
        {
            return (SyderRetroStats.Self.GetLevelStat("PlayerHitsCount").floatValue == 0 &&
                    SyderRetroStats.Self.GetLevelStat("PlayerBodyHits").floatValue == 0 &&
                    SyderRetroBadgeLogic.WIN);
        }

        /// <summary>
        /// A 1.25 factor applied to LASTMUL.
        /// </summary>
        public override float GetValueToMul()
        {
            return 1.25f;
        }
    }

    public class Badge_ArcadeMaster : SyderRetroBadgeLogic_MUL
    {
        public override bool Check()
        {
            // Passes for any positive RetroStyle value; zero or negative fails.
            return (SyderRetroStats.Self.GetLevelStat("RetroStyle").floatValue > 0);
        }

        public override float GetValueToMul()
        {
            // A 1.1 factor applied to LASTMUL.
            return 1.1f;
        }
    }

    /// <summary>
    /// Hit-count tiers: L1 covers 10 to 19.99, L2 covers 20 to 29.99 and L3 covers 30 and up.
    /// </summary>
    public class Badge_Resilient_L1 : SyderRetroBadgeLogic_SUM
    {
        public override bool Check()
        {
            float val = SyderRetroStats.Self.GetLevelStat("PlayerHitsCount").floatValue;
            // The upper bound is exclusive, so exactly 20 falls to L2 and not here.
            return (val >= 10 && val < 20);
        }

        public override float GetValueToSum()
        {
            return 250f;
        }
    }

    public class Badge_Resilient_L2 : SyderRetroBadgeLogic_SUM
    {
        public override bool Check()
        {
            float val = SyderRetroStats.Self.GetLevelStat("PlayerHitsCount").floatValue;
            return (val >= 20f && val < 30f);
        }

        public override float GetValueToSum()
        {
            return 500f;
        }
    }

    /// <summary>
    /// L3 has no upper bound, which closes the tier chain above L2's exclusive limit of 30.
    /// </summary>
    public class Badge_Resilient_L3 : SyderRetroBadgeLogic_SUM
    {
        public override bool Check()
        {
            float val = SyderRetroStats.Self.GetLevelStat("PlayerHitsCount").floatValue;
            return (val >= 30f);
        }

        public override float GetValueToSum()
        {
            return 1000f;
        }
    }

    /// <summary>
    /// Max kill multiplier tiers: 5 to under 10, 10 to under 20, and 20 and up.
    /// </summary>
    public class Badge_ComboMaster_L1 : SyderRetroBadgeLogic_SUM
    {
        public override bool Check()
        {
            float val = SyderRetroStats.Self.GetLevelStat("PlayerMaxKillMultiplier").floatValue;
            return (val >= 5f && val < 10f);
        }

        public override float GetValueToSum()
        {
            return 250f;
        }
    }

    public class Badge_ComboMaster_L2 : SyderRetroBadgeLogic_SUM
    {
        public override bool Check()
        {
            float val = SyderRetroStats.Self.GetLevelStat("PlayerMaxKillMultiplier").floatValue;
            return (val >= 10f && val < 20f);
        }

        public override float GetValueToSum()
        {
            return 500f;
        }
    }

    public class Badge_ComboMaster_L3 : SyderRetroBadgeLogic_SUM
    {
        public override bool Check()
        {
            float val = SyderRetroStats.Self.GetLevelStat("PlayerMaxKillMultiplier").floatValue;
            return (val >= 20f);
        }

        public override float GetValueToSum()
        {
            return 1000f;
        }
    }

    /// <summary>
    /// Kill tiers: 100 to under 200, 200 to under 300, and 300 and up; 99 kills earns nothing.
    /// </summary>
    public class Badge_Killer_L1 : SyderRetroBadgeLogic_SUM
    {
        public override bool Check()
        {
            float val = SyderRetroStats.Self.GetLevelStat("PlayerKills").floatValue;
            return (val >= 100f && val < 200f);
        }

        public override float GetValueToSum()
        {
            return 250f;
        }
    }

    public class Badge_Killer_L2 : SyderRetroBadgeLogic_SUM
    {
        public override bool Check()
        {
            float val = SyderRetroStats.Self.GetLevelStat("PlayerKills").floatValue;
            return (val >= 200f && val < 300f);
        }

        public override float GetValueToSum()
        {
            return 500f;
        }
    }

    public class Badge_Killer_L3 : SyderRetroBadgeLogic_SUM
    {
        public override bool Check()
        {
            float val = SyderRetroStats.Self.GetLevelStat("PlayerKills").floatValue;
            return (val >= 300f);
        }

        public override float GetValueToSum()
        {
            return 1000f;
        }
    }

    /// <summary>
    /// Absorbed bullet tiers: 20 to under 40, 40 to under 60, and 60 and up.
    /// </summary>
    public class Badge_Absorber_L1 : SyderRetroBadgeLogic_SUM
    {
        public override bool Check()
        {
            float val = SyderRetroStats.Self.GetLevelStat("PlayerAbsorbedBullets").floatValue;
            return (val >= 20f && val < 40f);
        }

        public override float GetValueToSum()
        {
            return 250f;
        }
    }

    public class Badge_Absorber_L2 : SyderRetroBadgeLogic_SUM
    {
        public override bool Check()
        {
            float val = SyderRetroStats.Self.GetLevelStat("PlayerAbsorbedBullets").floatValue;
            return (val >= 40f && val < 60f);
        }

        public override float GetValueToSum()
        {
            return 500f;
        }
    }

    public class Badge_Absorber_L3 : SyderRetroBadgeLogic_SUM
    {
        public override bool Check()
        {
            float val = SyderRetroStats.Self.GetLevelStat("PlayerAbsorbedBullets").floatValue;
            return (val >= 60f);
        }

        public override float GetValueToSum()
        {
            return 1000f;
        }
    }

    /// <summary>
    /// PlayerBodyKills tiers: 5 to under 10, 10 to under 20, and 20 and up.
    /// </summary>
    public class Badge_LuchaLibre_L1 : SyderRetroBadgeLogic_SUM
    {
        public override bool Check()
        {
            float val = SyderRetroStats.Self.GetLevelStat("PlayerBodyKills").floatValue;
            return (val >= 5f && val < 10f);
        }

        public override float GetValueToSum()
        {
            return 250f;
        }
    }

    public class Badge_LuchaLibre_L2 : SyderRetroBadgeLogic_SUM
    {
        public override bool Check()
        {
            float val = SyderRetroStats.Self.GetLevelStat("PlayerBodyKills").floatValue;
            return (val >= 10f && val < 20f);
        }

        public override float GetValueToSum()
        {
            return 500f;
        }
    }

    public class Badge_LuchaLibre_L3 : SyderRetroBadgeLogic_SUM
    {
        public override bool Check()
        {
            float val = SyderRetroStats.Self.GetLevelStat("PlayerBodyKills").floatValue;
            return (val >= 20f);
        }

        public override float GetValueToSum()
        {
            return 1000f;
        }
    }

    /// <summary>
    /// PlayerBulletsFragged tiers: 100 to under 200, 200 to under 300, and 300 and up.
    /// </summary>
    public class Badge_BulletKiller_L1 : SyderRetroBadgeLogic_SUM
    {
        public override bool Check()
        {
            float val = SyderRetroStats.Self.GetLevelStat("PlayerBulletsFragged").floatValue;
            return (val >= 100f && val < 200f);
        }

        public override float GetValueToSum()
        {
            return 250f;
        }
    }

    public class Badge_BulletKiller_L2 : SyderRetroBadgeLogic_SUM
    {
        public override bool Check()
        {
            float val = SyderRetroStats.Self.GetLevelStat("PlayerBulletsFragged").floatValue;
            return (val >= 200f && val < 300f);
        }

        public override float GetValueToSum()
        {
            return 500f;
        }
    }

    public class Badge_BulletKiller_L3 : SyderRetroBadgeLogic_SUM
    {
        public override bool Check()
        {
            float val = SyderRetroStats.Self.GetLevelStat("PlayerBulletsFragged").floatValue;
            return (val >= 300f);
        }

        public override float GetValueToSum()
        {
            return 1000f;
        }
    }

    /// <summary>
    /// Power-up pickup tiers: 10 to under 20, 20 to under 30, and 30 and up.
    /// </summary>
    public class Badge_PowerHouse_L1 : SyderRetroBadgeLogic_SUM
    {
        public override bool Check()
        {
            float val = SyderRetroStats.Self.GetLevelStat("PlayerPowerUPsPicked").floatValue;
            return (val >= 10f && val < 20f);
        }

        public override float GetValueToSum()
        {
            return 250f;
        }
    }

    public class Badge_PowerHouse_L2 : SyderRetroBadgeLogic_SUM
    {
        public override bool Check()
        {
            float val = SyderRetroStats.Self.GetLevelStat("PlayerPowerUPsPicked").floatValue;
            return (val >= 20f && val < 30f);
        }

        public override float GetValueToSum()
        {
            return 500f;
        }
    }

    public class Badge_PowerHouse_L3 : SyderRetroBadgeLogic_SUM
    {
        public override bool Check()
        {
            float val = SyderRetroStats.Self.GetLevelStat("PlayerPowerUPsPicked").floatValue;
            return (val >= 30f);
        }

        public override float GetValueToSum()
        {
            return 1000f;
        }
    }

    /// <summary>
    /// PlayerFirstHitTime tiers: 60 to under 200, 200 to under 360, and 360 and up; any value below
    /// 60 earns none.
    /// </summary>
    public class Badge_MinorDodgyDancer_L1 : SyderRetroBadgeLogic_SUM
    {
        public override bool Check()
        {
            float val = SyderRetroStats.Self.GetLevelStat("PlayerFirstHitTime").floatValue;
            // The int literal 200 is converted implicitly to float, so the bound behaves the same
            // as 200f.
            return (val >= (60f) && val < 200);
        }

        public override float GetValueToSum()
        {
            return 250f;
        }
    }

    public class Badge_MinorDodgyDancer_L2 : SyderRetroBadgeLogic_SUM
    {
        public override bool Check()
        {
            float val = SyderRetroStats.Self.GetLevelStat("PlayerFirstHitTime").floatValue;
            return (val >= 200f && val < 360f);
        }

        public override float GetValueToSum()
        {
            return 500f;
        }
    }

    public class Badge_MinorDodgyDancer_L3 : SyderRetroBadgeLogic_SUM
    {
        public override bool Check()
        {
            float val = SyderRetroStats.Self.GetLevelStat("PlayerFirstHitTime").floatValue;
            return (val >= 360f);
        }

        public override float GetValueToSum()
        {
            return 1000f;
        }
    }

    /// <summary>
    /// Bullets-fired tiers are much wider than the others: 1500 to under 3000, 3000 to under 6000,
    /// and 6000 and up.
    /// </summary>
    public class Badge_Gunner_L1 : SyderRetroBadgeLogic_SUM
    {
        public override bool Check()
        {
            float val = SyderRetroStats.Self.GetLevelStat("PlayerBulletsFired").floatValue;
            return (val >= 1500f && val < 3000f);
        }

        public override float GetValueToSum()
        {
            return 250f;
        }
    }

    public class Badge_Gunner_L2 : SyderRetroBadgeLogic_SUM
    {
        public override bool Check()
        {
            float val = SyderRetroStats.Self.GetLevelStat("PlayerBulletsFired").floatValue;
            return (val >= 3000f && val < 6000f);
        }

        public override float GetValueToSum()
        {
            return 500f;
        }
    }

    public class Badge_Gunner_L3 : SyderRetroBadgeLogic_SUM
    {
        public override bool Check()
        {
            float val = SyderRetroStats.Self.GetLevelStat("PlayerBulletsFired").floatValue;
            return (val >= 6000f);
        }

        public override float GetValueToSum()
        {
            return 1000f;
        }
    }

    /// <summary>
    /// PlayerBombsCharged tiers: 8 to under 16, 16 to under 30, and 30 and up; the L2 range is not
    /// a doubling of L1.
    /// </summary>
    public class Badge_Overload_L1 : SyderRetroBadgeLogic_SUM
    {
        public override bool Check()
        {
            float val = SyderRetroStats.Self.GetLevelStat("PlayerBombsCharged").floatValue;
            return (val >= 8f && val < 16f);
        }

        public override float GetValueToSum()
        {
            return 250f;
        }
    }

    public class Badge_Overload_L2 : SyderRetroBadgeLogic_SUM
    {
        public override bool Check()
        {
            float val = SyderRetroStats.Self.GetLevelStat("PlayerBombsCharged").floatValue;
            return (val >= 16f && val < 30f);
        }

        public override float GetValueToSum()
        {
            return 500f;
        }
    }

    public class Badge_Overload_L3 : SyderRetroBadgeLogic_SUM
    {
        public override bool Check()
        {
            float val = SyderRetroStats.Self.GetLevelStat("PlayerBombsCharged").floatValue;
            return (val >= 30f);
        }

        public override float GetValueToSum()
        {
            return 1000f;
        }
    }

    /// <summary>
    /// Bomb kill tiers: 25 to under 50, 50 to under 100, and 100 and up.
    /// </summary>
    public class Badge_Megablast_L1 : SyderRetroBadgeLogic_SUM
    {
        public override bool Check()
        {
            float val = SyderRetroStats.Self.GetLevelStat("PlayerBombsKills").floatValue;
            return (val >= 25f && val < 50f);
        }

        public override float GetValueToSum()
        {
            return 250f;
        }
    }

    public class Badge_Megablast_L2 : SyderRetroBadgeLogic_SUM
    {
        public override bool Check()
        {
            float val = SyderRetroStats.Self.GetLevelStat("PlayerBombsKills").floatValue;
            return (val >= 50f && val < 100f);
        }

        public override float GetValueToSum()
        {
            return 500f;
        }
    }

    public class Badge_Megablast_L3 : SyderRetroBadgeLogic_SUM
    {
        public override bool Check()
        {
            float val = SyderRetroStats.Self.GetLevelStat("PlayerBombsKills").floatValue;
            return (val >= 100f);
        }

        public override float GetValueToSum()
        {
            return 1000f;
        }
    }

    /// <summary>
    /// The four difficulty badges all return the same factor, currentDifficulty.BadgeMultiplier.
    /// They differ only in which OptionsManager.difficulty value they match, so at most one of them
    /// passes.
    /// </summary>
    public class Badge_Difficulty_0 : SyderRetroBadgeLogic_MUL
    {
        public override bool Check()
        {
            // Exact integer match on difficulty index 0; indices outside 0 to 3 match none of
            // these badges.
            return OptionsManager.difficulty == 0;
        }

        public override float GetValueToMul()
        {
            return SyderRetroOptions.currentDifficulty.BadgeMultiplier;
        }
    }

    public class Badge_Difficulty_1 : SyderRetroBadgeLogic_MUL
    {
        public override bool Check()
        {
            // Matches difficulty index 1.
            return OptionsManager.difficulty == 1;
        }

        public override float GetValueToMul()
        {
            return SyderRetroOptions.currentDifficulty.BadgeMultiplier;
        }
    }

    public class Badge_Difficulty_2 : SyderRetroBadgeLogic_MUL
    {
        public override bool Check()
        {
            // Matches difficulty index 2.
            return OptionsManager.difficulty == 2;
        }

        public override float GetValueToMul()
        {
            return SyderRetroOptions.currentDifficulty.BadgeMultiplier;
        }
    }

    public class Badge_Difficulty_3 : SyderRetroBadgeLogic_MUL
    {
        public override bool Check()
        {
            // Matches difficulty index 3.
            return OptionsManager.difficulty == 3;
        }

        public override float GetValueToMul()
        {
            return SyderRetroOptions.currentDifficulty.BadgeMultiplier;
        }
    }
}
