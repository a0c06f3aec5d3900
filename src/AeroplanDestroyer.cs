/*
 * Shows the fire object when the plane touches a "Wall" or "Water" object, either through a
 * trigger or a physical collision. Each contact also starts a short coroutine that only waits.
 */
using UnityEngine;
using System.Collections;

public class AeroplanDestroyer : MonoBehaviour
{
  public GameObject fire;
	IEnumerator  waste(){
 		yield return new WaitForSeconds(1.3f);

	}
	void OnTriggerEnter(Collider obj){
		print ("In trigger" + obj.gameObject.name);
		if (obj.gameObject.CompareTag ("Wall")) {
			fire.SetActive (true);
			StartCoroutine ("waste");
		}

		if(obj.gameObject.tag=="Water"){
			fire.SetActive (true);
			StartCoroutine ("waste");
		}
	}

	/// <summary>
	/// Mirrors OnTriggerEnter for non-trigger colliders, so fire appears whichever way the contact
	/// is reported.
	/// </summary>
	void OnCollisionEnter(Collision obj){
		print ("In collsion" + obj.gameObject.name);
		if (obj.gameObject.tag == "Wall") {
			fire.SetActive (true);
			StartCoroutine ("waste");
		}

		if(obj.gameObject.tag=="Water"){
			fire.SetActive (true);
			StartCoroutine ("waste");
		}
	}
}
