/*
 * Points both canvases at the main camera, then passes the room flag to the FruitMachineController
 * on the machine canvas.
 */
using UnityEngine;

public class FruitMachine : MonoBehaviour {
    public Canvas FruitMachineCanves;

    public Canvas BlackImage;
	public void SetData(bool isRoom)
    {
        FruitMachineCanves.worldCamera = Camera.main;
        BlackImage.worldCamera = Camera.main;
        FruitMachineCanves.GetComponent<FruitMachineController>().SetPreInfo(isRoom);
    }
	
}
