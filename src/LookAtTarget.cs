using UnityEngine;

public class LookAtTarget : MonoBehaviour {

    public GameObject target;
	// Use this for initialization
	void Start () {
        // The object faces the target once at start and does not track it afterwards.
        transform.LookAt(target.transform.position);
	}
}
