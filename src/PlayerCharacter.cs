/*
 * Runs one player's avatar: two item slots, health, a camera that follows the player, and animator
 * state. PlayerInputController calls UseItem, StopUsingItem and SwitchItem, and reports how far
 * the body moved to CharacterRunning. SwitchItem hands an item to ItemTransferManager. The manager
 * later calls back either GetItem with fromTransmission true or TransferAttemptTimedOut. Both
 * callbacks clear m_switchingItem, the transfer lights and animator layers 4 and 5. While a
 * transfer is pending, items cannot be used, and a slot's item is not used while the other slot's
 * item is in use. Each hit removes one health point, and reaching zero shows the game-over menu.
 */
using UnityEngine;
using UnityEngine.UI;

public class PlayerCharacter : MonoBehaviour
{
    public int m_playerNumber;
    public bool Locked
    {
        get;
        set;
    }
    /// <summary>
    /// Exactly two slots, 0 and 1. CheckOtherItem relies on there being two.
    /// </summary>
    private BaseItem[] items = new BaseItem[2];

    /// <summary>
    /// TakeDamage subtracts 1 per hit, so full health lasts 25 hits.
    /// </summary>
    private float m_maxHealth = 25;

    public Vector2 m_currentDirection;
    public Camera playerCamera;
    public Camera soloCamera;

    public GameUI m_playerUI;

    [SerializeField] UnityEngine.UI.Image m_healthBar;

    public bool isShielded;

    public GameObject m_playerModelParent;
    public GameObject m_bulletPoint;
    public GameObject gunObject;
    public GameObject gloveObject;
    public GameObject batteryObject;
    public GameObject shieldObject;
    public GameObject TransferLightLeft;
    public GameObject TransferLightRight;

    public Animator m_animator;
    public Animator m_ShieldAnimator;

    public float m_currentHealth;

    public ParticleSystem transfertEffect;

    public bool m_switchingItem;

    int stepCount = 0;

    public Rigidbody2D PlayerBody
    {
        get;
        set;
    }

    void Start()
    {
        PlayerBody = GetComponent<Rigidbody2D>();

        m_currentHealth = m_maxHealth;

        // Hooks PlayStep to animation events raised in the model, so footstep sounds follow the
        // walk and run animation.
        GetComponentInChildren<AnimationEventHelper>().AddOnAnimationEvent(PlayStep);
    }

    void PlayStep()
    {
        // Alternates 0 and 1. The first step plays "Step1", the next "Step0", and so on.
        stepCount++;
        stepCount = stepCount % 2;
        SoundManager.Instance.PlaySound("Step" + stepCount);
    }

    void Update()
    {
        // The camera target keeps the camera's own z and sits one unit above the player. Lerp with
        // deltaTime*5 closes about 8% of the gap per frame at 60 fps, so the camera trails
        // smoothly.
        Vector3 vec = new Vector3(transform.position.x, transform.position.y, playerCamera.transform.position.z);
        playerCamera.transform.position = Vector3.Lerp(playerCamera.transform.position, vec + new Vector3(0, 1f), Time.deltaTime * 5f);
        if(Input.GetKeyDown(KeyCode.F1)) // Debug
        {
            m_currentHealth = m_maxHealth;
            m_healthBar.fillAmount = m_currentHealth / m_maxHealth;
        }
    }

    public void SwitchToSoloCamera()
    {
        playerCamera.gameObject.SetActive(false);
        soloCamera.gameObject.SetActive(true);
    }

    public void SwitchItem(int itemId)
    {
        // Ignored while a transfer is already pending, or when the manager reports that no
        // transfer is possible.
        if(!m_switchingItem && ItemTransferManager.Instance.ItemTransferPossible())
        {
            TransferLightLeft.SetActive(true);
            // Layers 4 and 5 are raised together with the lights, and are reset by
            // TransferAttemptTimedOut or by GetItem with fromTransmission.
            m_animator.SetLayerWeight(5, 1.0f);
            TransferLightRight.SetActive(true);
            m_animator.SetLayerWeight(4, 1.0f);

            m_switchingItem = true;
            // Any held item is released before one is handed away. items[itemId] may be null and
            // is passed as it is.
            StopUsingAllItems();
            ItemTransferManager.Instance.AttemptTransfert(this, items[itemId], itemId);
        }
    }

    /// <summary>
    /// Undoes what SwitchItem set up, leaving both slots unchanged.
    /// </summary>
    public void TransferAttemptTimedOut()
    {
        m_switchingItem = false;
        TransferLightLeft.SetActive(false);
        m_animator.SetLayerWeight(5, 0.0f);
        TransferLightRight.SetActive(false);
        m_animator.SetLayerWeight(4, 0.0f);
    }

    public void UseItem(int itemId)
    {
        if (!m_switchingItem && items[itemId] != null)
        {
            if (CheckOtherItem(itemId))
            {
                items[itemId].UseItem(this);
            }
        }
    }

    /// <summary>
    /// True when the other slot is empty or its item is not in use. For example, itemId 1 checks
    /// slot 0.
    /// </summary>
    bool CheckOtherItem(int itemId)
    {
        int otherId;
        if (itemId == 0)
        {
            otherId = 1;
        }
        else
        {
            otherId = 0;
        }

        if (items[otherId] == null)
        {
            return true;
        }

        return !items[otherId].isUsed;
        
    }

