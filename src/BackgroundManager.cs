/*
 * Replaces the scene background by destroying every child of this object, then instantiating the
 * given prefab under it.
 */
using UnityEngine;

public class BackgroundManager : MonoBehaviour
{


    public void SetBackground(GameObject background) {

        foreach (Transform child in transform) {
            Destroy(child.gameObject);
        }

        Instantiate(background, transform);
    }




}
