using UnityEngine;

public class autoDestroy : MonoBehaviour {
    public float desTime = 3;

	// Use this for initialization
	void Start () {

        destroyGameObject();
    }
	
	// Update is called once per frame
	void Update () {
		
	}
    public void destroyGameObject()
    {
        // Destroys the object desTime seconds after Start. Each extra call schedules another
        // destroy.
        Destroy(gameObject, desTime);
    }
}
