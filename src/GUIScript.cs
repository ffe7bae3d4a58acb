/*
 * Keeps a static score and a dead flag shared by all callers. AddScore stops counting once Die has
 * run. Die also destroys the audio listener captured in Start, which silences the game. OnGUI
 * shows the live score, or after death a black overlay with the final score.
 */
using UnityEngine;

public class GUIScript : MonoBehaviour {

    static int score;
    static bool dead;
    public Texture blackk;
    public AudioListener killMe;
    public static AudioListener killMe2;

    public static void AddScore(int add)
    {
        if (!dead)
        {
            score += add;
        }
    }

    public static void Die()
    {
        dead = true;
        Destroy(killMe2);
        
    }

	// Use this for initialization
	void Start () {
	    // Die is static and cannot read the instance field, so the inspector-assigned listener is
	    // copied into a static here. Die therefore needs Start to have run first.
	    killMe2 = killMe;
	}

    void OnGUI()
    {
        if (!dead)
        {
            Rect textbox = new Rect(10, 10, 100, 20);
            GUI.Label(textbox, "score:" + score);
        }
        else
        {
            Rect bg = new Rect(-50, -50, blackk.width, blackk.height);
            Rect textbox = new Rect(325, 280, 100, 20);

            GUI.Label(bg,blackk);
            GUI.Label(textbox, "final score:" + score);


        }
            
    }
}
