/*
 * Drives an enemy walker with a CharacterController. While grounded, it turns toward either the
 * player or a center point and walks forward, and gravity pulls it down on each physics step. It
 * dies when it touches the flower or the player, damaging them, or after both eyes are shot out,
 * which adds score and spawns effects. Each removal path calls AIDirector.DecreaseAlive before
 * destroying the object.
 */
using UnityEngine;

public class Walker_S : MonoBehaviour {
	private float speed = 80.0f; // The speed when walking
	private float jumpSpeed; // How high we jump
	private float gravity = 100.0f; // The gravity for the character
	private Vector3 moveDirection = Vector3.zero;
	private float rotationSpeed = 5.0f;
    private float playerChaseDist = 150.0f;
    private float myDamageVsPlayer = 40.0f;
    private float myDamageVsFlower = 60.0f;
	private bool grounded = false;
    private int eyes = 2;
    private LightColour col;
    public GameObject LeftEye, RightEye;
    private Vector3 center;
    public GameObject player;
    public AudioClip damageClip;


    public void SetColour(LightColour col1, LightColour col2){
        (LeftEye.GetComponent(typeof(WalkerEye)) as WalkerEye).SetColour(col1);
        (RightEye.GetComponent(typeof(WalkerEye)) as WalkerEye).SetColour(col2);
    }

    void Start() {
        player = References.playerObj;
    }

    void FixedUpdate() {
        if (grounded) {
            // We are grounded, so recalculate movedirection
            Vector3 target;
            float dist = Vector3.Distance(player.transform.position, transform.position);
            // Chases the player only when within 150 units and nearer to the walker than the
            // center point is; otherwise heads to the center.
            if(dist < playerChaseDist && dist < Vector3.Distance(center, transform.position)){
                target = player.transform.position;
            }else{
                target = center;
            }
            
            Vector3 dir = (target - transform.position);
            // Flattening dir keeps the walker upright; the euler reset below also strips any pitch
            // or roll the slerp introduced.
            dir.y = 0;
            transform.rotation = Quaternion.Slerp(transform.rotation, Quaternion.LookRotation(dir), rotationSpeed * Time.deltaTime);
            transform.eulerAngles = 
                new Vector3(0, transform.eulerAngles.y, 0);

            Vector3 forward = transform.TransformDirection(Vector3.forward);
            // Speed scales with how well it faces the target: facing straight at it gives v = 1,
            // and 90 degrees or more away gives 0, so it turns before walking.
            float v = Vector3.Dot(forward, dir.normalized);
            v = Mathf.Clamp01(v);

            moveDirection = forward * speed * v;

            if (Random.value>2.0f) {
                moveDirection.y = jumpSpeed;
            }
        }
        
        // Apply gravity
        moveDirection.y -= gravity * Time.deltaTime;
        
        // Move the controller
        CharacterController controller = (CharacterController)gameObject.GetComponent(typeof(CharacterController));
        // Gravity accumulates in moveDirection.y while airborne; on the ground the vector is
        // rebuilt each step, which resets the fall speed.
        CollisionFlags flags = controller.Move(moveDirection * Time.deltaTime);
        grounded = (flags & CollisionFlags.CollidedBelow) != 0;
    }

    public void EnterFlower(Flower_S flower){
        flower.TakeDamage(myDamageVsFlower);
        AIDirector.DecreaseAlive();
        Destroy(gameObject);
    }

    public void EnterPlayer(PlayerTouch_S player){
        player.TakeDamage(myDamageVsPlayer);
        AIDirector.DecreaseAlive();
        Destroy(gameObject);
    }

    public void LoseEye(){
        // eyes starts at 2, so each hit adds 100 and the second also adds 200, for 400 in all.
        eyes--;
        GameObject sound = Instantiate(References.soundEffectObj, transform.position, Quaternion.identity) as GameObject;
        SoundEffect_S soundScript = sound.GetComponent(typeof(SoundEffect_S)) as SoundEffect_S;
        soundScript.SetEffect(damageClip);
        soundScript.SetVolume(100f);
        soundScript.SetIgnoreVolume(true);
        GUIScript.AddScore(100);
        if(eyes <= 0){
            for(int i=0; i<15; i++)
                Instantiate(References.dieEffectObj, transform.position + new Vector3(Random.value*20-10,Random.value*20-10,Random.value*20-10), Quaternion.identity);
            GUIScript.AddScore(200);
            AIDirector.DecreaseAlive();
            Destroy(gameObject);
        }
    }
}
