using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Holds references for one entrance tile; it has no behaviour of its own.
/// </summary>
public class CompetitiveEntranceItem : MonoBehaviour {

    public Image WordImage;

    public Text OpenTimeText;

    // Use this for initialization
    void Start () {
		
	}
	
	// Update is called once per frame
	void Update () {
		
	}
}
