// The host's part, done by the Unity editor in the real game: the workshop scene built in code
// from the project's scripts, with their fields wired as the editor would, and the screen as text.
using System.Globalization;
using System.Linq;
using System.Text;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Builds every object of the workshop scene when constructed and keeps the ones the host and tests
/// reach for; Screen and Click then read and drive that scene between runs of Engine.Frame.
/// </summary>
public class Cena {
	/// <summary>
	/// One index ties each workshop to lugares, quizzes, entrances and geral's field oficina(i+1):
	/// index 0, chassi, stands at (30, 0) and fills oficina1.
	/// </summary>
	static readonly string[] oficinas = { "chassi", "farois", "motor", "carroceria", "acessorios" };
	// Reached from the car's start (30, -10): up, down, left, right, right then up; the exit left then down.
	static readonly Vector3[] lugares = {
		new Vector3 (30f, 0f, 0f), new Vector3 (30f, -20f, 0f), new Vector3 (10f, -10f, 0f),
		new Vector3 (50f, -10f, 0f), new Vector3 (40f, 0f, 0f)
	};

	public GameObject car, turbo, cam, colourBox;
	public geral game;
	public GameObject[] entrances = new GameObject[5];
	public manager[] quizzes = new manager[5];

	public Cena () {
		// Engine's lists are static, so without clearing them the objects, coroutines and held
		// input of an earlier scene would keep running beside the new one.
		Engine.Clear ();
		car = new GameObject ("carro");
		car.tag = "Player";
		car.transform.position = new Vector3 (30f, -10f, 0f);
		car.AddComponent<SpriteRenderer> ();
		car.AddComponent<Collider2D> ();
		MovimentaCarro drive = car.AddComponent<MovimentaCarro> ();
		drive.playerRB = car.AddComponent<Rigidbody2D> ();
		drive.speedAux = 0.2f;
		// Engine.Frame skips disabled scripts, so the car cannot drive until MovimentaCarro is
		// enabled again.
		drive.enabled = false;
		turbo = Child ("turbo", car);
		turbo.AddComponent<SpriteRenderer> ().sprite = Resources.Load<Sprite> ("Carros/turbo_off");
		turbo.AddComponent<turboControl> ();
		// The turbo starts hidden; aparencia on the car is handed it below, and the tests see it
		// shown once Globais.turboDesbloqueio is true.
		turbo.SetActive (false);
		car.AddComponent<aparencia> ().turbo = turbo;

		cam = new GameObject ("camera");
		cam.transform.position = car.transform.position;
		cam.AddComponent<camera> ().alvo = car.transform;

		game = new GameObject ("geral").AddComponent<geral> ();
		game.box = new GameObject ("introducao");
		game.car = car;
		game.txt = Label ("texto", game.box, "Bem-vindo às oficinas! Dirija até cada uma e responda às perguntas para ganhar melhorias.");
		game.btB = Child ("iniciar", game.box);
		game.bt = game.btB.AddComponent<Button> ();

		colourBox = new GameObject ("cores");
		escolheCor colours = colourBox.AddComponent<escolheCor> ();
		foreach (string cor in new[] { "A vermelho", "B azul", "C amarelo", "D verde" }) {
			// Each entry is a letter, a space and a colour: "B azul" puts the button on a child
			// named azul into escolheCor's field btB, and azul is the name Click looks for.
			Set (colours, "bt" + cor [0], Child (cor.Substring (2), colourBox).AddComponent<Button> ());
		}
		colourBox.SetActive (false);

		for (int i = 0; i < 5; i++) {
			entrances [i] = new GameObject ("oficina " + oficinas [i]);
			entrances [i].transform.position = lugares [i];
			// The car keeps the default 1 by 1 collider, so against this 2 by 2 one an overlap
			// needs both offsets under 1.5.
			entrances [i].AddComponent<Collider2D> ().size = new Vector2 (2f, 2f);
			DisparaEvento evento = entrances [i].AddComponent<DisparaEvento> ();
			evento.nomeOficina = oficinas [i];
			evento.box = Quiz (i).gameObject;
			Set (game, "oficina" + (i + 1), entrances [i]);
		}

		// Reached from the start by 10 left then 12 down; passaFase on this trigger is given the
		// level name corrida.
		GameObject exit = new GameObject ("saida");
		exit.transform.position = new Vector3 (20f, -22f, 0f);
		exit.AddComponent<Collider2D> ().size = new Vector2 (2f, 2f);
		exit.AddComponent<passaFase> ().nomeFase = "corrida";
	}

