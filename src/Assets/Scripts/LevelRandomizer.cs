/*
 * Randomizes level geometry once, on the first Update after Start has gathered every
 * "LevelSet"-tagged object. One of up to five removal lists is picked. Each set not in that list
 * keeps one random child and destroys the rest, then every object in the list is destroyed.
 * Holding R reloads the current scene on each frame it is held.
 */
using UnityEngine;
using System.Collections.Generic;

public class LevelRandomizer : MonoBehaviour {

	private enum LevelConfigurations
	{
		Type1,
		Type2,
		Type3,
		Type4,
		Type5,
	}

	public int NumberOfConfigurations = 1;
	
	private List<GameObject[]> listOfConfigurations;
	public GameObject[] RemoveConfiguration1;
	public GameObject[] RemoveConfiguration2;
	public GameObject[] RemoveConfiguration3;
	public GameObject[] RemoveConfiguration4;
	public GameObject[] RemoveConfiguration5;

	private GameObject[] listOfSets;

	private bool bConfigurationComplete;
	private bool bRandomize;

	// Use this for initialization
	void Start () {

		listOfConfigurations = new List<GameObject[]>();
		listOfConfigurations.Add (RemoveConfiguration1);
		listOfConfigurations.Add (RemoveConfiguration2);
		listOfConfigurations.Add (RemoveConfiguration3);
		listOfConfigurations.Add (RemoveConfiguration4);
		listOfConfigurations.Add (RemoveConfiguration5);

		listOfSets = GameObject.FindGameObjectsWithTag ("LevelSet");
	}
	
	// Update is called once per frame
	void Update () {
		if (!bConfigurationComplete) {
			RandomizeSetup ();
			bConfigurationComplete = true;
		}

		//shortcut to restart level.
		if (Input.GetKey("r")) {
			// GetKey is true for as long as the key is held, so the reload is requested every
			// frame.
			Application.LoadLevel(Application.loadedLevel);
		}
	}

	public void RandomizeSetup() {
		// The 0.99 factor keeps x below NumberOfConfigurations even when Random.value is 1. With 3
		// configurations, 1.0 gives 2.97, which picks the third. A NumberOfConfigurations above 5
		// can yield x of 5 or more and reach the else branch.
		float x = Random.value * NumberOfConfigurations * 0.99f;

		if (x < 1.0f) { //1
			ApplyConfiguration(RemoveConfiguration1);
		} else if (x < 2.0f) { //2
			ApplyConfiguration(RemoveConfiguration2);
		} else if (x < 3.0f) { //3
			ApplyConfiguration(RemoveConfiguration3);
		} else if (x < 4.0f) { //4
			ApplyConfiguration(RemoveConfiguration4);
		} else if (x < 5.0f) { //5
			ApplyConfiguration(RemoveConfiguration5);
		} else {
			print ("something went wrong");
		}
	}

	private void Remove(GameObject[] listofremoves_) {
		for (int i = 0; i < listofremoves_.Length; i++) {
			Destroy (listofremoves_[i]);
		}
	}

	private void RandomizePiece (GameObject geometryset_) {
		int numberOfChildren = geometryset_.transform.childCount;
		// Same trick for children: with 4 children, x lies in [0, 3.96], so the kept index (int)x
		// is 0 to 3. With no children, nothing happens.
		float x = Random.value * numberOfChildren * 0.99f;
		for (int i = 0; i < numberOfChildren; i++) {

			if (i != (int)x) {
				// Unity's Destroy is deferred until the end of the frame, so GetChild indices stay
				// valid during this loop.
				Destroy(geometryset_.transform.GetChild(i).gameObject);
			}
		}
	}

	/// <summary>
	/// Sets named in the removal list are not randomized, since the whole set is destroyed
	/// afterwards. bRandomize is reset for each set.
	/// </summary>
	private void ApplyConfiguration(GameObject[] removeconfig_) {
		for (int i = 0; i < listOfSets.Length; i++) {
			bRandomize = true;
			for (int j = 0; j < removeconfig_.Length; j++) {
				if (listOfSets[i] == removeconfig_[j]) {
					bRandomize = false;
					break;
				}
			}
			if (bRandomize) {
				RandomizePiece(listOfSets[i]);
			}
		}
		Remove (removeconfig_);
	}
}
