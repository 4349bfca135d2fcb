/*
 * Turns an arrow's raycast hit into points for the GameManager that Awake finds by name. Plain
 * targets give a flat 100 for a sphere-collider hit and 50 for any other collider. Wheel targets
 * score by the hit's distance from the object's origin, through calculateScore.
 */
using UnityEngine;

public class HitableObjects : MonoBehaviour {

    public bool isWheel;

    private GameManager _GM;

    private void Awake()
    {
       // Needs an object named GameManager in the scene when this awakes; otherwise Find returns
       // null and this line throws.
       _GM = GameObject.Find("GameManager").GetComponent<GameManager>();
    }
	
	// Update is called once per frame
	void Update () {
	
	}
    public void CalculateScore(RaycastHit hit)
    {
        if (isWheel == false)
        {
            
            if (hit.collider.GetType().ToString() == "UnityEngine.SphereCollider")
                _GM.AddScore(100, true);
            else
                _GM.AddScore(50, false);
        }
        else
        {
            // Only a result of 100 exceeds 95, so the second argument is true just for the
            // innermost band.
            if (calculateScore(Vector3.Distance(hit.point, transform.position))>95)
                _GM.AddScore(calculateScore(Vector3.Distance(hit.point, transform.position)), true);
            else
                _GM.AddScore(calculateScore(Vector3.Distance(hit.point, transform.position)), false);
        }
    }
    /// <summary>
    /// Maps distance to ten bands of 10 points each, scoring higher nearer the centre; for example
    /// 0.3 lies between .25 and .31 and gives 70. A distance exactly on a bound, such as .5, passes
    /// no strict test and falls through to the final 10.
    /// </summary>
    public int calculateScore(float distance)
    {
        if (distance > .65f)
        {
            return 10;
        }
        else if (distance < .65f && distance > .57f)
        {
            return 20;
        }
        else if (distance < .57f && distance > .5f)
        {
            return 30;
        }
        else if (distance < .5f && distance > .43f)
        {
            return 40;
        }
        else if (distance < .43f && distance > .37f)
        {
            return 50;
        }
        else if (distance < .37f && distance > .31f)
        {
            return 60;
        }
        else if (distance < .31f && distance > .25f)
        {
            return 70;
        }
        else if (distance < .25f && distance > .19f)
        {
            return 80;
        }
        else if (distance < .19f && distance > .15f)
        {
            return 90;
        }
        else if (distance < .15f )
        {
            return 100;
        }
        else
        {
            return 10;
        }
    }
}
