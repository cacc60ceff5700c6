/*
 * Declares Load and IsLoaded as InternalCall methods, implemented inside the engine runtime via
 * the named native header.
 */
using System.Runtime.CompilerServices;
using UnityEngine.Bindings;

namespace UnityEngine.Arm.NG
{
    [NativeHeader("Modules/Arm/ArmNGUnityPlugin.h")]
    public static class ArmNGUnityPlugin
    {
        [MethodImpl(MethodImplOptions.InternalCall)]
        public static extern bool Load();

        [MethodImpl(MethodImplOptions.InternalCall)]
        public static extern bool IsLoaded();
    }
}
