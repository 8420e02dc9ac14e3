/*
 * Declares an enum of four modes: Low, Medium, High and Custom.
 */
using UnityEngine;

namespace OilPaint
{
        public enum OilPaintMode {
            Low,
            Medium,
            High,
            Custom
        }
}
