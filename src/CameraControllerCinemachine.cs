/*
 * Same camera controls as the plain controller, but they act on this object's transform and on a
 * CinemachineVirtualCamera's lens. WASD moves by unscaled time, a middle-button drag offsets the
 * position from where the drag began, and scrolling changes the lens FieldOfView. Everything is
 * clamped to the min/max bounds, and only while Manager reports active play.
 */
using UnityEngine;
using Cinemachine;

public class CameraControllerCinemachine : MonoBehaviour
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

    CinemachineVirtualCamera vCam;

    private Camera m_Cam;

    // Start is called before the first frame update
    void Start()
    {
        // A CinemachineVirtualCamera must be on this object, because drag and zoom read and write
        // its lens.
        vCam = GetComponent<CinemachineVirtualCamera>();
    }

    // Update is called once per frame
    void Update()
    {

        if (Manager.Instance.StillPlaying())
        {


            if (Input.GetKey(KeyCode.W))
            {
                // unscaledDeltaTime keeps key movement at speed units per real second, even when
                // Time.timeScale is zero.
                transform.position += new Vector3(0, speed * Time.unscaledDeltaTime, 0);
            }
            if (Input.GetKey(KeyCode.S))
            {
                transform.position -= new Vector3(0, speed * Time.unscaledDeltaTime, 0);
            }
            if (Input.GetKey(KeyCode.A))
            {
                transform.position -= new Vector3(speed * Time.unscaledDeltaTime, 0, 0);
            }
            if (Input.GetKey(KeyCode.D))
            {
                transform.position += new Vector3(speed * Time.unscaledDeltaTime, 0, 0);
            }
            if (Input.GetMouseButton(2))
            {
                panDifference = Input.mousePosition;

                // The first frame of a drag records the start mouse position and this transform's
                // position. Later frames offset from those.
                if (doPan == false)
                {
                    print("doing");
                    doPan = true;
                    panOrigin = Input.mousePosition;
                    lastCamSite = transform.position;
                }
            }
            else
            {
                doPan = false;
            }
            if (doPan)
            {
                // Dragging 10 pixels right with panSpeed 20 and FieldOfView 4 moves (-10) * 20 * 4
                // = -800 in x from lastCamSite.
                Vector3 move = (panOrigin - panDifference) * panSpeed * vCam.m_Lens.FieldOfView;
                transform.position = lastCamSite + move;
            }

            // Each scroll step moves FieldOfView by 2, clamped to minZoom..maxZoom.
            vCam.m_Lens.FieldOfView = Mathf.Clamp(vCam.m_Lens.FieldOfView - Input.mouseScrollDelta.y * 2, minZoom, maxZoom);

            // Clamping last keeps WASD and drag results inside the bounds.
            float x = Mathf.Clamp(transform.position.x, minStartX, maxStartX);
            float y = Mathf.Clamp(transform.position.y, minStartY, maxStartY);
            float z = transform.position.z;

            transform.position = new Vector3(x, y, z);
        }
    }
}
