/*
 * Keeps the Canvas bound to Camera.main, reassigning it on any frame the reference is null.
 */
using UnityEngine;

public class SetCameraCanvas : MonoBehaviour
{
    Canvas canvas;
    
    void Start()
    {
        canvas = GetComponent<Canvas>();
        canvas.worldCamera = Camera.main;
    }

    void Update()
    {
        if (canvas.worldCamera == null)
        {
            canvas = GetComponent<Canvas>();
            canvas.worldCamera = Camera.main;
        }
    }
}
