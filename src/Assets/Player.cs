/*
 * Controls the mouse player through two input paths. Keyboard axes and the Jump button are read
 * each frame in Andar, and on-screen button callbacks set flags that MovimentoBotao consumes.
 * Collision callbacks keep pizandoChao and isJump in step with the surfaces underfoot, apply time
 * and life pickups, and use up temporary platforms while asking GameController to respawn them.
 * Enemy hits cost a life. Tuning, sounds and HUD text all come from the GameController, whose
 * audio array must hold at least five clips.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.SceneManagement;
public class Player : MonoBehaviour
{
    /// <summary>
    /// True while standing on a platform, a temporary platform or cheese; it is set in
    /// OnCollisionEnter2D, cleared in OnCollisionExit2D, and gates the keyboard jump.
    /// </summary>
    public bool pizandoChao;
    public Transform pezinho;
    public GameObject player;
    private Rigidbody2D playerRB;
    public float horizontal;
    public float vertical;

    public GameController _GameController;
    public PlataformaTemp _PlataformaTemp;

    private Animator anime;
    private SpriteRenderer sRender;
    private int morrer;
    public Color corInvencivel;

    //Botões
    public float speed;
    /// <summary>
    /// Set by the on-screen button callbacks and read every frame by MovimentoBotao; each stays set
    /// until its button reports false.
    /// </summary>
    bool moviDireita;
    bool moviEsquerda;
    bool moviJump;
    public bool isJump;
    public bool isGround;
    //Botões.       

    void Start()
    {
        _GameController = FindObjectOfType(typeof(GameController)) as GameController;
        _PlataformaTemp = FindObjectOfType(typeof(PlataformaTemp)) as PlataformaTemp;
        playerRB = GetComponent<Rigidbody2D>();
        anime = GetComponent<Animator>();
        sRender = GetComponent<SpriteRenderer>();
    }

    void Update()
    {
        horizontal = Input.GetAxis("Horizontal");
        vertical= Input.GetAxis("Vertical");
        Andar();
        MovimentoBotao();
    }

    public void Andar()
    {
        // Only the x velocity is replaced; y is kept so gravity and jump force carry on, and an
        // axis value of 0 stops horizontal movement at once.
        playerRB.velocity = 
            new Vector2(horizontal * _GameController.velocidadeRato, playerRB.velocity.y);
        if (horizontal < 0f)
        {
            sRender.flipX = true;
            anime.SetBool("Andando", true);
            anime.SetBool("Parado", false);
        }
        else if (horizontal > 0f)
        {
            anime.SetBool("Andando", true);
            anime.SetBool("Parado", false);
            sRender.flipX = false;
        }
        if (horizontal == 0f)
        {
            anime.SetBool("Parado", true);
            anime.SetBool("Andando", false);
        }
        // GetButtonDown is true only on the frame of the press, so holding Jump adds the force
        // once per press.
        if (Input.GetButtonDown("Jump") && pizandoChao)//<--Pulo no Chao
        {
            playerRB.AddForce(new Vector2(0, _GameController.forcaPuloPlayer));
            _GameController.tocarSom.PlayOneShot(_GameController.audio[1]);
            _GameController.tocarSom.volume = 0.2f;

        }
    }

    //Botões       
        public void MovimentoBotao(){

            // Button jump: MovimentoBotaoJump has already applied the force, so this only sets the
            // Pulando animation and plays audio[1]. Clearing the flag afterwards makes this fire
            // once per press.
            if(moviJump)
            {
               if (!isJump || pizandoChao)
                {
                    GetComponent<Animator>().SetBool("Pulando",true);
                    _GameController.tocarSom.PlayOneShot(_GameController.audio[1]);
                    _GameController.tocarSom.volume = 0.2f;
                    
                }    
                moviJump = false;
            }

            if(moviDireita || moviEsquerda)
            {
                anime.SetBool("Andando", true);
                anime.SetBool("Parado", false);
            }
            
            else
            {
                anime.SetBool("Andando", false);
                anime.SetBool("Parado", true);
            }

            // If both directions are set, right moves first and clears moviEsquerda, so the left
            // branch below is skipped and right wins.
            if (moviDireita == true)
            {
            transform.Translate(Vector2.right * speed * Time.deltaTime);

               moviEsquerda = false;

            }

            if (moviEsquerda == true)
            {
                transform.Translate(Vector2.left * speed * Time.deltaTime);

                moviDireita = false;
            }
        }
        public void MovimentoBotaoEsquerda(bool active)
        {
            SpriteRenderer sprite = GetComponent<SpriteRenderer>();
            moviEsquerda = active;
            sprite.flipX = true;
        }



        public void MovimentoBotaoDireita(bool active)
        {
            SpriteRenderer sprite = GetComponent<SpriteRenderer>();
            moviDireita = active;
            sprite.flipX = false;          
        }

        /// <summary>
        /// Applies the jump force at once on press if the grounded test passes; the flag stays set
        /// so that MovimentoBotao can play the jump's sound and animation.
        /// </summary>
        public void MovimentoBotaoJump(bool active)
        {
            Rigidbody2D rb = GetComponent<Rigidbody2D>();
            moviJump = active;

            if(moviJump)
            {
               if (!isJump || pizandoChao)
                {
                    rb.AddForce(new Vector2(0, _GameController.forcaPuloPlayer));
                }
                
            
            }
        }

    
    /// <summary>
    /// Leaving any of these four surfaces marks the player as airborne; only leaving a Plataforma
    /// turns the Pulando animation on.
    /// </summary>
    public void OnCollisionExit2D(Collision2D col)
    {
        if (col.gameObject.CompareTag("Plataforma"))
        {
            pizandoChao = false;
            isJump = true;
            GetComponent<Animator>().SetBool("Pulando", true);            
        }
         if (col.gameObject.CompareTag("PlataformaTempA"))
        {
            pizandoChao = false;
            isJump = true;                         
        } 
        if (col.gameObject.CompareTag("PlataformaTempB"))
        {
            pizandoChao = false;
            isJump = true;   
        }
        if (col.gameObject.CompareTag("Queijo"))
        {
            pizandoChao = false;
            isJump = true;   
             
        }        
    }
    public void OnCollisionEnter2D(Collision2D col)
    {
        if (col.gameObject.CompareTag("Plataforma"))
        {
            pizandoChao = true;
            isJump = false;
            GetComponent<Animator>().SetBool("Pulando", false);
            
        }
        
        // These pickups are solid colliders, not triggers: a Tempo object adds 20 seconds and
        // refreshes the timer text before it is removed.
        if (col.gameObject.CompareTag("Tempo"))
        {
             _GameController.Tempo+=20;
             _GameController.txtTempo.text = _GameController.Tempo.ToString();
             Destroy(col.gameObject);
        }

        if (col.gameObject.CompareTag("Vida"))
        {
            
             _GameController.Vidas+=1;
             _GameController.txtVida.text = _GameController.Vidas.ToString();
             Destroy(col.gameObject);
        }

        // Landing on a temporary platform removes it 0.5 s later and restarts GameController's
        // PlatA, which spawns a replacement at spawnPlataformaA 3 s after that.
        if (col.gameObject.CompareTag("PlataformaTempA"))
        {
            pizandoChao = true;
            isJump = false;
            GetComponent<Animator>().SetBool("Pulando", false); 
            Destroy(col.gameObject, .5f);
            _GameController.StartCoroutine("PlatA");         
        } 
        if (col.gameObject.CompareTag("PlataformaTempB"))
        {
            pizandoChao = true;
            isJump = false;
            GetComponent<Animator>().SetBool("Pulando", false); 
            Destroy(col.gameObject, .5f);
            _GameController.StartCoroutine("PlatB");         
        }
        if (col.gameObject.CompareTag("Queijo"))
        {
            pizandoChao = true;
            isJump = false;     
        }          
    }

    public void OnTriggerEnter2D(Collider2D col)
    {
        if (col.gameObject.CompareTag("Inimigo"))
        {
            _GameController.Vidas-=1;
            _GameController.txtVida.text = _GameController.Vidas.ToString();
            // The knockback is a fixed push right and up, from whichever side the enemy touched.
            playerRB.AddForce(new Vector2(150, 300));
            _GameController.tocarSom.PlayOneShot(_GameController.audio[4]);
            _GameController.tocarSom.volume = 0.2f;           

            // Only the exact value 0 ends the game; with 1 life, one hit gives 0 and loads
            // GameOver.
            if(_GameController.Vidas == 0)
            {
                _GameController.currentState = GameState.GAMEOVER;
                SceneManager.LoadScene("GameOver");
            }
        }
    }
    IEnumerator piscarPlayer()
    {
        yield return new WaitForSeconds(2);
        sRender.enabled = !sRender.enabled;
        StartCoroutine("piscarPlayer");
    }
    /// <summary>
    /// Once no camera renders the player, it is moved back to the world origin.
    /// </summary>
    public void OnBecameInvisible()
    {
        playerRB.transform.position = new Vector2(0,0);
    }
}
