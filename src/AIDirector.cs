/*
 * Runs a wave timer that spawns enemies and awards score over time. Every waveSpace seconds it
 * adds 10 points. If fewer enemies are alive than aliveCap, it also spawns one enemy on a circle
 * of radius 900 around center. The enemy is a droplet 90% of the time and a walker otherwise, and
 * its one or two colours are drawn by weighted roll over the colours table. The static alive
 * counter is shared with the enemies: Spawn raises it, and enemies lower it through DecreaseAlive
 * when they leave play, which frees room under the cap.
 */
using UnityEngine;

public class AIDirector : MonoBehaviour {

    float waveSpace = 3.0f;
    float nextWaveIn;
    int level;
    Vector3 center;

    string[] colours = {"turquoise", "cobalt", "violet", "crimson", "orange", "lime", "cyan", "magenta", "yellow", "red", "blue", "green"};
    /// <summary>
    /// Weights line up index by index with colours and sum to 30, so red, blue and green each come
    /// up 6/30 = 20% of rolls, while each tertiary colour comes up 1/30.
    /// </summary>
    float[] weights = {1, 1, 1, 1, 1, 1, 2, 2, 2, 6, 6, 6};
    float weightTotal;

    /// <summary>
    /// Static so that every enemy can decrement it through DecreaseAlive without holding a
    /// reference to the director.
    /// </summary>
    static int alive;
    int aliveCap = 5;
    /// <summary>
    /// Droplets read only colour[0], while walkers read colour[0] and colour[1], so a walker call
    /// needs at least two entries. An item other than "droplet" or "walker" selects the droplet
    /// prefab but matches neither branch in the loop, so nothing is spawned.
    /// </summary>
    void Spawn(int amount, string[] colour, string item)
    {
        GameObject gameobj;
        switch (item) {
            case "droplet":
                gameobj = References.dropletObj;
                break;
            case "walker":
                gameobj = References.walkerObj;
                break;
            default:
                gameobj = References.dropletObj;
                break;
        }
       
	   	for (int i = 0; i < amount; i++)
		{
            if (item == "droplet")
            {
                Vector3 position = center + RandomPlaceOnCircle(900);
                GameObject drop = Instantiate(gameobj, position, Quaternion.identity) as GameObject;
                Droplet_S dropScript = drop.GetComponent(typeof (Droplet_S)) as Droplet_S;
                dropScript.SetColour(new LightColour(colour[0]));
                alive++;
            }
            else if (item == "walker")
            {
                Vector3 position = center + RandomPlaceOnCircle(900);
                GameObject walker = Instantiate(gameobj, position, Quaternion.identity) as GameObject;
                Walker_S walkerScript = walker.GetComponent(typeof (Walker_S)) as Walker_S;
                walkerScript.SetColour(new LightColour(colour[0]), new LightColour(colour[1]));
                alive++;
            }

		}
    }

	/// <summary>
	/// Picks x uniformly in [-radius, radius] and solves x² + z² = radius² for z, then flips z's
	/// sign on a coin toss. The point therefore lies exactly on the circle in the XZ plane. For
	/// example, radius 900 and x = 540 give z = ±720. Note that z goes into the X component and x
	/// into Z.
	/// </summary>
	Vector3 RandomPlaceOnCircle(float radius){
    	float x  = ((Random.value * radius*2) - radius);
    	float zSqrd = Mathf.Pow(radius,2) - Mathf.Pow(x,2);
    	float z = Mathf.Sqrt(zSqrd);
		if(Random.value > .5){
        	z *= -1;
    	}
		return new Vector3(z, 0, x);
  	}

    // Use this for initialization
	void Start () {
        foreach (float weight in weights)
        {
            // Sums the weights once so Update can scale its roll; with the table above this gives
            // 30.
            weightTotal += (int)weight;
        }
	    
	}
	
	// Update is called once per frame
	void Update () {

        // nextWaveIn starts at 0, so the first wave fires on the first frame.
        nextWaveIn -= Time.deltaTime;

        if (nextWaveIn <= 0)
        {
            GUIScript.AddScore(10);
            nextWaveIn = waveSpace;
            level ++;

            if (alive < aliveCap)
            {
                float typeRoll = Random.value * 100;
                string type;
                int numOfColours;
                if (typeRoll < 90) {
                    type = "droplet";
                    numOfColours = 1;
                }
                else {
                    type = "walker";
                    numOfColours = 2;
                }

                string[] spawncolours = new string[numOfColours];

                // Roulette selection: roll a number in [0, weightTotal) and walk the table
                // accumulating weights until the running sum passes the roll. For example, a roll
                // of 7.5 passes the first six weights (sum 6) and stops at index 6 (sum 8), giving
                // "cyan".
                for (int c = 0; c < numOfColours; c++)
                {
                    float roll = Random.value * weightTotal;
                    float runningWeight = 0;

                    for (int col=0;runningWeight < weightTotal; col++)
                    {
                        runningWeight += weights[col];
                        if (runningWeight > roll)
                        {
                            spawncolours[c] = colours[col];
                            break;
                        }
                    }
                }

                Spawn(1, spawncolours, type);
            }
        }

	}

    public static void DecreaseAlive()
    {
        alive--;
    }

}
