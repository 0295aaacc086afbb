/*
 * ScriptableObject data table that holds jump rows: an id, two numbers, intro text and an IsRight
 * value.
 */
using UnityEngine;
[System.Serializable]
public class JumpItem
{
	 public int JumpID;
	 public int First;
	 public int second;
	 public string Introduce;
	 public int IsRight;
}

[System.Serializable]
public class JumpItemManager : ScriptableObject
{
	public JumpItem[] dataArray;
}
