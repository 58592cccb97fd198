using UnityEngine;
using System.Collections;

public class TempLabel : MonoBehaviour 
{
    public TextMesh tm;
	// Use this for initialization
	void Start () 
    {
        StartCoroutine(GoToGameAgain());
	}
	
	// Update is called once per frame
	void Update () 
    {
	
	}

    /// <summary>
    /// Loads MainMenu by name after 2.5 seconds. The scene must be in the build's scene list.
    /// </summary>
    IEnumerator GoToGameAgain()
    {
        yield return new WaitForSeconds(2.5f);
        Application.LoadLevel("MainMenu");
    }
}
