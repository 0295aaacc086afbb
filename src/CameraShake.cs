/*
 * Shakes the main camera by moving its viewport rect. The static shakeCamera sets a shared flag,
 * except on the fruit machine, center war and lottery pages. Update then moves the rect origin at
 * most once every 1/60 s until 0.3 s have passed, after which Reset restores the full-screen rect
 * and every parameter for the next shake.
 */
using UnityEngine;

public class CameraShake : MonoBehaviour
{
    public static bool isshakeCamera = false;
    private float shakeTime;
    private float fps;
    private float frameTime;
    private float shakeDelta;
    private Vector3 deltaPos = Vector3.zero;
    public Camera cam;
    private void Start() {
        cam = GameObject.FindGameObjectWithTag("MainCamera").GetComponent<Camera>();
        Reset();
    }
    private void Reset() {
        cam.rect = new Rect(0, 0, 1, 1);
        isshakeCamera = false;
        shakeTime = 0.3f;      // 振动时间 
        fps = 60f;                 // 平滑帧率 
        frameTime = 0.01f;    // 平滑时间间隔 
        shakeDelta = 0.005f;   // 强度 
        Offset = 3;
    }
    float Offset = 4;

    private void Update() {
        if (isshakeCamera && shakeTime > 0)
        {
            shakeTime -= Time.deltaTime;
            // 震动结束reset 
            if (shakeTime <= 0)
            {
                Reset();
            }
            else
            {
                frameTime += Time.deltaTime;
                if (frameTime > 1.0 / fps)
                {
                  frameTime = 0;
                    // With shakeDelta 0.005 and Offset 3, each coordinate is 0.005 × (−1 + 3 ×
                    // rand), so it lies between −0.005 and 0.01 of the screen.
                    cam.rect = new Rect((shakeDelta * (-1 + Offset * UnityEngine.Random.value)), (shakeDelta * (-1 + Offset * UnityEngine.Random.value)), 1, 1);
                }
            }
        }
    }

    public static void shakeCamera() {
        if (SceneControler.CurrentPage == SceneControler.PageEnum.FruitMachine || SceneControler.CurrentPage == SceneControler.PageEnum.CenterWar || SceneControler.CurrentPage == SceneControler.PageEnum.Lottery)
        {
          return;
        }
        isshakeCamera = true;
    }
}
