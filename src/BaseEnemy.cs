using UnityEngine;
using System.Collections;
using System.Collections.Generic;

/// <summary>
/// Base class for every regular enemy: it spots a player, turns its model toward it, walks closer
/// and calls AttackPlayer on a timer. Subclasses only supply the attack and the damage table.
/// </summary>
public class BaseEnemy : MonoBehaviour
{
    //timer pour l'attaque
    private float AttackTimer;

    //est ce que l'ennemi a détecté le player
    private bool DetectedPlayer;

    private Vector3 scale;

    private Animator animator;

    //est ce que l'ennemi clignote (sur le modèle)
    private bool isBlinking;

    //est ce que l'ennemi attaque
    protected bool IsAttacking;

    //cible pour l'ennemi
    protected GameObject Target;

    //point de vie de l'ennemi
    protected int Health;
    public int MaxHealth;


    [Header("Characteristics")]
    //vitesse de déplacement
    public float MoveSpeed;

    //vitesse de l'attaque de l'ennemi
    public float AttackSpeed;

    //range de l'attaque de l'ennemi
    public float AttackRange;

    //range à laquelle l'ennemi détecte le player
    public float DetectionRange;

    //vitesse de balle lors des attaques
    public float BulletSpeed;

    [Header("Modele 3D")]
    //modele 3d (pour boss)
    public GameObject model;

    public bool Dead;

    //référence vers le boss final pour lui signaler une mort
    public LastBoss bigBoss;

    //à la création
    void Start()
    {
        Health = MaxHealth;
        AttackTimer = 0;
        DetectedPlayer = false;

        scale = transform.localScale;

        // Sorting order 500 keeps the enemy model drawn above the bullets, which use 400 or less.
        // The model must be assigned, or Start fails here.
        model.GetComponentInChildren<Renderer>().sortingOrder = 500;

        // The animator is optional, so every later use checks it for null.
        if (GetComponentInChildren<Animator>() != null)
        {
            animator = GetComponentInChildren<Animator>();
        }
    }

    //à chaque frame
    public void Update()
    {
        //si le jeu est pause ou que l'ennemi est mort, on ne fait pas la suite
        if (FindObjectOfType<GameOverMenu>().IsVisible)
        {
            return;
        }

        if(Dead)
        {
            return;
        }

        //on avance le timer pour attaquer
        AttackTimer += Time.deltaTime;

        //on cherche à détecter le joueur
        TryAndSeePlayer();

        // IsAttacking blocks the chase while a subclass coroutine (a dodge or a dash) is moving
        // the enemy itself.
        if (DetectedPlayer && !IsAttacking)
        {
            if(model != null)
            { //on trouve la différence de position entre l'ennemi et le joueur
                Vector3 distance = Target.transform.position - transform.position;

                    //on utilise ça pour trouver l'angle entre les deux
                float rotation = Mathf.Atan2(distance.y, distance.x) * Mathf.Rad2Deg;

                //on met le modèle dans le bonne direction
                model.transform.rotation = Quaternion.Euler(0, 0, -rotation - 90);
                model.transform.eulerAngles = new Vector3(-45f, 180f, model.transform.eulerAngles.z);
            }

            //si on se trouve dans la range
            if (Vector2.Distance(transform.position, Target.transform.position) <= AttackRange)
            {

                //idle

                if (animator != null)
                {
                    animator.SetBool("IsMoving", false);
                }

                //si le timer est plus grand que le temps entre chaque attaque
                if (AttackTimer >= AttackSpeed)
                {
                    //on reset le timer
                    AttackTimer = 0;

                    //on attaque
                    AttackPlayer();
                }
                // Inside attack range the enemy stands still and moves no further this frame.
                return;
            }

            //si on n'est pas dans la range, on bouge vers le joueur
            Vector3 offset = new Vector3(Random.Range(-2f, 2f), Random.Range(-2f, 2f), 0);

            // Dividing by 10 makes MoveSpeed tenths of a unit per second. For example, MoveSpeed
            // 20 at 60 fps moves 20/60/10 ≈ 0.033 units per frame.
            GetComponent<Rigidbody2D>().MovePosition(Vector2.MoveTowards(transform.position, Target.transform.position + offset, MoveSpeed * Time.deltaTime / 10)); //avancer vers la cible

            //run
            if (animator != null)
            {
                animator.SetBool("IsMoving", true);
            }
        }
    }

    //checker si les dégats reçues sont tuables
    public virtual int CheckForDamage(string type)
    {
        return 0;
    }

