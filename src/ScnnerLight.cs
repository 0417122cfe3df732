/*
 * When a collider tagged "packet" enters this trigger, it disables itself, locks the parent's
 * PurchaseDragScript against drops and starts BillingManager's light routine.
 */
using UnityEngine;

public class ScnnerLight : MonoBehaviour
{
    // Use this for initialization
    void Start()
    {

    }

    // Update is called once per frame
    void Update()
    {

    }



    void OnTriggerEnter(Collider other)
    {
        if (other.tag == "packet")
        {
            this.GetComponent<BoxCollider>().enabled = false;
            transform.parent.GetComponent<PurchaseDragScript>().isPurchsing = true;
            transform.parent.GetComponent<PurchaseDragScript>().enabled = false;
            BillingManager.instance.lightRoutineRoutine();
        }
    }
}
