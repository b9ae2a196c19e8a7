/*
 * Marks this object as a bus stop: a collider tagged Bus entering sets Buscontrol.park and records
 * this object as Buscontrol.BusStop, and its leaving clears park only.
 */
using UnityEngine;

public class BusTrig : MonoBehaviour
{

    // Use this for initialization
    void Start()
    {

    }

    // Update is called once per frame
    void Update()
    {

    }
    void OnTriggerEnter(Collider col)
    {
        print("TriggerEnter with " + col.transform.name);
        if (col.transform.tag == "Bus")
        {

            Buscontrol.park = true;
            Buscontrol.BusStop = gameObject;

        }
    }
    void OnTriggerExit(Collider col)
    {
        print("TriggerExit with " + col.transform.name);

        if (col.transform.tag == "Bus")
        {
            Buscontrol.park = false;
        }

    }
}
