/*
 * Moves a colored nutrient sprite along a chain of Nodo objects by following each node's m_Parent
 * link. SetNutrient sets the current target and the node after it. Each Update steps toward the
 * current target and moves both targets one link along on arrival. SetNutrient must run before the
 * first Update, because Update reads movingPos.
 */
using UnityEngine;

public class AlimentController : MonoBehaviour
{
    public float speed = 1;
    private GameObject nextPos;
    private GameObject movingPos;
    private float distanceToArrive = 0.05f;
    private float distanceToDetectArround = 0.05f;
    private Collider2D collider;
    
    public void SetNutrient(GameObject next, Color color)
    {        
        movingPos = next;
        nextPos = movingPos.GetComponent<Nodo>().m_Parent.gameObject;
        GetComponent<SpriteRenderer>().color = color;
        collider = GetComponent<Collider2D>();
    }

    // Update is called once per frame
    void Update()
    {        
        transform.position = Vector3.MoveTowards(transform.position, movingPos.transform.position, speed * Time.deltaTime);


        // On arrival, nextPos becomes the target. If that node has no m_Parent, nextPos keeps its
        // old value, so later arrivals keep targeting the same node.
        if (Vector2.Distance(transform.position, movingPos.transform.position) < distanceToArrive)
        {            
            movingPos = nextPos;
            if (movingPos.GetComponent<Nodo>().m_Parent != null)
            {
                nextPos = movingPos.GetComponent<Nodo>().m_Parent.gameObject;
            }
            Vector3 dir = (movingPos.transform.position- transform.position).normalized;
            int angle = 0;
            // For dir (0.8, 0.6) the horizontal part is larger and the angle is 90. For (0.6, 0.8)
            // it stays 0.
            if (Mathf.Abs(dir.x) > Mathf.Abs(dir.y))
            {
                
                    angle = 90;
            }
            transform.eulerAngles = new Vector3(0,0, angle);
        }


    }

    public Color GetColor()
    {
        return GetComponent<SpriteRenderer>().color;
    }

}
