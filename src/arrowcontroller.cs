using UnityEngine;

public class arrowcontroller : MonoBehaviour {

    public GameObject[] arrows;
	// Use this for initialization
	void Start () {
		
	}
	
	// Update is called once per frame
	void Update () {

        // Reads "PlayerArrow" every frame. A missing key reads as 0, which shows arrow 0. Values 1
        // and 2 show arrows 1 and 2.
        if (PlayerPrefs.GetInt("PlayerArrow")== 0)
        {
            arrows[0].SetActive(true);
            arrows[1].SetActive(false);
            arrows[2].SetActive(false);
        }
        else if (PlayerPrefs.GetInt("PlayerArrow") == 1)
        {
            arrows[1].SetActive(true);
            arrows[2].SetActive(false);
            arrows[0].SetActive(false);

        }
	    if (PlayerPrefs.GetInt("PlayerArrow") == 2)
	    {
	        arrows[2].SetActive(true);
            arrows[0].SetActive(false);
            arrows[1].SetActive(false);

        }

    }
}
