/*
 * Runs the quiz at a workshop. It loads the XML list named by Globais.pergOficina, shows a random
 * question with five options and an image, and scores button clicks. After each answer, Wait
 * pauses five seconds and lets Update draw another question. After two answers, Update hides the
 * quiz, upgrades grants a reward if both were right, and fecha closes the box and returns control
 * to the car.
 */
using UnityEngine;
using System.Collections;
using System.Xml;
using UnityEngine.UI;
using System.Collections.Generic;


public class manager : MonoBehaviour {
	
	public GameObject txtScene;	
	public GameObject txtTitulo;
	public GameObject txtResp;	
	public GameObject txtOption1;	
	public GameObject txtOption2;	
	public GameObject txtOption3;	
	public GameObject txtOption4;	
	public GameObject txtOption5;
	public GameObject imagem;
	public GameObject player;
	public GameObject boxPerg;
	public GameObject boxCor;
	public GameObject filtro;
	public GameObject boxPai;
	public Button btA;
	public Button btB;
	public Button btC;
	public Button btD;
	public Button btE;
	
	private GameObject[] textOptions;
	public string perguntasOficina;
	/// <summary>
	/// Count of question nodes read by LoadSceneData; the exclusive upper bound for the random
	/// draws.
	/// </summary>
	private int numPerguntas= 0;
	/// <summary>
	/// Index into Textos of the question on screen.
	/// </summary>
	private int Atual;

	
	/// <summary>
	/// Question names in XML order, with room for 38.
	/// </summary>
	public string[] Textos = new string[38];
	/// <summary>
	/// Filled from the question's Escolhas node. Only element 0 is read, as the 1-based number of
	/// the right option.
	/// </summary>
	private string[] Escolhas = new string[5];
	private string[] Repostas = new string[5];
	/// <summary>
	/// Answers given during this visit; two ends the quiz.
	/// </summary>
	public int numResp=0;
	public int numAcertos=0;
	private int prox = 0;
	/// <summary>
	/// Set by Wait after an answer; lets Update draw the next question or finish.
	/// </summary>
	bool sorteioliberado;
	/// <summary>
	/// Cleared on each click so that further clicks do nothing until a new question has been drawn.
	/// </summary>
	bool liberado=true;
	/// <summary>
	/// Update calls upgrades every frame once two answers are in; this flag limits the reward to
	/// one pass. fecha or the carroceria branch sets it back.
	/// </summary>
	bool primeiraVez = true;


	void Start () {
		LoadSceneData ();
		// The int overload of Random.Range excludes its maximum, so Atual falls in
		// 0..numPerguntas-1.
		Atual = Random.Range (0, numPerguntas);
		PopulateText ();

		btA.onClick.AddListener(verificarA);
		btB.onClick.AddListener(verificarB);
		btC.onClick.AddListener(verificarC);
		btD.onClick.AddListener(verificarD);
		btE.onClick.AddListener(verificarE);
		

	}

	// Update is called once per frame
	void Update () {

		// Runs every frame, so the car cannot move while this component is updating.
		player.GetComponent<MovimentaCarro> ().enabled=false;

		if (sorteioliberado == true) {
			if(numResp<2)
			{
				// Redraws until the index differs from the current one, so a question never
				// repeats twice in a row. A frame that repeats simply tries again next frame. With
				// only one question, no other index exists.
				int randNum = Random.Range (0, numPerguntas);
				if (Atual!=randNum)
				{
					Atual = randNum;
					sorteioliberado=false;
					liberado=true;
					// Restores the question UI and reopens clicking before filling in the new
					// question.
					txtResp.GetComponent<Text>().enabled = false;
					txtScene.GetComponent<Text>().enabled = true;
					txtOption1.GetComponent<Text>().enabled = true;
					txtOption2.GetComponent<Text>().enabled = true;
					txtOption3.GetComponent<Text>().enabled = true;
					txtOption4.GetComponent<Text>().enabled = true;
					txtOption5.GetComponent<Text>().enabled = true;
					imagem.GetComponent<SpriteRenderer>().enabled = true;
					btA.GetComponent<UnityEngine.UI.Image>().enabled = true;
					btB.GetComponent<UnityEngine.UI.Image>().enabled = true;
					btC.GetComponent<UnityEngine.UI.Image>().enabled = true;
					btD.GetComponent<UnityEngine.UI.Image>().enabled = true;
					btE.GetComponent<UnityEngine.UI.Image>().enabled = true;
					PopulateText();

				}
			}
			else
			{
				// Two answers are in: hide everything except txtResp, which upgrades fills with
				// the result.
				txtResp.GetComponent<Text>().enabled = true;
				txtScene.GetComponent<Text>().enabled = false;
				txtOption1.GetComponent<Text>().enabled = false;
				txtOption2.GetComponent<Text>().enabled = false;
				txtOption3.GetComponent<Text>().enabled = false;
				txtOption4.GetComponent<Text>().enabled = false;
				txtOption5.GetComponent<Text>().enabled = false;
				imagem.GetComponent<SpriteRenderer>().enabled = false;
				btA.GetComponent<UnityEngine.UI.Image>().enabled = false;
				btB.GetComponent<UnityEngine.UI.Image>().enabled = false;
				btC.GetComponent<UnityEngine.UI.Image>().enabled = false;
				btD.GetComponent<UnityEngine.UI.Image>().enabled = false;
				btE.GetComponent<UnityEngine.UI.Image>().enabled = false;
				upgrades();
				// Sits in the per-frame branch, so a new fecha coroutine starts on each frame
				// while sorteioliberado stays true.
				StartCoroutine (fecha ());

	
			}
		}
	}


