using System;
using System.IO;
using System.Linq;
using System.Xml.Linq;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

// Globais and the scene are static: the tests of this one class run one at a time.
public class OficinaTests {
	/// <summary>
	/// Cena clears only the engine, so the static Globais fields are set back by hand; the frame
	/// after building runs Start of the active, enabled scripts.
	/// </summary>
	static Cena Fresh () {
		Globais.pergOficina = null;
		Globais.numOficinasVisitadas = Globais.rodada = 0;
		Globais.vel = Globais.velTurbo = 0f;
		Globais.turboDesbloqueio = false;
		Globais.nvMotor = Globais.nvFarol = Globais.nvPneu = 1;
		Globais.cor = "vermelho";
		Cena cena = new Cena ();
		Engine.Frame ();
		return cena;
	}

	static void Frames (int n) {
		for (int i = 0; i < n; i++) {
			Engine.Frame ();
		}
	}

	/// <summary>
	/// The extra frame after the release lets scripts see the axis come up.
	/// </summary>
	static void Drive (string axis, float value, int frames) {
		Input.Press (axis, value);
		Frames (frames);
		Input.Release (axis);
		Engine.Frame ();
	}

	static Vector3 Pos (GameObject obj) {
		return obj.transform.position;
	}

	static string Sprite (GameObject obj) {
		return obj.GetComponent<SpriteRenderer> ().sprite.name;
	}

	static MovimentaCarro Car (Cena cena) {
		return cena.car.GetComponent<MovimentaCarro> ();
	}

	static void At (Cena cena, float x, float y, float heading) {
		Assert.Equal (x, Pos (cena.car).x, 3);
		Assert.Equal (y, Pos (cena.car).y, 3);
		Assert.Equal (heading, cena.car.transform.localRotation.eulerAngles.z);
	}

	static string Shown (GameObject label) {
		return label.GetComponent<Text> ().text;
	}

	static manager Visit (Cena cena, int i) {
		// Setting the car on the entrance makes the next frame's overlap check fire the trigger;
		// the 60 frames are one second at Engine's rate.
		cena.car.transform.position = Pos (cena.entrances [i]);
		Frames (60);
		return cena.quizzes [i];
	}

	// The right option of the question shown, looked up in the shipped question file.
	static int Right (manager quiz) {
		// First throws when no question in the file has the text on screen.
		XElement question = XElement.Parse (((TextAsset)Resources.Load (Globais.pergOficina)).text).Elements ()
			.First (q => (string)q.Element ("Principal") == Shown (quiz.txtScene));
		return (int)question.Element ("Escolhas").Elements ().First ();
	}

	static void Click (Cena cena, int option) {
		Assert.True (cena.Click (option.ToString ()));
	}

	// The next question is drawn one try a frame once the 5 s are up: 6 s leave room for it.
	static void Answer (Cena cena, manager quiz, bool right) {
		for (int n = 0; n < 2; n++) {
			int option = Right (quiz);
			// option % 5 + 1 turns 1 to 4 into the next number and 5 into 1, so the click misses
			// for any right option from 1 to 5.
			Click (cena, right ? option : option % 5 + 1);
			Frames (360);
		}
		// These 300 frames, 5 s, let the box close after the result.
		Frames (300);
	}

	// Drive, start and intro: no driving before the start button, then one axis at a time.
	[Fact]
	public void StartButtonLetsTheCarDriveOneAxisAtATime () {
		Cena cena = Fresh ();
		Assert.StartsWith ("Bem-vindo", Shown (cena.game.txt));
		// Before iniciar MovimentaCarro is disabled, so the car stays at its start.
		Drive ("Horizontal", 1f, 10);
		At (cena, 30f, -10f, 0f);
		Assert.True (cena.Click ("iniciar"));
		Engine.Frame ();
		Assert.False (cena.game.box.activeSelf);
		Drive ("Horizontal", 1f, 10);
		// Ten frames at 0.2 a frame take x from 30 to 32; the frame after the release adds
		// nothing.
		At (cena, 32f, -10f, 90f);
		Drive ("Horizontal", -1f, 5);
		At (cena, 31f, -10f, -90f);
		Drive ("Vertical", 1f, 5);
		At (cena, 31f, -9f, 180f);
		// With Vertical held first, Horizontal is ignored: four frames plus Drive's extra one move
		// the car down 5 × 0.2 = 1, from -9 to -10.
		Input.Press ("Vertical", -1f);
		Drive ("Horizontal", 1f, 4);
		Input.Release ("Vertical");
		At (cena, 31f, -10f, 0f);
	}

