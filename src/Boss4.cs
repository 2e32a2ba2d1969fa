/*
 * Runs a boss that stays hidden until an object tagged "Active" touches it, then plays an intro,
 * sweeps left and right along a tweened path and fires a bullet every second. OnTriggerEnter2D
 * handles both activation and damage. Boss4Attack starts the path and the fire timer, and BossFire
 * cycles through the bullet list using the ban counter. When health reaches zero, BossDie hides
 * the boss, plays a chain of explosions, raises kill counters in PlayerPrefs and shows the victory
 * panel.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using DG.Tweening;
public class Boss4 : MonoBehaviour
{
    
    public int healthboss4;
    public int Maxhealthboss4;
    public Animator ani;
    public GameObject BossDieEffect;
    public List<GameObject> BossBullet;
    public Sprite hit;
    public bool active;
    public int ban;
    public Vector3[] WayPoints;
    public float Duration;
    // Start is called before the first frame update
    void Start()
    {
        ban = 1;
        active = false;
        healthboss4 = Maxhealthboss4;
    }

    IEnumerator Boss4Attack()
    {
        GetComponent<SpriteRenderer>().enabled = true;
        Player.Instance.haveboss = true;
        ani.Play("boss4_attack");
        yield return new WaitForSeconds(3);
        ani.Play("boss4_100");
        RavenFly();
        // BossFire fires at once and then every second. StopAllCoroutines does not cancel this
        // repeat, so BossDie cancels it.
        InvokeRepeating("BossFire", 0f, 1f);
    }
    public void BossFire()
    {
        // With ban starting at 1, calls one to four spawn BossBullet[0] while ban climbs to 5, and
        // the fifth call spawns BossBullet[1] and resets it, so every fifth shot uses the second
        // prefab. The list needs at least two entries, and a ban above 5 would fire nothing.
        if (ban < 5)
        {
            ban++;
            Instantiate(BossBullet[0], transform.position, transform.rotation);
        }
        else if (ban == 5)
        {
            ban = 1;
            Instantiate(BossBullet[1], transform.position, transform.rotation);
        }
    }
    public void RavenFly()
    {
        // Seven points one unit apart, running six units left from the current position.
        WayPoints = new Vector3[7];
        WayPoints[0] = transform.position;
        WayPoints[1] = transform.position + new Vector3(-1, 0f, 0f);
        WayPoints[2] = transform.position + new Vector3(-2, 0f, 0f);
        WayPoints[3] = transform.position + new Vector3(-3, 0f, 0f);
        WayPoints[4] = transform.position + new Vector3(-4, 0f, 0f);
        WayPoints[5] = transform.position + new Vector3(-5, 0f, 0f);
        WayPoints[6] = transform.position + new Vector3(-6, 0f, 0f);
        Duration = 4;
        StartPath();
    }

    private void StartPath()
    {
        // Linear ease and an endless yoyo loop give a constant-speed sweep that takes Duration
        // seconds each way; 10 and white are the path resolution and gizmo colour.
        transform.DOLocalPath(WayPoints, Duration, PathType.CatmullRom, PathMode.TopDown2D, 10, Color.white).SetEase(Ease.Linear).SetLoops(-1, LoopType.Yoyo);
    }
    public void OnTriggerEnter2D(Collider2D collision)
    {
        if (collision.tag == "Active")
        {
            // A second Boss4Attack would start a second path tween and a second fire timer.
            if (!active)
            {
                active = true;
                StartCoroutine("Boss4Attack");
            }
        }
        else if (collision.tag == "playerwepon")
        {
                // Every hit takes 10, so a Maxhealthboss4 of 100 falls after ten hits.
                healthboss4 -= 10;
                ani.Play("boss4_hit");
                if (healthboss4 <= 0)
                {
                    // Stops Boss4Attack if it is still in its three-second intro, so the fire
                    // timer never starts after death; BossDie then turns off the collider, which
                    // ends further hits.
                    StopAllCoroutines();
                    StartCoroutine(BossDie());
                }
        }
        else if (collision.tag == "boomerangPlayer")
        {
            healthboss4-=10;
            ani.Play("boss4_hit");
            if (healthboss4 <= 0)
            {
                StopAllCoroutines();
                StartCoroutine(BossDie());
            }
        }
    }  
    public void Hits()
    {
        // Integer division: with Maxhealthboss4 of 101 the threshold is 50, so 51 still plays the
        // full-health clip. At zero or below neither clip plays.
        if (healthboss4 <= Maxhealthboss4/2 && healthboss4>0)
        {
            ani.Play("boss4_50");
        }
        else if (healthboss4 > Maxhealthboss4/2)
        {
            ani.Play("boss4_100");          
        }
    }
    IEnumerator BossDie()
    {
        CancelInvoke("BossFire");
        Player.Instance.isPlaying = false;
        GetComponent<SpriteRenderer>().enabled = false;
        GetComponent<CircleCollider2D>().enabled = false;
        Instantiate(BossDieEffect, transform.position, transform.rotation);
        yield return new WaitForSeconds(0.4f);
        Instantiate(BossDieEffect, transform.position + new Vector3(-0.5f,0.2f,0f), transform.rotation);
        yield return new WaitForSeconds(0.4f);
        Instantiate(BossDieEffect, transform.position + new Vector3(0.5f, -0.2f, 0f), transform.rotation);
        yield return new WaitForSeconds(0.4f);
        Instantiate(BossDieEffect, transform.position + new Vector3(0.5f, 0.2f, 0f), transform.rotation);
        yield return new WaitForSeconds(0.4f);
        Instantiate(BossDieEffect, transform.position + new Vector3(-0.5f, -0.2f, 0f), transform.rotation);
        yield return new WaitForSeconds(0.4f);
        // Only one weapon counter rises, and haveWepon wins over haveBoomerang; ID values 1 to 3
        // each raise one counter, and other values raise none.
        if (Player.Instance.haveWepon)
        {
            PlayerPrefs.SetInt("NumRiu", PlayerPrefs.GetInt("NumRiu") + 1);
        }
        else if (Player.Instance.haveBoomerang)
        {
            PlayerPrefs.SetInt("NumBoomerang", PlayerPrefs.GetInt("NumBoomerang") + 1);
        }
        if (Player.Instance.ID == 1)
        {
            PlayerPrefs.SetInt("NumKLThuong", PlayerPrefs.GetInt("NumKLThuong") + 1);
        }
        else if (Player.Instance.ID == 2)
        {
            PlayerPrefs.SetInt("NumKlLua", PlayerPrefs.GetInt("NumKlLua") + 1);
        }
        else if (Player.Instance.ID == 3)
        {
            PlayerPrefs.SetInt("NumKLCat", PlayerPrefs.GetInt("NumKLCat") + 1);
        }
        Player.Instance.isPlaying = false;
        PlayerPrefs.SetInt("score", MenuController.Instance.score);
        yield return new WaitForSeconds(1f);
        GameController.Instance.victory.SetActive(true);
    }
}
