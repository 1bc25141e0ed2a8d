/*
 * Drives this object's camera as a sky camera. Before each render it copies the main camera's
 * field of view and rotation and follows a scaled copy of its position, so a small model scene
 * looks like a distant backdrop.
 */
using UnityEngine;

namespace Gamekit3D.SkyboxVolume
{
    [RequireComponent(typeof(Camera))]
    public class Skybox3D : MonoBehaviour
    {
        [Tooltip("The main camera in the scene. If null, Camera.main is used.")]
        public new Camera camera;

        private Camera skyCam;
        private Transform cameraTransform;

        [Tooltip("A smaller value here increases the scale of the skybox.")]
        public float movementCoefficient = 0.01f;


        void Start()
        {
            if (camera == null)
                camera = Camera.main;
            // The main camera keeps the colour already in the target and clears only depth, so an
            // earlier render shows behind its geometry.
            camera.clearFlags = CameraClearFlags.Depth;
            cameraTransform = camera.transform;
            skyCam = GetComponent<Camera>();
        }

        void OnPreRender()
        {
            if (camera != null)
            {
                skyCam.fieldOfView = camera.fieldOfView;
                transform.rotation = cameraTransform.rotation;
                // With the default of 0.01, moving the main camera 100 units moves this one 1 unit
                // locally, so the sky barely shifts.
                transform.localPosition = cameraTransform.position * movementCoefficient;
            }
        }
    }
}
