/*
 * Moves the object back and forth along its local forward axis forever: a coroutine waits three
 * seconds, translates at 20 units per second for 0.6 seconds (about 12 units), flips direction,
 * then starts itself again.
 */
using System.Collections;
using System.Collections.Generic; 
using UnityEngine; 

public class MoveTargetDemo : MonoBehaviour { 
 
	private Transform xform; 
	private bool moveForward = true; 
 
	private float speed = 20f; 
	private float duration = 0.6f; 
	private float delay = 3f; 
 
	void Start() { 
		xform = transform; 
		StartCoroutine(MoveTarget()); 
	} 
 
	IEnumerator MoveTarget() { 
  
 		yield return new WaitForSeconds(delay); 
 
  		float savedTime = Time.time; 
  		while ((Time.time - savedTime) < duration) { 
   			 
  			if (moveForward) { 
				xform.Translate(Vector3.forward * (Time.deltaTime * speed)); 
  			} else { 
				xform.Translate(Vector3.back * (Time.deltaTime * speed)); 
  			} 
   			yield return null; 
 		} 
  		moveForward = !moveForward ? true : false; 
  		// Starting a fresh coroutine instead of looping means each sweep begins with the
  		// three-second wait again.
  		StartCoroutine(MoveTarget()); 
  	} 


}