	/// <summary>
	/// Grants the reward for the workshop in Globais.pergOficina when both answers were right;
	/// otherwise writes the limit message. Either way the score is cleared.
	/// </summary>
	public void upgrades()
	{


		if(primeiraVez==true)
		{
			primeiraVez=false;
			if(numAcertos==2)
			{
				numAcertos=0;
					if(Globais.pergOficina == "chassi")
					{
						Globais.nvPneu ++;
						// Tyres also add 0.05 to MovimentaCarro's per-frame step.
						Globais.vel += 0.05f;
						txtResp.GetComponent<Text>().text = "Por responder tudo corretamente, vamos te dar um pneu nível "+Globais.nvPneu+", visite as outras oficinas para mais melhorias!";
					}

					if(Globais.pergOficina == "farois")
					{
						Globais.nvFarol ++;
						txtResp.GetComponent<Text>().text = "Por responder tudo corretamente, vamos te dar um farol nível "+Globais.nvFarol+", visite as outras oficinas para mais melhorias!";
					}
					

					if(Globais.pergOficina == "motor")
					{
						Globais.nvMotor ++;
						txtResp.GetComponent<Text>().text = "Por responder tudo corretamente, vamos te dar um motor nível "+Globais.nvMotor+", visite as outras oficinas para mais melhorias!";
					}

					// The body workshop gives no text reward. It resets the quiz state here and
					// swaps the quiz panel for the colour picker.
					if(Globais.pergOficina == "carroceria")
					{
						primeiraVez=true;
						player.GetComponent<MovimentaCarro> ().enabled=true;
						numResp=0;
						boxCor.SetActive(true);
						boxPai.SetActive(false);
					}

					if(Globais.pergOficina == "acessorios")
					{
						Globais.turboDesbloqueio = true;
						txtResp.GetComponent<Text>().text = "Por responder tudo corretamente, vamos te dar um turbo novo, visite as outras oficinas para mais melhorias!";
					}
					


			}
			else
			{
				numAcertos=0;
				txtResp.GetComponent<Text>().text = "Você já respondeu o máximo de perguntas por rodada, visite as outras oficinas e  depois venha novamente aqui !";
			}
		}

	}

	/// <summary>
	/// Reads the text asset named by Globais.pergOficina and stores the name attribute of each
	/// child of the listaTextos root, in order, in Textos. Every child needs a name attribute.
	/// </summary>
	public void LoadSceneData() {
		TextAsset asset = (TextAsset)Resources.Load (Globais.pergOficina);
		XmlDocument doc = new XmlDocument ();
		// With a null resolver, the parser does not fetch external resources referenced by the
		// XML.
		doc.XmlResolver = null;
		doc.LoadXml(asset.text);
		
		XmlElement nodeList = doc ["listaTextos"];

		foreach (XmlNode node in nodeList) {
			Textos [numPerguntas] = node.Attributes ["name"].Value;
			numPerguntas++;
		}

	}
	
	
	/// <summary>
	/// Parses the same asset again and finds the node whose name equals Textos[Atual]. That node's
	/// Principal, options, Escolhas, repostas, Oficina and Imagem elements fill the UI and the
	/// arrays.
	/// </summary>
	public void PopulateText() {
		TextAsset asset = (TextAsset)Resources.Load (Globais.pergOficina);
		XmlDocument doc = new XmlDocument ();
		doc.XmlResolver = null;
		doc.LoadXml(asset.text);
		
		XmlElement nodeList = doc ["listaTextos"];
		
		foreach (XmlNode node in nodeList) {
			if (node.Attributes ["name"].Value == Textos [Atual]) {
				
				string[] getOptions = new string[5];
				int i = 0;
				
				// Expects five option children, one for each text field.
				foreach (XmlNode optionElement in node["options"]) {
					getOptions [i] = optionElement.InnerText;
					i++;
				}
				
				
				txtScene.GetComponent<Text>().text = node ["Principal"].InnerText; 
				txtOption1.GetComponent<Text>().text = getOptions[0];
				txtOption2.GetComponent<Text>().text = getOptions [1];
				txtOption3.GetComponent<Text>().text = getOptions [2];
				txtOption4.GetComponent<Text>().text = getOptions [3];
				txtOption5.GetComponent<Text>().text = getOptions [4];
				
				int x = 0;

				foreach (XmlNode escElement in node["Escolhas"])
				{
					Escolhas[x] = escElement.InnerText;
					x++;
				}

				
				int y = 0;
				
				foreach (XmlNode repElement in node["repostas"]) {
					
					Repostas[y] = repElement.InnerText;
					y++;
				}

				// If there are several Oficina children, the last one sets the title.
				foreach (XmlNode ofiElement in node["Oficina"]) {
					
					txtTitulo.GetComponent<Text>().text = ofiElement.InnerText;
				}
				// An Imagem of "0" loads the sprite named "0"; any other value is used as the
				// Resources path.
				if(node["Imagem"].InnerText!="0")
				{
					imagem.GetComponent<SpriteRenderer>().sprite = Resources.Load<Sprite>(node["Imagem"].InnerText);
				}
				else
				{
					imagem.GetComponent<SpriteRenderer>().sprite = Resources.Load<Sprite>("0");
				}
			
			}
		}

		
	}
	
	
	/// <summary>
	/// Button A handler; B to E differ only in the option number they compare. Escolhas[0] holds
	/// the right option as 1 to 5, so a "3" means only verificarC scores a hit.
	/// </summary>
	public void verificarA()
	{ 
		if (liberado == true) {
			numResp++;
			liberado=false;
			// int.Parse throws if the entry is not a whole number.
			int certa = int.Parse( Escolhas [0]);
			if (certa == 1) {
				txtScene.GetComponent<Text> ().text = "Correto !";
				numAcertos ++;
				StartCoroutine(Wait());
			} else {
				txtScene.GetComponent<Text> ().text = "incorreto  !";	
				StartCoroutine(Wait());
			}
	
		}

	}
	
