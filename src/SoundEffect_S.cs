/*
 * Plays one audio clip on this object's AudioSource and destroys the object after five seconds.
 * Callers set the clip, volume and listener-volume flag right after instantiating it, because
 * Start copies them into the AudioSource only once.
 */
using UnityEngine;

public class SoundEffect_S : MonoBehaviour {
    AudioClip effect;
    float volume = 1.0f;
    bool ignore = false;
    float lifeTime = 5.0f;
    public void SetEffect(AudioClip newEffect){
        effect = newEffect;
    }
    public void SetVolume(float newVolume){
        volume = newVolume;
    }
    public void SetIgnoreVolume(bool ignore){
        this.ignore = ignore;
    }
	// Use this for initialization
	void Start () {
        audio.clip = effect;
        audio.volume = volume;
        audio.ignoreListenerVolume = ignore;
        audio.Play();
	}

    void Update(){
        lifeTime -= Time.deltaTime;
        if(lifeTime < 0)
            Destroy(gameObject);
    }
}
