/*
 * Slides one standings row from StartPosition to TargetPosition. Setting bReady snaps it to the
 * start and begins the move, and a sound plays the first time it lands exactly on the target.
 */
using UnityEngine;

public class TableEntry : MonoBehaviour 
{
    public Vector3 StartPosition;
	public Vector3 TargetPosition;
	public TextMesh tmKills;
    public TextMesh tmDeaths;
    public TextMesh tmSelfs;
    public float MoveSpeed = 60.0f;
    public bool bDisplay;
    public bool bReady = true;
    /// <summary>
    /// Never reset, so restarting the slide with bReady does not replay the sound.
    /// </summary>
    private bool bPlayedSound;
    SoundManager soundmanager;
	void Start () 
	{
        soundmanager = GameObject.Find("GO_SoundManager").GetComponent<SoundManager>();
	}
	
	// Update is called once per frame
	void Update () 
	{
	    if(bReady)
	    {
	        transform.position = StartPosition;
	        bReady = false;
	        bDisplay = true;
	    }

	    if(bDisplay)
	    {
	        transform.position = Vector3.MoveTowards(transform.position, TargetPosition, MoveSpeed * Time.deltaTime);
	        
	        // Exact equality works because MoveTowards returns the target itself once the
	        // remaining distance fits in one step.
	        if(transform.position == TargetPosition && !bPlayedSound)
	        {    
	            bPlayedSound = true;
	            soundmanager.PlaySound(Sounds.Shoot, SoundType.SFX, false, -1.0f);
	        }
	    }
	}
}
