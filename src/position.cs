/*
 * After a two-second delay and then every two seconds, spawns a copy of crate1 and pushes it along
 * this object's forward direction with a force of speed.
 */
using UnityEngine;

public class position : MonoBehaviour
{
    public Rigidbody r;
    public GameObject crate1;
    public float minx;
    public float maxx;
    public float speed;
    // Start is called before the first frame update
    void Start()
    {
        InvokeRepeating("crate", 2, 2);


    }

    void crate()
    {
        GameObject crate = Instantiate(crate1);
        // r is overwritten with each new crate's body, so crate1 must carry a Rigidbody.
        r = crate.GetComponent<Rigidbody>();
        r.AddForce(transform.forward * speed);
    }
}