    /// <summary>
    /// StopUsing is called only on an item currently in use, so a key release with nothing active
    /// does nothing.
    /// </summary>
    public void StopUsingItem(int itemId)
    {
        if (items[itemId] != null)
        {
            if (items[itemId].isUsed)
            {
                items[itemId].StopUsing(this);
            }
        }
    }

    public void StopUsingAllItems()
    {
        foreach (BaseItem item in items)
        {
            if (item != null)
            {
                if (item.isUsed)
                {
                    item.StopUsing(this);
                }
            }
        }
    }

    public void TakeDamage(string damageType)
    {
        // Hits after death are ignored, so the Die trigger and the game-over menu fire once.
        if (m_currentHealth <= 0)
            return;

        // The shield blocks only "Bullet" damage. Other damage types still hurt.
        if (damageType == "Bullet" && isShielded)
            return;

        m_currentHealth--;
        // The bar shows a fraction, e.g. 24/25 = 0.96 after the first hit.
        m_healthBar.fillAmount = m_currentHealth / m_maxHealth;

        SoundManager.Instance.PlaySound("PlayerHurt");
        if (m_currentHealth <= 0)
        {
            GameOverMenu gameOverMenu = FindObjectOfType<GameOverMenu>();
            gameOverMenu.Show();
        
            m_animator.SetTrigger("Die");
            SoundManager.Instance.PlaySound("HorsOnde");
        }
        else
        {
            m_animator.SetTrigger("Hurt");
        }
    }

    public bool IsSlotEmpty(int slot)
    {
        return items[slot] == null;
    }

    /// <summary>
    /// Hides the model parts of the item in the slot but leaves the slot itself set. GetItem
    /// overwrites it right after.
    /// </summary>
    void RemoveItem(int slot)
    {
        if (items[slot] == null)
        {
            return;
        }
        if (items[slot].GetType() == typeof(Gun))
        {
            GetComponentInChildren<Animator>().SetBool("IsHoldingGun", false);
            gunObject.SetActive(false);
        }
        if (items[slot].GetType() == typeof(Shield))
        {
            batteryObject.SetActive(false);
        }
        if(items[slot].GetType() == typeof(Glove))
        {
            gloveObject.SetActive(false);
            m_animator.SetLayerWeight(2, 0.0f);
        }
    }

    /// <summary>
    /// Replaces a slot's contents: the old item's visuals are removed, and the new item is stored,
    /// shown in the UI and made visible. A null item just empties the slot. With fromTransmission,
    /// this completes a transfer begun in SwitchItem. Otherwise it plays the pickup sound.
    /// </summary>
    public void GetItem(BaseItem item, int slot, bool fromTransmission = false)
    {
        RemoveItem(slot);

        items[slot] = item;
        m_playerUI.UpdateItem(item, slot);

        if (item != null)
        {
            if (item.GetType() == typeof(Gun))
            {
                GetComponentInChildren<Animator>().SetBool("IsHoldingGun", true);
                gunObject.SetActive(true);
            }
            if (item.GetType() == typeof(Shield))
            {
                batteryObject.SetActive(true);
            }
            if (item.GetType() == typeof(Glove))
            {
                gloveObject.SetActive(true);
                m_animator.SetLayerWeight(2, 1.0f);
            }
        }

        if(fromTransmission)
        {
            TransferLightLeft.SetActive(false);
            m_animator.SetLayerWeight(5, 0.0f);
            TransferLightRight.SetActive(false);
            m_animator.SetLayerWeight(4, 0.0f);

            m_switchingItem = false;
            transfertEffect.Play();
        }
        else
        {
            SoundManager.Instance.PlaySound("ItemPickedUp");
        }
    }

    public void LookFoward(Vector2 direction)
    {
        m_currentDirection = direction;
        // Atan2(x, y) measures from +y toward +x, used as yaw about up. Stick (0,1) gives 0°, and
        // (1,0) gives 90°.
        m_playerModelParent.transform.localRotation = Quaternion.AngleAxis(Mathf.Atan2(direction.x, direction.y) * Mathf.Rad2Deg, Vector3.up);
    }

    /// <summary>
    /// Clears the first slot holding this exact instance and refreshes the UI. Does nothing if the
    /// item isn't held.
    /// </summary>
    public void ConsumeItem(BaseItem item)
    {
        for (int i = 0; i < items.Length; i++)
        {
            if(items[i] == item)
            {
                items[i] = null;
                m_playerUI.UpdateItem(null, i);
                break;
            }
        }
    }

    /// <summary>
    /// The argument is the distance moved over the last physics step. Above 0.07 the avatar runs,
    /// above zero it walks, and at zero it idles.
    /// </summary>
    public void CharacterRunning(float movementMagnitudeDelta)
    {
        if (movementMagnitudeDelta > 0.035f*2)
        {
            m_animator.SetBool("Running", true);
            m_animator.SetBool("Walking", false);
        }   
        else if (movementMagnitudeDelta > 0.0f)
        {
            m_animator.SetBool("Running", false);
            m_animator.SetBool("Walking", true);
        }
        else
        {
            m_animator.SetBool("Running", false);
            m_animator.SetBool("Walking", false);
        }
    }
}
