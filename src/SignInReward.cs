/*
 * Each frame, lights the Lighter entry for the 36-degree sector the pointer is in, and turns off
 * the previous entry when the sector changes. Sectors run from 0 to 9, so Lighter needs ten
 * entries.
 */
using UnityEngine;
using System.Collections.Generic;

public class SignInReward : MonoBehaviour
{
    public Transform Pointer;
    public List<GameObject> Lighter;

    private const float StartAngle = 9.0f;

    private int _preIndex;
    
    void Start()
    {
    }

    private void Update()
    {
        int currIndex = Mathf.FloorToInt(Pointer.transform.localEulerAngles.z / 36.0f);
        currIndex = currIndex % 10;

        //如果索引出了角度只能前进不能逆转，逆转时记忆一个索引
        if (_preIndex != currIndex)
        {
            Lighter[_preIndex].gameObject.SetActive(false);
        }
        Lighter[currIndex].gameObject.SetActive(true);
        _preIndex = currIndex;
    }
}