	[Fact]
	public void CameraFollowsTheCarOnlyWithinItsBounds () {
		Cena cena = Fresh ();
		cena.Click ("iniciar");
		Drive ("Vertical", -1f, 10);
		Assert.Equal (Pos (cena.car).y, Pos (cena.cam).y);
		// (58, -24) is followed, while (59, 2.2) and (3, -25) leave the camera where it was, as
		// they lie outside its bounds.
		cena.car.transform.position = new Vector3 (58f, -24f, 0f);
		Engine.Frame ();
		cena.car.transform.position = new Vector3 (59f, 2.2f, 0f);
		Engine.Frame ();
		Assert.Equal (new Vector3 (58f, -24f, 0f), Pos (cena.cam));
		cena.car.transform.position = new Vector3 (3f, -25f, 0f);
		Engine.Frame ();
		Assert.Equal (new Vector3 (58f, -24f, 0f), Pos (cena.cam));
	}

	[Fact]
	public void CarSpriteFollowsItsLevelsAndColourAndTheTurboShowsOnceUnlocked () {
		Cena cena = Fresh ();
		// The name is Carros/, nvMotor, nvFarol and the colour's first letter, so 1_1_r for
		// vermelho.
		Assert.Equal ("Carros/1_1_r", Sprite (cena.car));
		Globais.nvMotor = 2;
		Globais.nvFarol = 3;
		Globais.cor = "azul";
		Engine.Frame ();
		Assert.Equal ("Carros/2_3_b", Sprite (cena.car));
		Assert.False (cena.turbo.activeSelf);
		Globais.turboDesbloqueio = true;
		Engine.Frame ();
		Assert.True (cena.turbo.activeSelf);
	}

	[Fact]
	public void JumpTurnsTheTurboOnWhileHeld () {
		Cena cena = Fresh ();
		Globais.turboDesbloqueio = true;
		cena.Click ("iniciar");
		Engine.Frame ();
		Input.Press ("Jump");
		Drive ("Horizontal", 1f, 2);
		Assert.Equal (0.35f, Car (cena).speed, 3);
		Assert.Equal ("Carros/turbo_on", Sprite (cena.turbo));
		Input.Release ("Jump");
		Drive ("Horizontal", 1f, 1);
		Assert.Equal (0.2f, Car (cena).speed, 3);
		Assert.Equal ("Carros/turbo_off", Sprite (cena.turbo));
	}

	[Fact]
	public void DrivingIntoTheExitLoadsTheRace () {
		Cena cena = Fresh ();
		// Console output is captured to find entrou in what the scene writes.
		TextWriter console = Console.Out;
		StringWriter log = new StringWriter ();
		Console.SetOut (log);
		cena.Click ("iniciar");
		// Fifty frames left take x from 30 to 20, then sixty down take y from -10 to -22, the
		// exit's place.
		Drive ("Horizontal", -1f, 50);
		Assert.Null (Application.loadedLevelName);
		Drive ("Vertical", -1f, 60);
		Console.SetOut (console);
		Assert.Equal ("corrida", Application.loadedLevelName);
		Assert.Contains ("entrou", log.ToString ());
	}

	// Entering a workshop: only the Player opens it, once.
	[Fact]
	public void DrivingIntoAWorkshopOpensItsQuiz () {
		Cena cena = Fresh ();
		// A collider that is not the Player sits on the motor entrance and must not open it.
		GameObject other = new GameObject ("outro");
		other.AddComponent<Collider2D> ();
		other.transform.position = Pos (cena.entrances [2]);
		cena.Click ("iniciar");
		// Sixty frames up take the car from (30, -10) onto the chassi entrance at (30, 0).
		Drive ("Vertical", 1f, 60);
		Assert.Equal ("chassi", Globais.pergOficina);
		Assert.Equal (1, Globais.numOficinasVisitadas);
		Assert.True (cena.quizzes [0].gameObject.activeSelf);
		Assert.False (cena.entrances [0].activeSelf);
		Assert.True (cena.entrances [2].activeSelf);
		Assert.False (cena.quizzes [2].gameObject.activeSelf);
		Assert.False (Car (cena).enabled);
	}

