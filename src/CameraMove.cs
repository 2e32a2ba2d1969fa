/*
 * Moves the camera. It picks a background colour from the saved level, then each physics step
 * eases toward a point two units ahead of the player. It only ever moves right and never past Max,
 * and on levels other than 8 it also tracks height from the player's last ground height.
 */
using UnityEngine;

public class CameraMove : MonoBehaviour
{
    /// <summary>
    /// Lower limit for the target height; it is static, so all instances share it.
    /// </summary>
    public static float MinValue;
    public GameObject player;
    public float speed;

    public int lve;
    public float Max;
    Vector3 oldPos;
    Vector3 Newpost;

    public Color sang;
    public Color toi;
    public Color lv6;
    public Color lv7;

    private void Start()
    {
        lve = PlayerPrefs.GetInt("level",1);
        if (lve == 1 || lve == 2 || lve == 3 || lve == 9 || lve == 10 || lve == 14 || lve == 13)
        {
            GetComponent<Camera>().backgroundColor = sang;
        }
        else if (lve == 4 || lve == 5 || lve == 8 || lve == 11 || lve == 12 || lve == 15 || lve == 16)
        {
            GetComponent<Camera>().backgroundColor = toi;
        }
        else if (lve == 6)
        {
            GetComponent<Camera>().backgroundColor = lv6;
        }
        else if (lve == 7)
        {
            GetComponent<Camera>().backgroundColor = lv7;
        }
    }

    void FixedUpdate()
    {
        if (lve == 8)
        {
            Newpost = Vector3.Lerp(transform.position, new Vector3(player.transform.position.x + 2f, transform.position.y, transform.position.z), speed * Time.deltaTime);
            if (Newpost.x > transform.position.x && Newpost.x < Max)
            {
                transform.position = new Vector3(Newpost.x, Newpost.y, transform.position.z);
            }
        }
        else
        {
            if (Player.Instance._isGround)
            {
                oldPos = Player.Instance.transform.position + new Vector3(0, 4, 0);
            }
            // A camera more than 2.25 above the player marks a fall, so the ground reference is
            // reset here as well.
            if (transform.position.y - Player.Instance.transform.position.y > 2.25f)
            {
                oldPos = Player.Instance.transform.position + new Vector3(0, 4, 0);
            }
            if (player.transform.position.y > oldPos.y)
            {
                Newpost = Player.Instance.transform.position + new Vector3(2, 0, -10);
            }
            else
            {
                // The target sits 0.64 above the ground reference: grounded at y 1 gives oldPos.y
                // 5 and a target y of 1.64. A player above oldPos.y is instead followed directly.
                Newpost.y = oldPos.y - 3.36f;
                if (Newpost.y < MinValue)
                {
                    Newpost.y = MinValue;
                }
                Newpost.x = Player.Instance.transform.position.x + 2f;
                Newpost.z = -10;
            }
            Newpost.x = Newpost.x > Max ? Max : Newpost.x;

            // Only a target to the right moves the camera, so height changes also wait until the
            // player advances. The factor Time.deltaTime * 5 closes a fixed share of the gap each
            // step.
            if (Newpost.x > transform.position.x)
            {
                transform.position = Vector3.Lerp(transform.position, Newpost, Time.deltaTime * 5);
            }
        }
    }
}
