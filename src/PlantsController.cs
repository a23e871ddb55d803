/*
 * Models a plant fed by coloured supplies and nutrients. Each level has a FlowerNeeds record whose
 * myColors give the required count per colour, while ConnectedToMe counts supplies attached, and
 * needsSatisfied is recomputed whenever one is added or removed. While unsatisfied at level 1 or
 * higher, alimentHave drains each frame and OnDie fires once it reaches zero; while satisfied,
 * each Nutrient trigger adds one, and a full bar levels up, swapping needs and raising
 * LevelController.maxRoot, or at level 3 reports a win to Manager.
 */
using System;
using TMPro;
using UnityEngine;

[Serializable]
public class FlowerColors
{
    public Color color;
    public int qtty;
}

[Serializable]
public class FlowerNeeds
{
    public float alimentNeed;
    public float alimentHave;
    public FlowerColors[] myColors;

    public bool CanLevelUp()
    {
        if (alimentHave >= alimentNeed)
        {
            return true;
        }
        return false;
    }

    /// <summary>
    /// Colours match when r, g and b each differ by at most 0.1; alpha is ignored. For example (1,
    /// 0.5, 0) matches (0.95, 0.58, 0.02).
    /// </summary>
    public static bool CompareColors(Color colorA, Color colorB)
    {
        if (Mathf.Abs(colorA.r - colorB.r) > 0.1f) 
        {
            return false;
        }
        if (Mathf.Abs(colorA.g - colorB.g) > 0.1f)
        {
            return false;
        }
        if (Mathf.Abs(colorA.b - colorB.b) > 0.1f)
        {
            return false;
        }
        return true;
    }
}

public class PlantsController : Nodo
{

    public Color myColorDallevikEsteSi;
    public FlowerNeeds FirstLevelNeeds;
    public FlowerNeeds SecondLevelNeeds;
    public FlowerNeeds ThirdLevelNeeds;
    /// <summary>
    /// Refers to one of the three level records rather than a copy, so draining and feeding change
    /// that record.
    /// </summary>
    public FlowerNeeds ActualNeeds;
    public FlowerColors[] ConnectedToMe;
    public bool needsSatisfied = false;
    public Action OnColorChange;
    public PlantName plantName;

    public Sprite seed;
    public Sprite[] sunFlower;
    public Sprite[] tulip;
    public Sprite[] cactus;
    SpriteRenderer spriteRenderer;

    [Header("PlantLvls")]
    public int m_Lvl;
    public int extaRootLv2 = 5;
    public int extaRootLv3 = 10;
    private LevelController m_LevelController;
    public bool thisPlantWin = false;

    public sliderControl slider;
    public float LifeLoss=1;
    public ParticleSystem PlantLevelUpgrade_particles;
    public ParticleSystem PlantWin_particles;

    public static Action OnDie;

    public enum PlantName
    {
        SunFlower ,
        Tulip ,
        Cactus ,
    }

    private void Awake()
    {
        m_LevelController = GameObject.FindGameObjectWithTag("LevelController").GetComponent<LevelController>();
        // Four entry slots are allocated, replacing any array set in the inspector.
        entriesType = new GridTypes[4];
        ActualNeeds = FirstLevelNeeds;
        m_PlantsController = this;
    }

    void Start()
    {
        InitNeeds();
        spriteRenderer = GetComponent<SpriteRenderer>();
        InitColors();
        SetValue();
        SetPlantSprite();
    }

    void InitNeeds()
    {
        // Later levels start partly full: alimentNeed 10 gives 5 at level 2 and about 6.67 at
        // level 3.
        SecondLevelNeeds.alimentHave = SecondLevelNeeds.alimentNeed / 2f;
        ThirdLevelNeeds.alimentHave = ThirdLevelNeeds.alimentNeed / 1.5f;
    }

    void SetPlantSprite()
    {
        // Level 0 shows the seed; higher levels index the species array at m_Lvl - 1.
        if (m_Lvl == 0)
        {
            spriteRenderer.sprite = seed;
        }
        else
        {
            switch (plantName)
            {
                case PlantName.SunFlower:
                    spriteRenderer.sprite = sunFlower[m_Lvl - 1];
                    break;
                case PlantName.Tulip:
                    spriteRenderer.sprite = tulip[m_Lvl - 1];
                    break;
                case PlantName.Cactus:
                    spriteRenderer.sprite = cactus[m_Lvl - 1];
                    break;
                default:
                    break;
            }
        }
    }

    void InitColors()
    {
        // Rebuilds counts with one entry per required colour; after level 1, counts of matching
        // colours carry over from the previous ConnectedToMe, and colours the new level does not
        // require are dropped.
        FlowerColors[] flowerColors = new FlowerColors[ActualNeeds.myColors.Length];
        for (int i = 0; i < ActualNeeds.myColors.Length; i++)
        {
            flowerColors[i] = new FlowerColors();
            flowerColors[i].color = ActualNeeds.myColors[i].color;
            flowerColors[i].qtty = 0;
            if (ActualNeeds != FirstLevelNeeds)
            {
                foreach (var connected in ConnectedToMe)
                {
                    if (FlowerNeeds.CompareColors(connected.color, flowerColors[i].color))
                    {
                        flowerColors[i].qtty = connected.qtty;
                    }
                }
            }
        }
        ConnectedToMe = flowerColors;
    }

    private void OnMouseDown()
    {
        Manager.Instance.SetPlantMode(this);
    }

