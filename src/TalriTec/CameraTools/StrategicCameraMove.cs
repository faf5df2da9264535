/*
 * AutoUpdate, called once a frame, projects the mouse onto the ground plane y = 0. While Pressed,
 * it moves the camera by how far that ground point moved, so the spot under the pointer stays
 * under it, and keeps the move per second as velocity. After release, the camera keeps moving by
 * velocity, which decays toward zero at the damping rate. Each update ends with Clamp_, which
 * keeps x and z inside the bounds collider's box.
 */
using UnityEngine;

namespace TalriTec.CameraTools
{
    /// <summary>
    /// Drags the map camera over the ground while the pointer is pressed, keeps sliding a little after release,
    /// and keeps it inside the bounds collider.
    /// </summary>
    public class StrategicCameraMove
    {
        private Camera camera_;
        private Transform cameraTransform_;
        private readonly float damping_;
        private Vector3 lastPointer_;
        private Vector3 velocity_;
        private bool dragging_;

        public StrategicCameraMove(Camera camera, Transform cameraTransform, float damping)
        {
            camera_ = camera;
            cameraTransform_ = cameraTransform;
            damping_ = damping;
        }

        public MeshCollider BoundsCollider { get; set; }

        public bool Pressed { get; set; }

        public void AutoUpdate()
        {
            if (cameraTransform_ == null)
            {
                return;
            }
            var pointer = GroundPoint_(Input.mousePosition);
            if (Pressed)
            {
                // The first pressed frame only records the pointer, so a drag never jumps from a
                // stale point left by an earlier press.
                if (dragging_)
                {
                    // The floor of 0.0001 stops a zero frame time from dividing by zero.
                    velocity_ = (lastPointer_ - pointer) / Mathf.Max(Time.deltaTime, 0.0001f);
                    cameraTransform_.position += lastPointer_ - pointer;
                    // The camera has moved, so the ground point is taken again; the next frame
                    // measures from the new view.
                    pointer = GroundPoint_(Input.mousePosition);
                }
                dragging_ = true;
            }
            else
            {
                dragging_ = false;
                cameraTransform_.position += velocity_ * Time.deltaTime;
                // The lerp factor is capped at 1: with damping 5 and a frame of 0.02, the factor
                // is 0.1 and 90% of the speed is kept.
                velocity_ = Vector3.Lerp(velocity_, Vector3.zero, Mathf.Clamp01(damping_ * Time.deltaTime));
            }
            lastPointer_ = pointer;
            Clamp_();
        }

        /// <summary>
        /// Reset(false) ends the drag but keeps the velocity, so the camera still glides;
        /// Reset(true) stops it dead.
        /// </summary>
        public void Reset(bool stop)
        {
            dragging_ = false;
            if (stop)
            {
                velocity_ = Vector3.zero;
            }
        }

        public void Destroy()
        {
            camera_ = null;
            cameraTransform_ = null;
            BoundsCollider = null;
        }

        private Vector3 GroundPoint_(Vector3 screenPoint)
        {
            var ray = camera_.ScreenPointToRay(screenPoint);
            if (Mathf.Approximately(ray.direction.y, 0f))
            {
                return ray.origin;
            }
            // This is where the ray meets y = 0: with origin y 10 and direction y -0.5, the point
            // is origin plus 20 times the direction.
            return ray.origin - ray.direction * (ray.origin.y / ray.direction.y);
        }

        private void Clamp_()
        {
            if (BoundsCollider == null)
            {
                return;
            }
            var bounds = BoundsCollider.bounds;
            var position = cameraTransform_.position;
            // Only x and z are held to the collider's world-space box; height is left as it is.
            position.x = Mathf.Clamp(position.x, bounds.min.x, bounds.max.x);
            position.z = Mathf.Clamp(position.z, bounds.min.z, bounds.max.z);
            cameraTransform_.position = position;
        }
    }
}
