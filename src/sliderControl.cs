/*
 * Updates a level bar: its colour shows whether ratio rose since the last call, the outline sprite
 * follows the level, and its height scales with level times ratio.
 */
using UnityEngine;

public class sliderControl : MonoBehaviour
{
    public Transform slider;
    public SpriteRenderer Outliner;
    public Sprite Lvl_1_OutLine, Lvl_2_OutLine, Lvl_3_OutLine;
    public Color normalColor, downColor;
    

    private float m_ratio;

    public void SetSliderValue(float ratio, int lvl)
    {
        // m_ratio starts at 0; a ratio equal to or lower than the last one takes downColor.
        if (ratio > m_ratio)
        {
                slider.gameObject.GetComponent<SpriteRenderer>().color = normalColor;
            
        }
        else
        {
                slider.gameObject.GetComponent<SpriteRenderer>().color = downColor;

        }
        m_ratio = ratio;
        switch (lvl)
        {
            case 1:
                Outliner.sprite = Lvl_1_OutLine;
                break;
            case 2:
                Outliner.sprite = Lvl_2_OutLine;
                break;

            case 3:
            // Any level other than 1 or 2 uses the level 3 outline.
            default:
                Outliner.sprite = Lvl_3_OutLine;
                break;
        }
        float cSlider = 2.6f;
        // Height is lvl * ratio * 2.6, so level 2 at ratio 0.5 gives 2.6; the x scale is kept.
        slider.localScale = new Vector3(slider.localScale.x, lvl * ratio * cSlider, 1);
    }
}
