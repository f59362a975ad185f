/*
 * One-shot trigger: the first player contact creates Prefab at the spawner's position. Resolved
 * reports whether that spawned BaseEnemy is dead. It stays false if nothing has spawned or the
 * prefab has no BaseEnemy.
 */
using UnityEngine;

public class Spawner : MonoBehaviour
{
    public Transform Prefab;

    private bool _spawned = false;
    public bool Spawned 
    {
        get { return _spawned; }
    }

    private BaseEnemy _spawnedEnemy;
    public bool Resolved
    {
        get { return _spawnedEnemy != null && _spawnedEnemy.Dead; }
    }

    void OnTriggerEnter2D(Collider2D col)
    {
        if( _spawned == true )
        {
            return;
        }

        if (col && col.GetComponentInParent<PlayerCharacter>())
        {
            _spawned = true;

            var enemy = GameObject.Instantiate(Prefab);
            enemy.position = transform.position;
            _spawnedEnemy = enemy.GetComponent<BaseEnemy>();
        }
    }
}
