/*
 * Follows the target on each axis separately. It copies the target's x or y only while that
 * coordinate is inside a fixed open range, so the camera holds still near the level edges.
 */
using UnityEngine;

public class camera : MonoBehaviour {
	public Transform alvo;
	protected float px;
	protected float py;

	void Start () {


	}

	// Update is called once per frame
	void Update () {

		px = alvo.position.x;
		py = alvo.position.y;

                if (px > 3.0f && px < 59.0f)
        	{
		
			transform.position = new Vector3 (px, transform.position.y,transform.position.z);
	
		}


                if (py > -25.0f && py < 2.2f)
        	{
		
			transform.position = new Vector3 (transform.position.x, py,transform.position.z);
	
		}





	}
}
