/*
 * Shows an item in one UI slot: a null item clears the sprite and makes the image transparent,
 * otherwise the sprite is shown opaque with its aspect kept. Slot must index items.
 */
using UnityEngine.UI;
using UnityEngine;

public class GameUI : MonoBehaviour
{
    public Image[] items = new Image[2];
    
    public void UpdateItem(BaseItem item, int slot)
    {
        if (item == null)
        {
            this.items[slot].sprite = null;
            items[slot].color = Color.clear;
        }
        else
        {
            this.items[slot].sprite = item.GetSprite();
            items[slot].color = Color.white;
            items[slot].preserveAspect = true;
        }
    }
}