	/// <summary>
	/// Builds a hidden quiz box for workshop i, stores its manager in quizzes[i] and wires its
	/// labels, image and buttons; the labels start empty.
	/// </summary>
	manager Quiz (int i) {
		GameObject box = new GameObject ("caixa " + oficinas [i]);
		manager quiz = quizzes [i] = box.AddComponent<manager> ();
		quiz.txtTitulo = Label ("titulo", box, "");
		quiz.txtScene = Label ("pergunta", box, "");
		quiz.txtResp = Label ("resultado", box, "");
		// With its Text disabled, the result line stays out of Screen until something enables it.
		quiz.txtResp.GetComponent<Text> ().enabled = false;
		for (int n = 1; n <= 5; n++) {
			Set (quiz, "txtOption" + n, Label ("opcao" + n, box, ""));
		}
		quiz.imagem = Child ("imagem", box);
		quiz.imagem.AddComponent<SpriteRenderer> ();
		for (int n = 1; n <= 5; n++) {
			GameObject button = Child (n.ToString (), box);
			button.AddComponent<Image> ();
			// Buttons are named 1 to 5 and fill fields btA to btE, so n = 3 puts the button named
			// 3 in btC; each has an Image, so Buttons lists it only while that image is enabled.
			Set (quiz, "bt" + "ABCDE" [n - 1], button.AddComponent<Button> ());
		}
		quiz.player = car;
		quiz.boxCor = colourBox;
		quiz.boxPai = box;
		box.SetActive (false);
		return quiz;
	}

	static GameObject Child (string name, GameObject parent) {
		GameObject child = new GameObject (name);
		child.transform.parent = parent.transform;
		return child;
	}

	static GameObject Label (string name, GameObject parent, string text) {
		GameObject label = Child (name, parent);
		label.AddComponent<Text> ().text = text;
		return label;
	}

	// As the editor fills a script's field from the scene.
	static void Set (object script, string field, object value) {
		// Type.GetField with only a name finds public fields; a wrong name gives null and SetValue
		// then throws a NullReferenceException.
		script.GetType ().GetField (field).SetValue (script, value);
	}

	// Buttons on an active object and not hidden by their image.
	public Button[] Buttons () {
		return Engine.objects.Where (o => o.activeInHierarchy).Select (o => o.GetComponent<Button> ())
			.Where (b => b != null && (b.GetComponent<Image> () == null || b.GetComponent<Image> ().enabled)).ToArray ();
	}

	public bool Click (string name) {
		// Runs no frame itself; false when no button on screen has that name.
		Button button = Buttons ().FirstOrDefault (b => b.gameObject.name == name);
		if (button != null) {
			button.onClick.Invoke ();
		}
		return button != null;
	}

	public string Screen () {
		StringBuilder screen = new StringBuilder ();
		Vector3 p = car.transform.position;
		screen.AppendLine (string.Format (CultureInfo.InvariantCulture, "car ({0:0.00}, {1:0.00}) heading {2} sprite {3} speed {4:0.00}",
			p.x, p.y, car.transform.localRotation.eulerAngles.z, Sprite (car), car.GetComponent<MovimentaCarro> ().speed));
		if (turbo.activeInHierarchy) {
			screen.AppendLine ("turbo sprite " + Sprite (turbo));
		}
		p = cam.transform.position;
		screen.AppendLine (string.Format (CultureInfo.InvariantCulture, "camera ({0:0.00}, {1:0.00})", p.x, p.y));
		// Entrances switched off after a visit drop out of this list.
		foreach (GameObject entrance in entrances.Where (e => e.activeInHierarchy)) {
			p = entrance.transform.position;
			screen.AppendLine (string.Format (CultureInfo.InvariantCulture, "{0} at ({1}, {2})", entrance.name, p.x, p.y));
		}
		foreach (GameObject obj in Engine.objects.Where (o => o.activeInHierarchy)) {
			Text text = obj.GetComponent<Text> ();
			if (text != null && text.enabled) {
				screen.AppendLine (obj.name + ": " + text.text);
			}
		}
		foreach (Button button in Buttons ()) {
			screen.AppendLine ("button " + button.gameObject.name);
		}
		// Engine.Clear resets the name, so this line appears only once a level has been loaded in
		// this scene.
		if (Application.loadedLevelName != null) {
			screen.AppendLine ("level loaded: " + Application.loadedLevelName);
		}
		return screen.ToString ();
	}

	static string Sprite (GameObject obj) {
		Sprite sprite = obj.GetComponent<SpriteRenderer> ().sprite;
		return sprite == null ? "none" : sprite.name;
	}
}
