using UnityEngine;
using UnityEngine.SceneManagement;

///<summary>
/// The first scene: loads the save, or makes a new one, then loads the game.
///</summary>
public class Splash : MonoBehaviour {

	void Start () {
		if (Data.HasSaveData()) {
			Data.Load();
		} else {
			Data.New();
		}
		SceneManager.LoadScene("Game");
	}
}
