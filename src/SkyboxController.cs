/*
 * Sets the skybox material's _Rotation to elapsed game time times skyRotateSpeed, spinning it
 * continuously.
 */
using UnityEngine;

public class SkyboxController : MonoBehaviour
{
    public float skyRotateSpeed = 2f;

    private void Start()
    {
        
    }

    void Update()
    {
        RenderSettings.skybox.SetFloat("_Rotation", Time.time * skyRotateSpeed);
    }
}
