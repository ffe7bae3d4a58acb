using UnityEngine;

public class PlayerTouch_S : MonoBehaviour {

	private float health = 100f;
    private float regenRate = 9f;
	// Use this for initialization
	void Start () {
        References.Set("player health",health);
	}

    void OnTriggerStay(Collider other)
    {
        // Sends EnterPlayer on every physics step while an object stays inside the trigger.
        other.gameObject.SendMessage(
            "EnterPlayer",
            this,
            SendMessageOptions.DontRequireReceiver
        );

    }

    public void TakeDamage(float damage)
    {
        health -= damage;
        References.Set("player health",health);

        // Die runs on every further hit once health is below zero.
        if (health < 0)
        {
            GUIScript.Die();
        }
    }

    /// <summary>
    /// Called each physics step while the player stands in the flower: health grows back at the
    /// flower's rate, up to 100.
    /// </summary>
    public void EnterFlower(Flower_S flower)
    {
        health += regenRate*Time.deltaTime;
        if (health > 100) health = 100;
        References.Set("player health",health);
    }
}
