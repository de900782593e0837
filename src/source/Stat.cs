using state;

namespace source
{
    /// <summary>
    /// Item type ids of the player's level and bonus stats, under the names the level tables use;
    /// the ids are the ones PermanentId holds.
    /// </summary>
    public enum Stat
    {
        UiAction = PermanentId.IdExperience,
        UserLevel = PermanentId.IdPlayerLevel,
        UserBonusStamina = PermanentId.BonusStamina,
        UserBonusAgility = PermanentId.BonusAgility,
        UserBonusStrength = PermanentId.BonusStrength,
        BonusDmgFromDex = PermanentId.BonusCritMultiplier,
        BonusBonusDmgFromDex = PermanentId.BonusAttackSpeed,
        BonusDmgFromLevel = PermanentId.BonusMovementSpeed,
        BonusHitPoints = PermanentId.BonusHealth,
        Dmg = PermanentId.BonusAttack,
        BonusDmgFromDex2 = PermanentId.BonusArmor,
        ChanceCritical = PermanentId.BonusCrit,
        ChancePierce = PermanentId.BonusDodge,
        ChanceDodge = PermanentId.BonusAntiCrit,
        ChanceMiss = PermanentId.BonusAntiDodge,
        Parry = PermanentId.BonusIgnoreArmor
    }
}
