using UnityEngine;

public class dierespawn : MonoBehaviour
{
    
    public Transform Spawnpoint;
    private int life = 3;

    // Start is called before the first frame update
    void Start()
    {
        
    }

    // Update is called once per frame
    void Update()
    {
    
    }

    void OnTriggerEnter2D(Collider2D collision)
    {
        if(collision.gameObject.tag == "Die")
        {
            // Only the position is reset on touching a Die trigger; velocity carries over.
            transform.position = Spawnpoint.position;
        }
    }
}
