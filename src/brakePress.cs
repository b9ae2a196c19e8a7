/*
 * One-shot tutorial trigger: when an object tagged Bus enters, it shows the brake image, nearly
 * freezes game time, disables its own box collider so it cannot fire again, hides the first arrow
 * and schedules the map hint.
 */
using UnityEngine;

public class brakePress : MonoBehaviour {

    public GameObject BrakePressImg;
    public GameObject UseMapTxt;
    public GameObject tutorialArrow1;

	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
	
	}

    void OnTriggerEnter(Collider col) 
    {
        if (col.transform.tag == "Bus") 
        {
            BrakePressImg.SetActive(true);
            Time.timeScale = 0.00000000001f;
            gameObject.GetComponent<BoxCollider>().enabled = false;
            tutorialArrow1.SetActive(false);
            // Invoke counts scaled time, so these 10 seconds only pass once Time.timeScale is
            // raised again.
            Invoke("UseMap", 10);
        }
    }

    void UseMap()
    {
        UseMapTxt.SetActive(true);
        Invoke("UseMapOut", 4);
    }

    void UseMapOut()
    {
        UseMapTxt.SetActive(false);
    }
}
