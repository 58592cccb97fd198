/*
 * On start, finds the object tagged SoundManager and has it play Arena4 as music.
 */
using UnityEngine;

public class BackgroundMusic : MonoBehaviour {

	// Use this for initialization
	void Start () {
        GameObject.FindWithTag("SoundManager").GetComponent<SoundManager>().PlaySound(Sounds.Arena4, SoundType.Music, true, 0.75f);
        
	}
}
