/*
 * Dialog with no behaviour beyond DialogBase; both lifecycle hooks are empty.
 */
using UnityEngine;
using UnityEngine.UI;


public class CommonDialog : DialogBase
{
	protected override void OnCreate()
	{
        
	}

	protected override void OnDispose()
	{
       
	}
}
