/*
 * Deactivates this GameObject at Start if the running platform is listed in disableFor; an empty
 * list leaves it active.
 */
using UnityEngine;

public class DisableGOByPlatform : MonoBehaviour
{
    public RuntimePlatform[] disableFor;

    private void Start()
    {
        foreach (RuntimePlatform platform in disableFor)
        {
            if (Application.platform == platform)
            {
                gameObject.SetActive(false);
                return;
            }
        }
    }
}
