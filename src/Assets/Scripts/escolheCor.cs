/*
 * Colour picker panel: each of the four buttons writes a colour name into Globais.cor and hides
 * the panel; aparencia reads that name to pick the sprite.
 */
using UnityEngine;
using UnityEngine.UI;

public class escolheCor : MonoBehaviour {
public Button btA;
public Button btB;
public Button btC;
public Button btD;
	// Use this for initialization
	void Start () {
		
		// The button order is not the colour order used elsewhere: A is red, B blue, C yellow, D
		// green.
		btA.onClick.AddListener(verificarA);
		btB.onClick.AddListener(verificarB);
		btC.onClick.AddListener(verificarC);
		btD.onClick.AddListener(verificarD);

	}
	
	// Update is called once per frame
	void Update () {
	
	}

	public void verificarA()
	{
		Globais.cor= "vermelho";
		gameObject.SetActive (false);
	}

	public void verificarB()
	{
		Globais.cor= "azul";
		gameObject.SetActive (false);
	}

	public void verificarC()
	{
		Globais.cor= "amarelo";
		gameObject.SetActive (false);
	}

	public void verificarD()
	{
		Globais.cor= "verde";
		gameObject.SetActive (false);
	}
}
