/*
 * Members take implicit values 0, 1 and 2 in declaration order.
 */
namespace UnityEngine.Arm.NG
{
    public enum ArmNGNSSQualityMode : uint
    {
        Quality,
        Balanced,
        Performance
    }
}
