/*
 * Logs a message and moves its object to the world origin on Awake.
 */
using UnityEngine;

public class ZeroPositionAtStart : MonoBehaviour
{
    private void Awake()
    {
        Debug.Log("ZeroPositionAtStart");
        transform.position = Vector3.zero;
    }
}
