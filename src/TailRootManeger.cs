/*
 * Chooses the sprite for a root or plant tile from which of its four node entries are linked, and
 * keeps a sprite mask showing the same sprite. SetTileSprite reads entriesType from the Nodo on
 * the same object and neighbour 0 from CuadradoRaices. It then tints the tile with the plant
 * controller's colour when one is set. Subclasses override SetTileSprite and reuse the cached
 * components and CheckNotEmpty.
 */
using UnityEngine;

public class TailRootManeger : MonoBehaviour
{

    protected SpriteMask spriteMask;
    public enum TileType
    {
        Root,
        Plant
    }
    TileType tileType;
    protected SpriteRenderer spriteRenderer;
    protected Nodo node;
    CuadradoRaices cuadrado;
    public Sprite empty;
    public Sprite plantaRoot0, plantaRoot01, plantaRoot02, plantaRoot03, plantaRoot012, plantaRoot013, plantaRoot023, plantaRoot024, root0, root1,root2,root3,
        root01,root03,root12,root23,root02,root13,root013,root213,root102,root302,root402;
    /// <summary>
    /// Caches components from the same GameObject; SetTileSprite needs Nodo and SpriteRenderer, and
    /// in this class it also needs CuadradoRaices.
    /// </summary>
    void Start()
    {
        spriteRenderer = GetComponent<SpriteRenderer>();
        spriteMask = GetComponent<SpriteMask>();
        node = GetComponent<Nodo>();

        cuadrado = GetComponent<CuadradoRaices>();
    }
    protected virtual void Update()
    {
        // This copy runs every frame, so the mask follows any sprite change that SetTileSprite
        // makes.
        spriteMask.sprite = spriteRenderer.sprite;
    }
    public virtual void SetTileSprite()
    {
        tileType = TileType.Root;

        // A tile counts as Plant only when the node in slot 0 is tagged Plant; otherwise,
        // including when slot 0 is null, it stays Root.
        if (cuadrado.objectsArround[0] != null)
        {
            if (cuadrado.objectsArround[0].tag == "Plant")
            {
                tileType = TileType.Plant;
            }
        }

        if (tileType == TileType.Plant)
        {
            // Tests go from most to fewest links, so a later, smaller combination is reached only
            // when every larger one has failed. Every sprite here needs entry 0, so with entry 0
            // empty the tile shows empty whatever the others hold. Example: with entries 0 and 2
            // linked and 1 and 3 empty, the three-link tests and the test for 0 and 1 fail, so
            // plantaRoot02 is picked.
            if (CheckNotEmpty(node.entriesType[0]) && CheckNotEmpty(node.entriesType[1]) && CheckNotEmpty(node.entriesType[2]) && CheckNotEmpty(node.entriesType[3]))
            {
                spriteRenderer.sprite = plantaRoot024;

            }
            else if (CheckNotEmpty(node.entriesType[0]) && CheckNotEmpty(node.entriesType[1]) && CheckNotEmpty(node.entriesType[2]))
            {
                spriteRenderer.sprite = plantaRoot012;

            }
            else if (CheckNotEmpty(node.entriesType[0]) && CheckNotEmpty(node.entriesType[1]) && CheckNotEmpty(node.entriesType[3]))
            {
                spriteRenderer.sprite = plantaRoot013;

            }
            else if (CheckNotEmpty(node.entriesType[0]) && CheckNotEmpty(node.entriesType[2]) && CheckNotEmpty(node.entriesType[3]))
            {
                spriteRenderer.sprite = plantaRoot023;

            }
            else if (CheckNotEmpty(node.entriesType[0]) && CheckNotEmpty(node.entriesType[1]))
            {
                spriteRenderer.sprite = plantaRoot01;

            }
            else if (CheckNotEmpty(node.entriesType[0]) && CheckNotEmpty(node.entriesType[2]))
            {
                spriteRenderer.sprite = plantaRoot02;

            }
            else if (CheckNotEmpty(node.entriesType[0]) && CheckNotEmpty(node.entriesType[3]))
            {
                spriteRenderer.sprite = plantaRoot03;

            }

            else if (CheckNotEmpty(node.entriesType[0]))
            {
                spriteRenderer.sprite = plantaRoot0;

            }
            else
            {
                spriteRenderer.sprite = empty;
            }
        }
        if (tileType == TileType.Root)
        {
            // Every one of the sixteen link combinations has a sprite here: one for four links,
            // four for three, six for pairs, four for single links, and empty. Example: with only
            // entries 1 and 3 linked, every three-link test fails and the first pair test matches,
            // giving root13.
            if (CheckNotEmpty(node.entriesType[0]) && CheckNotEmpty(node.entriesType[1]) && CheckNotEmpty(node.entriesType[2]) && CheckNotEmpty(node.entriesType[3]))
            {
                spriteRenderer.sprite = root402;

            }
            else if (CheckNotEmpty(node.entriesType[0]) && CheckNotEmpty(node.entriesType[1]) && CheckNotEmpty(node.entriesType[2]))
            {
                spriteRenderer.sprite = root102;

            }
            else if (CheckNotEmpty(node.entriesType[0]) && CheckNotEmpty(node.entriesType[1]) && CheckNotEmpty(node.entriesType[3]))
            {
                spriteRenderer.sprite = root013;

            }
            else if (CheckNotEmpty(node.entriesType[0]) && CheckNotEmpty(node.entriesType[2]) && CheckNotEmpty(node.entriesType[3]))
            {
                spriteRenderer.sprite = root302;

            }
            else if (CheckNotEmpty(node.entriesType[1]) && CheckNotEmpty(node.entriesType[2]) && CheckNotEmpty(node.entriesType[3]))
            {
                spriteRenderer.sprite = root213;

            }
            else if (CheckNotEmpty(node.entriesType[1]) && CheckNotEmpty(node.entriesType[3]))
            {
                spriteRenderer.sprite = root13;

            }
            else if (CheckNotEmpty(node.entriesType[0]) && CheckNotEmpty(node.entriesType[2]))
            {
                spriteRenderer.sprite = root02;

            }
            else if (CheckNotEmpty(node.entriesType[2]) && CheckNotEmpty(node.entriesType[3]))
            {
                spriteRenderer.sprite = root23;

            }
            else if (CheckNotEmpty(node.entriesType[1]) && CheckNotEmpty(node.entriesType[2]))
            {
                spriteRenderer.sprite = root12;

            }
            else if (CheckNotEmpty(node.entriesType[0]) && CheckNotEmpty(node.entriesType[3]))
            {
                spriteRenderer.sprite = root03;

            }
            else if (CheckNotEmpty(node.entriesType[1])&& CheckNotEmpty(node.entriesType[0]))
            {
                spriteRenderer.sprite = root01;

            }
            else if (CheckNotEmpty(node.entriesType[0]))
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
        }
        // Without a plant controller the colour is left as it was.
        if (node.m_PlantsController != null)
        {
            spriteRenderer.color = node.m_PlantsController.myColorDallevikEsteSi;
        }
    }

    /// <summary>
    /// Any value other than Empty counts as a link, Parent and Son included.
    /// </summary>
    protected bool CheckNotEmpty(GridTypes type)
    {
        return (type != GridTypes.Empty);
    }
}
