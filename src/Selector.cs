/*
 * Registers itself and its tileBlink object with Manager in Awake, so Manager.Instance must exist
 * by then; Init and Hide toggle its SpriteRenderer.
 */
using UnityEngine;

public class Selector : MonoBehaviour
{
    private SpriteRenderer _render;
    public GameObject tileBlink;
    public LevelController levelController;

    void Awake()
    {
        Manager.Instance.m_Selector = this;
        Manager.Instance.m_tileBlink = tileBlink;

        levelController = GetComponent<LevelController>();
        _render = GetComponent<SpriteRenderer>();
    }

    public void Init()
    {
        _render.enabled = true;
    }

    public void Hide()
    {
        _render.enabled = false;
    }
}
