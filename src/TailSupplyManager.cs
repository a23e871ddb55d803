/*
 * Picks a single-direction sprite for a supply tile from its first linked entry and tints it with
 * the plant controller's colour. Index 0 is checked first, so when several entries are linked the
 * lowest index wins. The Plant tile check and CuadradoRaices from the base class are not used.
 */
using UnityEngine;

public class TailSupplyManager : TailRootManeger
{
    public override void SetTileSprite()
    {
        

        if (CheckNotEmpty(node.entriesType[0]))
        {
            spriteRenderer.sprite = root0;
                       
        }
        else if (CheckNotEmpty(node.entriesType[1]))
        {
            spriteRenderer.sprite = root1;

        }
        else if (CheckNotEmpty(node.entriesType[2]))
        {
            spriteRenderer.sprite = root2;

        }
        else if (CheckNotEmpty(node.entriesType[3]))
        {
            spriteRenderer.sprite = root3;

        }
        else
        {
            spriteRenderer.sprite = empty;
        }

        if (node.m_PlantsController != null)
        {
            spriteRenderer.color = node.m_PlantsController.myColorDallevikEsteSi;
            
        }
    }

    

}
