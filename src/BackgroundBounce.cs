/*
 * Gives a parallax effect by placing each background at a position scaled from where the mouse
 * sits on the screen.
 */
using System.Collections.Generic;
using UnityEngine;

public class BackgroundBounce : MonoBehaviour
{
    public List<GameObject> bgImages;
    public List<float> bgSpeeds;


    private void Update()
    {
        float xMove = Input.mousePosition.x;
        float yMove = Input.mousePosition.y;

        for (int i = 0; i < bgImages.Count; i++)
        {
            // With the mouse at mid-screen and a speed of 2, the image sits at (1, 1).
            bgImages[i].transform.position = new Vector2(xMove / Screen.width * bgSpeeds[i], yMove / Screen.height * bgSpeeds[i]);
        }

    }


}
