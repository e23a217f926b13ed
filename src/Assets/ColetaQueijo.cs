using UnityEngine;

public class ColetaQueijo : MonoBehaviour
{
    public GameController _GameController;
    // Start is called before the first frame update
    void Start()
    {
        _GameController = FindObjectOfType(typeof(GameController)) as GameController;
    }

    // Update is called once per frame
    void Update()
    {
        
    }

    /// <summary>
    /// Any trigger overlap tagged Queijo adds one to the score, then the cheese object is removed.
    /// </summary>
    public void OnTriggerEnter2D(Collider2D col) 
    {
        if (col.gameObject.CompareTag("Queijo"))
        {
            _GameController.AtualizarMoedas(1);
            Destroy(col.gameObject);
        }
    }
}
