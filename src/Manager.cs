/*
 * A scene-wide singleton for game state. It tracks whether play has started, been won or been
 * lost, which root is selected, and up to three highlight objects that mark where a root can grow.
 * Awake registers the instance, collects Plant-tagged objects, and subscribes SetLost to the
 * static PlantsController.OnDie event, which OnDisable removes. Other scripts gate input on
 * StillPlaying. StartPlaying, called at the end of LevelController's intro, enables play and shows
 * the first highlights.
 */
using FMOD.Studio;
using FMODUnity;
using UnityEngine;

public class Manager : MonoBehaviour
{
    private static Manager m_Instance;
    
    public Selector m_Selector;
 
    public GameObject m_tileBlink;
    private GameObject[] tileBlinklist;
    public PlantsController m_actualPlant;
    public GameObject[] m_plants { get; private set; }
    public bool lost { get; private set; }
    public bool win { get; private set; }
    public CuadradoRaices lastRootSelected;
    public bool readyToPlay;

    public static Manager Instance
    {
        get { return GetInstance(); }
    }

    void Awake()
    {
        // The most recently awakened Manager becomes Instance.
        m_Instance = this;
        tileBlinklist = new GameObject[3];
        m_plants = GameObject.FindGameObjectsWithTag("Plant");
        PlantsController.OnDie += SetLost;        
        win = false;
        lost = false;
    }

    void OnDisable()
    {
        // Removing the static subscription stops OnDie from reaching this Manager once it is
        // disabled.
        PlantsController.OnDie -= SetLost;
    }

    private static Manager GetInstance()
    {
        if (m_Instance == null)
        {
            // When no Manager exists, a new GameObject with one is created. Its Awake runs during
            // AddComponent and also sets m_Instance.
            m_Instance = new GameObject("GameController").AddComponent<Manager>();
        }

        return m_Instance;
    }

    internal void StartPlaying()
    {
        readyToPlay = true;
        // lastRootSelected must already be set, for example by a CuadradoRaices that attached to a
        // plant in its Start.
        lastRootSelected.PutTileBlink();
        m_Selector.Init();
    }

    public void SetPlantMode(PlantsController plant)
    {
        m_actualPlant = plant;

    }


    public void SetSelectionMode(CuadradoRaices root)
    {
        // Selection no longer changes once the level is won.
        if(!win)
        {
            lastRootSelected = root;
            m_Selector.transform.position = lastRootSelected.transform.position;
        }
    }

    public void SetTilesBlink(GameObject a, GameObject b, GameObject c)
    {
        // Old highlights are destroyed before new ones are placed, so one set exists at a time.
        foreach (GameObject g in tileBlinklist)
        {
            Destroy(g);
        }
        if(a != null)
        {
            tileBlinklist[0] = Instantiate(m_tileBlink, a.transform.position, Quaternion.identity);

        }
        if (b != null)
        {
            tileBlinklist[1] = Instantiate(m_tileBlink, b.transform.position, Quaternion.identity);

        }
        if (c != null)
        {
            tileBlinklist[2] = Instantiate(m_tileBlink, c.transform.position, Quaternion.identity);

        }



    }
    public void DestroyTileBlink()
    {
        foreach (GameObject g in tileBlinklist)
        {
            Destroy(g);
        }
    }

    public void SetLost()
    {
        lost = true;
        m_Selector.Hide();
        m_Selector.levelController.EndGame(false);
        
        // Stops one StudioEventEmitter found in the scene, if any, before the death sound plays.
        StudioEventEmitter emitter = (StudioEventEmitter)(FindObjectOfType(typeof(StudioEventEmitter)));
        if (emitter != null)
        {
            emitter.Stop();
        }

        FMODUnity.RuntimeManager.PlayOneShot("event:/Plant/Plant_die");
    }

    public void SetWin()
    {
        // The level is won only if every plant has thisPlantWin.
        bool allPlantsWin = true;
        foreach (GameObject g in m_plants)
        {
            if (!g.GetComponent<PlantsController>().thisPlantWin)
            {
                allPlantsWin = false;
            }
        }
        if (allPlantsWin)
        {
            Debug.Log("you win");
            win = true;
            DestroyTileBlink();
            m_Selector.Hide();
            m_Selector.levelController.EndGame(true);
            // As on a loss, one found emitter is stopped before the win sound plays.
            StudioEventEmitter emitter = (StudioEventEmitter)(FindObjectOfType(typeof(StudioEventEmitter)));
            if (emitter != null)
            {
                emitter.Stop();
            }
            FMODUnity.RuntimeManager.PlayOneShot("event:/Plant/Plant_levelWin");
        }
    }

    public bool GetWin()
    {
        return win;
    }
    public bool GetLost()
    {
        return lost;
    }

    public bool StillPlaying()
    {
        // False before StartPlaying and after either end state. Camera and root input check it
        // before acting.
        return readyToPlay && !lost && !win;
    }

    public bool GetCanStartGeneringAliments()
    {
        // Any plant without needsSatisfied makes this false. With no plants it stays true.
        bool b = true;
        foreach (GameObject g in m_plants)
        {
            if (!g.GetComponent<PlantsController>().needsSatisfied)
            {
                b = false;
            }
        }
        return b;
    }

    private void Update()
    {
        // Clearing every frame after the end removes any highlights created after the game
        // finished.
        if (win || lost)
        {
            DestroyTileBlink();
        }  
    }
}
