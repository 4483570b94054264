/*
 * Deactivates this object LifeTime seconds after each enable; the Rigidbody is woken on enable and
 * slept on disable, which also cancels the pending timer.
 */
using System;
using UnityEngine;
using Random = UnityEngine.Random;


public class MagicAttack : MonoBehaviour
{
    public float LifeTime = 1f;

    private void OnEnable()
    {
        transform.GetComponent<Rigidbody>().WakeUp();
        // DestroyGO is looked up by its name string, so renaming it breaks the timer.
        Invoke("DestroyGO",LifeTime);
    }

    void DestroyGO()
    {
        gameObject.SetActive(false);
    }
    
    private void OnDisable()
    {
        transform.GetComponent<Rigidbody>().Sleep();
        CancelInvoke();
    }

    void hide()
    {
        Destroy(gameObject);
    }



    private void OnCollisionEnter(Collision collision)
    {
        if (collision.gameObject.tag == "Enemy")
        {
        }
    }



    void method()
    {
       gameObject.SetActive(false);
    }
}
