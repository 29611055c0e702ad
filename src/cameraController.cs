using UnityEngine;

/// <summary>
/// Follows the target at a fixed offset and drags the two boundary objects with it, clamped to the
/// starting position, highY and x 64.8.
/// </summary>
public class cameraController : MonoBehaviour
{
	public Transform target;				//Which transform to follow
	public float smoothing;					//How smoothly the camre follows player
	private Vector3 offset;					//Gets the dimensional distance from player and camera
	public GameObject leftBoundry;			//Game object reference of left boundry
	public GameObject rightBoundry;			//Game object reference of right boundry
	public float lowY;						//Default lower y bound to camera, but set in functions
	public float highY;						//Default upper y bound to camera, but set in functions
	public float lowX;						//Default x bound to camera, but set in functions
	public float highX;						//Default upper x bound to camera, but set in functions

	//"b#" stands for boundry number
	private Vector3 b1offset;				//Gets the dimensional distance from player and boundry 1
	private Vector3 b2offset;				//Gets the dimensional distance from player and boundry 2

	//"xb" and "yb" means x or y for the boundries
	//Gets the default starting bounds of the camera and boundries and sets them to their respective floats
	private float lowXb1;					//Gets dimensional distance from camera to boundry 1 on x axis
	private float lowXb2;					//Gets dimensional distance from camera to boundry 2 on x axis
	private float lowYb1;					//Gets dimensional distance from camera to boundry 1 on y axis
	private float lowYb2;					//Gets dimensional distance from camera to boundry 2 on y axis

	void Start ()
	{
		//Sets the original offsets
		offset = transform.position - target.position;

		b1offset = leftBoundry.transform.position - target.position;
		b2offset = rightBoundry.transform.position - target.position;

		//Gets the default starting bounds of the camera and boundries and sets them to their respective floats
		//Highy has to be its own variable because its set by the bosseskull behavior of the camera
		//Sets default lows and sets higher bounds to 0 for use in the elements above
		lowY = transform.position.y;
		lowX = transform.position.x;

		// A highY of 0 means unset; it then defaults to the start y, so the camera cannot rise at
		// all.
		if (highY == 0)
		highY = transform.position.y;

		lowXb1 = leftBoundry.transform.position.x;
		lowYb1 = leftBoundry.transform.position.y;
		lowXb2 = rightBoundry.transform.position.x;
		lowYb2 = rightBoundry.transform.position.y;
	}

	void FixedUpdate ()
	{
		//Gets default camera variables to start game and assigns texts above to objects using them

		Vector3 targetCampos = target.position + offset;
		Vector3 targetb1pos = target.position + b1offset;
		Vector3 targetb2pos = target.position + b2offset;

		// Lerp with smoothing times deltaTime eases toward the goal; with smoothing 5 at a 0.02
		// step it closes 10% of the gap per step.
		transform.position = Vector3.Lerp (transform.position, targetCampos,smoothing * Time.deltaTime);
		leftBoundry.transform.position = Vector3.Lerp(leftBoundry.transform.position, targetb1pos, smoothing * Time.deltaTime);
		rightBoundry.transform.position = Vector3.Lerp(rightBoundry.transform.position, targetb2pos, smoothing * Time.deltaTime);

		//If cameras position is below default low bound
		if (transform.position.y < lowY) {

			//Sets y to the default low y for the camera and the yb's for the boundaries
			transform.position = new Vector3 (transform.position.x, lowY, transform.position.z);
			leftBoundry.transform.position = new Vector3(leftBoundry.transform.position.x, lowYb1, leftBoundry.transform.position.z);
			rightBoundry.transform.position = new Vector3(rightBoundry.transform.position.x, lowYb2, rightBoundry.transform.position.z);
		}		

		//If camera position is above the high y bound
		if (transform.position.y > highY) {

			transform.position = new Vector3 (transform.position.x, highY, transform.position.z);
			// The boundaries are set to y 1, not to their own offset, at the upper clamp.
			leftBoundry.transform.position = new Vector3(leftBoundry.transform.position.x, 1f, leftBoundry.transform.position.z);
			rightBoundry.transform.position = new Vector3(rightBoundry.transform.position.x, 1f, rightBoundry.transform.position.z);
		}	

		//If camera position is less than default low x bound
		if (transform.position.x < lowX) {

			transform.position = new Vector3 (lowX, transform.position.y, transform.position.z);
			leftBoundry.transform.position = new Vector3 (lowXb1, leftBoundry.transform.position.y, leftBoundry.transform.position.z);
			rightBoundry.transform.position = new Vector3 (lowXb2, rightBoundry.transform.position.y, rightBoundry.transform.position.z);
		}

		//If camera position is greater than x bound of 64.8f
		if (transform.position.x > 64.8f) {

			transform.position = new Vector3 (64.8f, transform.position.y, transform.position.z);
			leftBoundry.transform.position = new Vector3 (64.8f, leftBoundry.transform.position.y, leftBoundry.transform.position.z);
			rightBoundry.transform.position = new Vector3 (64.8f, rightBoundry.transform.position.y, rightBoundry.transform.position.z);

		}
	}
}
