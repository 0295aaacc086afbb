/*
 * Unless IsPause is set, adds Speed × deltaTime to the z Euler angle each frame through
 * Utility.SetRotation.
 */
using UnityEngine;

public class AutoRotation : MonoBehaviour 
{
	public float Speed = 50;
  public bool IsPause = false;
	
	void Update () 
	{
    if(!IsPause)
        Utility.SetRotation(transform, transform.rotation.eulerAngles.z + Time.deltaTime * Speed);
	}
}
