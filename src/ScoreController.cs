using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// The score popup that DataController spawns. It shows the points and goes back to the pool after
/// a second.
/// </summary>
public class ScoreController : MonoBehaviour
{
    public void Init(int score)
    {
        GetComponentInChildren<Text>().text = score.ToString();
        Invoke("Hide", 1f);
    }

    void Hide()
    {
        gameObject.Recycle();
    }
}
