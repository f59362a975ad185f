using UnityEngine;

/// <summary>
/// An item held in one of a player's two slots. Items are plain objects made by the pickups.
/// </summary>
public class BaseItem
{
    /// <summary>
    /// How far from the player a punch or a key card reaches.
    /// </summary>
    protected const float Reach = 1.5f;

    public bool isUsed;

    public virtual void UseItem(PlayerCharacter player) { }

    public virtual void StopUsing(PlayerCharacter player) { }

    /// <summary>
    /// The HUD icon, a sprite named after the item's class.
    /// </summary>
    public Sprite GetSprite()
    {
        return Resources.Load<Sprite>(GetType().Name);
    }
}
