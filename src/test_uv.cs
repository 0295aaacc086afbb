/*
 * Scrolls the first material's main texture offset every frame by x1speed and y1speed times
 * Time.fixedDeltaTime, starting from zero.
 */
using UnityEngine;


public class test_uv : MonoBehaviour
{
    public float x1speed;
    public float y1speed;
    Vector2 v1;
    void Start()
    {
        v1 = Vector2.zero;
    }
    void Update()
    {
        v1.x += Time.fixedDeltaTime * x1speed;
        v1.y += Time.fixedDeltaTime * y1speed;
        GetComponent<Renderer>().materials[0].mainTextureOffset = v1;
    }
}
