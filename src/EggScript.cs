/*
 * Egg object that tracks contact on four sides by casting short rays from marker children, and
 * reacts to triggers. Weapon hits first crack it, then swap it for the item prefab; a boomerang,
 * the ground or a cat tag swap it at once. Touching the player while something on LayerCheckEgg is
 * at one side launches it under gravity. With no sprite it stays hidden until the player leaves
 * its trigger moving upward.
 */
using System.Collections.Generic;
using UnityEngine;

public class EggScript : MonoBehaviour
{
    /// <summary>
    /// Refreshed every frame by checkCollision; each is true when any ray on that side hits
    /// LayerCheckEgg within rayDistance.
    /// </summary>
    public bool collisionUp, collisionDown, collisionLeft, collisionRight;
    public bool showRays;
    public float rayDistance;
    /// <summary>
    /// Holds the last raycast result; reset at each collision pass.
    /// </summary>
    public RaycastHit2D TileHit;
    public List<GameObject> rayPoints;
    public List<Ray2D> rays, raysUp, raysDown, raysLeft, raysRight;
    public GameObject item;
    public Sprite BreakEgg,Egg;
    public LayerMask LayerCheckEgg;
    public int loaitrung;
    void Start()
    {
        // The list must exist before getRays fills it, and Update reads it every frame.
        rayPoints = new List<GameObject>();

        getRays();


    }

    void Update()
    {
        checkCollision();
        if (showRays)
        {
            drawRaycast();
        }
    }

    void checkCollision()
    {
        // Rays are rebuilt every pass from the current marker positions, so they follow the egg as
        // it moves.
        List<Ray2D> raysUp = new List<Ray2D>();
        List<Ray2D> raysDown = new List<Ray2D>();
        List<Ray2D> raysleft = new List<Ray2D>();
        List<Ray2D> raysright = new List<Ray2D>();
        TileHit = new RaycastHit2D();
        for (int i = 0; i < rayPoints.Count; i++)
        {
            // A marker is classed only by its exact name; markers with any other name cast no ray.
            if (rayPoints[i].gameObject.name == "up")
            {
                raysUp.Add(new Ray2D(new Vector2(rayPoints[i].gameObject.transform.position.x, rayPoints[i].gameObject.transform.position.y), Vector2.up));
            }
            if (rayPoints[i].gameObject.name == "down")
            {
                raysDown.Add(new Ray2D(new Vector2(rayPoints[i].gameObject.transform.position.x, rayPoints[i].gameObject.transform.position.y), -Vector2.up));
            }
            if (rayPoints[i].gameObject.name == "left")
            {
                raysleft.Add(new Ray2D(new Vector2(rayPoints[i].gameObject.transform.position.x, rayPoints[i].gameObject.transform.position.y), -Vector2.right));
            }
            if (rayPoints[i].gameObject.name == "right")
            {
                raysright.Add(new Ray2D(new Vector2(rayPoints[i].gameObject.transform.position.x, rayPoints[i].gameObject.transform.position.y), Vector2.right));
            }

        }
        // A side with no markers yields false.
        collisionDown = checkCollision(raysDown);
        collisionUp = checkCollision(raysUp);
        collisionLeft = checkCollision(raysleft);
        collisionRight = checkCollision(raysright);

    }



    bool checkCollision(List<Ray2D> rayList)
    {
        for (int i = 0; i < rayList.Count; i++)
        {
            // The 0.001 margin lets a surface exactly at rayDistance still count, e.g. 0.1 casts
            // to 0.101.
            TileHit = Physics2D.Raycast(rayList[i].origin, rayList[i].direction, rayDistance + 0.001f, LayerCheckEgg);
            if (TileHit.collider != null)
            {
                // Stops at the first hit, so TileHit keeps that hit.
                return true;
            }
        }

        return false;
    }

    /// <summary>
    /// Editor aid: lines show the nominal rayDistance, without the cast's margin.
    /// </summary>
    void drawRaycast()
    {
        for (int i = 0; i < rayPoints.Count; i++)
        {
            if (rayPoints[i].gameObject.name == "up")
            {
                Debug.DrawLine(rayPoints[i].gameObject.transform.position, new Vector3(rayPoints[i].gameObject.transform.position.x, rayPoints[i].gameObject.transform.position.y + rayDistance, rayPoints[i].gameObject.transform.position.z), Color.red);
            }
            if (rayPoints[i].gameObject.name == "down")
            {
                Debug.DrawLine(rayPoints[i].gameObject.transform.position, new Vector3(rayPoints[i].gameObject.transform.position.x, rayPoints[i].gameObject.transform.position.y - rayDistance, rayPoints[i].gameObject.transform.position.z), Color.red);
            }
            if (rayPoints[i].gameObject.name == "left")
            {
                Debug.DrawLine(rayPoints[i].gameObject.transform.position, new Vector3(rayPoints[i].gameObject.transform.position.x - rayDistance, rayPoints[i].gameObject.transform.position.y, rayPoints[i].gameObject.transform.position.z), Color.red);
            }
            if (rayPoints[i].gameObject.name == "right")
            {
                Debug.DrawLine(rayPoints[i].gameObject.transform.position, new Vector3(rayPoints[i].gameObject.transform.position.x + rayDistance, rayPoints[i].gameObject.transform.position.y, rayPoints[i].gameObject.transform.position.z), Color.red);
            }

        }
    }



