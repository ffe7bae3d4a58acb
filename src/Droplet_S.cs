/*
 * Drives an enemy droplet that steers while grounded toward the centre point, or toward the player
 * when the player is near. A laser of the droplet's own colour kills it: the droplet plays
 * effects, adds 30 score and lowers AIDirector's alive count. Any other laser colour spawns a new
 * laser of the mixed colour from the hit point. Each hit also raises strength, which scales the
 * damage dealt when the droplet touches the flower or player and destroys itself. AirPush queues a
 * jump for the next grounded physics step. LightColorPaddle publishes the colour so the dish UI
 * can highlight it.
 */
using UnityEngine;

public class Droplet_S : MonoBehaviour {

    LightColour col;
    public AudioClip jump;
    public AudioClip death;

	/// <summary>
	/// Starts at 0, so a droplet that was never hit deals no damage on contact.
	/// </summary>
	float strength;
	bool sendToAir;

    Vector3 center;

	public GameObject player;
    bool grounded;
    float speed = 80.0f;
    float jumpSpeed = 60.0f;
    float gravity = 100.0f;

    Vector3 moveDirection;

    float rotationSpeed = 5.0f;
    float playerChaseDist = 150.0f;
    float myDamage = 100.0f;


	/// <summary>
	/// The last child transform is taken to hold the ColourChanger. With no children, there is no
	/// object to look in and the lookup fails.
	/// </summary>
	public void SetColour(LightColour col)
	{
        this.col = col;

        GameObject paint = null;

        foreach (Transform child in transform)
        {
            paint = child.gameObject;
        }

        ColourChanger change = paint.GetComponent(typeof (ColourChanger)) as ColourChanger;
        change.SelectTexture(col);
	}
	
	public LightColour GetColour()
	{
		return col;
	}

	void HitByLaser (Laser_S hittingLaser)
	{
	    // Every hit, lethal or not, adds 0.04. For example, 5 hits give strength 0.2, so contact
	    // damage is 100 × 0.2 = 20.
	    strength += 0.04f;
        transform.localScale *= 1.0001f;

        LightColour hittingColour = hittingLaser.GetCol();

        if (hittingColour.Equals(col))
        {
            AIDirector.DecreaseAlive();


            Instantiate(References.dieEffectObj, transform.position, Quaternion.identity);
            GameObject soundfx = Instantiate(References.soundEffectObj, transform.position, Quaternion.identity) as GameObject;
                  
            SoundEffect_S scriptsounds = soundfx.GetComponent(typeof(SoundEffect_S)) as SoundEffect_S;
            scriptsounds.SetEffect(this.death);
            scriptsounds.SetVolume(5f);

            GUIScript.AddScore(30);
            Destroy(gameObject);
        }
        else
        {
		    Vector3 hitvector = hittingLaser.GetDir();
            Vector3 hitpoint = hittingLaser.GetHit();

            LightColour resultantColour = ColourCalc.MixColours(hittingColour, col);
            GameObject laser = Instantiate(References.laserObj, hitpoint, Quaternion.LookRotation(hitvector)) as GameObject;
            Laser_S script = laser.GetComponent(typeof (Laser_S)) as Laser_S;

            script.SetColour(resultantColour);
            script.SetLifetime(2f);
            // Passing this droplet as source keeps the new laser's raycast from hitting the
            // droplet it starts inside. false leaves its start point fixed at the hit point.
            script.SetSource(gameObject, false);
        }
	}

    public void AirPush()
    {
        sendToAir = true;

    }
	 // Use this for initialization
	void Start () {
        player = References.playerObj;
	}
	
	void FixedUpdate () {

       // Steering and jumping happen only while grounded. In the air the droplet keeps the
       // horizontal velocity it had at take-off while gravity pulls it down.
       if (grounded)
       {
           float dist = Vector3.Distance(player.transform.position, transform.position);

           Vector3 target;

           // The droplet chases the player only when the player is within 150 units and nearer
           // than the centre point is; otherwise it heads back to centre.
           if (dist < playerChaseDist && dist < Vector3.Distance(center, transform.position))
           {
               target = player.transform.position;
           }
           else
           {
               target = center;
           }


           Vector3 direction = target - transform.position;
           direction.y = 0;
           transform.rotation = Quaternion.Slerp(transform.rotation, Quaternion.LookRotation(direction), rotationSpeed*Time.deltaTime);
           // Zeroing pitch and roll keeps forward horizontal, so moveDirection below has no
           // vertical part before gravity is added.
           transform.eulerAngles = new Vector3(0, transform.eulerAngles.y, 0);

           Vector3 forward = transform.TransformDirection(Vector3.forward);
           // coeff is the cosine between facing and target direction, clamped to 0–1, so the
           // droplet slows while turning and stands still when the target is behind it. For
           // example, a 60° offset gives 0.5, or speed 40.
           float coeff = Vector3.Dot(forward, direction.normalized);

           coeff = Mathf.Clamp01(coeff);

           moveDirection = forward*speed * coeff;

            // A push that arrives while airborne is not lost; the flag stays set until the next
            // grounded step consumes it.
            if (sendToAir)
            {
                Instantiate(References.jumpEffectObj, transform.position, Quaternion.identity);
                sendToAir = false;
                moveDirection.y = jumpSpeed;

                audio.clip = this.jump;
                audio.Play();
            }
       }

        // Gravity builds up over frames while airborne. On the ground, moveDirection is rebuilt
        // with y = 0 each step, so the fall speed resets.
        moveDirection.y -= gravity * Time.deltaTime;

        CharacterController controller = gameObject.GetComponent(typeof (CharacterController)) as CharacterController;
        CollisionFlags flags = controller.Move(moveDirection*Time.deltaTime);

        // The grounded result of this Move decides whether the next FixedUpdate steers.
        grounded = (flags & CollisionFlags.CollidedBelow) != 0;
	}


    /// <summary>
    /// Both contact handlers lower the alive count before self-destruction so the director can
    /// spawn replacements.
    /// </summary>
    public void EnterFlower(Flower_S flower)
    {
        

        flower.TakeDamage(myDamage*strength);
        AIDirector.DecreaseAlive();
        Destroy(gameObject);

    }
        
    public void EnterPlayer(PlayerTouch_S player)
    {
        player.TakeDamage(myDamage * strength);
        AIDirector.DecreaseAlive();
        Destroy(gameObject);
        
    }
    

    public void LightColorPaddle()
    {
        References.SetFlashingColor(col.GetColourAsString());
    }

}
