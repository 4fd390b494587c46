/*
 * Static values shared by the scripts: the current workshop name, visit and round counters, speed
 * bonuses, upgrade levels and car colour.
 */
using UnityEngine;

public static class Globais 
{
	public static string pergOficina;
	public static int numOficinasVisitadas=0;
	public static int rodada=0;
	public static float vel=0f;
	public static float velTurbo=0f;
	public static bool turboDesbloqueio=false;

	public static int nvMotor = 1;
	public static int nvFarol = 1;
	public static int nvPneu = 1;
	public static string cor="vermelho";



 

}
