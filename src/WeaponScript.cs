/*
 * Attack plays attackStr once, cross-fading from the current animation.
 */
using UnityEngine;

public class WeaponScript : MonoBehaviour
{
    public string attackStr;

    public void Attack()
    {
        Debug.Log("FIRE1");
        animation.wrapMode = WrapMode.Once;
        animation.CrossFade(attackStr);
    }
}
