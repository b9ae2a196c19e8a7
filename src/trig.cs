/*
 * Trigger volume that reports contact through static flags on Buscontrol, which every instance
 * shares. Depending on this object's tag, a Bus-tagged collider entering sets the matching outTrig
 * flag (Backward to B, Forward to F, left to L, right to R) and leaving clears it. Two
 * colFront-tagged objects meeting drive ColFront the same way. Every enter and exit is logged by
 * name.
 */
using UnityEngine;

public class trig : MonoBehaviour {

	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
	
	}

    void OnTriggerEnter(Collider col) {

        // Both this object and the other collider must carry the colFront tag.
        if (gameObject.tag == "colFront" && col.transform.tag == "colFront") {
            Buscontrol.ColFront = true;
        }
        
        print("OutTrig Enter with " + col.transform.name);

        // Tag comparison is case-sensitive: "left" and "right" are lowercase while "Forward" and
        // "Backward" are capitalised, so scene tags must match exactly.
        if (col.transform.tag == "Bus" && gameObject.tag == "Backward")
        {
            Buscontrol.outTrigB = true;
        }

        if (col.transform.tag == "Bus" && gameObject.tag == "Forward")
        {
            Buscontrol.outTrigF = true;
        }

        if (col.transform.tag == "Bus" && gameObject.tag == "left")
        {
            Buscontrol.outTrigL = true;
        }

        if (col.transform.tag == "Bus" && gameObject.tag == "right")
        {
            Buscontrol.outTrigR = true;
        }
    }

    void OnTriggerExit(Collider col)
    {
       // Mirrors OnTriggerEnter, so each flag stays true only while the colliders overlap.
       if (gameObject.tag == "colFront" && col.transform.tag == "colFront") {
            Buscontrol.ColFront = false;
        }
        
        print("OutTrig Exit with "+col.transform.name);
        
        if (col.transform.tag == "Bus" && gameObject.tag == "Backward")
        {
            Buscontrol.outTrigB = false;
        }

        if (col.transform.tag == "Bus" && gameObject.tag == "Forward")
        {
            Buscontrol.outTrigF = false;
        }

        if (col.transform.tag == "Bus" && gameObject.tag == "left")
        {
            Buscontrol.outTrigL = false;
        }

        if (col.transform.tag == "Bus" && gameObject.tag == "right")
        {
            Buscontrol.outTrigR = false;
        }
    }

}
