using UnityEngine;

public class PlayerCannon : MonoBehaviour {

    public GameObject hand;
    public GameObject cam;
    string keycolour = "red";

    public AudioClip laserclip;
	
	// Update is called once per frame
	void Update () {

        // Q sets blue, 2 sets green and E sets red. The colour persists after the key is released.
        if (Input.GetKey(KeyCode.Q))
        {
            keycolour = "blue";
        }
        else if (Input.GetKey("2"))
        {
            keycolour = "green";
        }
        else if (Input.GetKey(KeyCode.E))
        {
            keycolour = "red";
        }

        //Checks to see if the left shift key is being pressed.
        if (Input.GetKey(KeyCode.LeftShift)) {
           
            //Shoot out laser when left shift is pressed.
            for (int i = 0; i < 1; i++) {
            // Fires one beam every frame while shift is held, with up to ±1 degree of random
            // spread on each axis.
            GameObject laser = Instantiate(
                    References.laserObj,
                    hand.transform.position,
                    Quaternion.Euler(-MouseLook.rotationY + Random.value*2 -1,
                                        MouseLook.rotationX +  Random.value*2 -1,
                                        0)

                    ) as GameObject;

                   //Access the script component from the clone we just created.
                 Laser_S script = laser.GetComponent(typeof (Laser_S)) as Laser_S;


                 //Set the color of the laser.
                 script.SetColour(new LightColour(keycolour));
                 
                 //Assign the source game object of the laser. 
                 //This is used to prevent the laser from hitting its source object.
                 //Also the laser is snapped to the current transform of the source object!
                 script.SetSource(hand, true);
                 // A very short lifetime, so holding the key shows a flickering stream rather than
                 // lasting lines.
                 script.SetLifetime(0.05f);

                 audio.clip = laserclip;
                 audio.pitch = .5f + Random.value * 1f;
                 audio.volume = .2f + Random.value*.2f;
                 audio.Play();
            }
        }

        if (Input.GetKey(KeyCode.Space))
        {
            // Rebuilds the aim from the MouseLook angles and pushes whatever creature is under the
            // crosshair.
            Quaternion aim = Quaternion.Euler(-MouseLook.rotationY,
                                        MouseLook.rotationX,
                                        0);
            Matrix4x4 start_mat = Matrix4x4.TRS(cam.transform.position, aim, Vector3.one);
            Vector3 end = Vector3.forward;

            Vector3 worldEnd = start_mat.MultiplyPoint(end);
            worldEnd = worldEnd - cam.transform.position;

            RaycastHit closestHit;

            if (Physics.Raycast(cam.transform.position, worldEnd, out closestHit))
            {
                //Send a message here to the thing we just hit
                closestHit.collider.gameObject.SendMessage(
                    "AirPush",
                    SendMessageOptions.DontRequireReceiver
                );
            }
        }
	}
}
