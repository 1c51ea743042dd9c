/*
 * After all Update calls each frame, resets the world rotation to identity so the object stays
 * upright whatever its parent does.
 */
using UnityEngine;

public class KeepRotation : MonoBehaviour
{
    private void LateUpdate()
    {
        transform.rotation = Quaternion.identity;
    }
}
