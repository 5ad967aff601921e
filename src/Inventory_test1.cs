/*
 * Two-slot pickup inventory: while this trigger overlaps an object tagged PickUpAble and F is
 * pressed, Inventory shows the matching sprite in the next UI image and destroys the linked scene
 * object. SetInventory then records the name, destroys the picked object, advances the slot and
 * restarts the timer, so pickups less than three seconds apart are ignored.
 */
using UnityEngine;
using UnityEngine.UI;

public class Inventory_test1 : MonoBehaviour
{
    /// <summary>
    /// Seconds since the last pickup; it grows every frame and SetInventory sets it back to 0.
    /// </summary>
    public float timer;
    public int numberSlot;
    [Header("ItemLink")]
    public GameObject key1Link;
    public GameObject key2Link;

    [Header("Texture Item")]
    public Sprite textureNull;
    public Sprite key1;
    public Sprite key2;

    [Header("Image")]
    public Image[] images;
    public string[] itemNames;

    public void Update()
    {
        timer += Time.deltaTime;
    }

    public void Inventory(GameObject thisItem)
    {

        
        if (timer >= 3)
        {
            // Names other than Key1 and Key2 match no case, so nothing changes and the slot is not
            // used.
            switch (thisItem.name)
            {
                case "Key1":
                    images[numberSlot].sprite = key1;
                    Destroy(key1Link);
                    SetInventory(thisItem);
                    break;
                case "Key2":
                    images[numberSlot].sprite = key2;
                    Destroy(key2Link);
                    SetInventory(thisItem);
                    break;
            }
           
        }
    }

    public void SetInventory(GameObject thisItem)
    {
        itemNames[numberSlot] = thisItem.name;
        Destroy(thisItem);
        numberSlot += 1;
        timer = 0;
    }

    void OnTriggerStay2D(Collider2D collision)
    {

        // Keeping numberSlot below 2 holds the index inside the two-slot arrays, so images and
        // itemNames need at least two entries.
        if (collision.tag == "PickUpAble" && numberSlot < 2)
        {
            if (Input.GetKeyDown(KeyCode.F))
            {
                Inventory(collision.gameObject);
            }
        }
    }
}
