/*
 * Holds game-wide state. Prefab references are copied from inspector fields into static fields,
 * which other scripts use to spawn objects, so those static fields stay null until this
 * component's Start has run. Player and flower health are read and written by name, and a flashing
 * colour string is stored for other scripts to read.
 */
using UnityEngine;
public class References : MonoBehaviour {
    
    public GameObject laserHandle;
    public static GameObject laserObj;
    public GameObject dropletHandle;
    public static GameObject dropletObj;
    public GameObject playerHandle;
    public static GameObject playerObj;
    public GameObject walkerHandle;
    public static GameObject walkerObj;
    public GameObject soundEffectHandle;
    public static GameObject soundEffectObj;
    public GameObject dieEffectHandle;
    public static GameObject dieEffectObj;
    public GameObject jumpEffectHandle;
    public static GameObject jumpEffectObj;

    private static float playerHealth;
    private static float flowerHealth;

    // Use this for initialization
    void Start () {
        laserObj = laserHandle;
        dropletObj = dropletHandle;
        playerObj = playerHandle;
        walkerObj = walkerHandle;
        soundEffectObj = soundEffectHandle;
        dieEffectObj = dieEffectHandle;
        jumpEffectObj = jumpEffectHandle;
    }

    //Returns healths of player and flower
    public static float Get(string name){
        // Names are matched exactly; any other name, including null, returns 0.
        if(name == "player health")
            return playerHealth;
        if(name == "flower health")
            return flowerHealth;
        return 0;
    }

    //Sets player and flower healths
    public static void Set(string name, float value){
        // An unrecognised name changes nothing.
        if(name == "player health")
            playerHealth = value;
        
        if(name == "flower health")
            flowerHealth = value;
    }

    /// <summary>
    /// Written by WalkerEye.LightColorPaddle and returned unchanged by GetFlashingColor.
    /// </summary>
    private static string flashingColor = "";
    public static void SetFlashingColor(string set){
        flashingColor = set;
    }
    
    public static string GetFlashingColor(){
        return flashingColor;
    }
}
