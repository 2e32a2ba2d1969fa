/*
 * Drives the menu panels and in-game HUD: it switches between Home, Level, Game and Control
 * panels, shows score and hearts loaded from PlayerPrefs, and pauses through Time.timeScale
 * together with Player.Instance.isPlaying. Scoring grants an extra stored heart at each 2000-point
 * step, tracked by the persisted "memory" count. Other scripts reach it through the static
 * Instance, which each Awake overwrites.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.UI.Extensions;
using UnityEngine.SceneManagement;
public class MenuController : MonoBehaviour {
    public static MenuController Instance;
    public GameObject Home;
    public GameObject Level;
    public GameObject Game;
    public GameObject Control;
    public GameObject Pause;
    public int heart;
    public int score;
    public Text Heart;
    public Text Score;
    /// <summary>
    /// Number of 2000-point heart bonuses already granted, persisted as "memory".
    /// </summary>
    public int memory;
    public Button btnPause;
    public Button btnHome;
    public Button btnContinue;
    public bool pause;
    void Awake () {
        Instance = this;
	}
	// Use this for initialization
	void Start () {
        pause = false;
        score = PlayerPrefs.GetInt("score", 0);
        Score.text = score.ToString();
        memory = PlayerPrefs.GetInt("memory", 0);
        heart = PlayerPrefs.GetInt("heart",3);
        Heart.text = heart.ToString();
        btnPause.onClick.AddListener(BtnPauseClick);
        btnHome.onClick.AddListener(BtnHome);
        btnContinue.onClick.AddListener(BtnContinue);
    }
	
	// Update is called once per frame
	void Update () {
		// Escape returns from the level panel to Home; during a game it does nothing.
		if(Input.GetKeyDown(KeyCode.Escape))
        {
            if(Level.activeInHierarchy)
            {
                Home.SetActive(true);
                Level.SetActive(false);
            }
            else if(Game.activeInHierarchy)
            {
					
			}
        }
	}
    public void BtnHome()
    {
        // timeScale is global and survives scene loads, so a paused game must be unfrozen before
        // leaving, here and on restart.
        Time.timeScale = 1f;
        ManagerAds.ShowAdmobFull();
        SceneManager.LoadScene("MainMenu");
    }
    public void BtnRestart()
    {
        Time.timeScale = 1f;
        SceneManager.LoadScene("Map");
    }

    /// <summary>
    /// Both flags are toggled rather than set, then timeScale follows the new pause value, 0
    /// freezing time-scaled updates; the panel is shown either way.
    /// </summary>
    public void BtnPauseClick()
    {
        pause = !pause;
        Player.Instance.isPlaying = !Player.Instance.isPlaying;
        if (!pause) Time.timeScale = 1f;
        else Time.timeScale = 0f;
        Pause.SetActive(true);
    }
    /// <summary>
    /// Same toggle as BtnPauseClick, but hides the panel, so pressing it from the pause panel
    /// resumes.
    /// </summary>
    public void BtnContinue()
    {
        pause = !pause;
        Player.Instance.isPlaying = !Player.Instance.isPlaying;
        if (!pause) Time.timeScale = 1f;
        else Time.timeScale = 0f;
        Pause.SetActive(false);
    }  
    /// <summary>
    /// Bonus check uses integer division: memory 0 and score going from 1950 to 2050 gives 1 &gt;
    /// 0, so memory becomes 1 and the stored heart count rises; only one bonus is granted per call,
    /// and the heart field is left unchanged.
    /// </summary>
    public void SetScore(int diem)
	{
        memory = PlayerPrefs.GetInt("memory", 0);
        score = score + diem;

            Score.text = score.ToString();
        if(score/2000 > memory)
        {
            PlayerPrefs.SetInt("memory", memory + 1);
            PlayerPrefs.SetInt("heart", PlayerPrefs.GetInt("heart", 3)+1);
            Heart.text = PlayerPrefs.GetInt("heart", 3).ToString();
        }

    }
	public void ButtonPlayClick()
	{
		Home.SetActive(false);
		Level.SetActive(true);
	}
	/// <summary>
	/// Nothing changes unless SnapToSelected returns true; then the view switches to gameplay and
	/// stage data and map are loaded for state.
	/// </summary>
	public void ButtonStateClick(int state)
	{
    if (HorizontalScrollSnap.Instance.SnapToSelected(state)) {
        Level.SetActive(false);
		Control.SetActive(true);
		Game.SetActive(true);
		DataController.Instance.LoadData(state);
		GameController.Instance.lv = state;
		GameController.Instance.LoadMap(state);
    }
}

	/// <summary>
	/// Shows Home without hiding the Level panel.
	/// </summary>
	public void ButtonLevelBackToHome()
	{
		Home.SetActive(true);
	}
	public void ButtonQuitSettingClick()
	{
		// The settings panel is found by the child name "Setting" under Home.
		Home.transform.FindChild("Setting").gameObject.SetActive(false);
	}
	public void ButtonSettingClick()
	{
		Home.transform.FindChild("Setting").gameObject.SetActive(true);
	}

}
