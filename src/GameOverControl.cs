/*
 * Each frame copies the game manager's total score and coin count into the two sprite labels.
 */
using UnityEngine;

public class GameOverControl : MonoBehaviour 
{
	public GameManager gameManager;

	public SpriteText scoreTxt;
	public SpriteText coinTxt;

	void Start () 
	{
	
	}

	void Update () 
	{
		scoreTxt.Text = gameManager.totalScore.ToString ();
		coinTxt.Text = gameManager.coin.ToString ();
	}
}
