/*
 * Moves an enemy cat between checkpoint transforms in a loop, pausing delayParado seconds at each
 * one, and flips its sprite by comparing its local x with targetA and targetB. iniciarMovimento
 * picks the next checkpoint and turns movement back on after the pause; Update moves toward that
 * checkpoint and, on arrival, stops and schedules the next leg.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class Inimigo : MonoBehaviour
{
    public Transform gatoInimigo;
    public Transform[] checkPoints;
    public float velocidadeGato;
    private int idCheckPoints;
    public float delayParado;
    
    private bool movimentar;
    private Rigidbody2D gatoRb;



   
    
    private SpriteRenderer sRender;
    public float targetA;
    public float targetB;

    public GameController _GameController;

    void Start()
    {
        _GameController = FindObjectOfType(typeof(GameController)) as GameController;

        StartCoroutine("iniciarMovimento");
        gatoRb = GetComponent<Rigidbody2D>();
        sRender = GetComponent<SpriteRenderer>();
    }

    void Update()
    {
        // Between targetB and targetA neither test fires, so the sprite keeps its last facing.
        if(gatoInimigo.transform.localPosition.x > targetA)
        {
            sRender.flipX = true;
        }
        if(gatoInimigo.transform.localPosition.x < targetB)
        {
            sRender.flipX = false;
        }



        if (movimentar)
        {
            gatoInimigo.transform.localPosition = Vector3.MoveTowards(
            gatoInimigo.transform.localPosition,
            checkPoints[idCheckPoints].position,
            velocidadeGato * Time.deltaTime
        );
            // Unity's Vector3 == is an approximate comparison, so MoveTowards reaching the point
            // counts as arrival.
            if (gatoInimigo.position == checkPoints[idCheckPoints].position)
            {
                movimentar = false;
                StartCoroutine("iniciarMovimento");
                StartCoroutine("somGato");
                
            }
        }
    }

    IEnumerator iniciarMovimento()
    {
        // The index advances before the wait and wraps at the end of the array. With three
        // checkpoints it goes 1, 2, 0, 1, so the first leg heads to index 1.
        idCheckPoints++;
        if (idCheckPoints >= checkPoints.Length)
        {
            idCheckPoints = 0;
        }
        yield return new WaitForSeconds(delayParado);
        movimentar = true;
    }

     IEnumerator somGato()
    {
        
        yield return new WaitForSeconds(.5f);

    }

    //Antecipar ataques
    IEnumerator SomInimigoAviso()
    {
        _GameController.tocarSom.PlayOneShot(_GameController.audio[2]);
        _GameController.tocarSom.volume = 0.2f;
       yield return new WaitForSeconds(3f);
    }
    
}
