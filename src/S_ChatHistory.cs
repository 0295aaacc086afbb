/*
 * Plain holder of one chat line: social id, source number, point and message text.
 */
using UnityEngine;

public class S_ChatHistory {
	public string socialId;
	public int source;
	public int point;
	public string msg;
}
