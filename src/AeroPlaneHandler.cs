/*
 * Runs the player plane's landing and crash outcomes from trigger contacts. Touching a "DropPoint"
 * fades the screen, freezes the body and, after two seconds, completes the task and swaps the
 * plane for a parked dummy. Touching water, a wall or the ground shows fire and reports a loss.
 */
using UnityEngine;
using System.Collections;

public class AeroPlaneHandler : MonoBehaviour
{
	public GameObject dummyPlane;
    public GameObject fire;
	// Use this for initialization

	void Start ()
	{
	

    }
	
	// Update is called once per frame
	void Update ()
	{
	
	}

	void OnTriggerEnter(Collider obj){

		if (obj.CompareTag ("DropPoint"))
        {
			// The fade starts at once, while the swap waits two seconds inside DoParking, so the
			// swap happens behind the faded screen.
			Fader.Instance.FadeIn (0.5f);
			StartCoroutine ("DoParking");
			gameObject.GetComponent<Rigidbody> ().isKinematic = true;
		}
		if (obj.CompareTag("Water")||obj.CompareTag("Wall")||obj.CompareTag("Ground")) {
			fire.SetActive (true);
			GetComponent<Rigidbody> ().isKinematic = true;
			GameManager.Instance.GameLoose (0);
		}
		
	}

	/// <summary>
	/// Runs once per drop point contact; the real plane takes the dummy's pose before it is
	/// deactivated, so its last position matches the parked model.
	/// </summary>
	IEnumerator DoParking(){
		yield return new WaitForSeconds (2);
		GameManager.Instance.TaskComplete ();
		dummyPlane.SetActive (true);
		Fader.Instance.FadeOut (1f);
		gameObject.transform.position = dummyPlane.transform.position;
		gameObject.transform.rotation = dummyPlane.transform.rotation;
		GetComponent<Rigidbody> ().isKinematic = true;
		gameObject.SetActive (false);
	}
}