    void getRays()
    {
        List<GameObject> children = gameObject.GetChildren();
        List<GameObject> RayPoints = new List<GameObject>();
        for (int j = 0; j < children.Count; j++)
        {
            // If several children are named RayCasting, the last one's markers win; with none,
            // rayPoints stays empty and every flag is false.
            if (children[j].name == "RayCasting")
            {
                RayPoints = children[j].GetChildren();
            }
        }

        for (int i = 0; i < RayPoints.Count; i++)
        {
            rayPoints.Add(RayPoints[i]);
        }

    }
    public void OnTriggerEnter2D(Collider2D col)
    {
        // A sprite marks the visible egg; a null sprite marks the hidden state handled below.
        if (this.GetComponent<SpriteRenderer>().sprite != null)
        {

            if (col.tag == "playerwepon")
            {

                // First weapon hit shows the cracked sprite; a hit on the cracked egg spawns the
                // item and destroys the egg.
                if (this.GetComponent<SpriteRenderer>().sprite != BreakEgg)
                {
                    this.GetComponent<SpriteRenderer>().sprite = BreakEgg;
                }
                else if (this.GetComponent<SpriteRenderer>().sprite == BreakEgg)
                {
                    Instantiate(item, this.transform.position, this.transform.rotation);
                    Destroy(gameObject);
                }

                // Runs after either outcome above: unless the player's ID is 3, one weapon is
                // deducted and the projectile destroyed.
                if (Player.Instance.ID != 3)
                {
                    Player.Instance.NumWepon--;
                    Destroy(col.gameObject);

                }
            }

            if (col.tag == "boomerangPlayer")
            {

                // A boomerang skips the cracked stage.
                Instantiate(item, this.transform.position, this.transform.rotation);
                Destroy(gameObject);
            }

            if (col.tag == "Player")
            {
                // Flags are refreshed here so the launch uses contact at this moment rather than
                // from the last Update.
                checkCollision();
                if (collisionLeft)
                {
                    print("trai");
                    // Force is added only while gravityScale is still 0, so it applies once;
                    // setting it to 3 afterwards stops later touches from pushing again. Contact
                    // on the left pushes right and up with (200, 400); left is checked first and
                    // wins when both sides touch.
                    if (this.GetComponent<Rigidbody2D>().gravityScale == 0)
                    {
                        this.GetComponent<Rigidbody2D>().AddForce(new Vector2(200, 400));
                    }
                    this.GetComponent<Rigidbody2D>().gravityScale = 3;
                }
                else if (collisionRight)
                {
                    print("phai");
                    if (this.GetComponent<Rigidbody2D>().gravityScale == 0)
                    {
                        this.GetComponent<Rigidbody2D>().AddForce(new Vector2(-200, 400));
                    }
                    this.GetComponent<Rigidbody2D>().gravityScale = 3;
                }
            }

            if (col.tag == "Ground" || col.tag == "cat")
            {
                print("vacham");
                // The item appears 0.15 units above the egg's position.
                Instantiate(item, this.transform.position + new Vector3(0, 0.15f, 0), this.transform.rotation);
                Destroy(gameObject);
            }
        }
        else if (this.GetComponent<SpriteRenderer>().sprite == null)
        {
            if (col.tag == "playerwepon")
            {
                // Here the count drops for every ID, while the projectile is destroyed only when
                // ID is not 3.
                Player.Instance.NumWepon--;
                if (Player.Instance.ID != 3)
                {
                    Destroy(col.gameObject);
                }
            }
        }
    }

    public void OnTriggerExit2D(Collider2D collision)
    {
        if (Player.Instance.Rigd != null)
        {
            if (collision.tag == "Player")
            {
                // A hidden egg is revealed when the player leaves its trigger while moving upward.
                if ((Player.Instance.Rigd.velocity.y > 0 && this.GetComponent<SpriteRenderer>().sprite == null))
                {
                    this.GetComponent<SpriteRenderer>().sprite = Egg;
                }
            }
        }
    }


}

static class ExtensionMethods
    {

        /// <summary>
        /// Direct children only, in transform order, as a fresh list each call.
        /// </summary>
        public static List<GameObject> GetChildren(this GameObject go)
        {
            List<GameObject> children = new List<GameObject>();
            foreach (Transform child in go.transform)
            {
                children.Add(child.gameObject);
            }
            return children;
        }
    }
