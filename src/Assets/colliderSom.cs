/*
 * Plays GameController's audio[3] clip and sets the shared AudioSource to 0.2 volume whenever a
 * collider tagged Inimigo enters this trigger.
 */
using UnityEngine;

public class colliderSom : MonoBehaviour
{
    public GameController _GameController;
    void Start()
    {
        _GameController = FindObjectOfType(typeof(GameController)) as GameController;
    }

    void Update()
    {
        
    }

    public void OnTriggerEnter2D(Collider2D col) 
    {
        if(col.gameObject.CompareTag("Inimigo"))
        {
        // tag here is this object's own tag, not the tag of the entering collider.
        print(tag);
        _GameController.tocarSom.PlayOneShot(_GameController.audio[3]);
            _GameController.tocarSom.volume = 0.2f;            
        }
    }
}
