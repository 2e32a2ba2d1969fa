/*
 * Puts every MeshRenderer below this object onto the sorting layer named by SortLayerName at
 * start, and exposes calls that play an animator state and clear a player flag.
 */
using UnityEngine;

public class ChangeSortLayer : MonoBehaviour
{
    public string SortLayerName;
    public int SortLayerIndex;


    // Start is called before the first frame update
    void Start()
    {
        Change(transform);
    }

    void Change(Transform trans)
    {
      
        // Iterates direct children only and recurses into each, so the root's own renderer is left
        // unchanged.
        foreach (Transform child in trans)
        {
            MeshRenderer childRender = child.GetComponent<MeshRenderer>();
            if (childRender != null)
            {
                childRender.sortingLayerName = SortLayerName;
            }
            Change(child);
        }
    }

    public void ChangeAni()
    {
        GetComponent<Animator>().Play("crouch2");
    }

    public void AffterAttack()
    {
        Player.Instance.IsCatAttack = false;
    }




}
