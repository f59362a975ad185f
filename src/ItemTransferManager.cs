/*
 * Coordinates item swaps between two player characters through a singleton set in Awake. An
 * attempt that carries an item records it with its slot and opens a window of m_startingDelay
 * seconds. Any attempt made while that window is open completes the swap. If the window runs out
 * first, Update cancels it and notifies both players, while the charge indicator fills as the
 * window shrinks.
 */
using UnityEngine;
using UnityEngine.UI;

public class ItemTransferManager : MonoBehaviour
{
    static ItemTransferManager _instance;

    [SerializeField]
    PlayerCharacter m_player1;
    [SerializeField]
    PlayerCharacter m_player2;

    BaseItem m_player1TransferredItem;
    BaseItem m_player2TransferredItem;

    int m_player1TransferSlotID;
    int m_player2TransferSlotID;

    float m_transferDelay;
    public float TransferDelay { get { return m_transferDelay; } }

    float m_startingDelay = 1.5f;

    bool m_transferAttemptOngoing;

    [SerializeField]
    Image m_transmissionChargeIndicator;

    [SerializeField]
    Image m_transmissionItemImage;

    public static ItemTransferManager Instance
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

    /// <summary>
    /// After a swap, the leftover delay acts as a cooldown: no new attempt is accepted until it
    /// drops below zero.
    /// </summary>
    public bool ItemTransferPossible()
    {
        if (m_transferDelay < 0 || m_transferAttemptOngoing)
            return true;

        return false;
    }

    public void AttemptTransfert(PlayerCharacter attemptingCharacter, BaseItem itemTransfered, int itemSlot)
    {
        if (ItemTransferPossible())
        {
            if (m_player1 == attemptingCharacter)
            {
                m_player1TransferredItem = itemTransfered;
                m_player1TransferSlotID = itemSlot;
            }
            else
            {
                m_player2TransferredItem = itemTransfered;
                m_player2TransferSlotID = itemSlot;
            }


            if (m_transferAttemptOngoing)
            {
                // Each player receives the other's recorded item into its own recorded slot.
                m_player1.GetItem(m_player2TransferredItem, m_player1TransferSlotID, true);
                m_player2.GetItem(m_player1TransferredItem, m_player2TransferSlotID, true);
                m_transferAttemptOngoing = false;
                SoundManager.Instance.PlaySound("ItemSwitched");
                m_transmissionItemImage.sprite = null;
                m_transmissionItemImage.color = Color.clear;
            }
            else if (itemTransfered != null)
            {
                SoundManager.Instance.PlaySound("ItemSwitchAttemptActive");
                m_transmissionItemImage.sprite = itemTransfered.GetSprite();
                m_transmissionItemImage.color = Color.white;
                m_transferDelay = m_startingDelay;
                m_transferAttemptOngoing = true;
            }
            else
            {
                // An attempt without an item opens no window and tells both players to reset
                // instead.
                m_transferAttemptOngoing = false;
                m_player1.TransferAttemptTimedOut();
                m_player2.TransferAttemptTimedOut();
            }
        }
    }

    void Update()
    {
        // Keeps counting down with no attempt open, so the delay stays negative and a new attempt
        // remains possible.
        m_transferDelay -= Time.deltaTime;
        if (m_transferDelay < 0 && m_transferAttemptOngoing)
        {
            m_transferAttemptOngoing = false;
            m_player1.TransferAttemptTimedOut();
            m_player2.TransferAttemptTimedOut();
            SoundManager.Instance.PlaySound("ItemSwitchAttemptFailed");
            m_transmissionItemImage.sprite = null;
            m_transmissionItemImage.color = Color.clear;
            m_transmissionChargeIndicator.fillAmount = 1;
        }
        else if (m_transferDelay >= 0)
        {
            // Example: with 0.75 s left of 1.5, t is 0.5 and the fill is 0.5. It goes from 0 at
            // the start toward 1 as the delay reaches zero.
            m_transmissionChargeIndicator.fillAmount = Mathf.SmoothStep(1f, 0f, m_transferDelay / m_startingDelay);
        }
    }
}
