using UnityEngine;

/// <summary>
/// Ranged enemy: it fires one bullet from the model's ShootingPoint child, so the model must have a
/// child with that name.
/// </summary>
public class BaseFlyingEnemy : BaseEnemy
{
    public GameObject bullet;
    public override void AttackPlayer()
    {
        //on créé la balle
        GameObject newBullet = Instantiate(bullet);
        // Sorting order 400 draws the bullet just under the enemy models, which use 500.
        newBullet.GetComponentInChildren<Renderer>().sortingOrder = 400;

        //prend le shooting point du modèle
        Vector3 shootPos = model.transform.Find("ShootingPoint").position;

        SoundManager.Instance.PlaySound("RobotShoot");

        //on met la bullet à la position du shooting point du modele
        newBullet.transform.position = shootPos;

        //valeur fortement aléatoire entre -1, 1
        Vector3 offset = new Vector3(Random.Range(-1f, 1f), Random.Range(-1f, 1f), 0);

        //on met la balle de l'ennemi dans la bonne direction
        newBullet.GetComponent<EnemyBullet>().direction = ((Vector2)(Target.transform.position - shootPos + offset)).normalized;
        newBullet.GetComponent<EnemyBullet>().speed = BulletSpeed;
    }

    /// <summary>
    /// Only "Bullet" deals damage. Any other type returns -1, which heals the enemy by 1.
    /// </summary>
    public override int CheckForDamage(string type)
    {
        //le robot bleu prend seulement les dégats des balles normales
        if(type == "Bullet")
        {
            return 1;
        }
        return -1;
    }
}
