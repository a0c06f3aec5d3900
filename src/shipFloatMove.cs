/*
 * Bobs the object up and down along a sine of elapsed time.
 */
using UnityEngine;

public class shipFloatMove : MonoBehaviour {

    public float heightVaraible =2 ;
	void Start () {
	
	}
	
	void FixedUpdate ()
	{
       // Adds sin(time*rate)*step each physics step; with rate 2 the motion repeats about every
       // 3.14 seconds.
       transform.position+= new Vector3(0,Mathf.Sin(Time.time * heightVaraible)*Time.deltaTime,0);
	}
}
