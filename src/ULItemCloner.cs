/*
 * When refresh is called, regenerates itemCount copies of cloneItem as children named Item0
 * upward. It also runs in edit mode.
 */
using UnityEngine;


[ExecuteInEditMode]
public class ULItemCloner : MonoBehaviour
{
    int oldCount = 0;

    public int itemCount = 0;

    GameObject oldItem;
    public GameObject cloneItem;

    public void refresh()
    {
        if (cloneItem == null || itemCount < 0)
        {
            return;
        }

        // Read before cloning, so it bounds the removal of leftover ItemN children from an
        // earlier, larger refresh.
        int count = this.transform.childCount;
        for (int i = 0; i < itemCount; i++)
        {
            Transform tran = this.transform.FindChild("Item" + i);
            if (tran != null)
            {
                // Removes a same-named child first so names stay unique. DestroyImmediate is used
                // because Destroy cannot run in edit mode.
                DestroyImmediate(tran.gameObject);
            }

            GameObject go = GameObject.Instantiate(this.cloneItem) as GameObject;
            go.SetActive(true);
            go.name = "Item" + i;
            // Passing false keeps the clone's local transform values instead of its world
            // placement.
            go.transform.SetParent(this.transform, false);
        }

        for (int i = itemCount; i < count; i++)
        {
            Transform tran = this.transform.FindChild("Item" + i);
            if (tran != null)
            {
                DestroyImmediate(tran.gameObject);
            }
        }
    }

}
