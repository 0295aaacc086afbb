// Skill prop ids, keys of ConfigManager.ItemTemplateConfig (same as DropTypeEnum).
public enum ItemType
{
    Lock = 1,
    Lamp = 3,
    GoldFinger = 6,
}
