using UnityEngine;

/// <summary>
/// Holds no behaviour. The Unity messages are empty.
/// </summary>
public class MainMenu : MonoBehaviour {

	// Use this for initialization
	void Start () {

	}
	
	// Update is called once per frame
	void Update () {
	
	}


}
