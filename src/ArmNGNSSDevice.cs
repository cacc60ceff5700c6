/*
 * Exposes the exports of the ArmNGUnityPlugin native library through static methods. The two
 * payload creators call straight through to native code. The callback, status and mask getters
 * catch a missing library or a missing entry point and return a neutral value instead: a zero
 * pointer with false, Unknown, or None. This lets callers probe for support without handling
 * exceptions.
 */
using System;
using System.Runtime.InteropServices;

namespace UnityEngine.Arm.NG
{
    public static class ArmNGNSSDevice
    {
        /// <summary>
        /// Shared by every DllImport; the library is resolved on first call, so absence appears as
        /// DllNotFoundException at that call.
        /// </summary>
        private const string k_DllName = "ArmNGUnityPlugin";

        /// <summary>
        /// The struct is passed by address; native code reads it in NSSDispatchParams' sequential
        /// field order.
        /// </summary>
        [DllImport(k_DllName, CallingConvention = CallingConvention.Cdecl, EntryPoint = "ArmNGUnityPlugin_CreateNSSDispatchPayload")]
        private static extern IntPtr ArmNGUnityPlugin_CreateNSSDispatchPayload(ref NSSDispatchParams p);

        [DllImport(k_DllName, CallingConvention = CallingConvention.Cdecl, EntryPoint = "ArmNGUnityPlugin_CreateNSSDestroyPayload")]
        private static extern IntPtr ArmNGUnityPlugin_CreateNSSDestroyPayload(ulong contextId);

        [DllImport(k_DllName, CallingConvention = CallingConvention.Cdecl, EntryPoint = "ArmNGUnityPlugin_GetNSSDispatchCallback")]
        private static extern IntPtr ArmNGUnityPlugin_GetNSSDispatchCallback();

        [DllImport(k_DllName, CallingConvention = CallingConvention.Cdecl, EntryPoint = "ArmNGUnityPlugin_GetNSSRenderBufferDispatchCallback")]
        private static extern IntPtr ArmNGUnityPlugin_GetNSSRenderBufferDispatchCallback();

        [DllImport(k_DllName, CallingConvention = CallingConvention.Cdecl, EntryPoint = "ArmNGUnityPlugin_GetNSSDestroyCallback")]
        private static extern IntPtr ArmNGUnityPlugin_GetNSSDestroyCallback();

        [DllImport(k_DllName, CallingConvention = CallingConvention.Cdecl, EntryPoint = "ArmNGUnityPlugin_GetNSSSupportStatus")]
        private static extern int ArmNGUnityPlugin_GetNSSSupportStatus();

        [DllImport(k_DllName, CallingConvention = CallingConvention.Cdecl, EntryPoint = "ArmNGUnityPlugin_GetNSSMissingRequiredExtensionMask")]
        private static extern uint ArmNGUnityPlugin_GetNSSMissingRequiredExtensionMask();

        /// <summary>
        /// Unlike the getters below, this has no catch, so a missing library or entry point
        /// propagates to the caller; the returned pointer is not released here.
        /// </summary>
        public static IntPtr CreateDispatchPayload(ref NSSDispatchParams p) => ArmNGUnityPlugin_CreateNSSDispatchPayload(ref p);

        public static IntPtr CreateDestroyPayload(ulong contextId) => ArmNGUnityPlugin_CreateNSSDestroyPayload(contextId);

        /// <summary>
        /// Both outputs are zeroed first, so any early false leaves them at zero; if the dispatch
        /// getter throws, the destroy getter is never called.
        /// </summary>
        public static bool TryGetCallbacks(out IntPtr dispatchCallback, out IntPtr destroyCallback)
        {
            dispatchCallback = IntPtr.Zero;
            destroyCallback = IntPtr.Zero;

            try
            {
                dispatchCallback = ArmNGUnityPlugin_GetNSSDispatchCallback();
                destroyCallback = ArmNGUnityPlugin_GetNSSDestroyCallback();
            }
            catch (DllNotFoundException)
            {
                return false;
            }
            catch (EntryPointNotFoundException)
            {
                return false;
            }

            // True only when both pointers are non-zero; e.g. dispatch non-zero and destroy zero
            // gives false, while dispatchCallback keeps its value.
            return dispatchCallback != IntPtr.Zero && destroyCallback != IntPtr.Zero;
        }

        /// <summary>
        /// Same probe pattern as TryGetCallbacks, for the single render-buffer callback.
        /// </summary>
        public static bool TryGetRenderBufferDispatchCallback(out IntPtr dispatchCallback)
        {
            dispatchCallback = IntPtr.Zero;

            try
            {
                dispatchCallback = ArmNGUnityPlugin_GetNSSRenderBufferDispatchCallback();
            }
            catch (DllNotFoundException)
            {
                return false;
            }
            catch (EntryPointNotFoundException)
            {
                return false;
            }

            return dispatchCallback != IntPtr.Zero;
        }

        public static ArmNGNSSSupportStatus GetSupportStatus()
        {
            try
            {
                // The raw int is cast without a range check, so a value outside the declared
                // members becomes an unnamed enum value.
                return (ArmNGNSSSupportStatus)ArmNGUnityPlugin_GetNSSSupportStatus();
            }
            catch (DllNotFoundException)
            {
                return ArmNGNSSSupportStatus.Unknown;
            }
            catch (EntryPointNotFoundException)
            {
                return ArmNGNSSSupportStatus.Unknown;
            }
        }

        /// <summary>
        /// None is also returned when the library or export is absent, so it cannot by itself mean
        /// nothing is missing; GetSupportStatus tells these apart.
        /// </summary>
        public static ArmNGNSSRequiredExtensionMask GetMissingRequiredExtensionMask()
        {
            try
            {
                // Bits map one-to-one onto the flags enum; e.g. 0x9 reads as KhrDynamicRendering |
                // ArmDataGraph.
                return (ArmNGNSSRequiredExtensionMask)ArmNGUnityPlugin_GetNSSMissingRequiredExtensionMask();
            }
            catch (DllNotFoundException)
            {
                return ArmNGNSSRequiredExtensionMask.None;
            }
            catch (EntryPointNotFoundException)
            {
                return ArmNGNSSRequiredExtensionMask.None;
            }
        }
    }
}
