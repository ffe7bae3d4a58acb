/*
 * Holds movement settings and grounded state for a character, with no behaviour defined.
 */
using UnityEngine;

public class CharControl : MonoBehaviour {
	
	float speed = 80.0f; 
	float gravity = 100.0f;
	Vector3 moveDirection = Vector3.zero;
	bool grounded = false;

}
