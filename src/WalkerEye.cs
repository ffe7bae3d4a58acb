/*
 * One coloured eye of a walker. A laser of the same colour destroys the eye and tells its owning
 * Walker_S to lose an eye. Any other colour spawns a bounced laser in the mixed colour. The eye's
 * colour also picks its texture and can be published to References as the flashing colour.
 */
using UnityEngine;

public class WalkerEye : MonoBehaviour {
    LightColour col;
    public ColourChanger ColorSwapper;
    public Walker_S owner;
    public string debugger;
    public void SetColour(LightColour newCol){
        col = newCol;
        debugger = col.GetColourAsString();
        ColorSwapper.SelectTexture(col);
    }

    void HitByLaser(Laser_S hittingLaser){
        if(hittingLaser.GetCol().Equals(col)){
            Instantiate(References.dieEffectObj, transform.position, Quaternion.identity);
            owner.LoseEye();
            Destroy(gameObject);
        }else{
            Vector3 bounceDir = hittingLaser.GetDir();
            // Each component is multiplied by a random factor in [-2, 0), so the bounce turns back
            // along every axis with random spread and length.
            bounceDir.x *= -1 + Random.value*2 - 1;
            bounceDir.y *= -1 + Random.value*2 - 1;
            bounceDir.z *= -1 + Random.value*2 - 1;
            Vector3 bouncePos = hittingLaser.GetHit();
            LightColour bounceLight = ColourCalc.MixColours(hittingLaser.GetCol(), col);
            GameObject newLaser = Instantiate(References.laserObj, bouncePos, Quaternion.LookRotation(bounceDir)) as GameObject;
            Laser_S newLaserScript = newLaser.GetComponent(typeof(Laser_S)) as Laser_S;
            newLaserScript.SetColour(bounceLight);
            newLaserScript.SetLifetime(2.0f);
            newLaserScript.SetSource(gameObject, false);
        }
    }

    public void LightColorPaddle(){
        References.SetFlashingColor(col.GetColourAsString());
    }
}
