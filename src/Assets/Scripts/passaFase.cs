using UnityEngine;

public class passaFase : MonoBehaviour {
	public string nomeFase;

	// Use this for initialization
	void Start () {
	
	}

	// Update is called once per frame
	void Update () {
	
	}

	void OnTriggerEnter2D(Collider2D other)
	{
		if (other.tag == "Player") {

			Debug.Log ("entrou");
			// Globais is static, so upgrades carry over to the new scene.
			Application.LoadLevel (nomeFase);
		}
	
	}
}
