using UnityEngine;

/// <summary>
/// Test component whose Update checks the Space key once per frame.
/// </summary>
public class playertest : MonoBehaviour {

	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
		if (Input.GetKeyDown(KeyCode.Space))
        {
        }
	}
}
