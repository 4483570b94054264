using UnityEngine;

public class CAmOnOff : MonoBehaviour
{


    public GameObject cam2;

    // Start is called before the first frame update
    void Start()
    {

    }

    // Update is called once per frame
    void Update()
    {

    }
    private void OnTriggerEnter(Collider Other)
    {
        Debug.Log(name);
        if (Other.gameObject.tag == "mycam")
        {
            Debug.Log(gameObject.name);
            // Disables the entering "mycam" object and turns on cam2. This class has no switch
            // back.
            Other.gameObject.SetActive(false);
            cam2.SetActive(true);
        }
    }
}
