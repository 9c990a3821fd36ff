/*
 * Button handler that reloads the level1 scene by name.
 */
using UnityEngine;
using UnityEngine.SceneManagement;

public class Reset : MonoBehaviour {

	public void BtReset () {
        SceneManager.LoadScene("level1");
    }
}
