using UnityEngine;

public class DisparaEvento : MonoBehaviour {
	public string nomeOficina;
	public GameObject box;
	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
	
	}

	void OnTriggerEnter2D(Collider2D other)
	{
		if (other.tag == "Player") {

			Globais.pergOficina = nomeOficina;
			Globais.numOficinasVisitadas ++;
			box.SetActive (true);
			// Hides itself so a visit counts once per round; geral reactivates it after five
			// visits.
			gameObject.SetActive(false);
		}
		
	}

}
