/*
 * Turbo boost: pressing Jump sets Globais.velTurbo to 0.15, which MovimentaCarro adds to its
 * per-frame step; releasing Jump sets it back to 0. Each change swaps the turbo sprite.
 */
using UnityEngine;
using UnityEngine.UI;

public class turboControl : MonoBehaviour {
	public bool coolDown;
	
	// Use this for initialization
	void Start () {

	}
	
	// Update is called once per frame
	void Update () {

		ligar ();

	}

	void ligar(){
		if (Input.GetButtonDown ("Jump")) {
	
			Globais.velTurbo = 0.15f;
			GetComponent<SpriteRenderer>().sprite = Resources.Load<Sprite>("Carros/turbo_on");

                }
                if (Input.GetButtonUp("Jump"))
                {
                    Globais.velTurbo = 0.0f;
                    GetComponent<SpriteRenderer>().sprite = Resources.Load<Sprite>("Carros/turbo_off");
                }
        
	}

}
