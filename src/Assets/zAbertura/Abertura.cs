/*
 * Loads SampleScene when Return is pressed or when AbreGame is called, such as from a UI button;
 * that scene must be listed in the build settings.
 */
using UnityEngine;
using UnityEngine.SceneManagement;
public class Abertura: MonoBehaviour
{
    public GameController _GameController;

    void Start()
    {
        _GameController = FindObjectOfType(typeof(GameController)) as GameController;
    }
    void Update()
    {
        if(Input.GetKeyDown(KeyCode.Return))
        {
            SceneManager.LoadScene("SampleScene");
        }
    }
    public void AbreGame()
    {
        SceneManager.LoadScene("SampleScene");
    }   
}
