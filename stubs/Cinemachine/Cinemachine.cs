// Stand-in for the camera package Cinemachine: a virtual camera with its lens, and the
// state-driven camera, which keep plain state.
using UnityEngine;

namespace Cinemachine
{
    public struct LensSettings
    {
        public float FieldOfView;
    }

    public class CinemachineVirtualCamera : Behaviour
    {
        public LensSettings m_Lens;
    }

    public class CinemachineStateDrivenCamera : Behaviour
    {
    }
}
