/*
 * Gives the player ten seconds of protection from the moment this object starts, raising
 * Player.Instance.IsProtect and Tien and lowering both when the wait ends. While Tien is set,
 * Update moves the object toward a point one unit above and one unit to the side of the player,
 * mirrored to the player's facing. Once Tien is false it drifts upward at 5 units per second.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class ItemsScript : MonoBehaviour
{

    public enum Item
    {
        itemprotect
    }
    public Item item;
    Transform Playertrans;
    public Vector2 _scaleLeft = new Vector2(-1, 1), _scaleRight = new Vector2(1, 1);

    private void Start()
    {

        StartCoroutine(Protect());
        Playertrans = GameObject.Find("Player").transform;
    }
    IEnumerator Protect()
    {

        Player.Instance.IsProtect = true;
        Player.Instance.Tien = true;
        yield return new WaitForSeconds(10);
        Player.Instance.IsProtect = false;
        Player.Instance.Tien = false;

    }

    private void Update()
    {
        Playertrans = GameObject.Find("Player").transform;
        if (Player.Instance.Tien)
        {

            if (Player.Instance._velocity.x >= 0)
            {
                transform.localScale = _scaleRight;
                // A horizontal speed of zero or more counts as facing right, so the object heads
                // for offset (-1, 1) at 10 units per second.
                transform.position = Vector2.MoveTowards(transform.position, Playertrans.position + new Vector3(-1, 1, 0), Time.deltaTime * 10);
            }
            else if (Player.Instance._velocity.x < -0.01f)
            {
                // Speeds between -0.01 and 0 match neither branch, leaving the object where it is
                // that frame.
                transform.localScale = _scaleLeft;
                transform.position = Vector2.MoveTowards(transform.position, Playertrans.position + new Vector3(1, 1, 0), Time.deltaTime * 10);
            }

        }
        else
        {
            transform.Translate(Vector3.up * Time.deltaTime * 5f);
        }

    }
}
