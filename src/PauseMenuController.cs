/*
 * Handles the pause-panel buttons. Resume restores time and sets the playing state on the scene
 * singleton; restart and exit set Time.timeScale back to 1 before leaving. The SceneManger
 * reference comes from its static singleton in Start, so that singleton must be set by then.
 */
using UnityEngine;
using UnityEngine.SceneManagement;

public class PauseMenuController : MonoBehaviour {

    public GameObject gamePanel;
    public GameObject pausePanel;
    public GameObject settingPanel;
    SceneManger sceneManager;
	// Use this for initialization
	void Start () {
        sceneManager = SceneManger.sceneMangerSingleTone;
	}

    public void ClickOnResumeBtn()
    {
        gamePanel.SetActive(true);
        pausePanel.SetActive(false);
        // Time.timeScale is global and survives scene loads, so each path out of pause sets it
        // back to 1.
        Time.timeScale = 1;
        sceneManager.gameState = SceneManger.GameStates.playing;
    }

    public void ClickOnRestartBtn()
    {
        Time.timeScale = 1;
        sceneManager.RestartGame();

    }

    public void ClickOnExitBtn()
    {
        Time.timeScale = 1;
        // Exit also clears Constants.savingNumber before returning to scene 0.
        Constants.savingNumber = 0;
        SceneManager.LoadScene(0);
    }

    /// <summary>
    /// The parameter hides the pausePanel field, so the object passed from the button is the one
    /// that gets hidden.
    /// </summary>
    public void ClickOnSettingBtn(GameObject pausePanel)
    {
        settingPanel.SetActive(true);
        pausePanel.SetActive(false);
    }
}
