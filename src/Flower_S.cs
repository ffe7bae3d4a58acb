/*
 * Holds the flower's health pool, which regenerates at 9 per second up to 10000 and is published
 * to References each frame. Objects staying in its trigger are sent EnterFlower every physics
 * step, and droplets answer by calling TakeDamage and destroying themselves. Health below zero
 * ends the game through GUIScript.Die.
 */
using UnityEngine;

public class Flower_S : MonoBehaviour {


	
	public AudioClip smallHit;
    public AudioClip bigHit;
	private float health = 100f;
    private float regenRate = 9f;
	// Use this for initialization
	void Start () {
	
        
        
	}
	
	// Update is called once per frame
	void Update () {
        health += regenRate*Time.deltaTime;
        if (health > 10000) health = 10000;
        References.Set("flower health",health);
	}

    void OnTriggerStay(Collider other)
    {
        // DontRequireReceiver lets colliders without an EnterFlower handler, such as the player's
        // own body, overlap the trigger without errors.
        other.gameObject.SendMessage(
            "EnterFlower",
            this,
            SendMessageOptions.DontRequireReceiver
        );

    }


    public void TakeDamage(float damage)
    {
        health -= damage;

        // Damage above 50 plays the big-hit clip at full volume regardless of listener volume. A
        // droplet with strength 0.6 deals 60 and so counts as big.
        if (damage > 50)
        {
            audio.clip = bigHit;
            audio.Play();
            audio.ignoreListenerVolume = true;
        }
        else
        {
            audio.clip = smallHit;
            audio.Play();
            audio.ignoreListenerVolume = false;
            
        }

        if (health < 0)
        {
            GUIScript.Die();
        }
    }
}
