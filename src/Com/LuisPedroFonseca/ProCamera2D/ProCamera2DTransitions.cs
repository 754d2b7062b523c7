/*
 * Defines two camera data structs. CameraCollisionState holds eight flags, a vertical one and a
 * horizontal one for each of four corners. ConstantShakeLayer holds a frequency range and three
 * amplitudes.
 */
using UnityEngine;
using System;

namespace Com.LuisPedroFonseca.ProCamera2D
{
    public struct CameraCollisionState
    {
        public bool VTopLeft;
        public bool HTopLeft;
        public bool VTopRight;
        public bool HTopRight;
        public bool VBottomLeft;
        public bool HBottomLeft;
        public bool VBottomRight;
        public bool HBottomRight;
    }

    [System.Serializable]
    public struct ConstantShakeLayer
    {
        [MinMaxSlider(0.001f, 10)]
        public Vector2 Frequency;

        /// <summary>
        /// Range limits only editing in the Unity inspector; values assigned from code are not
        /// clamped.
        /// </summary>
        [Range(0f, 100f)]
        public float AmplitudeHorizontal;

        [Range(0f, 100f)]
        public float AmplitudeVertical;

        [Range(0f, 100f)]
        public float AmplitudeDepth;
    }
}
