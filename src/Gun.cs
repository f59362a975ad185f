using UnityEngine;

/// <summary>
/// Each use fires one shot from the bullet point along the player's facing.
/// </summary>
public class Gun : BaseItem
{
    public override void UseItem(PlayerCharacter player)
    {
        foreach (RaycastHit2D hit in Physics2D.RaycastAll(player.m_bulletPoint.transform.position, player.m_currentDirection))
        {
            // The shot passes over the shooter's own colliders and anything that is not an enemy.
            BaseEnemy enemy = hit.collider.GetComponentInParent<BaseEnemy>();
            if (enemy == null || hit.collider.GetComponentInParent<PlayerCharacter>() == player)
            {
                continue;
            }

            enemy.TakeDamage("Bullet");

            // The boss loses health only through IsShot, and only in its BulletHell phase.
            LastBoss boss = enemy.GetComponent<LastBoss>();
            if (boss != null)
            {
                boss.IsShot();
            }
            return;
        }
    }
}
