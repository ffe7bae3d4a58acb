/*
 * Scales another object's x to a named References value over max, e.g. 50/100 gives 0.5, with
 * negatives raised to 0.
 */
using UnityEngine;

public class VariableScale : MonoBehaviour {
    public string variable;
    public float max;
    public GameObject scaled;
	// Update is called once per frame
	void Update () {
        float n = References.Get(variable)/max;
        if(n < 0)
            n = 0;
        scaled.transform.localScale = new Vector3(n, 1, 1);
	}
}
