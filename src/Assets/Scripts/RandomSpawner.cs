/*
 * Returns a random spawn position from the SpawnPointLogic components under this object, picking
 * only among points whose IsSafe is true. When no point is safe, any point may be chosen.
 * GetRandomSpawnPosition relies on Start having filled the array first.
 */
using UnityEngine;
using System.Collections.Generic;

public class RandomSpawner : MonoBehaviour
{
    private SpawnPointLogic[] SpawnPoints;  // the spawn points are the children of this object

    void Start()
    {
        SpawnPoints = GetComponentsInChildren<SpawnPointLogic>();
    }

    public Vector3 GetRandomSpawnPosition()
    {
        List<SpawnPointLogic> safePoints = new List<SpawnPointLogic>();
        foreach (SpawnPointLogic point in SpawnPoints)
        {
            if (point.IsSafe())
                safePoints.Add(point);
        }

        if (safePoints.Count == 0)
            return SpawnPoints[Random.Range(0, SpawnPoints.Length)].spawnPosition;

        return safePoints[Random.Range(0, safePoints.Count)].spawnPosition;
    }
}
