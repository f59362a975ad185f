/// <summary>
/// Held while its button is down: the player blocks bullet damage meanwhile.
/// </summary>
public class Shield : BaseItem
{
    public override void UseItem(PlayerCharacter player)
    {
        SetShielded(player, true);
    }

    public override void StopUsing(PlayerCharacter player)
    {
        SetShielded(player, false);
    }

    void SetShielded(PlayerCharacter player, bool shielded)
    {
        isUsed = shielded;
        player.isShielded = shielded;
        player.shieldObject.SetActive(shielded);
        player.m_ShieldAnimator.SetBool("Shielded", shielded);
    }
}
