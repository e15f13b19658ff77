/*
 * Exit dialog: Yes quits the app, No closes the dialog, and the more-games choice opens a page,
 * then closes the dialog.
 */
using UnityEngine;

public class ExitGame : MonoBehaviour {
	public bool moreGamesPublisherPageFlag;
	void Start (){
	}
	public void OnMoreGames(){
		ShowMoreGame ();
	}
	public void Yes (){
		// Quit is ignored in the Unity Editor, where only the log line shows it ran.
		Application.Quit () ;
		Debug.Log( "Application.Quit ();");
	}
	public void No (){
		Destroy (gameObject) ;
	}
	public void ShowMoreGame (){
		MoreGameButton.OpenMoreGames( moreGamesPublisherPageFlag, "ExitGameDialog");
		Destroy (gameObject) ;
	}
}
