/*
 * One cell of a reel column. While ISMove is set it scrolls down at speed units per second and
 * wraps from BottomY back to the top. In Awake it subscribes to the parent BossMultiMask, whose
 * OnStartMulti starts and stops it.
 */
using UnityEngine;

public class MultiItems : MonoBehaviour
{
    /// <summary>
    /// 奖池格子及其移动速度
    /// </summary>
    public bool ISMove = false;
    /// <summary>
    /// Only the y of the top position is used, giving a 1120-unit loop down to BottomY.
    /// </summary>
    readonly Vector3 TopPosition = new Vector3(0.0f, 672f, 0f);
    readonly float BottomY = -448.0f;
    private int targetItmes;
    public float speed = 1000.0f;
    void Awake()
    {
        transform.parent.GetComponent<BossMultiMask>().OnStartMulti += OnStartRolling;
    }
    void Start()
    {


    }
    void Update()
    {
        if (ISMove)
        {
            transform.localPosition = new Vector3(transform.localPosition.x,
            transform.localPosition.y - Time.deltaTime * speed, 0);
            if (transform.localPosition.y <= BottomY)
            {
                // The overshoot is kept so spacing does not drift, e.g. y of -460 is 12 past the
                // bottom and wraps to 660.
                float disPlace = BottomY - transform.localPosition.y;
                transform.localPosition = new Vector3(0, TopPosition.y - disPlace, 0);
            }
        }

    }


    public void OnStartRolling(bool key)
    {
        ISMove = key;
    }
}
