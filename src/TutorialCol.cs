/*
 * Shows help text at start, swaps it for a race-button prompt three seconds later, then hides that
 * prompt once the bus reports speed 1.
 */
using UnityEngine;

public class TutorialCol : MonoBehaviour {

    public GameObject Helptxt;
    public GameObject RaceBtnPressIns;
    public GameObject Bus;
	// Use this for initialization
	void Start () {
        Helptxt.SetActive(true);
        // The delay counts scaled game time, not real time.
        Invoke("fadeTxt", 3);
	}
	
	// Update is called once per frame
	void Update () {
        if (Bus.GetComponent<Buscontrol>().speed == 1) {
            RaceBtnPressIns.SetActive(false);
        }
	}

    void fadeTxt()
    {
        Helptxt.SetActive(false);
        RaceBtnPressIns.SetActive(true);
    }
}
