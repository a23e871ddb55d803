/*
 * Swaps imageRef between the play and paused sprites when ButtonSelected or ButtonNotSelected is
 * invoked; Start and Update are empty.
 */
using UnityEngine;
using UnityEngine.UI;

public class PlayButton : MonoBehaviour
{
    public Sprite playicon;
    public Sprite pausedicon;
    public Image imageRef;

    void Start()
    {
        
    }
   
    void Update()
    {
        
    }

    public void ButtonSelected()
    {
        imageRef.sprite = playicon;
    }

    public void ButtonNotSelected()
    {
        imageRef.sprite = pausedicon;
    }
}
