/*
 * Sequential layout makes field order and types the binary contract passed by reference to native
 * code. Reordering, inserting or resizing a field shifts every later offset. Image fields are
 * 64-bit handles; ContextFlags and QualityMode are plain uints, so enum values must be cast in.
 */
using System.Runtime.InteropServices;

namespace UnityEngine.Arm.NG
{
    [StructLayout(LayoutKind.Sequential)]
    public struct NSSDispatchParams
    {
        public ulong ContextId;
        public ulong ColorImage;
        public ulong DepthImage;
        public ulong MotionVecImage;
        public ulong OutputImage;

        public uint RenderWidth;
        public uint RenderHeight;
        public uint DisplayWidth;
        public uint DisplayHeight;

        public uint ContextFlags;
        public uint QualityMode;
        public float JitterX;
        public float JitterY;

        public float CameraNear;
        public float CameraFar;
        public float CameraFovAngleVertical;
        public float Exposure;

        public float MotionVectorScaleX;
        public float MotionVectorScaleY;
        public float FrameTimeDelta;
        public int Reset;                // int for blittable layout

        public int EnableDebugView;      // int for blittable layout
        public uint DebugViewMode;
    }
}
