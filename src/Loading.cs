/*
 * Starts loading the scene named by NameScene asynchronously at low background priority. The
 * Slider on this object is set once to the initial progress, then the coroutine waits one fixed
 * step and ends.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

public class Loading : MonoBehaviour
{
    public static string NameScene = "GameScene";
    static AsyncOperation load;
    // Start is called before the first frame update
    void Start()
    {
        Application.backgroundLoadingPriority = ThreadPriority.Low;
        StartCoroutine(Scene());
    }

    public IEnumerator Scene()
    {
        load = SceneManager.LoadSceneAsync(NameScene);
        GetComponent<Slider>().value = load.progress;
        yield return new WaitForSeconds(Time.fixedDeltaTime);
    }
}
