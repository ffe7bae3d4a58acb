/*
 * Highlights the dish object whose colour References reports as flashing and returns the
 * previously flashing dish to rest. Each frame it cross-fades the matching object's "highlight"
 * animation. When the flashing colour changes, it resets the old object's scale and plays its
 * "idle" animation. The colours array order matches AIDirector's colour table, from turquoise
 * through green.
 */
using UnityEngine;

public class ColourDish : MonoBehaviour {


    public GameObject[] colours;

    /// <summary>
    /// Index of the dish that flashed last frame, or -1 for none; this is what lets the reset
    /// happen exactly once per change.
    /// </summary>
    int previous = -1;
	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
        // Stays -1 when the flashing colour is white, empty or unknown, so no dish is highlighted.
        int flashing = -1;

        switch (References.GetFlashingColor())
        {
            case "turquoise": colours[0].animation.CrossFade("highlight"); flashing = 0;  break;
            case "cobalt": colours[1].animation.CrossFade("highlight"); flashing = 1; break;
            case "violet": colours[2].animation.CrossFade("highlight"); flashing = 2; break;
            case "crimson": colours[3].animation.CrossFade("highlight"); flashing = 3; break;
            case "orange": colours[4].animation.CrossFade("highlight"); flashing = 4; break;
            case "lime": colours[5].animation.CrossFade("highlight"); flashing = 5; break;
            case "cyan": colours[6].animation.CrossFade("highlight"); flashing = 6; break;
            case "magenta": colours[7].animation.CrossFade("highlight"); flashing = 7; break;
            case "yellow": colours[8].animation.CrossFade("highlight"); flashing = 8; break;
            case "red": colours[9].animation.CrossFade("highlight"); flashing = 9; break;
            case "blue": colours[10].animation.CrossFade("highlight"); flashing = 10; break;
            case "green": colours[11].animation.CrossFade("highlight"); flashing = 11; break;
            case "white": 
            default: break;
        }

        // The reset runs only when a real dish was flashing and something different flashes now,
        // including nothing.
        if (flashing != previous && previous >= 0)
        {
            // Restores per-group rest scales: indices 9–11 (red, blue, green) get 1.293497, 6–8
            // (cyan, magenta, yellow) get 1.108284, and 0–5 get 1.
            if (previous >= 9)
            {
                colours[previous].transform.localScale = new Vector3(1.293497f, 1.293497f, 1.293497f);

            } else if (previous >= 6)
            {
                colours[previous].transform.localScale = new Vector3(1.108284f, 1.108284f, 1.108284f);
            }
            else
            {
                
                colours[previous].transform.localScale = Vector3.one;
            }

            colours[previous].animation.Play("idle");
        }
         
        previous = flashing;
	}
}
