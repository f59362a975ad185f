using System.Collections;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Final boss with 100 health and four phases chosen by the phase string: BulletHell below 75,
/// Spawn below 50, Plates below 25, then Reflect until death.
/// </summary>
public class LastBoss : MonoBehaviour
{


    public GameObject bullet;

    public GameObject bigBullet;

    public GameObject trash;
    public GameObject drone;

    public GameObject head;

    private string phase = "BulletHell";

    //est ce qu'on est actif (shoot)
    private bool isActive;

    //le timer pour gérer quand shooter
    private float timer;

    //count de bullet en total
    private int nbShots;

    private int health = 100;

    /// <summary>
    /// Either -1 or 1. It sets the horizontal side for shots and big bullets and which player (1 or
    /// 2) spawned enemies appear near.
    /// </summary>
    private int shootSide = -1;
    
    private List<GameObject> spawnedEnemies = new List<GameObject>();

    public Sprite haloSprite;
    public Material haloMaterial;

    public List<PressurePlate> pressurePlates = new List<PressurePlate>();

    private int plate1 = -1;
    private int plate2 = -1;

    //bool pour l'anim de blink (flash rouge)
    private bool blinking;

    public void Start()
    {
        StartCoroutine(Battle());

        // Each pressure plate gets a hidden green child named "Halo". The Plates phase looks it up
        // by that name.
        foreach (PressurePlate plate in pressurePlates)
        {
            GameObject g = new GameObject();
            g.transform.SetParent(plate.transform);
            g.transform.localScale = Vector3.one;
            g.transform.localPosition = Vector3.zero;
            g.name = "Halo";
            SpriteRenderer sp = g.AddComponent<SpriteRenderer>();
            sp.sprite = haloSprite;
            sp.material = haloMaterial;
            sp.color = Color.green;
            sp.enabled = false;
        }
    }

    void Update()
    {
        BossBar.Instance.FillRatio = health / 100f;
    }

