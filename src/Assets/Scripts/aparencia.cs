/*
 * Each frame picks the car sprite from Resources by motor level, headlight level and a one-letter
 * colour code, and shows the turbo object once it is unlocked.
 */
using UnityEngine;

public class aparencia : MonoBehaviour {
    public string corAtual;
    public GameObject turbo;
    void Start() { }

	void Update () {

        if (Globais.cor == "vermelho"){ corAtual = "r"; }
        if (Globais.cor == "amarelo") { corAtual = "y"; }
        if (Globais.cor == "azul") { corAtual = "b"; }
        if (Globais.cor == "verde") { corAtual = "g"; }

        // For example, motor 2, farol 1 and "azul" load Carros/2_1_b.
        GetComponent<SpriteRenderer>().sprite = Resources.Load<Sprite>("Carros/" + Globais.nvMotor + "_" + Globais.nvFarol + "_" + corAtual);

        if (Globais.turboDesbloqueio == true)
        {
            turbo.SetActive(true);
        }
    }
}
