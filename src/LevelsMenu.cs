/*
 * Level buttons pass a scene name; the parent MainMenu's music is stopped before TransitionManager
 * loads that scene.
 */
using UnityEngine;

public class LevelsMenu : MonoBehaviour
{
    private MainMenu menuController;

    void Start()
    {
        menuController = GetComponentInParent<MainMenu>();
    }

    public void SelectLevel(string lvl)
    {
        menuController.StopMainMenuMusic();

        TransitionManager.instance.ChangeScene(lvl);
    }
}