    //il est comme un update mais plus chill
    IEnumerator Battle()
    {
        while (true)
        {
            //le timer monte
            timer += Time.deltaTime;

            //phase des bullets
            if(phase == "BulletHell" && timer > 0.03f)
            {
                for (int i = 0; i < 5; i++)
                {
                    Shoot();
                }

                nbShots++;
                if (nbShots > 180)
                {
                    nbShots = 0;
                    shootSide *= -1;
                }

                timer = 0;
            }

            //phase de spawn
            //-le boss fait du spawn d'enemies
            if (phase == "Spawn" && timer > 4)
            {
                //il shrink la tête à soccro
                for (int i = 0; i < 30; i++)
                {
                    head.transform.localScale -= new Vector3(0, 0, 1f / 60);
                    yield return new WaitForSeconds(1f / 60);
                }
                

                //et il la grossit
                for (int i = 0; i < 30; i++)
                {
                    head.transform.localScale += new Vector3(0, 0, 1f / 60);
                    yield return new WaitForSeconds(1f / 60);
                }
                
                //on spawn un ennemi
                Spawn();

                shootSide *= -1;
                timer = 0;
            }

            //phase de bounceback
            //-il lance des grosses balles (impossible à s'échapper)
            //-le joueur doit les réfléchir en les frappant
            if (phase == "Reflect")
            {
                //on prend la position du boss et on la monte un peut
                GameObject bb = Instantiate(bigBullet);

                bb.transform.position = transform.position + new Vector3(0, 3, 0);
                bb.GetComponentInChildren<Renderer>().sortingOrder = 500;

                //on la grossit graduellement
                for(int i = 0; i < 10; i++)
                {
                    bb.transform.localScale += Vector3.one * 0.25f;
                    yield return new WaitForSeconds(0.1f);
                }

                //on met la position cible
                Vector3 target = transform.position + new Vector3(8 * shootSide, 1, 0);
                
                //on interpole vers la position cible en vitesse continue
                while (bb.transform.position != target)
                {
                    float speed = 4;
                    if (health < 10)
                    {
                        speed = 8;
                    }
                    bb.transform.position = Vector3.MoveTowards(bb.transform.position, target, speed * Time.deltaTime);
                    // Once punched, the bullet jumps to its target in the same frame without
                    // waiting, and then flies back to the boss.
                    if(!bb.GetComponent<HugeBullet>().punched)
                        yield return new WaitForEndOfFrame();
                }

                if(bb.GetComponent<HugeBullet>().punched)
                {
                    //si le joueur frappe, on l'envoi à la source
                    while (bb.transform.position != transform.position)
                    {
                        bb.transform.position = Vector3.MoveTowards(bb.transform.position, transform.position, 40 * Time.deltaTime);
                        yield return new WaitForEndOfFrame();
                    }

                    Destroy(bb);

                    // Each reflected bullet costs 5 health, so from below 25 the boss dies after
                    // at most 5 reflects.
                    health -= 5;

                    if (health > 0)
                        StartCoroutine(Blink());
                    else
                    {
                        // Die must finish its fade before the end cutscene is triggered.
                        yield return StartCoroutine(Die());
                        EndCutscene.Instance.BossDeafeted();
                        StopAllCoroutines();
                        yield break;
                    }

                }else
                {
                    //sinon, on explose en cercle de petites boules
                    for (int i = 0; i < 30; i++)
                    {
                        GameObject newBullet = Instantiate(bullet);
                        newBullet.GetComponentInChildren<Renderer>().sortingOrder = 400;
                        newBullet.transform.position = bb.transform.position;
                        // Random directions of up to 5 on each axis, so the burst speed varies
                        // from bullet to bullet.
                        newBullet.GetComponent<EnemyBullet>().direction = new Vector2(Random.Range(-5f, 5f), Random.Range(-5f, 5f));
                        newBullet.GetComponent<EnemyBullet>().speed = 10;
                    }
                    Destroy(bb);
                }
                shootSide *= -1;
            }

            //phase de plaques de sol
            //-le boss prend 2 plaques de sol au hasard et les highlight
            //-les plaques deviennent jaunes après un indicateur visuel
            //-le joueur doit alors se mettre dans les plaques jaunes et le boss l'attaque s'il y est pas (dash)
            //-sinon, le boss prend dégat (on refait les 2 plaques au hasard a chaque coup pour faire le DPS parfait)
            if (phase == "Plates")
            {

                //on prend 2 plates aléatoires
                if (plate1 == -1 && plate2 == -1)
                {
                    //wait pour le prochain frame pour desactiver les plaques pressé au désavantage du joueur
                    yield return new WaitForEndOfFrame();
                    // One plate is chosen from indices 0–3 and one from 4–7, so at least 8 plates
                    // are needed.
                    plate1 = Random.Range(0, 4);
                    plate2 = Random.Range(4, 8);

                    //on met son scale à 1, pour l'anim de recherche (le sprite commence grand et shrink graduellement)
                    pressurePlates[plate1].transform.Find("Halo").transform.localScale = Vector3.one;
                    pressurePlates[plate2].transform.Find("Halo").transform.localScale = Vector3.one;

                    pressurePlates[plate1].transform.Find("Halo").GetComponent<SpriteRenderer>().enabled = true;
                    pressurePlates[plate2].transform.Find("Halo").GetComponent<SpriteRenderer>().enabled = true;
                }

                GetComponentInChildren<Animator>().SetTrigger("Load");

                //on shrink le sprite graduellement (moins de health donne un timing plus serré)
                for (int i = 0; i < health; i++)
                {
                    pressurePlates[plate1].transform.Find("Halo").transform.localScale -= new Vector3(1f / health, 1f / health, 1f / health);
                    pressurePlates[plate2].transform.Find("Halo").transform.localScale -= new Vector3(1f / health, 1f / health, 1f / health);
                    yield return new WaitForSeconds(0.1f);
                }

                GetComponentInChildren<Animator>().SetTrigger("Attack");

                //s'il a trouvé un joueur dessus
                if (pressurePlates[plate1].IsPressed && pressurePlates[plate2].IsPressed)
                {
                    //il prend du damage
                    //et s'il est en bas de 25 de health, il part en phase inverse
                    health -= 4;
                    if (health < 25)
                    {
                        phase = "Reflect";
                    }
                    StartCoroutine(Blink());
                }
                else
                {
                    //il attaque les joueurs sur base du bit de damage sur le joueur
                    Transform cam = GameObject.Find("SoloCamera").transform;
                    Vector3 pos = cam.position;
                    for (int i = 0; i < 3; i++)
                    {
                        // TakeDamage("Boss") is applied three times to each player.
                        GameObject.Find("Player1").GetComponent<PlayerCharacter>().TakeDamage("Boss");
                        GameObject.Find("Player2").GetComponent<PlayerCharacter>().TakeDamage("Boss");
                    }

                    //et il shake la camera
                    for (int i = 0; i < 10; i++)
                    {
                        cam.position = pos + new Vector3(Random.Range(-2f, 2f), Random.Range(-2f, 2f), 0);
                        yield return new WaitForSeconds(0.05f);
                    }

                    // The camera goes back to the position it had before the shake.
                    cam.position = pos;
                }

                plate1 = -1;
                // Resetting to -1 makes the next round pick new plates.
                plate2 = -1;
            }
            yield return new WaitForEndOfFrame();
        }
    }

