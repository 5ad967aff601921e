using UnityEngine;

public class warp : MonoBehaviour
{

    public Transform point;

    // Start is called before the first frame update
    void Start()
    {

    }

    // Update is called once per frame
    void Update()
    {

    }

    void OnTriggerEnter2D(Collider2D col)
    {
        if(col.gameObject.tag == "Player")
        {
            // Setting the transform directly leaves any Rigidbody2D velocity unchanged through the
            // warp.
            col.gameObject.transform.position = point.position;
        }
    }
}
