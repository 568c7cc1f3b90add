/*
 * Rescales this object's local x or y so content made for the native aspect ratio keeps its shape
 * on other screens. Start records the original scale, and each Update recomputes only when the
 * screen size has changed.
 */
using UnityEngine;

public class GuiRatioFixer : MonoBehaviour 
{
		/// <summary>
		/// Zero until the first call, so the first UpdateScale always computes.
		/// </summary>
		private int currentScreenWidth = 0;
        private int currentScreenHeight = 0;
        private float originalXScale = 0.0f;
        private float originalYScale = 0.0f;

        public float m_NativeRatio = 16.0f/9.0f;

        void Start()
        {
                originalXScale = transform.localScale.x;
                originalYScale = transform.localScale.y;
                UpdateScale();
        }

        // Update is called once per frame
        void Update()
        {
                UpdateScale();
        }

        void UpdateScale()
        {
                if (currentScreenWidth != Screen.width || currentScreenHeight != Screen.height)
                {
                        currentScreenWidth = Screen.width;
                        currentScreenHeight = Screen.height;
                        float screenRatio = (float)Screen.width / (float)Screen.height;
                        // With a native ratio of about 1.778 and an original x of 1, a 4:3 screen
                        // gives 1.778 / 1.333 = 1.333, so x becomes 1.333 and y 1. A 21:9 screen
                        // gives 0.762, so x is 1 and y is the original y times 1.3125.
                        Vector3 scale = transform.localScale;

                        //if we are less wide than we are high
                        if (originalXScale * m_NativeRatio / screenRatio < 1.0f)
                        {
				//lock to width
                                scale.x = 1.0f;
                                scale.y = originalYScale * screenRatio / m_NativeRatio;
                        }
                        else
                        {
				//lock to height
                                scale.x = originalXScale * m_NativeRatio/screenRatio;
                                scale.y = 1.0f;
                        }
                        transform.localScale = scale;

                }
        }
}
