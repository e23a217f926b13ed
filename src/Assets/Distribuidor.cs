/*
 * Pushes the GameController's spawnDistribuidorColetavel object sideways at a constant 2 units per
 * second, and reverses direction after this object collides with something tagged Distribuidor.
 */
using UnityEngine;

public class Distribuidor : MonoBehaviour
{
    public GameController _GameController;
    float move = -2;
    bool colide;
    void Start()
    {
        _GameController = FindObjectOfType(typeof(GameController)) as GameController;
    }

    void Update()
    {
         _GameController.spawnDistribuidorColetavel.GetComponent<Rigidbody2D>().velocity = 
            new Vector2(move, _GameController.spawnDistribuidorColetavel.GetComponent<Rigidbody2D>().velocity.y);

            if(colide)
            {
                Flip();
            }
    }
     void Flip()
    {
        // Negating move swaps the direction, -2 to 2 and back again; clearing colide makes each
        // collision flip the direction only once.
        move *=-1;
        colide = false;
    }

    private void OnCollisionEnter2D(Collision2D col) 
    {
        if(col.gameObject.CompareTag("Distribuidor"))
          {
            colide = true;
          }   
    }
}
