/*
 * Holds one weapon's horizontal and vertical forms and the muzzle point of each, which Weapons
 * switches between.
 */
using UnityEngine;

public class Weapon : MonoBehaviour
{
    public GameObject horizontal;
    public Transform  horizontalMuzzle;
    public GameObject vertical;
    public Transform  verticalMuzzle;
}