	public void verificarB()
	{
		if (liberado == true) {
		numResp++;
		liberado=false;
			int certa = int.Parse( Escolhas [0]);
			if (certa == 2) {
				txtScene.GetComponent<Text> ().text = "Correto !";
				numAcertos ++;
				StartCoroutine(Wait());
			} else {
				txtScene.GetComponent<Text> ().text = "incorreto  !";	
				StartCoroutine(Wait());
			}
	
		}
	}
	
	public void verificarC()
	{ 
		if (liberado == true) {
		numResp++;
		liberado=false;
			int certa = int.Parse( Escolhas[0]);
			if (certa == 3) {
				numAcertos ++;
				txtScene.GetComponent<Text> ().text = "Correto !";
				StartCoroutine(Wait());
			} else {
				txtScene.GetComponent<Text> ().text = "incorreto  !";
				StartCoroutine(Wait());
			}
	
		}
	}
	
	public void verificarD()
	{
		if (liberado == true) {
		numResp++;
		liberado=false;
			int certa = int.Parse(Escolhas[0]);
			if (certa == 4) {
				numAcertos ++;
				txtScene.GetComponent<Text> ().text = "Correto !";
				StartCoroutine(Wait());
			} else {
				txtScene.GetComponent<Text> ().text = "incorreto  !";	
				StartCoroutine(Wait());
			}
	
		}
	}

	public void verificarE()
	{ 
		if (liberado == true) {
		numResp++;
		liberado=false;
		int certa = int.Parse( Escolhas [0]);
		if (certa == 5) {
			numAcertos ++;
			txtScene.GetComponent<Text> ().text = "Correto !";
			StartCoroutine(Wait());
			
		} else {
			txtScene.GetComponent<Text> ().text = "incorreto  !";
			StartCoroutine(Wait());
		}
		
	}
	}

	/// <summary>
	/// Five seconds after an answer, this lets Update draw again and shows the question UI. If two
	/// answers are in, Update hides the UI again right away.
	/// </summary>
	IEnumerator Wait()
		{
			yield return new WaitForSeconds (5.0f);
			sorteioliberado = true;
			txtResp.GetComponent<Text>().enabled = false;
			txtScene.GetComponent<Text>().enabled = true;
			txtOption1.GetComponent<Text>().enabled = true;
			txtOption2.GetComponent<Text>().enabled = true;
			txtOption3.GetComponent<Text>().enabled = true;
			txtOption4.GetComponent<Text>().enabled = true;
			txtOption5.GetComponent<Text>().enabled = true;
			imagem.GetComponent<SpriteRenderer>().enabled = true;
			btA.GetComponent<UnityEngine.UI.Image>().enabled = true;
			btB.GetComponent<UnityEngine.UI.Image>().enabled = true;
			btC.GetComponent<UnityEngine.UI.Image>().enabled = true;
			btD.GetComponent<UnityEngine.UI.Image>().enabled = true;
			btE.GetComponent<UnityEngine.UI.Image>().enabled = true;


			
		}

	/// <summary>
	/// Five seconds after the result message, this re-arms the quiz for the next visit, gives
	/// control back to the car and hides the parent box.
	/// </summary>
	IEnumerator fecha()
		{
			yield return new WaitForSeconds(5.0f);
			primeiraVez=true;
			player.GetComponent<MovimentaCarro> ().enabled=true;
			numResp=0;
			boxPai.SetActive(false);




		}
}
