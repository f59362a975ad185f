using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// The boss's health bar in the HUD.
/// </summary>
public class BossBar : MonoBehaviour
{
    static BossBar _instance;

    [SerializeField]
    Image m_bar;

    public static BossBar Instance
    {
        get
        {
            return _instance;
        }
    }

    /// <summary>
    /// From 0, empty, to 1, full.
    /// </summary>
    public float FillRatio
    {
        get { return m_bar.fillAmount; }
        set { m_bar.fillAmount = value; }
    }

    void Awake()
    {
        _instance = this;
    }
}
