/*
 * Public hook that shows the game-over screen through InGame_GameOver's instance.
 */
using UnityEngine;

using UnityEngine.U2D;







using UnityEngine.UI;

using UnityEngine.Networking;

using COMMON;

public class S38_GameOverEffect : MonoBehaviour
{
	public void GameOver()
	{
		InGame_GameOver.GetInstance().Show_GameOver();
	}
}
