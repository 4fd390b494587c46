/*
 * Tracks workshop rounds. When five visits are counted, all five workshop triggers come back on
 * and a round is added. After two rounds, the closing message shows and car movement is turned
 * off. The start button hides the intro box and enables car movement.
 */
using UnityEngine;
using System.Collections;
using UnityEngine.UI;

public class geral : MonoBehaviour {
	public GameObject oficina1;
	public GameObject oficina2;
	public GameObject oficina3;
	public GameObject oficina4;
	public GameObject oficina5;
	public GameObject car;
	public GameObject txt;
	public GameObject btB;
	public GameObject box;
	public Button bt;
	public int mostra;

	void Start () {

		bt.onClick.AddListener(iniciar);


	}
	
	void Update () {
		mostra = Globais.numOficinasVisitadas;
		// Resetting the counter to 0 here stops the same round from being counted again on the
		// next frame.
		if (Globais.numOficinasVisitadas == 5) {
			oficina1.SetActive (true);
			oficina2.SetActive (true);
			oficina3.SetActive (true);
			oficina4.SetActive (true);
			oficina5.SetActive (true);
			Globais.rodada++;
			Globais.numOficinasVisitadas = 0;

		}

		// This is checked every frame, so encerrar runs again on each frame once rodada reaches 2.
		if (Globais.rodada == 2) {
			encerrar();
		}
	
	}

	/// <summary>
	/// Hooked to the start button in Start; it turns on the car control that manager turns off
	/// during a quiz.
	/// </summary>
	void iniciar(){
		box.SetActive (false);
		car.GetComponent<MovimentaCarro> ().enabled = true;

	}

	void encerrar(){
		box.SetActive (true);
		btB.SetActive (false);
		txt.GetComponent<Text> ().text = " Tudo pronto, volte as corridas agora que possui as melhorias. Boa sorte e volte sempre que precisar !";
		car.GetComponent<MovimentaCarro> ().enabled = false;

	}

	IEnumerator fecha()
	{
		yield return new WaitForSeconds(6*60);
		Globais.numOficinasVisitadas=0;


	}
}
