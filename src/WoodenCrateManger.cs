using UnityEngine;

public class WoodenCrateManger : MonoBehaviour
{
    public GameObject Crates;
    public GameObject currentspanpoint;
    public GameObject movetowards;
    // Start is called before the first frame update
    void Start()
    {
        Invoke("cratemove", 2);
    }

    void cratemove()
    {
        Crates.transform.position = currentspanpoint.transform.position;

    }
}
