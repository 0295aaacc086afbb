/*
 * Spawns a gold number at this object's world position and a fish-name image at TextLocation's
 * world position, both under RootCanvas. Both are destroyed when this object is destroyed.
 */
using UnityEngine;
using System.Collections.Generic;
using UnityEngine.UI;

public class RotaryTable : MonoBehaviour
{

    public GameObject RotaryPrefab;
    public GameObject RotaryTextPrefab;
    public Transform TextLocation;
    private GameObject _num;
    private GameObject _text;
    public List<Sprite> FishNameSprites;
    private List<string> FishNames = new List<string> { "4环连体鱼", "5环连体鱼", "5体连环鱼", "奖金大白鲨", "奖金金蟾", "奖金金盔", "奖金鲸鱼", "奖金巨龟", "奖金水母", "水妖", "海马将军", "深海霸主", "金龙" };

    public void Show(int gold, string name)
    {
        var root = GameObject.Find("RootCanvas");
        this._num = (GameObject)GameObject.Instantiate(this.RotaryPrefab, this.transform.position, Quaternion.identity);
        this._num.transform.SetParent(root.transform, true);
        this._num.GetComponent<Text>().text = gold.ToString();

        this._text = (GameObject)GameObject.Instantiate(this.RotaryTextPrefab, this.TextLocation.position, Quaternion.identity);
        this._text.transform.SetParent(root.transform, true);
        Image text = this._text.GetComponent<Image>();
        // FishNameSprites must follow the order of FishNames. A name missing from the list gives
        // index -1, which throws.
        text.sprite = FishNameSprites[FishNames.IndexOf(name)];
        text.SetNativeSize();
    }

    /// <summary>
    /// Needed because the spawned objects are parented to RootCanvas rather than to this object.
    /// </summary>
    void OnDestroy()
    {
        if (this._num != null)
        {
            Destroy(this._num);
        }
        if (this._text != null)
        {
            Destroy(this._text);
        }
        
    }
}
