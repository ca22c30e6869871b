using UnityEngine;

public class ActionSE : MonoBehaviour {
    AudioSource sound01;
    AudioSource sound02;
	// Use this for initialization
	void Start () {
        AudioSource[] sources = GetComponents<AudioSource>();
        // Start needs at least one AudioSource on this object; the first one is the test sound for
        // the K key.
        sound01 = sources[0];
    }
	
	// Update is called once per frame
	void Update () {
	    if(Input.GetKeyDown(KeyCode.K))
        {
            sound01.PlayOneShot(sound01.clip);
        }
	}
}
