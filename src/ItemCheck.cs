/*
 * Lock trigger: pressing F while inside it scans the inventory's item names for itemName1 and
 * itemName2. Once both have been found, the next frame loads the End scene.
 */
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

public class ItemCheck : MonoBehaviour
{
    public Inventory_test1 inv;
    public string itemName1;
    public string itemName2;
    /// <summary>
    /// These flags are only ever set to true, so an item found in an earlier check still counts.
    /// </summary>
    public bool itemBool1;
    public bool itemBool2;

    // Update is called once per frame
    void Update()
    {
        if (itemBool1 && itemBool2)
        {
            SceneManager.LoadScene("End");
        }

    }

    void OnTriggerStay2D(Collider2D collision)
    {

        if (Input.GetKeyDown(KeyCode.F))
        {
            ItemChecking();
        }
    }

    public void ItemChecking()
    {
        // Each slot is compared with both names, so a single scan can set both flags.
        foreach (string itemName in inv.itemNames)
        {
            if (itemName == itemName1)
            {
                itemBool1 = true;
            }
            if (itemName == itemName2)
            {
                itemBool2 = true;
            }
        }
    }
}
