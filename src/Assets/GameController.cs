/*
 * Holds the shared state that the other scripts find with FindObjectOfType: tuning values, the
 * sound source and clips, spawn points, HUD texts, and the score, lives and time. Start spawns
 * each temporary platform once after 3 seconds, starts a cheese spawner that reschedules itself,
 * fills the HUD, and starts a one-second countdown. Coroutines are started by name, so when Player
 * restarts PlatA and PlatB it relies on those exact method names.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SceneManagement;
public enum GameState
{
    GAMEPLAY,
    GAMEOVER,

}
public class GameController : MonoBehaviour
{
    [Header ("Config Personagem")]
    public float velocidadeRato;
    public float forcaPuloPlayer;

    [Header ("Config Som")]
    public AudioClip [] audio;
    public AudioSource tocarSom;

    [Header ("Config Plataforma")]
    public GameObject PlataformaPrefabA;
    public Transform spawnPlataformaA;
    public GameObject PlataformaPrefabB;
    public Transform spawnPlataformaB;

    //Queijo    
    [Header ("Config Queijo")]
    public GameObject [] queijoPreFab;
    public Transform spawnQueijo;
    public int idPreFab;
    public GameObject spawnDistribuidorColetavel;

    public Transform direitoQueijo;
    public Transform esquerdoQueijo;
    

    [Header ("Config. Placar")]
    public Text txtQueijos;
    public Text txtTempo;
    public Text txtVida;  
    public float scoreQueijo;  
    public int Vidas;
    public int Tempo;    
    public GameState currentState = GameState.GAMEPLAY;

     void Start()
    {
        StartCoroutine("PlatA");
        StartCoroutine("PlatB");

        
        StartCoroutine("spQueijo");

        txtQueijos.text = scoreQueijo.ToString();
        txtTempo.text = Tempo.ToString();
        txtVida.text = Vidas.ToString();

        StartCoroutine("contagemRegressiva");
    }

     void Update()
    {
        
    }
    /// <summary>
    /// Spawns one platform A after 3 seconds and then ends; Player restarts it by name each time a
    /// platform A is stepped on.
    /// </summary>
    IEnumerator PlatA()
    {
      yield return new WaitForSeconds(3f);      
       Instantiate(PlataformaPrefabA, 
       spawnPlataformaA.position, 
       transform.rotation);       
    }

    IEnumerator PlatB()
    {
      yield return new WaitForSeconds(3f);      
       Instantiate(PlataformaPrefabB, 
       spawnPlataformaB.position, 
       transform.rotation);       
    }    


//==============Queijo

    IEnumerator spQueijo()
   {
      yield return new WaitForSeconds(2.5f);
      // Random.Range with ints excludes the maximum, so idSpawn runs from 1 to 99. The values
      // 26-99 (74 of them) pick prefab 0, 1-14 (14) pick prefab 1, and 15-25 (11) pick prefab 2,
      // so queijoPreFab needs at least three entries.
      int idSpawn = Random.Range(1,100);
      if(idSpawn>25)
      {
        idPreFab = 0;
      }
      else if (idSpawn<15)
      {
        idPreFab = 1;
      }
      else
      {
        idPreFab = 2;
      }
      
      
      
      Instantiate (queijoPreFab[idPreFab],
      spawnQueijo.position,
      transform.rotation);
      
      // Restarting itself at the end makes the spawner loop, one cheese every 2.5 seconds, until
      // this object is disabled or destroyed.
      StartCoroutine("spQueijo");
   }
//============   

//===============Placar
IEnumerator contagemRegressiva()
{
    txtTempo.text = Tempo.ToString();
    yield return new WaitForSeconds(1f);
    Tempo-=1;
    // Only landing exactly on 0 ends the round; Tempo pickups in Player add 20 and so push that
    // moment back.
    if(Tempo == 0)
    {
        
        currentState = GameState.GAMEOVER;
        SceneManager.LoadScene("GameOver");
    }    
    if (currentState == GameState.GAMEPLAY)
    {
        StartCoroutine("contagemRegressiva"); 
    }
}
public void AtualizarMoedas(int valor)
{
    scoreQueijo++;  //ao add Queijo1  
    txtQueijos.text = scoreQueijo.ToString();   
}
}