    //handle la mort du boss (pas très placid)
    public IEnumerator Die()
    {
        //destroy toutes les collisions
        foreach (Collider2D col in GetComponentsInChildren<Collider2D>())
            Destroy(col);

        //change le matériel
        foreach (MeshRenderer renderer in GetComponentsInChildren<MeshRenderer>())
            renderer.material = new Material(Shader.Find("UI/Unlit/Transparent"));

        //Graduellement, décrease l'opacité jusque à tomber (assez lent, même mort il a pas envie de dépop)
        for (int i = 0; i < 33; i++)
        {
            foreach (MeshRenderer renderer in GetComponentsInChildren<MeshRenderer>())
                renderer.material.color = new Color(1, 1, 1, renderer.material.color.a - 0.03f);
            yield return new WaitForEndOfFrame();
        }
    }

    //appelé par les enemy qu'il spawnait quand il se fait shoot
    public void EnemyDied()
    {
        //en phase de spawn, il perd de la health et si c'est en bas de 50, il entre en mode Plates
        if(phase == "Spawn")
        {
            health -= 3;
            if(health < 50)
            {
                SoundManager.Instance.PlaySound("BossRobotDeath");

                phase = "Plates";

                // Enemies already destroyed are passed over.
                foreach(GameObject enemy in spawnedEnemies)
                {
                    if (enemy == null)
                        continue;
                    StartCoroutine(enemy.GetComponent<BaseEnemy>().Die());
                }
            }
            StartCoroutine(Blink());
        }
    }


    //utilisé par le mot clef 'Big' pour checker si on a shoot un gros bullet
    public void IsShot()
    {
        if(phase == "BulletHell")
        {
            health -= 1;
            if(health < 75)
            {
                phase = "Spawn";
            }
            StartCoroutine(Blink());
        }
    }
    
    //methode pour spawn un ennemi
    private void Spawn()
    {
        //trouve l'un des 2 joueurs
        GameObject newGuy = Instantiate(Random.Range(0, 100) < 50 ? trash : drone);
        // The enemy appears within ±2 units of Player1 or Player2, depending on shootSide.
        newGuy.transform.position = GameObject.Find("Player" + (shootSide == -1 ? 1 : 2)).transform.position + new Vector3(Random.Range(-2f, 2f), Random.Range(-2f, 2f), 0);
        // Z of -5 relative to the player places the enemy in front of the player along Z.
        newGuy.transform.position += new Vector3(0, 0, -5);
        newGuy.GetComponent<BaseEnemy>().bigBoss = this;
        spawnedEnemies.Add(newGuy);
    }

    //même méthode que baseenemy
    IEnumerator Blink()
    {
        if (blinking)
        {
            yield break;
        }
        blinking = true;

        Renderer renderer = GetComponentInChildren<Renderer>();
        Material old = renderer.material;
        Material newMat = new Material(Shader.Find("UI/Unlit/Transparent"));
        // Each renderer's own material, given back to it between flashes and at the end.
        Dictionary<Renderer, Material> olds = new Dictionary<Renderer, Material>();
        foreach(Renderer r in GetComponentsInChildren<Renderer>())
        {
            olds[r] = r.material;
            r.material = newMat;
        }
        Material next = newMat;
        newMat.color = new Color(1, 1, 1, 0.5f);

        for (int i = 0; i < 10; i++)
        {
            next = next == old ? newMat : old;

            foreach (Renderer r in GetComponentsInChildren<Renderer>())
            {
                r.material = next == old ? olds[r] : next;
            }

            yield return new WaitForSeconds(0.05f);
        }

        foreach (Renderer r in GetComponentsInChildren<Renderer>())
        {
            r.material = olds[r];
        }

        blinking = false;
    }

    //le boss shoot
    public void Shoot()
    {
        GameObject newBullet = Instantiate(bullet);
        newBullet.GetComponentInChildren<Renderer>().sortingOrder = 400;
        newBullet.transform.position = transform.position;
        //le vector 2 est random mais pour aller seulement dans le sens où il regarde
        //le 10 - pingpong permet un mouvement de shoot bizare
        newBullet.GetComponent<EnemyBullet>().direction = new Vector2(Random.Range(2f, 5f) * shootSide, 10 - Mathf.PingPong(Time.time * 15, 20));
        newBullet.GetComponent<EnemyBullet>().speed = 10;

        SoundManager.Instance.PlaySound("RobotBossShoot");
    }
}