    //method récurrente pour checker les dégats reçues
    public void TakeDamage(string type)
    {
        if (Dead)
        {
            return;
        }

        int damage = CheckForDamage(type);

        //valeur positive dénote des dégats
        if (damage > 0)
        {
            SoundManager.Instance.PlaySound("RobotHurt");

            StartCoroutine(Blink());
        }


        Health -= damage;

        //handle la mort de l'ennemi
        if (Health <= 0)
        {
            Dead = true;

            if(animator != null)
            {
                animator.SetTrigger("Die");
            }

            // Stopping every coroutine first cancels any running blink, dash or dodge, so none of
            // them can put the materials back during the fade.
            StopAllCoroutines();
            StartCoroutine(Die());

            if(bigBoss != null)
            {
                // Only enemies spawned by the boss have this set, so only their deaths count
                // against the boss.
                bigBoss.EnemyDied();
            }
        }
        else if(damage > 0 && animator != null)
        {
            animator.SetTrigger("Hit");
        }
    }

    //savoir si on peut l'inclure dans la vérification de dégats (vérifier certains génériques d'abord)
    public virtual bool CanHit(string type)
    {
        return true;
    }

    //mort de l'ennemi
    public virtual IEnumerator Die()
    {
        SoundManager.Instance.PlaySound("RobotDeath");

        //on détruit les collisions
        foreach (Collider2D col in GetComponentsInChildren<Collider2D>())
        {
            // Removing the colliders stops bullets and detection from finding a dead enemy.
            Destroy(col);
        }

        //pour le modèle, on change la display pour le transparent
        foreach (MeshRenderer renderer in GetComponentsInChildren<MeshRenderer>())
            renderer.material = new Material(Shader.Find("UI/Unlit/Transparent"));
        foreach (SkinnedMeshRenderer renderer in GetComponentsInChildren<SkinnedMeshRenderer>())
            renderer.material = new Material(Shader.Find("UI/Unlit/Transparent"));

        //et on rend le modèle progressivement transparent
        for (int i = 0; i < 33; i++)
        {
            foreach (MeshRenderer renderer in GetComponentsInChildren<MeshRenderer>())
                renderer.material.color = new Color(1, 1, 1, renderer.material.color.a - 0.03f);
            foreach (SkinnedMeshRenderer renderer in GetComponentsInChildren<SkinnedMeshRenderer>())
                renderer.material.color = new Color(1, 1, 1, renderer.material.color.a - 0.03f);
            yield return new WaitForEndOfFrame();
        }
        Destroy(gameObject);
    }

    //effet de flash pour indiquer qu'il a été touché
    IEnumerator Blink()
    {
        if (isBlinking)
        {
            yield break;
        }
        isBlinking = true;

        // Each renderer's own material is stored, and given back to it between flashes and at the
        // end.
        Renderer renderer = model.GetComponentInChildren<Renderer>();
        Material old = renderer.material;
        Material newMat = new Material(Shader.Find("UI/Unlit/Transparent"));
        Dictionary<Renderer, Material> olds = new Dictionary<Renderer, Material>();
        foreach (MeshRenderer rend in GetComponentsInChildren<MeshRenderer>())
        {
            olds[rend] = rend.material;
            rend.material = newMat;
        }
        foreach (SkinnedMeshRenderer rend in GetComponentsInChildren<SkinnedMeshRenderer>())
        {
            olds[rend] = rend.material;
            rend.material = newMat;
        }
        Material next = newMat;
        newMat.color = new Color(1, 1, 1, 0.5f);

        for (int i = 0; i < 10; i++)
        {
            next = next == old ? newMat : old;

            foreach (MeshRenderer rend in GetComponentsInChildren<MeshRenderer>())
                rend.material = next == old ? olds[rend] : next;
            foreach (SkinnedMeshRenderer rend in GetComponentsInChildren<SkinnedMeshRenderer>())
                rend.material = next == old ? olds[rend] : next;

            yield return new WaitForSeconds(0.05f);
        }

        foreach (MeshRenderer rend in GetComponentsInChildren<MeshRenderer>())
            rend.material = olds[rend];
        foreach (SkinnedMeshRenderer rend in GetComponentsInChildren<SkinnedMeshRenderer>())
            rend.material = olds[rend];

        isBlinking = false;
    }

    //attaque à respécifier dans les enfants
    public virtual void AttackPlayer()
    {
    }

    //utilise le physic overlap circle pour récupérer le joueur
    private void TryAndSeePlayer()
    {
        Collider2D[] cols = Physics2D.OverlapCircleAll(transform.position, DetectionRange);

        //on met toutes les collisions dans un array et on parcours les enfants
        //pour chercher la présence d'un playercharacter
        foreach (Collider2D col in cols)
        {
            if (col && col.gameObject.GetComponentInParent<PlayerCharacter>())
            {
                DetectedPlayer = true;
                Target = col.gameObject;
            }
        }
    }

    public void OnDrawGizmos()
    {
        Gizmos.color = Color.yellow;
        Gizmos.DrawWireSphere(transform.position, DetectionRange);

        Gizmos.color = Color.red;
        Gizmos.DrawWireSphere(transform.position, AttackRange);

        if (Target != null)
        {
            Gizmos.color = Color.green;
            Gizmos.DrawLine(transform.position, Target.transform.position);
        }
    }
}
