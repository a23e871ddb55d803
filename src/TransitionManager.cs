/*
 * Keeps one persistent instance across scene loads and runs every scene change as the same timed
 * sequence: wait beforeTransitionWaitTime, fire the animator's end trigger, wait
 * afterTransitionWaitTime, then load by name, by build index, or by the active scene's index.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.SceneManagement;

public class TransitionManager : MonoBehaviour
{
    public static TransitionManager instance { get; private set; }
    public float beforeTransitionWaitTime;
    public float afterTransitionWaitTime;
    public Animator transitionAnimator;

    private void Awake()
    {
        // A copy arriving with a later scene destroys itself, so the existing instance and its
        // animator stay in charge.
        if (instance != null && instance != this)
        {
            Destroy(gameObject);
            return;
        }

        DontDestroyOnLoad(gameObject);
        instance = this;
    }

    public void ChangeScene(string DesiredScene)
    {
        StartCoroutine(ChangeSceneCoroutine(DesiredScene));
    }

    public void ChangeScene(int DesiredScene)
    {
        StartCoroutine(ChangeSceneCoroutine(DesiredScene));
    }

    public void ResetScene()
    {
        StartCoroutine(ResetSceneCoroutine());
    }

    IEnumerator ChangeSceneCoroutine(string DesiredScene)
    {
        // These waits use scaled time, so they stall while timeScale is 0; the pause and main
        // menus set it to 1 before calling.
        yield return new WaitForSeconds(beforeTransitionWaitTime);
        transitionAnimator.SetTrigger("end");
        yield return new WaitForSeconds(afterTransitionWaitTime);
        SceneManager.LoadScene(DesiredScene);
    }

    IEnumerator ChangeSceneCoroutine(int DesiredScene)
    {
        yield return new WaitForSeconds(beforeTransitionWaitTime);
        transitionAnimator.SetTrigger("end");
        yield return new WaitForSeconds(afterTransitionWaitTime);
        SceneManager.LoadScene(DesiredScene);
    }

    IEnumerator ResetSceneCoroutine()
    {
        yield return new WaitForSeconds(beforeTransitionWaitTime);
        transitionAnimator.SetTrigger("end");
        yield return new WaitForSeconds(afterTransitionWaitTime);
        SceneManager.LoadScene(SceneManager.GetActiveScene().buildIndex);
    }
}
