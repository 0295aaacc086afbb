/// <summary>
/// Skill type sent by onTableChairUseItem: the prop id (same as DropTypeEnum).
/// </summary>
public enum BtnClickSkill
{
    Locking = 1,
    Lamp = 3,
    GoldFinger = 6,
}
