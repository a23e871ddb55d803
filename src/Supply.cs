/*
 * Handles a supply tile on a four-direction grid. It finds its neighbours by raycast, and when
 * clicked it links itself as a root to the neighbouring node that Manager last selected, if the
 * root limit and that plant's colour needs allow it. Linking marks the parent entry here and the
 * opposite entry on the parent, reports the colour to the plant's controller, and subscribes to
 * the parent's OnRemove so that RemoveRoot undoes these steps. While linked, Update keeps at most
 * one nutrient alive, spawned here and sent toward the parent.
 */
using FMODUnity;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class Supply : Nodo
{
    /// <summary>
    /// Colour this supply offers; IAcceptMoreSupply checks it, the plant controller receives it,
    /// and nutrients and particles use it.
    /// </summary>
    public Color colorThisSupply;
    bool canSpawnNutrient = false;
    public GameObject perfabNutrient;
    bool canSpawnNextNutrient = true;
    public float timeForNextNutrient = 2;

    /// <summary>
    /// Ray origins, one per direction; entries[i] casts in direction i, in the order up, left,
    /// down, right.
    /// </summary>
    public Transform[] entries;

    private float distanceToDetectArround = 0.2f;

    /// <summary>
    /// Nodo hit in each direction, in the same index order as entries, or null when the ray hit
    /// nothing or the hit object has no Nodo.
    /// </summary>
    public Nodo[] objectsArround;

    public SpriteRenderer supplyRenderer;

    private TailSupplyManager m_TailManager;

    GameObject[] nutList;

    LevelController m_LevelController;

    public ParticleSystem RootConnected_particlesystem;

    private void Start()
    {
        m_LevelController = GameObject.FindGameObjectWithTag("LevelController").GetComponent<LevelController>();
        m_Collider2D = GetComponent<Collider2D>();
        m_TailManager = GetComponent<TailSupplyManager>();

        nutList = new GameObject[1];
        objectsArround = new Nodo[4];

        // This runs first because SetTypesEntries reads objectsArround; entriesType is allocated
        // right after, before anything writes to it.
        GetArroundZones();

        entriesType = new GridTypes[4];

        SetTypesEntries();
        SetColor();
    }
    private void SetColor()
    {
        supplyRenderer.color = colorThisSupply;
        UpdateGraphics();
    }
    private void SetTypesEntries()
    {
        entriesType[0] = GridTypes.Empty;
        entriesType[1] = GridTypes.Empty;
        entriesType[2] = GridTypes.Empty;
        entriesType[3] = GridTypes.Empty;

        if (objectsArround[0] == null)
        {
            return;
        }

        // A plant directly above links this supply at startup through PutRoot, without the
        // root-limit or colour checks used on a click.
        if (objectsArround[0].gameObject.tag == "Plant")
        {
            PutRoot(0);
        }
    }
    private void GetArroundZones()
    {
        // The supply's own collider is off during the casts so that a ray starting inside it does
        // not report this supply itself.
        m_Collider2D.enabled = false;

        RaycastHit2D hit2D = Physics2D.Raycast(entries[0].position, Vector2.up, distanceToDetectArround);
        if (hit2D.collider != null)
        {
            objectsArround[0] = hit2D.collider.GetComponent<Nodo>();
        }
        else
        {
            objectsArround[0] = null;
        }

        RaycastHit2D hit2D2 = Physics2D.Raycast(entries[1].position, Vector2.left, distanceToDetectArround);
        if (hit2D2.collider != null)
        {
            objectsArround[1] = hit2D2.collider.GetComponent<Nodo>();
        }
        else
        {
            objectsArround[1] = null;
        }

        RaycastHit2D hit2D3 = Physics2D.Raycast(entries[2].position, Vector2.down, distanceToDetectArround);
        if (hit2D3.collider != null)
        {
            objectsArround[2] = hit2D3.collider.GetComponent<Nodo>();
        }
        else
        {
            objectsArround[2] = null;
        }

        RaycastHit2D hit2D4 = Physics2D.Raycast(entries[3].position, Vector2.right, distanceToDetectArround);
        if (hit2D4.collider != null)
        {
            objectsArround[3] = hit2D4.collider.GetComponent<Nodo>();
        }
        else
        {
            objectsArround[3] = null;
        }
        m_Collider2D.enabled = true;

    }

    private void OnMouseDown()
    {
        if (Manager.Instance.StillPlaying() && CanPutRoot())
        {
            TryPutRoot();
        }
    }

    bool CanPutRoot()
    {
        if (m_LevelController.numRoot < m_LevelController.maxRoot)
        {
            if (m_Parent != null)
            {
                return false;
            }
            return true;
        }
        return false;

    }

    void TryPutRoot()
    {
        for (int i = 0; i < 4; i++)
        {
            if (objectsArround[i] == null)
            {
                continue;
            }

            // Only the neighbour that Manager last marked as the selected root can be a parent;
            // the first index that matches and passes the colour check is linked.
            if (objectsArround[i] == Manager.Instance.lastRootSelected)
            {
                if (TryAttachColor(Manager.Instance.lastRootSelected.m_PlantsController))
                {
                    PutRoot(i);
                    break;
                }
            }
        }
    }

    bool TryAttachColor(PlantsController _PlantsController)
    {
        if (_PlantsController.needsSatisfied)
        {
            return false;
        }

        return _PlantsController.IAcceptMoreSupply(colorThisSupply);
    }

    public override void RemoveRoot(bool first)
    {
        // PutRoot subscribes this method to the parent's OnRemove; it reverses the changes PutRoot
        // made on this side.
        m_LevelController.numRoot--;

        entriesType[0] = GridTypes.Empty;
        entriesType[1] = GridTypes.Empty;
        entriesType[2] = GridTypes.Empty;
        entriesType[3] = GridTypes.Empty;

        UpdateGraphics();

        // The controller is told before the reference is dropped, and the handler is removed
        // before m_Parent is cleared, because both lines need the old values.
        m_PlantsController.RemovedSupply(colorThisSupply);
        m_PlantsController = null;
        m_Parent.OnRemove -= RemoveRoot;
        m_Parent = null;
        m_WhereIsParent = 0;
    }

    public void UpdateGraphics()
    {
        m_TailManager.SetTileSprite();
    }

    private void PutRoot(int idx)
    {
        m_LevelController.numRoot++;
        m_Parent = objectsArround[idx].GetComponent<Nodo>();
        entriesType[idx] = GridTypes.Parent;

        m_WhereIsParent = idx;

        m_PlantsController = m_Parent.m_PlantsController;

        // The parent sees this supply on its opposite side at (idx + 2) % 4, so idx 1 (left) marks
        // the parent's entry 3 (right) as Son.
        m_Parent.entriesType[(idx + 2) % 4] = GridTypes.Son;
        UpdateGraphics();
        if (m_Parent is CuadradoRaices)
        {
            (m_Parent as CuadradoRaices).UpdateGraphics();
        }

        m_PlantsController.SupplyReached(colorThisSupply);

        m_Parent.OnRemove += RemoveRoot;

        for (int i = 0; i < objectsArround.Length; i++)
        {
            // The z angle follows m_WhereIsParent: up gives 90, left 180, down 270 and right 0; x
            // and y are kept.
            Vector3 __eulers = RootConnected_particlesystem.transform.eulerAngles;

            switch (m_WhereIsParent)
            {
                case 0:
                    RootConnected_particlesystem.transform.eulerAngles = new Vector3(__eulers.x, __eulers.y, 90);
                    break;
                case 1:
                    RootConnected_particlesystem.transform.eulerAngles = new Vector3(__eulers.x, __eulers.y, 180);
                    break;

                case 2:
                    RootConnected_particlesystem.transform.eulerAngles = new Vector3(__eulers.x, __eulers.y, 270);
                    break;

                case 3:
                    RootConnected_particlesystem.transform.eulerAngles = new Vector3(__eulers.x, __eulers.y, 0);
                    break;
            }

        }

        RuntimeManager.PlayOneShot("event:/Plant/Plant_connected");
        RootConnected_particlesystem.Play();
        RootConnected_particlesystem.GetComponent<ChangeParticleColour>().setColors(colorThisSupply, colorThisSupply, 0.5f);

    }
    private void Update()
    {
        
        // Spawning is allowed only while linked; losing the parent also destroys any nutrient
        // still alive.
        if (m_Parent != null)
        {
            canSpawnNutrient = true;
        }
        else
        {
            canSpawnNutrient = false;
            if (nutList[0] != null)
            {
                Destroy(nutList[0]);
            }
        }


            if (canSpawnNutrient)
            {
                if (Manager.Instance.GetCanStartGeneringAliments() || m_PlantsController.m_Lvl > 0)
                {
                    // Unity reports a destroyed object as null, so a new nutrient spawns in the
                    // frame after the previous one is gone, which keeps at most one per supply.
                    if (CanSpawnNutrient())
                    {
                        nutList[0] = Instantiate(perfabNutrient, transform.position, Quaternion.identity);
                        nutList[0].GetComponent<AlimentController>().SetNutrient(m_Parent.gameObject, colorThisSupply);
                        
                    }
                }

            }
        
    }

    bool CanSpawnNutrient()
    {
        if (nutList[0] == null)
        {
            return true;
        }

        
        return false;
    }

    IEnumerator NextNutrient()
    {
        yield return new WaitForSeconds(timeForNextNutrient);
        canSpawnNutrient = true;
    }

}
