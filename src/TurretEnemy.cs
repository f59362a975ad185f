using System.Collections;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Turret that fires a cross of four bullets every shootSpeed seconds for shootTimer seconds, then
/// pauses for shootCooldown, and repeats.
/// </summary>
public class TurretEnemy : MonoBehaviour
{
    public GameObject bullet;

    //temps en seconde d'un tour de turret
    public float shootTimer;

    //à quelle vitesse on spawn les balles
    public float shootSpeed;

    //cooldown entre chaque tour
    public float shootCooldown;

    //à la création
    private void Start()
    {
        StartCoroutine(DoTheTurret());
    }

    //boucle infinie techniquement
    IEnumerator DoTheTurret()
    {
        //timer de tour, donc le temps qu'il va rester en mode shoot
        float timer = 0;

        //timer de shoot pour savoir quand est-ce qu'on spawn les balles
        float shoot = 0;

        while (true)
        {
            //on reset le temps
            timer = 0;
            while (timer < shootTimer)
            {
                //on avance les timers à chaque frame
                timer += Time.deltaTime;
                // shoot is not reset between rounds, so time left over carries into the next
                // round.
                shoot += Time.deltaTime;

                if (shoot >= shootSpeed)
                {
                    //on fait shoot la turret
                    shoot = 0;
                    Shoot();
                }

                yield return new WaitForEndOfFrame();
            }
            
            yield return new WaitForSeconds(shootCooldown);
        }
    }


    //shoot ta mother
    private void Shoot()
    {
        for(int i = 0; i < 4; i++)
        {
            //on créé la balle à la position de la turret
            GameObject newBullet = Instantiate(bullet);
            // Only the fourth (downward) bullet is drawn at 400, above the other three at 300.
            newBullet.GetComponentInChildren<Renderer>().sortingOrder = i == 3 ? 400 : 300;
            newBullet.transform.position = transform.position; 

            //on met la balle de l'ennemi dans la bonne direction + unpeu de random
            List<Vector2> directions = new List<Vector2>();

            directions.Add(new Vector2(1, Random.Range(-0.05f, 0.05f)));
            directions.Add(new Vector2(Random.Range(-0.05f, 0.05f), 1));
            directions.Add(new Vector2(-1, Random.Range(-0.05f, 0.05f)));
            directions.Add(new Vector2(Random.Range(-0.05f, 0.05f), -1));


            newBullet.GetComponent<EnemyBullet>().direction = directions[i];
            newBullet.GetComponent<EnemyBullet>().speed = 10;

            // This 3.5 s destroy sits alongside the 3 s self-destroy in EnemyBullet.
            Destroy(newBullet, 3.5f);
        }
    }
}
