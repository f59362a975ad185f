using UnityEngine;

/// <summary>
/// The boss's huge bullet; once a punch sets punched, LastBoss sends it back.
/// </summary>
public class HugeBullet : MonoBehaviour
{
    public bool punched;
}
