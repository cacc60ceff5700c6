/*
 * A flags mask of five single-bit extension requirements; the native uint is cast directly onto
 * these bits.
 */
using System;

namespace UnityEngine.Arm.NG
{
    [Flags]
    public enum ArmNGNSSRequiredExtensionMask : uint
    {
        None = 0,
        KhrDynamicRendering = 1u << 0,
        KhrMaintenance5 = 1u << 1,
        KhrDeferredHostOperations = 1u << 2,
        ArmDataGraph = 1u << 3,
        ArmTensors = 1u << 4
    }
}
