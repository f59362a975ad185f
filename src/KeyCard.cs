using UnityEngine;

/// <summary>
/// Used within reach of a terminal, it activates the terminal and is consumed; anywhere else it
/// is kept.
/// </summary>
public class KeyCard : BaseItem
{
    public override void UseItem(PlayerCharacter player)
    {
        foreach (Collider2D col in Physics2D.OverlapCircleAll(player.transform.position, Reach))
        {
            KeyCardTerminal terminal = col.GetComponentInParent<KeyCardTerminal>();
            if (terminal != null)
            {
                terminal.Activate();
                player.ConsumeItem(this);
                return;
            }
        }
    }
}
