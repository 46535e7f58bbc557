/*
 * Only holds references to bottom, right, top and left collider objects.
 */
using UnityEngine;

public class GroundCollisionBehaviour : MonoBehaviour
{

    public GameObject bottomCollider;
    public GameObject rightCollider;
    public GameObject topCollider;
    public GameObject leftCollider;
}
