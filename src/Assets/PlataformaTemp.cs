/*
 * Looks up the GameController and caches its own Rigidbody2D at start; it adds no per-frame
 * behaviour.
 */
using UnityEngine;

public class PlataformaTemp: MonoBehaviour
{
    private Rigidbody2D PlataformaTempRB;
    public GameController _GameController;
    void Start()
    {
        _GameController = FindObjectOfType(typeof(GameController)) as GameController;
        PlataformaTempRB = GetComponent<Rigidbody2D>();
    }

    void Update()
    {        
    }  
}
