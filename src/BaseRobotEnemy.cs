using System.Collections;
using System.Collections.Generic;
using UnityEngine;


/// <summary>
/// Ground robot: it shoots straight at the target and then dodges.
/// </summary>
public class BaseRobotEnemy : BaseEnemy
{
    public GameObject bullet;
    public override void AttackPlayer()
    {
        //on créé la balle
        GameObject newBullet = Instantiate(bullet);
        newBullet.transform.position = transform.position;

        //on met la balle de l'ennemi dans la bonne direction
        newBullet.GetComponent<EnemyBullet>().direction = ((Vector2)(Target.transform.position - transform.position)).normalized;
        newBullet.GetComponent<EnemyBullet>().speed = BulletSpeed;

        //le robot essaye d'esquiver
        StartCoroutine(Dodge());
    }

    //method pour esquiver juste après avoir attaqué
    IEnumerator Dodge()
    {
        IsAttacking = true;

        //vecteur aléatoire
        Vector3 randVect = new Vector3(Random.Range(-3f, 3f), Random.Range(-3f, 3f), 0);

        //on trouve la position dans le sens inverse de où on va avec le vecteur aléatoire
        Vector3 target = transform.position - (Target.transform.position - transform.position) + randVect;
        //on trouve la distance entre les deux positions
        float dist = Vector2.Distance(transform.position, target);

        IsAttacking = true;

        //interpolation continue entre les deux positions
        for (int i = 0; i < 30; i++)
        {
            // Setting transform.position directly bypasses the Rigidbody2D that the chase uses.
            transform.position = Vector2.MoveTowards(transform.position, target, dist / 120);
            yield return new WaitForEndOfFrame();
        }
        IsAttacking = false;
    }

    /// <summary>
    /// Every damage type costs 1 health.
    /// </summary>
    public override int CheckForDamage(string type)
    {
        if (type == "Bullet")
        {
            return 1;
        }
        return 1;
    }
}
