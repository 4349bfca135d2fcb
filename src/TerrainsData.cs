using UnityEngine;

/// <summary>
/// Holds two sets of escape points and a preview camera for each terrain.
/// </summary>
public class TerrainsData : MonoBehaviour {

    public Transform[] EscapePoints1;
    public Transform[] EscapePoints2;
    public GameObject PreviewCamera;
	// Use this for initialization
	void Start () {
		
	}
	
	// Update is called once per frame
	void Update () {
		
	}
}
