/*
 * Starts the boss fight when two distinct player characters are inside this trigger zone. Enter
 * and exit events maintain the list of characters in the zone. The first time the count reaches
 * two, the music switches to the boss track, the unlock controller closes the doors, the boss
 * prefab spawns at this position, and every pressure plate under the parent is handed to it.
 */
using System.Collections.Generic;
using UnityEngine;

public class BossSpawner : MonoBehaviour
{
    public BossDoorUnlockController BossDoorUnlockController;

    public Transform Prefab;

    bool _spawned;

    BaseEnemy _spawnedEnemy;

    List<PlayerCharacter> _charactersInZone = new List<PlayerCharacter>();

    public AudioClip bossMusic;
    public AudioSource musicSource;

    public bool Spawned
    {
        get
        {
            return _spawned;
        }
    }

    public bool Resolved
    {
        get
        {
            // Stays false before spawning, and also when the spawned prefab has no BaseEnemy
            // component.
            return _spawnedEnemy != null && _spawnedEnemy.Dead;
        }
    }

    void OnTriggerEnter2D(Collider2D col)
    {
        if (col != null && col.GetComponentInParent<PlayerCharacter>() != null)
        {
            PlayerCharacter character = col.GetComponentInParent<PlayerCharacter>();
            
            if (!_charactersInZone.Contains(character))
            {
                _charactersInZone.Add(character);
            }

            // Fires only on the entry that makes the count exactly two, and _spawned stops any
            // later entry from spawning a second boss.
            if (_spawned == false && _charactersInZone.Count == 2)
            {
                musicSource.Stop();
                musicSource.clip = bossMusic;
                musicSource.Play();


                BossDoorUnlockController.CloseDoors();
                _spawned = true;
                Transform t = Instantiate(Prefab);
                t.position = transform.position;
                _spawnedEnemy = t.GetComponent<BaseEnemy>();

                foreach (PressurePlate plate in transform.parent.GetComponentsInChildren<PressurePlate>())
                {
                    t.GetComponent<LastBoss>().pressurePlates.Add(plate);
                }
            }
        }
    }

    void OnTriggerExit2D(Collider2D col)
    {
        if (col != null && col.GetComponentInParent<PlayerCharacter>() != null)
        {
            PlayerCharacter character = col.GetComponentInParent<PlayerCharacter>();

            if (_charactersInZone.Contains(character))
            {
                _charactersInZone.Remove(character);
            }
        }
    }
}
