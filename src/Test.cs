/*
 * On Awake, logs a three-string list with one repeated entry, serialized to JSON by
 * Newtonsoft.Json.
 */
using UnityEngine;
using SimpleJson;
using System.Collections.Generic;

public class Test : MonoBehaviour
{
	private void Awake()
	{
		List<string> list1 = new List<string>();
		list1.Add("123123123");
		list1.Add("443523452345");
		list1.Add("123123123");

		Debug.Log(Newtonsoft.Json.JsonConvert.SerializeObject(list1));
	}
}
