// State of an aimed skill (bomb, gold finger): idle, aiming, released.
public enum ActionStateEnum
{
    Default,
    PreWarm,
    Action,
}
