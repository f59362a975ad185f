using UnityEngine;

/// <summary>
/// Ends the game once the boss is defeated by opening the credits.
/// </summary>
public class EndCutscene : MonoBehaviour
{
    static EndCutscene _instance;

    public static EndCutscene Instance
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

    public void BossDeafeted()
    {
        FindObjectOfType<CreditMenu>().Show();
    }
}
