/*
 * Passes weapon and boomerang hits on this flower to the OnFight delegate its parent assigns, and
 * fires timed bullet volleys counted on Player.Instance.dem.
 */
using UnityEngine;

public class BossFlowerChild : MonoBehaviour
{
    public delegate void OnFightDelegate();
    public OnFightDelegate OnFight;

    public int healthboss;
    public int Maxhealthboss;

    bool Attack;
    public GameObject Bossbullet;
    public GameObject parent;
    // Start is called before the first frame update
    void Start()
    {
        
    }

    private void OnTriggerEnter2D(Collider2D coll)
    {
        if (coll.tag == "playerwepon")
        {
            if (OnFight != null)
            {
                OnFight();
            }

        }
        else if (coll.tag == "boomerangPlayer")
        {
            if (OnFight != null)
            {
                OnFight();
            }
        }
    }

    public void Fire()
    {
        InvokeRepeating("Bullet", 1f, 0.2f);
    }
    public void Die()
    {
        CancelInvoke("Bullet");
    }
    public void Bullet()
    {
        // From dem 0, seven bullets spawn at 1.0 to 2.2 seconds, and the call at 2.4 resets dem
        // and cancels the timer. The counter lives on Player, so all its users share it.
        if (Player.Instance.dem < 7)
        {
            Player.Instance.dem += 1;
            Instantiate(Bossbullet, transform.position, transform.rotation);
        }
        else
        {
            CancelInvoke("Bullet");
            Player.Instance.dem = 0;

        }
    }
}
