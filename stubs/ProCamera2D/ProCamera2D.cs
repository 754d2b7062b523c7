// Stand-in for the ProCamera2D camera plug-in: it keeps its settings (enabled, numeric boundaries, screen size) and moves nothing.
using System;
using UnityEngine;

namespace Com.LuisPedroFonseca.ProCamera2D
{
    public class ProCamera2D : MonoBehaviour
    {
        static ProCamera2D _instance;

        public static ProCamera2D Instance
        {
            get
            {
                if (!_instance) _instance = FindObjectOfType<ProCamera2D>();
                return _instance;
            }
        }

        public Vector2 ScreenSizeInWorldCoordinates;

        void Awake()
        {
            _instance = this;
            CalculateScreenSize();
        }

        /// <summary>The camera's view in world units, from its orthographic size and aspect.</summary>
        public void CalculateScreenSize()
        {
            Camera cam = GetComponent<Camera>();
            ScreenSizeInWorldCoordinates = new Vector2(cam.orthographicSize * 2f * cam.aspect, cam.orthographicSize * 2f);
        }
    }

    public class ProCamera2DNumericBoundaries : MonoBehaviour
    {
        public bool UseNumericBoundaries = true;
    }

    [AttributeUsage(AttributeTargets.Field)]
    public class MinMaxSliderAttribute : Attribute { public MinMaxSliderAttribute(float min, float max) { } }
}
