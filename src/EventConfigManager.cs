/*
 * ScriptableObject data table that holds an array of event id and name rows.
 */
using UnityEngine;
[System.Serializable]
public class EventConfig
{
	 public int EventId;
	 public string EventName;
}

[System.Serializable]
public class EventConfigManager : ScriptableObject
{
	public EventConfig[] dataArray;
}
