/*
 * Plays sound effects looked up by name. PlaySound compares the requested name with each clip's
 * name and plays the matches as one-shots through the single AudioSource. Awake stores the
 * instance.
 */
using UnityEngine;

/// <summary>
/// Plays the scene's clips by name as one-shots.
/// </summary>
public class SoundManager : MonoBehaviour
{
    static SoundManager _instance;

    public AudioClip[] clips;

    [SerializeField]
    AudioSource m_source;

    public static SoundManager Instance
    {
        get
        {
            return _instance;
        }
    }

    void Awake()
    {
        _instance = this;
    }

    public void PlaySound(string soundName)
    {
        foreach (AudioClip clip in clips)
        {
            // The loop does not stop at the first match, so every clip with that name plays, and
            // an unknown name plays nothing.
            if (clip.name == soundName)
            {
                m_source.PlayOneShot(clip);
            }
        }
    }
}
