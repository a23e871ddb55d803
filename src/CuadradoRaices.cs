/*
 * A grid tile that can hold a root linked to one neighbouring parent Nodo. The directions are
 * indexed 0 up, 1 left, 2 down, 3 right. Start raycasts from the four entry points to find
 * neighbours and attaches to a Plant directly above. A click grows a root into this tile from
 * Manager.lastRootSelected within LevelController's limit, or selects an already rooted tile and
 * highlights its free neighbours. A right-click removes the root, and removal cascades to children
 * through OnRemove. Each link change updates entriesType on both tiles and redraws through
 * TailRootManeger.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;


public class CuadradoRaices : Nodo
{
    public Transform[] entries;
    float distanceToDetectArround = 0.2f; 
    public Nodo[] objectsArround;
    private TailRootManeger m_TailManager;
    private LevelController m_LevelController;

    public ParticleSystem RootPlaced_particles;

    // Start is called before the first frame update
    void Start()
    {
        // Needs a GameObject tagged LevelController, whose numRoot and maxRoot cap how many roots
        // exist.
        m_LevelController = GameObject.FindGameObjectWithTag("LevelController").GetComponent<LevelController>();
        m_Collider2D = GetComponent<Collider2D>();
        m_TailManager = GetComponent<TailRootManeger>();
        objectsArround = new Nodo[4];
        // Neighbours must be found before SetTypesEntries, which reads objectsArround[0].
        GetArroundZones();
        entriesType = new GridTypes[4];
        SetTypesEntries();
        UpdateGraphics();
    }

    private void SetTypesEntries()
    {
        entriesType[0] = GridTypes.Empty;
        entriesType[1] = GridTypes.Empty;
        entriesType[2] = GridTypes.Empty;
        entriesType[3] = GridTypes.Empty;
        // Only a Plant directly above, at index 0, roots this tile at start.
        if (objectsArround[0] != null && objectsArround[0].gameObject.tag == "Plant")
        {
            PutRoot(0);
        }
    }

    private void GetArroundZones()
    {
        // This tile's collider is switched off during the casts so the rays cannot report this
        // tile itself, then switched back on.
        m_Collider2D.enabled = false;
        RaycastHit2D upHit = 
            Physics2D.Raycast( entries[0].position,Vector2.up, distanceToDetectArround );
        if(upHit.collider != null) { objectsArround[0] = upHit.collider.GetComponent<Nodo>(); }
        else { objectsArround[0] = null; }

        RaycastHit2D leftHit =
            Physics2D.Raycast(entries[1].position, Vector2.left, distanceToDetectArround);
        if (leftHit.collider != null) { objectsArround[1] = leftHit.collider.GetComponent<Nodo>(); }
        else { objectsArround[1] = null; }

        RaycastHit2D downHit =
            Physics2D.Raycast(entries[2].position, Vector2.down, distanceToDetectArround);
        if (downHit.collider != null) { objectsArround[2] = downHit.collider.GetComponent<Nodo>(); }
        else { objectsArround[2] = null; }

        RaycastHit2D rightHit =
            Physics2D.Raycast(entries[3].position, Vector2.right, distanceToDetectArround);
        if (rightHit.collider != null) { objectsArround[3] = rightHit.collider.GetComponent<Nodo>(); }
        else { objectsArround[3] = null; }
        m_Collider2D.enabled = true;

    }


    private void OnMouseDown()
    {
        if (Manager.Instance.StillPlaying())
        {
            if (CanPutRoot())
            {                
                TryPutRoot();                
            }
            else
            {
                if (m_Parent != null)
                {
                    PutTileBlink();
                    FMODUnity.RuntimeManager.PlayOneShot("event:/Root/Root_select");
                    Manager.Instance.SetSelectionMode(this);

                }
            }
        }
    }
    public void PutTileBlink()
    {
        int i = 0;
        int j = 0;
        GameObject[] ts = new GameObject[3];
        // j is the direction index and i counts candidates. When this tile has a parent, that side
        // is not Empty, so at most three candidates fill the three slots.
        foreach (GridTypes t in entriesType)
        {
            
            if (t == GridTypes.Empty)
            {
                
                // Only neighbours that have no parent and are not tagged supply are offered.
                // Unfilled slots stay null and are skipped by SetTilesBlink.
                if (objectsArround[j] != null && objectsArround[j].m_Parent == null && objectsArround[j].tag != "supply")
                {
                    ts[i] = objectsArround[j].gameObject;
                    i++;
                }
            }
            j++;
        }
        Manager.Instance.SetTilesBlink(ts[0], ts[1], ts[2]);

    }

    private void OnMouseOver()
    {
        if (Manager.Instance.StillPlaying())
        {
            // A tile whose parent is its plant controller cannot be removed by right-click.
            if (Input.GetMouseButtonDown(1) && m_Parent != m_PlantsController)
            {
                RemoveRoot(true);
            }
        }
    }

    //first es para saber si la raiz que remuevo es la primera que se sacó de la fuente, para que no me remueva las demás
    public override void RemoveRoot( bool first)
    {
        m_LevelController.numRoot -= 1;
        entriesType[0] = GridTypes.Empty;
        entriesType[1] = GridTypes.Empty;
        entriesType[2] = GridTypes.Empty;
        entriesType[3] = GridTypes.Empty;
        // On a direct removal the parent clears the side facing back here. For example, a parent
        // to the left (index 1) clears its entry (1 + 2) % 4 = 3. Cascaded calls pass false,
        // because the parent is being removed too.
        if (first)
        {            
            ((CuadradoRaices)m_Parent).RemoveChild((m_WhereIsParent + 2) % 4);            
        }
        UpdateGraphics();        
        // Unsubscribing before the references are nulled stops the color event and the parent's
        // OnRemove from calling this tile again.
        m_PlantsController.OnColorChange -= UpdateGraphics;
        m_PlantsController = null;
        m_Parent.OnRemove -= RemoveRoot;
        m_Parent = null;       
        m_WhereIsParent = 0;
        if (OnRemove != null)
        {
            // Each child then removes itself with first false, leaving this tile's entries alone
            // because they are already cleared.
            OnRemove(false);
        }
        FMODUnity.RuntimeManager.PlayOneShot("event:/Root/Root_delete");
    }

    /// <summary>
    /// Runs on the parent of a right-clicked tile. It makes this tile the selection and rebuilds
    /// its highlights 0.1 seconds later.
    /// </summary>
    public void RemoveChild(int childIdx) //se usa si alguna raiz en mi mapa, me removio un hijo
    {

        entriesType[childIdx] = GridTypes.Empty;
        Manager.Instance.SetSelectionMode(this);
        UpdateGraphics();

        Manager.Instance.DestroyTileBlink();
        StartCoroutine(WaitPutTileBlink());
    }

    private IEnumerator WaitPutTileBlink()
    {
        yield return new WaitForSeconds(0.1f);
        PutTileBlink();
    }

    private void TryPutRoot()
    {
        for (int i = 0; i < 4; i++)
        {
            // The root grows only from the neighbour that is the selected root. The first
            // direction that matches is used.
            if (objectsArround[i] != null && objectsArround[i]== Manager.Instance.lastRootSelected)
            {
                PutRoot(i);                
                break;
            }
        }
    }

    private void PutRoot(int idx)
    {
        // Particles and sound play only when numRoot is already above zero, so an attachment made
        // while it is still 0 stays silent.
        if(m_LevelController.numRoot > 0)
        {
            RootPlaced_particles.Play();
            FMODUnity.RuntimeManager.PlayOneShot("event:/Root/Root_place");
        }
        m_LevelController.numRoot += 1;

        m_Parent = objectsArround[idx].GetComponent<Nodo>();
        entriesType[idx] = GridTypes.Parent;
        m_PlantsController = m_Parent.m_PlantsController;
        m_WhereIsParent = idx;
        // Links both sides. This tile marks idx as Parent, and the parent marks the opposite side
        // as Son. For example, idx 2 (down) sets the parent's entry 0 (up).
        m_Parent.entriesType[(idx + 2) % 4] = GridTypes.Son;
        Manager.Instance.SetSelectionMode(this);

        UpdateGraphics();
        // These subscriptions to the color change and the parent's removal are what RemoveRoot
        // later undoes.
        m_PlantsController.OnColorChange += UpdateGraphics;
        if (m_Parent is CuadradoRaices)
        {
            ((CuadradoRaices)m_Parent).UpdateGraphics();
        }
        m_Parent.OnRemove += RemoveRoot;
        // Before Manager.StartPlaying no highlights are made here. StartPlaying shows them for the
        // selected root.
        if (Manager.Instance.readyToPlay)
        {
            PutTileBlink();
        }
        
    }

    public void UpdateGraphics()
    {
        m_TailManager.SetTileSprite();
    }


    /// <summary>
    /// Accepts a new root only while numRoot is below maxRoot, the tile has no parent, and fewer
    /// than three neighbours are tagged Rock.
    /// </summary>
    private bool CanPutRoot()
    {
        if (m_LevelController.numRoot < m_LevelController.maxRoot)
        {
            if (m_Parent != null)
            {
                return false;
            }
            int count = 0;
            foreach (Nodo rock in objectsArround)
            {
                if (rock != null && rock.tag == "Rock")
                {
                    count++;
                }
            }
            if (count >= 3)
            {
                return false;
            }

            return true;
        }
        else
        {
            return false;
        }
    }
}
