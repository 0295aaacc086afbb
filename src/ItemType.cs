/// <summary>
/// Skill prop ids, keys of ConfigManager.ItemTemplateConfig (same as DropTypeEnum).
/// </summary>
public enum ItemType
{
    Lock = 1,
    Lamp = 3,
    GoldFinger = 6,
}