    void Update()
    {
        if (Manager.Instance.StillPlaying())
        {
            if (m_Lvl == 0)
            {
                // A seed becomes level 1 only once Manager allows it; until then it does not
                // drain.
                if (Manager.Instance.GetCanStartGeneringAliments())
                {
                    m_Lvl = 1;
                    SetPlantSprite();
                    SetValue();
                }
            }
            if (needsSatisfied == false && m_Lvl > 0)
            {
                // Drains LifeLoss per second: LifeLoss 1 empties alimentHave 5 in five seconds,
                // after which OnDie is raised on every frame the value stays at or below zero.
                ActualNeeds.alimentHave -= LifeLoss * Time.deltaTime;//Reducción de la vida de la planta
                SetValue();
                if (ActualNeeds.alimentHave <= 0f)
                {
                    OnDie?.Invoke();
                }
            }
        }
    }

    bool IAcceptSupply(Color color)
    {
        if (needsSatisfied)
        {
            return true;
        }
        foreach (var item in ActualNeeds.myColors)
        {
            if (FlowerNeeds.CompareColors(item.color, color))
            {
                return true;
            }
        }
        return false;
    }

    /// <summary>
    /// True when the colour is required and fewer are attached than needed; the first attached
    /// entry matching the colour decides, so need 2 with 1 attached gives true and with 2 gives
    /// false.
    /// </summary>
    public bool IAcceptMoreSupply(Color color)
    {
        if (IAcceptSupply(color) == false)
        {
            return false;
        }
        foreach (var itemConnected in ConnectedToMe)
        {
            foreach (var itemNeed in ActualNeeds.myColors)
            {
                //itemConnected es una posición en mi array de colores solicitados y tengo XXcantidad
                //itemNeed es una posición en una array de colores solicitados XXcantidadNecesaria
                if (FlowerNeeds.CompareColors(itemConnected.color, color) && FlowerNeeds.CompareColors(itemNeed.color, color))
                {
                    if (itemConnected.qtty < itemNeed.qtty)
                    {
                        return true;
                    }
                    else
                    {
                        return false;
                    }
                }
            }
        }
        return false;
    }

    /// <summary>
    /// Counts one more supply of this colour, then checks whether the needs are met.
    /// </summary>
    internal void SupplyReached(Color color)
    {
        // Every entry within 0.1 of the colour is incremented, not just the first.
        foreach (var item in ConnectedToMe)
        {
            if (FlowerNeeds.CompareColors(item.color, color))
            {
                item.qtty++;
            }
        }

        needsSatisfied = CheckIfSatisfied();
    }

    /// <summary>
    /// Satisfied only when no required colour can take more; an empty requirement list counts as
    /// satisfied.
    /// </summary>
    bool CheckIfSatisfied()
    {
        foreach (var item in ActualNeeds.myColors)
        {
            if (IAcceptMoreSupply(item.color))
            {
                return false;
            }
        }
        return true;
    }

    private void OnTriggerEnter2D(Collider2D collision)
    {
        if (collision.tag == "Nutrient")
        {
            CheckNutrient(collision.gameObject.GetComponent<AlimentController>().GetColor());
            // The nutrient is destroyed whether or not the plant absorbs it.
            Destroy(collision.gameObject);
        }
    }

    void CheckNutrient(Color _colorNut)
    {
        // Each absorbed nutrient adds exactly 1, so a level 2 bar of 10 starting at 5 needs five
        // nutrients.
        if (needsSatisfied && ActualNeeds.alimentHave < ActualNeeds.alimentNeed)
        {
            ActualNeeds.alimentHave += 1;//Absorvemos el aliento
            SetValue();
            if (ActualNeeds.alimentHave >= ActualNeeds.alimentNeed)
            {
                if (m_Lvl < 3)
                {
                    LevelUp();
                }
                else
                {
                    m_Lvl = 4;
                    SetPlantSprite();
                    thisPlantWin = true;
                    PlantLevelUpgrade_particles.Play();
                    PlantWin_particles.Play();
                    Manager.Instance.SetWin();
                }
            }
        }
    }


    void LevelUp()
    {
        // Levels 2 and 3 add root capacity to LevelController and rebuild colour counts for the
        // new needs, which may already be met by carried-over supplies.
        m_Lvl += 1;
        SetPlantSprite();
        switch (m_Lvl)
        {
            case 2:
                m_LevelController.maxRoot += extaRootLv2;
                ActualNeeds = SecondLevelNeeds;
                InitColors();
                break;
            case 3:
                m_LevelController.maxRoot += extaRootLv3;
                ActualNeeds = ThirdLevelNeeds;
                InitColors();
                break;
            default:
                break;
        }

        FMODUnity.RuntimeManager.PlayOneShot("event:/Plant/Plant_levelUpgrade");
        PlantLevelUpgrade_particles.Play();
        needsSatisfied = CheckIfSatisfied();
    }

    internal void RemovedSupply(Color colorThisSupply)
    {
        // Only the first matching entry is decremented and the win flag cleared; an unmatched
        // colour changes nothing.
        foreach (var item in ConnectedToMe)
        {
            if (FlowerNeeds.CompareColors(item.color, colorThisSupply))
            {
                item.qtty--;
                needsSatisfied = CheckIfSatisfied();
                thisPlantWin = false;
                return;
            }
        }
        return;
    }
    public void SetValue()
    {
        if (slider.gameObject.activeInHierarchy == false)
        {
            slider.gameObject.SetActive(true);
        }
        // Passes the fill ratio, for example 3 of 10 gives 0.3, together with the current level.
        slider.SetSliderValue(ActualNeeds.alimentHave / ActualNeeds.alimentNeed, m_Lvl);
    }
}
