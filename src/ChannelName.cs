using UnityEngine;

/// <summary>
/// Exposes one fixed read-only name string shared through a static field.
/// </summary>
public class ChannelName {

    public static readonly string Name = "官网_官方渠道3.0";
}
