using UnityEngine;
using UnityEngine.UI;

public class escolheCor : MonoBehaviour {
public Button btA;
public Button btB;
public Button btC;
public Button btD;
	// Use this for initialization
	void Start () {
		
		Button btn = btA.GetComponent<Button>();
		btn.onClick.AddListener(verificarA);
		Button btn2 = btB.GetComponent<Button>();
		btn2.onClick.AddListener(verificarB);
		Button btn3 = btC.GetComponent<Button>();
		btn3.onClick.AddListener(verificarC);
		Button btn4 = btD.GetComponent<Button>();
		btn4.onClick.AddListener(verificarD);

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
