/*
 * Drives one of two bosses, chosen by the boss field, that wakes when the player leaves its
 * trigger while its renderer has no sprite. Boss1 plays an intro and then fires a bullet every two
 * seconds. Boss2 loops through three positions, firing normal bullets and then one special bullet,
 * picked by health, on each visit. Damage counts only once Attack is set at the end of an intro,
 * and on death BossDie clears bullets, raises counters, advances the saved level and loads the Map
 * scene.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.SceneManagement;

public class BossManager : MonoBehaviour
{
    public int levl;
    public enum Boss
    {
        Boss1, Boss2
    }
    /// <summary>
    /// Boss2 position slot, cycling 1, 2, 3: the start point pos, then four units left and 1.5
    /// down, then four units right and 1.5 down.
    /// </summary>
    public int dem;
    public Vector3 pos;
    public Boss boss;
    public int healthboss;
    public int Maxhealthboss;
    public Animator ani;

    bool Attack;
    public GameObject bullet;
    public GameObject Boss2bullet;
    public GameObject Boss2bullet2;
    public GameObject BossDieEffect;
    // Start is called before the first frame update
    void Start()
    {
        dem = 1;
        levl = PlayerPrefs.GetInt("level", 1);
        Attack = false;
        healthboss = Maxhealthboss;
        // Anchor for Boss2's three positions, taken where the boss sits at scene start.
        pos = transform.position;
    }

    // Update is called once per frame
    void Update()
    {
        
    }
    IEnumerator Boss1Attack()
    {
        yield return new WaitForSeconds(1f);
        GetComponent<Animator>().enabled = true;
        ani.Play("Boss1_attack");
        yield return new WaitForSeconds(3);
        ani.Play("Boss1_100");
        Attack = true;
        Player.Instance.haveboss = true;
        // First bullet two seconds after the intro ends, then every two seconds until BossDie
        // cancels it.
        InvokeRepeating("Boss1Bullet", 2f, 2f);
    }
    IEnumerator Boss2Attack()
    {
        if (dem == 1)
        {
            transform.position = pos;
        }
        else if (dem == 2)
        {
            transform.position = pos+ new Vector3(-4f,-1.5f);
        }
        else if (dem == 3)
        {
            transform.position = pos + new Vector3(4f, -1.5f);
        }
        yield return new WaitForSeconds(1f);
        GetComponent<SpriteRenderer>().enabled = true;
        GetComponent<Animator>().enabled = true;
        // At or below half (integer division) picks the 50 clips; unlike Hits, this branch also
        // takes zero and below.
        if (healthboss <= Maxhealthboss / 2)
        {
            ani.Play("Boss2_attack50");
        }
        else
        {
            ani.Play("Boss2_attack");
        }
        yield return new WaitForSeconds(3);
        if (healthboss <= Maxhealthboss / 2)
        {
            ani.Play("Boss2_50");
        }
        else
        {
            ani.Play("Boss2_100");
        }
        Attack = true;
        Player.Instance.haveboss = true;
        // Within the five-second window this fires at two and four seconds, so each visit gets two
        // normal bullets before the special one.
        InvokeRepeating("Boss1Bullet", 2f, 2f);
        yield return new WaitForSeconds(5f);
        CancelInvoke("Boss1Bullet");
        Boss2Bullet();
        yield return new WaitForSeconds(3f);
        if (healthboss <= Maxhealthboss / 2)
        {
            ani.Play("Boss2_attack50");
        }
        else
        {
            ani.Play("Boss2_attack");
        }
        yield return new WaitForSeconds(4f);
        if (dem == 1)
        {
            dem = 2;
        }
        else if (dem == 2)
        {
            dem = 3;
        }
        else if (dem == 3)
        {
            dem = 1;
        }
        // Hides the boss between visits; one visit takes about sixteen seconds (1 + 3 + 5 + 3 + 4)
        // before the next starts at the new slot.
        GetComponent<SpriteRenderer>().enabled = false;
        StartCoroutine(Boss2Attack());
    }
    IEnumerator BossDie()
    {
        GameObject[] dan = GameObject.FindGameObjectsWithTag("danboss");
        for (int i = 0; i < dan.Length; i++)
        {
            Destroy(dan[i]);
        }
        Player.Instance.isPlaying = false;
        CancelInvoke("Boss1Bullet");
        GetComponent<SpriteRenderer>().enabled = false;
        GetComponent<CircleCollider2D>().enabled = false;
        Instantiate(BossDieEffect, transform.position, transform.rotation);
        yield return new WaitForSeconds(0.4f);
        Instantiate(BossDieEffect, transform.position + new Vector3(-0.5f, 0.2f, 0f), transform.rotation);
        yield return new WaitForSeconds(0.4f);
        Instantiate(BossDieEffect, transform.position + new Vector3(0.5f, -0.2f, 0f), transform.rotation);
        yield return new WaitForSeconds(0.4f);
        Instantiate(BossDieEffect, transform.position + new Vector3(0.5f, 0.2f, 0f), transform.rotation);
        yield return new WaitForSeconds(0.4f);
        Instantiate(BossDieEffect, transform.position + new Vector3(-0.5f, -0.2f, 0f), transform.rotation);
        yield return new WaitForSeconds(2f);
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
        // levl was read in Start, so the saved level becomes one past the level this scene was
        // loaded with.
        PlayerPrefs.SetInt("level", levl + 1);
        yield return new WaitForSeconds(1f);
        SceneManager.LoadScene("Map");
    }
    public void Boss1Bullet()
    {
        Instantiate(bullet, transform.position, transform.rotation);
    }
    public void Boss2Bullet()
    {
        if(healthboss<= Maxhealthboss / 2)
        {
            Instantiate(Boss2bullet2, transform.position, transform.rotation);
        }
        else
        {
            Instantiate(Boss2bullet, transform.position, transform.rotation);
        }
    }
    public void OnTriggerEnter2D(Collider2D col)
    {
        // Hits that land before an intro has finished are ignored.
        if (Attack == true)
        {
            if (col.tag == "playerwepon")
            {
                // ID 0 or 4 takes 10, IDs 1 to 3 take 20, and any other ID deals nothing but still
                // plays the hit clip. With Maxhealthboss 100 and ID 2, five hits kill.
                if (Player.Instance.ID == 0 || Player.Instance.ID==4)
                {
                    healthboss -= 10;
                }
                else if(Player.Instance.ID == 1 || Player.Instance.ID == 2 || Player.Instance.ID == 3)
                {
                    healthboss -= 20;
                }
                if (boss == Boss.Boss1)
                {
                    ani.Play("Boss1_hit");
                }
                else if (boss == Boss.Boss2)
                {
                    ani.Play("Boss2_hit");
                }
                if (healthboss <= 0)
                {
                    // Ends the attack coroutine, so Boss2 no longer changes position and no new
                    // visit begins; StopAllCoroutines leaves the bullet timer running, so BossDie
                    // cancels it.
                    StopAllCoroutines();
                    StartCoroutine(BossDie());
                }

            }
            else if (col.tag == "boomerangPlayer")
            {
                healthboss -= 15;
                if (boss == Boss.Boss1)
                {
                    ani.Play("Boss1_hit");
                }
                else if (boss == Boss.Boss2)
                {
                    ani.Play("Boss2_hit");
                }
                if (healthboss <= 0)
                {
                    StopAllCoroutines();
                    StartCoroutine(BossDie());
                }
                
            }

        }

    }
    public void OnTriggerExit2D(Collider2D col)
    {
        if (col.tag == "Player")
        {
            if (boss == Boss.Boss1)
            {
                // Starts only while no sprite is assigned, so once a sprite is set, later exits
                // start no second attack loop.
                if(GetComponent<SpriteRenderer>().sprite == null)
                {
                    StartCoroutine(Boss1Attack());
                }
            }
            else if (boss == Boss.Boss2)
            {
                if (GetComponent<SpriteRenderer>().sprite == null)
                {
                    StartCoroutine(Boss2Attack());
                }

            }
        }
    }
    public void Hits()
    {
        if (healthboss <= Maxhealthboss / 2  && healthboss>0)
        {
            if (boss == Boss.Boss1)
            {
                ani.Play("Boss1_50");
            }
            else if (boss == Boss.Boss2)
            {
                ani.Play("Boss2_50");
            }
        }
        else if (healthboss > Maxhealthboss / 2)
        {
            if (boss == Boss.Boss1)
            {
                ani.Play("Boss1_100");
            }
            else if (boss == Boss.Boss2)
            {
                ani.Play("Boss2_100");
            }
        }
    }
}
