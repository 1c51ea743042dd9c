/*
 * Adds each unlockable to the static GameManager.unlockables list once per id, taking the id from
 * the name of a descendant tagged Effect.
 */
using UnityEngine;

public class Rarity : MonoBehaviour
{
    public string rarity;
    public string id;
    public bool isActivated;
    void Awake()
    {
        // If several descendants carry the tag, the last one found sets the id.
        foreach (Transform child in GetComponentsInChildren<Transform>()) if (child.CompareTag("Effect")) id = child.name;
        foreach(Rarity unlockable in GameManager.unlockables) 
        { 
            // If the id is already registered, the first instance stays and this one is not added.
            if (unlockable.id == id) return;
        }

        print(id);
        GameManager.unlockables.Add(this);
    }
}
