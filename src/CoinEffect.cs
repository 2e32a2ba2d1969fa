/*
 * Hides this coin effect by handing its object to Recycle.
 */
using UnityEngine;

public class CoinEffect : MonoBehaviour
{



    public void Hide()
    {
        gameObject.Recycle();
    }
}
