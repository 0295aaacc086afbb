/// <summary>
/// State of an aimed skill (bomb, gold finger): idle, aiming, released.
/// </summary>
public enum ActionStateEnum
{
    Default,
    PreWarm,
    Action,
}
