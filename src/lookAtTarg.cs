using UnityEngine;

public class lookAtTarg : MonoBehaviour {
    public GameObject target;
	// Use this for initialization
	void Start () {
        
	}
	
	// Update is called once per frame
	void Update () {
        // Turns toward the target every frame, so the target must stay assigned.
        gameObject.transform.LookAt(target.transform.position);
	}
}
