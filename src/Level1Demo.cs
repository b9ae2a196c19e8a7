using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Holds scene references for the demo level; Start and Update are empty, so nothing here acts on
/// them.
/// </summary>
public class Level1Demo : MonoBehaviour {

    public GameObject Bus;

    public GameObject First_TrigP;

    public GameObject Second_trigP;

    public GameObject TextIns;

    public GameObject First_TrigD;

    public GameObject Second_trigD;

	// Use this for initialization
	void Start () {
		
	}
	
	// Update is called once per frame
	void Update () {
		
	}
}
