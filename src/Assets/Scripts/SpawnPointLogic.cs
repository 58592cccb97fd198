/*
 * Counts the Player-tagged colliders inside this trigger volume and reports the spawn point as
 * safe only while that count is zero.
 */
using UnityEngine;

public class SpawnPointLogic : MonoBehaviour
{
    private bool bSafe;
    private int DangerObjects;

    public Vector3 spawnPosition;

    void OnTriggerEnter(Collider other)
    {
        if(other.CompareTag("Player") )
        {
            DangerObjects++;
        }
    }
    void OnTriggerExit(Collider other)
    {
        if (other.CompareTag("Player"))
        {
            DangerObjects--;
        }
    }

    /// <summary>
    /// bSafe is recomputed from the count on every call.
    /// </summary>
    public bool IsSafe()
    {
        if (DangerObjects == 0)
            bSafe = true;
        else
            bSafe = false;

        return bSafe;
    }
}
