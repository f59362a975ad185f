using UnityEngine;
using System.Collections;

/// <summary>
/// Melee enemy: it dashes at the target, and only Glove hits hurt it and stun it.
/// </summary>
public class BasicChargingEnemy : BaseEnemy
{
    private bool canDamage;
    private bool stunned;

    //debut de l'attaque
    public override void AttackPlayer()
    {
        StartCoroutine(DashAttack());
    }

    //attaque en chargeant le joueur
    IEnumerator DashAttack()
    {
        //si l'ennemi a été stun entretemps, on reset le bool et on end
        if (stunned)
        {
            stunned = false;
            yield break;
        }

        GetComponentInChildren<Animator>().SetTrigger("Attack");
        //on met le bool à true pour dire qu'on peut infliger des dégats
        canDamage = true;

        //vecteur aléatoire (pour ajouter du random)
        Vector3 randVect = new Vector3(Random.Range(-0.2f, 0.2f), Random.Range(-0.2f, 0.2f), 0);

        //la destination, basé sur le random et la position du joueur
        Vector3 target = Target.transform.position + randVect;
        
        //distance entre les deux positions
        float dist = Vector2.Distance(transform.position, target);

        IsAttacking = true;

        //boost de vitesse à chaque réplication dans le for
        float boost = 1;

        //interpole en valeurs continues entre les positions
        for (int i = 0; i < 60; i++)
        {
            GetComponent<Rigidbody2D>().MovePosition(Vector2.MoveTowards(transform.position, target, (boost * dist) / 60));
            boost += 0.2f;

            yield return new WaitForEndOfFrame();
        }

        IsAttacking = false;
    }

    //à chaque frame
    private void Update()
    {
        //appelle l'update de base pour le mouvement et tout
        base.Update();

        //si on attaque, que ça damage, pas stunned et 1 unité de position entre le joueur et l'ennemi, on fait du damage au joueur
        if (IsAttacking && canDamage && !stunned && Vector2.Distance(Target.transform.position, transform.position) < 1)
        {
            canDamage = false;
            Target.GetComponentInParent<PlayerCharacter>().TakeDamage("Melee");
        }
    }

    /// <summary>
    /// Bullets deal 0 damage. Glove deals 5 and stuns. Anything else deals 1.
    /// </summary>
    public override int CheckForDamage(string type)
    {
        //si balle, il prend pas de dommage
        if(type == "Bullet")
        {
            return 0;
        }

        //si gant, il est stun et prend du dommage
        if(type == "Glove")
        {
            stunned = true;
            return 5;
        }
        return 1;
    }
}
