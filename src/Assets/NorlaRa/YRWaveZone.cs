/*class YRWaveZone
 *struct de données qui permet de définir des zones caractéristiques dans la vague
 */
using UnityEngine;

public class YRWaveZone
{
	public YRWaveZone()
	{
	}
	
	public int nbVals;
	
	public float creux; // creux des vagues
	
	public int debutPos; // Position dans le tableau de point où nous sommes au début de la zone
	public float yDebut; // Point sur Y le plus petit sur le début de la vague
	public int sens; // sens de la vague
	public int finPos;  // Position dans le tableau de point où nous sommes à la fin de la zone
	public float yFin;  // Pont sur Y le plus petit sur la fin de la vague
}
