/*
 * Runs the gameplay scene's UI and level flow. Start puts the player at a random spawn point,
 * freezes time, caps the selected level at 10 and shows the objective panel. OkPressed steps
 * through two intro arrows and then unfreezes time. Update turns zero hit points into one delayed
 * failure. LevelComplete and the failure path freeze time, show a result panel, submit a
 * leaderboard score and request ads. The buttons play a click sound and then set sprint or crouch
 * flags, pause, resume or load a scene, while OnTrigger, PlayerDetection123 and TimeManager reach
 * the enemy, camera and control objects through this component.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SceneManagement;

public class GamePlayUi : MonoBehaviour
{
    OnTrigger triggerClass;
    /// <summary>
    /// The enemy that OnTrigger and PlayerDetection123 drive through its AI component; OnTrigger
    /// swaps in a newly spawned copy here after each attack, so read it fresh rather than caching
    /// it.
    /// </summary>
    public GameObject enemy1;
    public GameObject enemy2;
    public Image PauseImage;
    public Image LevelCompleteImage;
    public Image LevelFailImage;
    public Image ObjectiveImage;
    public Image loadingImage;

    public Text ObjectiveText;
    public Text PlayerHealth;
    public Text TimerText, HungerText, ThirstText;

    bool isEmpty = true;
    /// <summary>
    /// Latch so the failure is scheduled once, even though hit points stay at or below zero on
    /// every later frame.
    /// </summary>
    bool isAlive = true;
    InputControl InputComponent;

    public GameObject playerObj;

    int i, panelCounter, LaserCount;
    public GameObject[] PlayerSpawnPoints;
    public GameObject[] introArrows;
    /// <summary>
    /// 0 means the first intro arrow is showing; 1 means the second is showing, and the next Ok
    /// press closes the panel.
    /// </summary>
    public int ObjectiveCounter;
    public GameObject FpsCamera, DeathCamera, PlayerControls;


    public GameObject InstantiateGameObject;
    // Use this for initialization
    void Start()
    {
        triggerClass = GameObject.FindObjectOfType<OnTrigger>();

        GameObject.Find("HealthText(Clone)").GetComponent<GUIText>().enabled = false;
        GameObject.Find("HealthText2").GetComponent<GUIText>().enabled = false;
        // Integer Random.Range excludes its upper bound, so the index runs from 0 to Length-1; an
        // empty array throws here.
        playerObj.transform.position = PlayerSpawnPoints[Random.Range(0, PlayerSpawnPoints.Length)].transform.position;
        // Gameplay stays frozen until the second OkPressed sets the time scale back to 1.
        Time.timeScale = 0;

        PlayerPrefs.SetInt("Game Type", 2);
        // A stored level above 10, such as 11 after NextPressed on level 10, is written back as
        // 10.
        if (PlayerPrefs.GetInt("LevelSelected") > 10)
        { PlayerPrefs.SetInt("LevelSelected", 10); }
        Time.timeScale = 0;
        ObjectiveImage.gameObject.SetActive(true);
        InputComponent = playerObj.GetComponent<InputControl>();

    }
    void Update()
    {
        if (playerObj.GetComponent<FPSPlayer>().hitPoints <= 0 && isAlive)
        {
            isAlive = false;
            LevelFailed();
        }
    }
    public void SprintPressed()
    {
        SoundManager.instance.OnButtonPressedSound();
        GameObject.Find("FPS Player").GetComponent<InputControl>().sprintHold = true;
    }
    public void SprintReleased()
    {
        SoundManager.instance.OnButtonPressedSound();
        GameObject.Find("FPS Player").GetComponent<InputControl>().sprintHold = false;
    }
    public void CrouchPressed()
    {
        SoundManager.instance.OnButtonPressedSound();
        GameObject.Find("FPS Player").GetComponent<InputControl>().crouchHold = true;
    }
    public void CrouchReleased()
    {
        SoundManager.instance.OnButtonPressedSound();
        GameObject.Find("FPS Player").GetComponent<InputControl>().crouchHold = false;
    }
    public void PausePressed()
    {
        SoundManager.instance.OnButtonPressedSound();
        AdsManager.instance.ShowThisSceneAds(3);
        Time.timeScale = 0;
        PauseImage.gameObject.SetActive(true);
    }
    public void ResumePressed()
    {
        SoundManager.instance.OnButtonPressedSound();
        Time.timeScale = 1;
        PauseImage.gameObject.SetActive(false);
    }
    public void RestartPressed()
    {

        SoundManager.instance.OnButtonPressedSound();

        loadingImage.gameObject.SetActive(true);
        Time.timeScale = 1;
        SceneManager.LoadScene("GamePlay");
    }
    public void NextPressed()
    {
        SoundManager.instance.OnButtonPressedSound();
        loadingImage.gameObject.SetActive(true);
        // Increments the stored level before reloading; the reloaded scene's Start applies the cap
        // of 10.
        PlayerPrefs.SetInt("LevelSelected", PlayerPrefs.GetInt("LevelSelected") + 1);
        SceneManager.LoadScene("GamePlay");

    }

    public void HomePressed()
    {
        SoundManager.instance.OnButtonPressedSound();
        loadingImage.gameObject.SetActive(true);
        // Time.timeScale is global and carries across LoadScene, so it is reset here before
        // leaving for the menu.
        Time.timeScale = 1;
        SceneManager.LoadScene("MainMenu");
    }
    public void OkPressed()
    {
        SoundManager.instance.OnButtonPressedSound();
        if (ObjectiveCounter == 0)
        {
            ObjectiveCounter++;
            introArrows[1].SetActive(true);
            introArrows[0].SetActive(false);
        }
        else if (ObjectiveCounter == 1)
        {
            ObjectiveImage.gameObject.SetActive(false);
            Time.timeScale = 1;
        }
    }
    public void LevelComplete()
    {
        LevelCompleteImage.gameObject.SetActive(true);
        Time.timeScale = 0;
        AdsManager.instance.ShowThisSceneAds(2);
        SoundManager.instance.OnLevelComplete();

        LeaderBoardSubmit.Instance._SubmitScoreLevelCompleted();
    }
    public void LevelFailed()
    {
        // Invoke counts scaled game time, so the failure panel appears after 4 seconds of unpaused
        // play.
        Invoke("LevelisFailed", 4f);
    }
    public void LevelisFailed()
    {
        LevelFailImage.gameObject.SetActive(true);

        Time.timeScale = 0;
        LeaderBoardSubmit.Instance._SubmitScoreLevelFailed();
        SoundManager.instance.OnLevelFail();

        AdsManager.instance.ShowThisSceneAds(2);

    }


}
