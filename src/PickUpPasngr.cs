using UnityEngine;

/// <summary>
/// A passenger. Buscontrol sets walk with WalkTBus at the pickup stop, after parenting it to the
/// bus, and walk with WalkTStop at the drop-off stop.
/// </summary>
public class PickUpPasngr : MonoBehaviour {

    public bool walk;
    public bool WalkTBus;
    public bool WalkTStop;

    Transform bus;
    Vector3 offset;

	// Update is called once per frame
	void Update () {
        if (!walk)
        {
            return;
        }

        // Boarding: remember the bus and where beside it the passenger stood.
        if (WalkTBus && bus == null)
        {
            bus = transform.parent;
            offset = transform.localPosition;
        }

        // Leaving: no longer the bus's child, so it stays behind when the bus drives on.
        if (WalkTStop && transform.parent == bus)
        {
            transform.parent = null;
        }

        Vector3 target = WalkTBus ? bus.position : bus.position + offset;
        transform.LookAt(target);
        // Walking pace, 1.5 metres a second.
        transform.position = Vector3.MoveTowards(transform.position, target, 1.5f * Time.deltaTime);

        if (Vector3.Distance(transform.position, target) < 0.01f)
        {
            walk = false;
        }
	}
}
