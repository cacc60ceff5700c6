/*
 * Values are implicit from 0, so their order must match the native int that GetSupportStatus
 * casts.
 */
namespace UnityEngine.Arm.NG
{
    public enum ArmNGNSSSupportStatus
    {
        Unknown,
        Supported,
        NotVulkan,
        VulkanInterfaceUnavailable,
        VulkanInterceptFailed,
        MissingRequiredExtensions,
        DeviceCreateFailed,
        DeviceLostOrShutdown
    }
}
