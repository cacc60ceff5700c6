/*
 * Each member is a distinct single bit, so any combination ORs into one uint without overlap.
 */
using System;

namespace UnityEngine.Arm.NG
{
    [Flags]
    public enum NSSContextFlags : uint
    {
        None = 0,
        Quantized = 1u << 0,
        HighDynamicRange = 1u << 1,
        DepthInverted = 1u << 2,
        DepthInfinite = 1u << 3,
        ResampleBicubic = 1u << 4,
        Allow16Bit = 1u << 5,
        ManageHistory = 1u << 6,
        PreProcessFragment = 1u << 7,
        PostProcessFragment = 1u << 8,
    }
}
