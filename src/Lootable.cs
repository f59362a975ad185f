/*
 * Pickup trigger. When a player character touches it, it builds the item chosen by ItemToLoot,
 * puts it in the player's first empty slot (slot 0, then slot 1) and destroys the pickup. If both
 * slots are full, nothing happens and the pickup stays for a later touch.
 */
using UnityEngine;

public class Lootable : MonoBehaviour
{
	public enum Items
	{
		Gun, Shield, KeyCard, Glove
	}
	public Items ItemToLoot;

    void OnTriggerEnter2D(Collider2D col)
    {
        if (col && col.GetComponentInParent<PlayerCharacter>())
        {
            var player = col.GetComponentInParent<PlayerCharacter>();

            BaseItem itemToAdd = null;
            if( ItemToLoot == Items.Gun )
            {
                itemToAdd = new Gun();
            }
            else if( ItemToLoot == Items.Shield )
            {
                itemToAdd = new Shield();
            }
            else if (ItemToLoot == Items.KeyCard)
            {
                itemToAdd = new KeyCard();
            }
            else if (ItemToLoot == Items.Glove)
            {
                itemToAdd = new Glove();
            }


            // -1 means no free slot; only slots 0 and 1 are checked.
            int emptySlotIndex = -1;
            if (player.IsSlotEmpty(0))
            {
                emptySlotIndex = 0;
            }
            else if (player.IsSlotEmpty(1))
            {
                emptySlotIndex = 1;
            }

            if (emptySlotIndex > -1)
            {
                player.GetItem(itemToAdd, emptySlotIndex, false);
                Destroy(gameObject);
            }
        }
    }
}
