/*
 * Shows one colored ball for each unit of the watched plant's needs, and rebuilds the display only
 * when the plant's m_Lvl changes.
 */
using UnityEngine;
using UnityEngine.UI;


public class BallColorController : MonoBehaviour {
 

    //Check Manager for levels
    public GameObject[] ballColor;
    public PlantsController plantController;
    /// <summary>
    /// Because it starts at -1, the first Update rebuilds the balls unless m_Lvl is also -1.
    /// </summary>
    int lvl = -1;

    FlowerNeeds ActualNeeds;

    // Start is called before the first frame update
    void Start() {
        foreach (GameObject g in ballColor) {
            g.SetActive(false);
        }
    }

    // Update is called once per frame
    void Update() {
        ActualNeeds = plantController.ActualNeeds;
        if (lvl != plantController.m_Lvl) {

            lvl = plantController.m_Lvl;

            foreach (GameObject g in ballColor) {
                g.SetActive(false);
            }
            int count = 0;
            // Each color fills qtty consecutive slots. Colors with qtty 2 and 1 light slots 0 and
            // 1, then slot 2. ballColor needs at least as many entries as the total qtty.
            foreach (FlowerColors g in ActualNeeds.myColors) {
                for (int i = 0; i <= g.qtty - 1; i++) {
                    
                    ballColor[count].SetActive(true);
                    ballColor[count].GetComponent<SpriteRenderer>().color = g.color;
                    count++;
                }
            }
        }   
    }
}
