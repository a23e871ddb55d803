/*
 * Moves the view only while Manager reports active play. WASD shifts this object's transform at
 * speed units per second. Dragging with the middle mouse button moves Camera.main, and the scroll
 * wheel changes its fieldOfView. Camera.main's x and y are clamped to the min/max bounds at the
 * end of every frame.
 */
using UnityEngine;

public class CameraController : MonoBehaviour
{
    public float speed = 3;
    public float maxStartX = 1720;
    public float minStartX = 200;
    public float maxStartY = 880;
    public float minStartY = 200;

    public float maxZoom = 5;
    public float minZoom = 3;
    public float panSpeed = 20;
    private bool doPan = false;
    private Vector3 panOrigin;
    private Vector3 panDifference;
    private Vector3 lastCamSite;

    private Camera m_Cam;

    // Start is called before the first frame update
    void Start()
    {
        m_Cam = Camera.main;
        
    }

    // Update is called once per frame
    void Update()
    {

        // All input is ignored before Manager.StartPlaying and after a win or loss.
        if (Manager.Instance.StillPlaying())
        {


            if (Input.GetKey(KeyCode.W))
            {
                transform.position += new Vector3(0, speed * Time.deltaTime, 0);
            }
            if (Input.GetKey(KeyCode.S))
            {
                transform.position -= new Vector3(0, speed * Time.deltaTime, 0);
            }
            if (Input.GetKey(KeyCode.A))
            {
                transform.position -= new Vector3(speed * Time.deltaTime, 0, 0);
            }
            if (Input.GetKey(KeyCode.D))
            {
                transform.position += new Vector3(speed * Time.deltaTime, 0, 0);

            }
            if (Input.GetMouseButton(2))
            {
                panDifference = Input.mousePosition;

                // Only the first frame of a drag records the mouse and camera positions. Later
                // frames measure the offset from that start, not from the previous frame, so
                // releasing and pressing again starts a new drag.
                if (doPan == false)
                {
                    
                    print("doing");
                    doPan = true;
                    panOrigin = Input.mousePosition;
                    lastCamSite = Camera.main.transform.position;
                }
            }
            else
            {
                doPan = false;
            }
            if (doPan)
            {
                // The sign is reversed, so the camera moves against the drag. Moving the mouse 10
                // pixels right with panSpeed 20 and fieldOfView 4 gives (-10) * 20 * 4 = -800 in x
                // from lastCamSite.
                Vector3 move = (panOrigin - panDifference) * panSpeed * Camera.main.fieldOfView;
                Camera.main.transform.position = lastCamSite + move;

            }
            
            
            

            // Each scroll step changes fieldOfView by 2, kept between minZoom and maxZoom. A
            // positive scroll y lowers it.
            m_Cam.fieldOfView = Mathf.Clamp(m_Cam.fieldOfView - Input.mouseScrollDelta.y * 2, minZoom, maxZoom);

            // Clamping runs after the drag, so a drag past the bounds is stopped in the same
            // frame.
            float x = Mathf.Clamp(Camera.main.transform.position.x, minStartX, maxStartX);
            float y = Mathf.Clamp(Camera.main.transform.position.y, minStartY, maxStartY);
            float z = Camera.main.transform.position.z;

            Camera.main.transform.position = new Vector3(x, y, z);

        }
    }
}