	// The quiz: a second click before the next question is ignored; a wrong answer wins nothing;
	// the box closes 5 s after the result.
	[Fact]
	public void QuizAsksTwoQuestionsThenShowsTheResultAndCloses () {
		Cena cena = Fresh ();
		cena.Click ("iniciar");
		manager quiz = Visit (cena, 1);
		Assert.Equal ("Oficina de Faróis", Shown (quiz.txtTitulo));
		Assert.NotNull (quiz.imagem.GetComponent<SpriteRenderer> ().sprite);
		string first = Shown (quiz.txtScene);
		int right = Right (quiz);
		Click (cena, right);
		Click (cena, right % 5 + 1);
		Assert.Equal ("Correto !", Shown (quiz.txtScene));
		Assert.Equal (1, quiz.numResp);
		Frames (360);
		Assert.NotEqual (first, Shown (quiz.txtScene));
		Click (cena, Right (quiz) % 5 + 1);
		Assert.Equal ("incorreto  !", Shown (quiz.txtScene));
		Frames (305);
		Assert.StartsWith ("Você já respondeu o máximo", Shown (quiz.txtResp));
		Assert.True (quiz.txtResp.GetComponent<Text> ().enabled);
		// With the maximum answered, no button is left on screen.
		Assert.Empty (cena.Buttons ());
		// One right and one wrong answer leave nvFarol at 1.
		Assert.Equal (1, Globais.nvFarol);
		Frames (300);
		Assert.False (quiz.gameObject.activeSelf);
		Assert.True (Car (cena).enabled);
	}

	// Each workshop's upgrade for two right answers; carroceria's is the colour box.
	[Fact]
	public void RightAnswersGiveEachWorkshopsUpgrade () {
		Cena cena = Fresh ();
		Answer (cena, Visit (cena, 0), true);
		Assert.Equal (2, Globais.nvPneu);
		Assert.Equal (0.05f, Globais.vel, 3);
		Assert.Contains ("pneu nível 2", Shown (cena.quizzes [0].txtResp));
		Answer (cena, Visit (cena, 1), true);
		Assert.Contains ("farol nível 2", Shown (cena.quizzes [1].txtResp));
		Answer (cena, Visit (cena, 2), true);
		Assert.Contains ("motor nível 2", Shown (cena.quizzes [2].txtResp));
		// One frame lets the car's sprite catch up with motor and farol at level 2.
		Engine.Frame ();
		Assert.Equal ("Carros/2_2_r", Sprite (cena.car));
		// Workshop 3, carroceria, is left to the colour box test.
		Answer (cena, Visit (cena, 4), true);
		Assert.True (Globais.turboDesbloqueio);
		Assert.Contains ("turbo novo", Shown (cena.quizzes [4].txtResp));
		Assert.True (cena.turbo.activeSelf);
	}

	[Fact]
	public void TheColourBoxPaintsTheCar () {
		Cena cena = Fresh ();
		Answer (cena, Visit (cena, 3), true);
		Assert.False (cena.quizzes [3].gameObject.activeSelf);
		Assert.True (cena.Click ("azul"));
		Engine.Frame ();
		Assert.Equal ("azul", Globais.cor);
		Assert.False (cena.colourBox.activeSelf);
		Assert.Equal ("Carros/1_1_b", Sprite (cena.car));
	}

	// Rounds: the entrances reopen after five visits; the second round ends the visit.
	[Fact]
	public void TwoRoundsOfFiveVisitsEndWithTheFarewell () {
		Cena cena = Fresh ();
		cena.Click ("iniciar");
		for (int round = 1; round <= 2; round++) {
			for (int i = 0; i < 5; i++) {
				Assert.False (cena.game.box.activeSelf);
				Answer (cena, Visit (cena, i), false);
			}
			Assert.Equal (round, Globais.rodada);
		}
		Assert.All (cena.entrances, e => Assert.True (e.activeSelf));
		Assert.True (cena.game.box.activeSelf);
		Assert.False (cena.game.btB.activeSelf);
		Assert.StartsWith (" Tudo pronto", Shown (cena.game.txt));
		Assert.False (Car (cena).enabled);
	}
}
