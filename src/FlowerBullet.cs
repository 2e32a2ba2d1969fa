/*
 * Moves a spawned projectile along a two-leg path, then destroys it. Start reads
 * Player.Instance.dem once to pick the sideways offset of the first leg; the path is not updated
 * later.
 */
using DG.Tweening;
using UnityEngine;

public class FlowerBullet : MonoBehaviour
{
    // Start is called before the first frame update
    void Start()
    {
        // Each case moves the object 2 units down over 1 s at linear speed while shifting it
        // sideways: dem 1 by -1, 2 by +1, 3 by 0, 4 by -1.5, 5 by +1.5, 6 by 0.7, 7 by -0.7. Any
        // other value starts no tween, so the object is never destroyed here.
        if (Player.Instance.dem == 1)
        {
            transform.DOMove(transform.position + new Vector3(-1f, -2f, 0f), 1f).SetEase(Ease.Linear).OnComplete(() =>
            {

                // transform.position is read when the first leg completes, so this leg drops 2
                // more units from where that leg ended, over 2 s with the default ease. E.g.
                // spawned at (0, 0) with dem 4: (-1.5, -2) after 1 s, (-1.5, -4) after 3 s.
                transform.DOMove(transform.position + new Vector3(0f, -2f, 0f), 2f).OnComplete(() =>
                {
                    // Destruction waits for both legs to finish.
                    Destroy(gameObject);
                });
            });
        }
        else if (Player.Instance.dem == 2)
        {
            transform.DOMove(transform.position + new Vector3(1f, -2f, 0f), 1f).SetEase(Ease.Linear).OnComplete(() =>
            {
                transform.DOMove(transform.position + new Vector3(0f, -2f, 0f), 2f).OnComplete(() =>
                {
                    Destroy(gameObject);
                });
            });
        }
        else if (Player.Instance.dem == 3)
        {
            transform.DOMove(transform.position + new Vector3(0f, -2f, 0f), 1f).SetEase(Ease.Linear).OnComplete(() =>
            {
                transform.DOMove(transform.position + new Vector3(0f, -2f, 0f), 2f).OnComplete(() =>
                {
                    Destroy(gameObject);
                });
            });
        }
        else if (Player.Instance.dem == 4)
        {
            transform.DOMove(transform.position + new Vector3(-1.5f, -2f, 0f), 1f).SetEase(Ease.Linear).OnComplete(() =>
            {
                transform.DOMove(transform.position + new Vector3(0, -2f, 0f), 2f).OnComplete(() =>
                {
                    Destroy(gameObject);
                });
            });
        }
        else if (Player.Instance.dem == 5)
        {
            transform.DOMove(transform.position + new Vector3(1.5f, -2f, 0f), 1f).SetEase(Ease.Linear).OnComplete(() =>
            {
                transform.DOMove(transform.position + new Vector3(0f, -2f, 0f), 2f).OnComplete(() =>
                {
                    Destroy(gameObject);
                });
            });
        }

        else if (Player.Instance.dem == 6)
        {
            transform.DOMove(transform.position + new Vector3(0.7f, -2f, 0f), 1f).SetEase(Ease.Linear).OnComplete(() =>
            {

                transform.DOMove(transform.position + new Vector3(0f, -2f, 0f), 2f).OnComplete(() =>
                {
                    Destroy(gameObject);
                });
            });
        }

        else if (Player.Instance.dem == 7)
        {
            transform.DOMove(transform.position + new Vector3(-0.7f, -2f, 0f), 1f).SetEase(Ease.Linear).OnComplete(() =>
            {
                transform.DOMove(transform.position + new Vector3(0f, -2f, 0f), 2f).OnComplete(() =>
                {
                    Destroy(gameObject);
                });
            });
        }

    }

    // Update is called once per frame
    void Update()
    {
        
    }
}
