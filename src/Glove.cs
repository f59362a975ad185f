using UnityEngine;

/// <summary>
/// A punch: every enemy within reach of the bullet point takes Glove damage, and the boss's huge
/// bullet is sent back.
/// </summary>
public class Glove : BaseItem
{
    public override void UseItem(PlayerCharacter player)
    {
        player.m_animator.SetTrigger("Punch");

        foreach (Collider2D col in Physics2D.OverlapCircleAll(player.m_bulletPoint.transform.position, Reach))
        {
            BaseEnemy enemy = col.GetComponentInParent<BaseEnemy>();
            if (enemy != null)
            {
                enemy.TakeDamage("Glove");
            }

            HugeBullet hugeBullet = col.GetComponentInParent<HugeBullet>();
            if (hugeBullet != null)
            {
                hugeBullet.punched = true;
            }
        }
    }
}
