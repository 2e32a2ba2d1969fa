/*
 * Shows the level map: it reveals stage icons up to the saved level, animates a player marker to
 * the current stage, and scrolls the horizontal view toward it, while two buttons load the Shop or
 * MainMenu scene. Start reads the level, places the marker one stage back, then calls MovePlayer,
 * whose tween completion updates the shared level field, refreshes the icons and, past stage four,
 * starts the MoveToTarget scroll coroutine.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using DG.Tweening;
using UnityEngine.UI;
using UnityEngine.SceneManagement;

public class ManagerMapLevel : MonoBehaviour {

    public List<Image> LsLevel;
    public GameObject Player;
    public GameObject ThisLevel;
    public ScrollRect Scroll;
    int level;
    public Button PlayButton;
    public Button back;

    int level44;

    // Use this for initialization
    void Start()
    {
        // Defaults to 1 when nothing is saved; level is 1-based into LsLevel, so it must lie
        // between 1 and LsLevel.Count.
        level = PlayerPrefs.GetInt("level", 1);
        SetHideLevel();
        // The marker starts on the previous stage so MovePlayer visibly walks it forward, e.g.
        // level 3 starts at LsLevel[1] and moves to LsLevel[2]; level 1 has no previous stage.
        if (level == 1)
            Player.transform.position = LsLevel[level - 1].gameObject.transform.position;
        else if(level > 1 && level < 5)
        {
            Player.transform.position = LsLevel[level - 2].gameObject.transform.position;
        }
        else if(level >= 5)
        {
            Player.transform.position = LsLevel[level - 2].gameObject.transform.position;
            // A max delta of 1 reaches any target in the 0..1 range in one step, so from level 5
            // the view jumps at once, e.g. x 1774 gives 0.5.
            Scroll.horizontalNormalizedPosition = Mathf.MoveTowards(Scroll.horizontalNormalizedPosition, LsLevel[level - 2].gameObject.GetComponent<RectTransform>().anchoredPosition.x / 3548f, 1);
        }
        MovePlayer(level);
        PlayButton.onClick.AddListener(PlayClick);
        back.onClick.AddListener(BackClick);

        

    }

    void SetScollView()
    {
        // Target is the current stage's x over 2800, e.g. x 1400 gives 0.5, and at most 1, the end
        // of the scroll range.
        StartCoroutine("MoveToTarget", Mathf.Clamp01(LsLevel[level - 1].gameObject.GetComponent<RectTransform>().anchoredPosition.x/ 2800));
    }
    /// <summary>
    /// Steps roughly once per frame by deltaTime/5, about 0.2 of the range per second, and stops
    /// within 0.1 of the target rather than exactly on it.
    /// </summary>
    IEnumerator MoveToTarget(float value)
    {

         while(true)
        {
            Scroll.horizontalNormalizedPosition = Mathf.MoveTowards(Scroll.horizontalNormalizedPosition, value, Time.deltaTime / 5);
            if (Mathf.Abs(Scroll.horizontalNormalizedPosition - value) < 0.1f)
            {
                StopCoroutine("MoveToTarget");
                yield break;
            }
            yield return new WaitForSeconds(Time.deltaTime);
        }
    }
	// Update is called once per frame
	void Update () {
        // Space re-runs the tween to the current stage.
        if(Input.GetKeyDown(KeyCode.Space))
        {
            MovePlayer(level);
        }
	}


    public void MovePlayer(int _Level)
    {
        Player.transform.DOMove(LsLevel[_Level - 1].gameObject.transform.position, 2).SetEase(Ease.Linear).OnComplete(() => {
            level = _Level;
            SetHideLevel();
            if (level > 4)
                SetScollView();
        });
       
    }
    public void PlayClick()
    {
        SceneManager.LoadScene("Shop");
    }

    public void BackClick()
    {
        SceneManager.LoadScene("MainMenu");
    }
    /// <summary>
    /// Shows icons whose index is below level, e.g. level 3 shows indices 0 to 2 and hides the
    /// rest.
    /// </summary>
    void SetHideLevel()
    {
        for(int i=0;i<LsLevel.Count;i++)
        {
            if(i<level)
            {
                LsLevel[i].gameObject.SetActive(true);
            }    
            else
            {
                 LsLevel[i].gameObject.SetActive(false);
            }    

        }    
    }  
}
