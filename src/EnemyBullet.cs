using UnityEngine;

/// <summary>
/// Bullet that moves in a straight line and damages the first player it touches. It is destroyed
/// after 3 seconds, on a player hit or on touching the "Tilemap".
/// </summary>
public class EnemyBullet : MonoBehaviour
{
    public Vector2 direction;
    public float speed;

    //à la création
    private void Start()
    {
        //on la dépop dans 3 secondes
        Invoke("Destroy", 3);
    }

    //détruit la bullet
    private void Destroy()
    {
        Destroy(gameObject);
    }

    //à chaque frame
    private void Update()
    {
        //avancer dans le vecteur de direction
        transform.Translate(direction * speed * Time.deltaTime / 10);
    }

    //à l'impact d'une collision
    void OnTriggerEnter2D(Collider2D col)
    {
        
        if (col)
        {
            //si on est sur un player
            if (col.GetComponentInParent<PlayerCharacter>())
            {
                //on le vas prendre des dégats et on détruit la balle
                col.GetComponentInParent<PlayerCharacter>().TakeDamage("Bullet");
                Destroy(gameObject);
            }
            
            //si on est sur le tilemap
            if(col.name == "Tilemap")
            {
                //on détruit la balle
                Destroy(gameObject);
            }
        }
    }

    //gizmos for debugging
    private void GizmosDraw()
    {
        Gizmos.color = Color.red;
        Gizmos.DrawWireSphere(transform.position, 1);
    }
}
