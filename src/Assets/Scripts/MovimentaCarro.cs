/*
 * Moves the car by shifting its transform directly each frame, on one axis at a time. The step
 * size is a base value plus the global speed and turbo bonuses. The sprite turns to face the
 * direction of travel.
 */
using UnityEngine;

public class MovimentaCarro : MonoBehaviour {
	public Rigidbody2D playerRB;
	public float speed;
	public float speedAux;
	public float cimaBaixo;
	protected bool horizontal;
	protected bool vertical;
	
	// Use this for initialization
	void Start () {
		
	}
	
	// Update is called once per frame
	void Update () {
		// Recomputed every frame, so upgrades and turbo take effect at once. The step is not
		// scaled by frame time: for example, 0.1 + 0.05 + 0.15 moves 0.3 units per frame.
		speed = speedAux + Globais.vel + Globais.velTurbo;

		if (Input.GetButton("Vertical"))
		{
			// The flags are crossed. Holding Vertical sets 'horizontal', which blocks the
			// Horizontal branch. 'vertical' is set by the Horizontal branch and blocks this one.
			// Whichever axis is pressed first wins, so the car never moves diagonally.
			if (vertical == false){
				horizontal = true;
				if (Input.GetAxis("Vertical") < 0)
				{	
					transform.position = new Vector3 (transform.position.x, transform.position.y - speed, transform.position.z);
					transform.localRotation = Quaternion.Euler(0f, 0f, 0f);
			
				}
				else
				{
				
					transform.position = new Vector3 (transform.position.x, transform.position.y + speed, transform.position.z);
					transform.localRotation = Quaternion.Euler(0f, 0f, 180f);
			
				}   
			}
		}
		else
		{
			horizontal = false;	
			// Only zeroes the Rigidbody's x velocity; the movement above goes through the
			// transform, not the Rigidbody.
			playerRB.velocity = new Vector2(0 * speed,playerRB.velocity.y);

		}


		if (Input.GetButton("Horizontal"))
		{
			if (horizontal == false){
				vertical = true;
				if (Input.GetAxis("Horizontal") < 0)
				{
					transform.position = new Vector3 (transform.position.x - speed, transform.position.y, transform.position.z);
					transform.localRotation = Quaternion.Euler(0f, 0f, -90f);

				}
				else
				{
					transform.position = new Vector3 (transform.position.x + speed, transform.position.y, transform.position.z);
					transform.localRotation = Quaternion.Euler(0f, 0f, 90f);
				
				}  
			}
		}
		else{
			vertical = false;
		}
		
	}
}
