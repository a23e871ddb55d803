/*
 * Scrolls seven sky pieces left at speed units per second as an endless strip. Start lines them up
 * rightwards from endPos, each distance apart, at height y and depth Z. Each frame, a piece at or
 * past endPos jumps to distance right of the piece that wrapped before it, so the spacing stays
 * distance as they cycle.
 */
using UnityEngine;

public class SkyMoving : MonoBehaviour
{
    public GameObject sky1;
    public GameObject sky2;
    public GameObject sky3;
    public GameObject sky4;
    public GameObject sky5;
    public GameObject sky6;
    public GameObject sky7;
    public float speed;
    public float distance;
    public float y;
    public float Z;
    public Transform initPos;
    public Transform endPos;

    void Start()
    {
        // sky7 takes endPos's full position, including its y and z; for endPos x 0 and distance 20
        // the others land at 20, 40, up to 120 for sky1.
        sky7.transform.position = endPos.position;
        sky6.transform.position = new Vector3(sky7.transform.position.x + distance, y, Z);
        sky5.transform.position = new Vector3(sky6.transform.position.x + distance, y, Z);
        sky4.transform.position = new Vector3(sky5.transform.position.x + distance, y, Z);
        sky3.transform.position = new Vector3(sky4.transform.position.x + distance, y, Z);
        sky2.transform.position = new Vector3(sky3.transform.position.x + distance, y, Z);
        sky1.transform.position = new Vector3(sky2.transform.position.x + distance, y, Z);
        
    }

    void Update()
    {
        sky1.transform.position -= new Vector3(speed, 0, 0) * Time.deltaTime;
        sky2.transform.position -= new Vector3(speed, 0, 0) * Time.deltaTime;
        sky3.transform.position -= new Vector3(speed, 0, 0) * Time.deltaTime;
        sky4.transform.position -= new Vector3(speed, 0, 0) * Time.deltaTime;
        sky5.transform.position -= new Vector3(speed, 0, 0) * Time.deltaTime;
        sky6.transform.position -= new Vector3(speed, 0, 0) * Time.deltaTime;
        sky7.transform.position -= new Vector3(speed, 0, 0) * Time.deltaTime;

        // Pieces reach endPos in the order sky7, sky6, down to sky1, and each follows the one that
        // wrapped just before it; sky7 already sits at endPos, so it wraps on the first frame to
        // distance past sky1.
        if(sky1.transform.position.x <= endPos.position.x)
        {
            sky1.transform.position = new Vector3(sky2.transform.position.x + distance, y, Z);
        }
        if (sky2.transform.position.x <= endPos.position.x)
        {
            sky2.transform.position = new Vector3(sky3.transform.position.x + distance, y, Z);
        }
        if (sky3.transform.position.x <= endPos.position.x)
        {
            sky3.transform.position = new Vector3(sky4.transform.position.x + distance, y, Z);
        }
        if (sky4.transform.position.x <= endPos.position.x)
        {
            sky4.transform.position = new Vector3(sky5.transform.position.x + distance, y, Z);
        }
        if (sky5.transform.position.x <= endPos.position.x)
        {
            sky5.transform.position = new Vector3(sky6.transform.position.x + distance, y, Z);
        }
        if (sky6.transform.position.x <= endPos.position.x)
        {
            sky6.transform.position = new Vector3(sky7.transform.position.x + distance, y, Z);
        }
        if (sky7.transform.position.x <= endPos.position.x)
        {
            sky7.transform.position = new Vector3(sky1.transform.position.x + distance, y, Z);
        }
    }
}
