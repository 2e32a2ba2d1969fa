/*
 * Activates the assigned quainguoc object when a collider tagged Player enters this trigger.
 */
using UnityEngine;

public class hoanguoc : MonoBehaviour 
{
	public GameObject quainguoc;
    
    public void OnTriggerEnter2D(Collider2D col)
    {
        if (col.tag == "Player")
        {
			print ("dfsdaf");
			quainguoc.SetActive (true);
        }
    }
}
