using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class BombFishMap : MonoBehaviour {

    public List<Text> MultiTexts;
	// Use this for initialization
	void Start () {
		
	}
	
	// Update is called once per frame
	void Update () {
		
	}

    public void OnSetFishMulti(List<BombFish> fishs)
    {
        for (int i = 0; i < MultiTexts.Count; i++)
        {
            // fishs needs at least as many entries as MultiTexts. A price of 50 shows as "x50".
            MultiTexts[i].text = string.Format("x{0}", fishs[i].price);
        }
    }

}
