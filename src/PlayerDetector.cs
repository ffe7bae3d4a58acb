/*
 * Each frame, clears the flashing colour and then casts a ray from the camera along the MouseLook
 * aim. Whatever the ray hits is sent LightColorPaddle, so a droplet under the crosshair
 * republishes its colour for ColourDish. EnterFlower is relayed to the linked PlayerTouch_S.
 */
using UnityEngine;

public class PlayerDetector : MonoBehaviour {

    public GameObject cam;
    public PlayerTouch_S touch;
	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
        Quaternion aim = Quaternion.Euler(-MouseLook.rotationY,
                                        MouseLook.rotationX,
                                        0);
        Matrix4x4 start_mat = Matrix4x4.TRS(cam.transform.position, aim, Vector3.one);
        Vector3 end = Vector3.forward;

        // Transforming Vector3.forward by the TRS and subtracting the camera position leaves the
        // aim as a unit direction.
        Vector3 worldEnd = start_mat.MultiplyPoint(end);
        worldEnd = worldEnd - cam.transform.position;

        RaycastHit closestHit;

        // Clearing first means the highlight lasts only while the ray keeps landing on a droplet.
        References.SetFlashingColor("");

        if (Physics.Raycast(cam.transform.position, worldEnd, out closestHit))
        {
            //Send a message here to the thing we just hit
            closestHit.collider.gameObject.SendMessage(
                "LightColorPaddle",
                SendMessageOptions.DontRequireReceiver
            );
        } 
	}

    public void EnterFlower(Flower_S flower)
    {
        touch.EnterFlower(flower);
    }
}
