/*
 * Tracks the spawners under this object, including inactive ones, and drops each one once it
 * reports Resolved. The togglable objects stay on until a tracked spawner has spawned. After that
 * they stay off until no tracked spawners remain. ObjectToActivate is switched on in the frame the
 * remaining count falls from above zero to zero, so a group with no spawners never activates it.
 */
using System.Collections.Generic;
using UnityEngine;

public class EnemyGroup : MonoBehaviour
{
    public TogglableObject[] TogglableObjects;

    public GameObject ObjectToActivate;

    List<Spawner> _remainingEnemySpawnersToResolve;

    bool _hasStartedSpawning;

    private int _lastEnemyCount;

    private void Start()
    {
        _remainingEnemySpawnersToResolve = new List<Spawner>();
        _remainingEnemySpawnersToResolve.AddRange(GetComponentsInChildren<Spawner>(true));
    }

    // Update is called once per frame
    void Update ()
    {
		for(int i = 0; i < _remainingEnemySpawnersToResolve.Count; i++)
        {
            if (_remainingEnemySpawnersToResolve[i].Resolved)
            {
                _remainingEnemySpawnersToResolve.RemoveAt(i);
                // Stepping the index back keeps the element that shifted into slot i from being
                // skipped.
                i--;
            }
        }

        foreach (var spawner in _remainingEnemySpawnersToResolve)
        {
            if (spawner.Spawned)
            {
                _hasStartedSpawning = true;
            }
        }

        foreach(var obj in TogglableObjects)
        {
            if (!_hasStartedSpawning)
            {
                obj.IsOn = !_hasStartedSpawning;
            }
            else
            {
                obj.IsOn = _remainingEnemySpawnersToResolve.Count == 0;
            }
        }

        if (_lastEnemyCount > 0 && _remainingEnemySpawnersToResolve.Count == 0 && ObjectToActivate != null)
        {
            ObjectToActivate.SetActive(true);
        }

        _lastEnemyCount = _remainingEnemySpawnersToResolve.Count;
    }
}
