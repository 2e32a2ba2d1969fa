/*
 * Runs a three-flower boss in which one flower at a time, chosen by id, goes through an
 * eleven-second attack cycle before the turn passes to the next. Start wires each child's
 * BossFlowerChild.OnFight back to OnFight, so a hit on any flower lowers one shared health pool
 * and starts a flash on the shared material. BossFlowerAttack restarts itself at the end of each
 * cycle and is stopped by StopAllCoroutines when health runs out. BossDieFlow then plays
 * explosions, raises counters, advances the saved level and loads the Map scene.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.SceneManagement;
public class BossFlower : MonoBehaviour
{
    public delegate void FireDelegate();

    /// <summary>
    /// S1 is the flash shader and S2 the normal one; DoimauGameObj switches between them.
    /// </summary>
    public Shader S1;
    public Shader S2;

    public Color Red;

    public FireDelegate Fire;

    public Animator Flower1;
    public Animator Flower2;
    public Animator Flower3;
    public GameObject Flower1s;
    public GameObject Flower2s;
    public GameObject Flower3s;

    /// <summary>
    /// Index of the flower taking its turn, cycling 0, 1, 2; it picks both the FlowerN animator and
    /// transform.GetChild(id).
    /// </summary>
    public int id;
    public int healthbossflow;
    public int Maxhealthbossflow;
    public GameObject BossDieEffect;
    public int leve;
    public Material material;
    bool active;
    // Start is called before the first frame update
    void Start()
    {
        // sharedMaterial is the material asset itself, so swapping its shader changes every
        // renderer that uses it, not just child 0.
        material = transform.GetChild(0).GetComponent<SpriteRenderer>().sharedMaterial;

        leve = PlayerPrefs.GetInt("level", 1);
        healthbossflow = Maxhealthbossflow;
        id = 0;
        material.shader = S2;
        // Every direct child must carry a BossFlowerChild, or GetComponent returns null and the
        // assignment throws.
        foreach (Transform item in transform)
        {
            item.GetComponent<BossFlowerChild>().OnFight = delegate ()
            {
                OnFight();
            };
        }
    }

    public void OnTriggerEnter2D(Collider2D collision)
    {
        // Only the first entry starts the attack loop, so a second one cannot run beside it.
        if (collision.tag == "Active" && !active)
        {
            active = true;
            StartCoroutine(BossFlowerAttack());
        }
    }
   
    void ABCD(int x,string s)
    {

    }
    void OnFight()
    {
        StartCoroutine(DoimauGameObj());
        // A flat 10 per hit, whichever weapon the child saw.
        healthbossflow -= 10;
        if ((healthbossflow <= Maxhealthbossflow / 2) && (healthbossflow > 0))
        {

        }
        else if (healthbossflow <= 0)
        {
            // This ends the attack loop and any running flash together before the death sequence
            // starts, and puts the normal look back on the shared material.
            StopAllCoroutines();
            material.shader = S2;
            StartCoroutine(BossDieFlow());
        }
    }
    IEnumerator DoimauGameObj()
    {
        // Five steps 0.1 seconds apart: steps one, three and five set S1 with a white tint, steps
        // two and four set S2, and the sixth pass restores S2 and ends, so a flash lasts about
        // half a second. Overlapping hits run flashes side by side, each ending on S2.
        bool check=false;
        int count = 5;
        while (true)
        {
            if (count<=0)
            {
                material.shader = S2;
                yield break;
            }
            if (check)
            {
                material.shader = S2;
            }
            else
            {
                material.shader = S1;
                material.color = Color.white;
            }
            check = !check;
            count -= 1;
            yield return new WaitForSeconds(0.1f);
        }
    }
    IEnumerator BossDieFlow()
    {
        Player.Instance.isPlaying = false;
        // Only the flower whose turn it was has its bullet timer cancelled here.
        transform.GetChild(id).GetComponent<BossFlowerChild>().Die();
        Flower1s.SetActive(false);
        Flower2s.SetActive(false);
        Flower3s.SetActive(false);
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
        // leve was read in Start, so the saved level becomes one past the level this scene was
        // loaded with.
        PlayerPrefs.SetInt("level", leve + 1);
        yield return new WaitForSeconds(1f);
        SceneManager.LoadScene("Map");
    }

    IEnumerator BossFlowerAttack()
    {
        // Each step picks the animator by id and the clip by health band: above half of
        // Maxhealthbossflow the full-health clips play, from half down to 1 the 50 clips, and at
        // zero or below none plays. With a maximum of 100, health 60 plays BossFlower_100 and
        // health 50 plays BossFlower_50.
        if (id == 0)
        {
            if (healthbossflow <= Maxhealthbossflow && healthbossflow > (Maxhealthbossflow / 2))
            {
                Flower1.Play("BossFlower_100");
            }
            else if (healthbossflow <= (Maxhealthbossflow / 2) && healthbossflow > 0)
            {
                Flower1.Play("BossFlower_50");
            }
        }
        else if (id == 1)
        {
            if (healthbossflow <= Maxhealthbossflow && healthbossflow > (Maxhealthbossflow / 2))
            {
                Flower2.Play("BossFlower_100");
            }
            else if (healthbossflow <= (Maxhealthbossflow / 2) && healthbossflow > 0)
            {
                Flower2.Play("BossFlower_50");
            }
        }
        else if (id == 2)
        {
            if (healthbossflow <= Maxhealthbossflow && healthbossflow > (Maxhealthbossflow / 2))
            {
                Flower3.Play("BossFlower_100");
            }
            else if (healthbossflow <= (Maxhealthbossflow / 2) && healthbossflow > 0)
            {
                Flower3.Play("BossFlower_50");
            }
        }
        // Three seconds in the idle clip before the attack clip.
        yield return new WaitForSeconds(3f);
        if (id == 0)
        {
            // The flower's collider is on only from the attack clip until the close clip, about
            // six seconds of each cycle.
            Flower1s.GetComponent<CircleCollider2D>().enabled = true;
            if (healthbossflow <= Maxhealthbossflow && healthbossflow > (Maxhealthbossflow / 2))
            {
                Flower1.Play("BossFlower100_attack");
            }
            else if (healthbossflow <= (Maxhealthbossflow / 2) && healthbossflow > 0)
            {
                Flower1.Play("BossFlower50_attack");
            }

        }
        else if (id == 1)
        {
            Flower2s.GetComponent<CircleCollider2D>().enabled = true;
            if (healthbossflow <= Maxhealthbossflow && healthbossflow > (Maxhealthbossflow / 2))
            {
                Flower2.Play("BossFlower100_attack");
            }
            else if (healthbossflow <= (Maxhealthbossflow / 2) && healthbossflow > 0)
            {
                Flower2.Play("BossFlower50_attack");
            }
        }
        else if (id == 2)
        {
            Flower3s.GetComponent<CircleCollider2D>().enabled = true;
            if (healthbossflow <= Maxhealthbossflow && healthbossflow > (Maxhealthbossflow / 2))
            {
                Flower3.Play("BossFlower100_attack");
            }
            else if (healthbossflow <= (Maxhealthbossflow / 2) && healthbossflow > 0)
            {
                Flower3.Play("BossFlower50_attack");
            }
        }
        yield return new WaitForSeconds(1f);
        if (id == 0)
        {
            if (healthbossflow <= Maxhealthbossflow && healthbossflow > (Maxhealthbossflow / 2))
            {
                Flower1.Play("BossFlowerOpen");
            }
            else if (healthbossflow <= (Maxhealthbossflow / 2) && healthbossflow > 0)
            {
                Flower1.Play("BossFlowerOpen50");
            }

        }
        else if (id == 1)
        {
            if (healthbossflow <= Maxhealthbossflow && healthbossflow > (Maxhealthbossflow / 2))
            {
                Flower2.Play("BossFlowerOpen");
            }
            else if (healthbossflow <= (Maxhealthbossflow / 2) && healthbossflow > 0)
            {
                Flower2.Play("BossFlowerOpen50");
            }
        }
        else if (id == 2)
        {
            if (healthbossflow <= Maxhealthbossflow && healthbossflow > (Maxhealthbossflow / 2))
            {
                Flower3.Play("BossFlowerOpen");
            }
            else if (healthbossflow <= (Maxhealthbossflow / 2) && healthbossflow > 0)
            {
                Flower3.Play("BossFlowerOpen50");
            }
        }

        // Starts the child's bullet timer during the open clip; BossFlowerChild.Bullet cancels it
        // after its volley.
        transform.GetChild(id).GetComponent<BossFlowerChild>().Fire();
        yield return new WaitForSeconds(5f);
        if (id == 0)
        {
            Flower1s.GetComponent<CircleCollider2D>().enabled = false;
            if (healthbossflow <= Maxhealthbossflow && healthbossflow > (Maxhealthbossflow / 2))
            {
                Flower1.Play("BossFlowerClose");
            }
            else if (healthbossflow <= (Maxhealthbossflow / 2) && healthbossflow > 0)
            {
                Flower1.Play("BossFlowerClose50");
            }

        }
        else if (id == 1)
        {
            Flower2s.GetComponent<CircleCollider2D>().enabled = false;
            if (healthbossflow <= Maxhealthbossflow && healthbossflow > (Maxhealthbossflow / 2))
            {
                Flower2.Play("BossFlowerClose");
            }
            else if (healthbossflow <= (Maxhealthbossflow / 2) && healthbossflow > 0)
            {
                Flower2.Play("BossFlowerClose50");
            }
        }
        else if (id == 2)
        {
            Flower3s.GetComponent<CircleCollider2D>().enabled = false;
            if (healthbossflow <= Maxhealthbossflow && healthbossflow > (Maxhealthbossflow / 2))
            {
                Flower3.Play("BossFlowerClose");
            }
            else if (healthbossflow <= (Maxhealthbossflow / 2) && healthbossflow > 0)
            {
                Flower3.Play("BossFlowerClose50");
            }
        }
        yield return new WaitForSeconds(1f);
        if (id == 0)
        {

            if (healthbossflow <= Maxhealthbossflow && healthbossflow > (Maxhealthbossflow / 2))
            {
                Flower1.Play("BossFlower_100");
            }
            else if (healthbossflow <= (Maxhealthbossflow / 2) && healthbossflow > 0)
            {
                Flower1.Play("BossFlower_50");
            }
        }
        else if (id == 1)
        {

            if (healthbossflow <= Maxhealthbossflow && healthbossflow > (Maxhealthbossflow / 2))
            {
                Flower2.Play("BossFlower_100");
            }
            else if (healthbossflow <= (Maxhealthbossflow / 2) && healthbossflow > 0)
            {
                Flower2.Play("BossFlower_50");
            }
        }
        else if (id == 2)
        {

            if (healthbossflow <= Maxhealthbossflow && healthbossflow > (Maxhealthbossflow / 2))
            {
                Flower3.Play("BossFlower_100");
            }
            else if (healthbossflow <= (Maxhealthbossflow / 2) && healthbossflow > 0)
            {
                Flower3.Play("BossFlower_50");
            }
        }
        yield return new WaitForSeconds(1f);
        // Moves the turn from 0 to 1, 1 to 2 and 2 back to 0; an id outside 0 to 2 would stay as
        // it is and no flower would animate.
        if (id == 0)
        {
            id = 1;
        }
        else if (id == 1)
        {
            id = 2;
        }
        else if (id == 2)
        {
            id = 0;
        }
        // Starts a fresh instance for the next turn while this one ends, so one attack coroutine
        // runs at a time and the StopAllCoroutines in OnFight catches whichever is current.
        StartCoroutine(BossFlowerAttack());
    }
}
