/*
 * Holds two sprites, a gun and a platform, set in the Inspector.
 */
using UnityEngine;

public class CannonConfig : MonoBehaviour {

    public Sprite GunSprite;

    public Sprite PlatformSprite;
}
