/*
 * Removes this object seven seconds after it touches anything tagged Plataforma.
 */
using UnityEngine;

public class KillQueijo : MonoBehaviour
{
    public void OnCollisionEnter2D(Collision2D col)
    {
        if (col.gameObject.CompareTag("Plataforma"))
        {
            Destroy(gameObject, 7);
        }
    }
}
