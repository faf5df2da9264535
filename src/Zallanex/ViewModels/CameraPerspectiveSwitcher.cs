/*
 * Blends a camera's projection between perspective and orthographic. OnAwake captures the screen
 * aspect and builds both matrices. Each setter skips unchanged values, rebuilds the matrices that
 * depend on its value, and writes the blend to the camera. OrthographicPower is the blend weight:
 * 0 gives pure perspective and 1 gives pure orthographic. The camera's projection is left
 * untouched until the first setter call, and setters need camera_ from OnAwake.
 */
using Log = System.Log;
using Ninject;
using UnityEngine;
using TalriTec.Mvvm;

namespace Zallanex.ViewModels
{
    [RequireComponent(typeof(Camera))]
    public class CameraPerspectiveSwitcher : ViewModelBase
    {
        private Matrix4x4 ortho_;
        private Matrix4x4 perspective_;
        private float aspect_;
        private float fov_ = 60;
        private float near_ = 0.3f;
        private float far_ = 1000;
        private float orthographicSize_ = 1;
        private float orthographicPower_ = 0;

        private Camera camera_;

        public float FieldOfView
        {
            get { return fov_; }
            set
            {
                if (value == fov_)
                    return;
                fov_ = value;

                UpdatePerspectiveMatrix_();

                RecalculateCameraMatrix_();
            }
        }

        public float NearClippingPlane
        {
            get { return near_; }
            set
            {
                if (value == near_)
                    return;

                near_ = value;

                UpdateOrthoMatrix_();

                UpdatePerspectiveMatrix_();

                RecalculateCameraMatrix_();
            }
        }

        public float FarClippingPlane
        {
            get { return far_; }
            set
            {
                if (value == far_) return;

                far_ = value;

                UpdateOrthoMatrix_();

                UpdatePerspectiveMatrix_();

                RecalculateCameraMatrix_();
            }
        }

        private void RecalculateCameraMatrix_()
        {
            var m = new Matrix4x4();
            for (var i = 0; i < 16; ++i)
                m[i] = Mathf.Lerp(perspective_[i], ortho_[i], orthographicPower_);
            camera_.projectionMatrix = m;
        }

        public float OrthographicSize
        {
            get { return orthographicSize_; }
            set
            {
                if (value == orthographicSize_) return;

                orthographicSize_ = value;

                UpdateOrthoMatrix_();

                RecalculateCameraMatrix_();
            }
        }

        public float OrthographicPower
        {
            get { return orthographicPower_; }
            set
            {
                if (value == orthographicPower_) return;

                // The check above compares the raw value, so setting 2 when the power is already 1
                // still clamps to 1 and recalculates.
                orthographicPower_ = Mathf.Clamp01(value);

                RecalculateCameraMatrix_();
            }
        }

        private void UpdateOrthoMatrix_()
        {
            // The half-width is the size times the aspect. A size of 1 on a 1920 by 1080 screen
            // spans -1.78 to 1.78 across and -1 to 1 vertically.
            ortho_ = Matrix4x4.Ortho(-OrthographicSize * aspect_, OrthographicSize * aspect_, -OrthographicSize, OrthographicSize, near_, far_);
        }

        private void UpdatePerspectiveMatrix_()
        {
            perspective_ = Matrix4x4.Perspective(fov_, aspect_, near_, far_);
        }

        protected override void OnAwake()
        {
            camera_ = GetComponent<Camera>();

            // The aspect is read once here, and every later matrix rebuild reuses it.
            aspect_ = (float)Screen.width / (float)Screen.height;

            UpdateOrthoMatrix_();

            UpdatePerspectiveMatrix_();
        }
    }
}
