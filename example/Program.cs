/*
 * Runs the plugin once from start to finish. It loads the plugin, checks device support, gets the
 * native callbacks, and passes each one a payload through a helper that plays the role of the
 * render thread. Event ids 1, 2 and 3 mark the dispatch, the optional render-buffer dispatch and
 * the destroy, in that order.
 */
using System;
using System.Runtime.InteropServices;
using UnityEngine.Arm.NG;

// Does what a render pipeline does with the module, and what the engine's render thread does with
// a callback and its payload.
static class Program
{
    [UnmanagedFunctionPointer(CallingConvention.Cdecl)]
    private delegate void RenderEventCallback(int eventId, IntPtr data);

    /// <summary>
    /// Wraps the raw native pointer in a Cdecl delegate and calls it right away on the calling
    /// thread. The event id and payload pointer pass through unchanged.
    /// </summary>
    private static void IssueOnRenderThread(IntPtr callback, int eventId, IntPtr payload)
    {
        var call = (RenderEventCallback)Marshal.GetDelegateForFunctionPointer(callback, typeof(RenderEventCallback));
        call(eventId, payload);
    }

    private static int Main()
    {
        Console.WriteLine("Load: " + ArmNGUnityPlugin.Load());
        Console.WriteLine("IsLoaded: " + ArmNGUnityPlugin.IsLoaded());
        ArmNGNSSSupportStatus status = ArmNGNSSDevice.GetSupportStatus();
        Console.WriteLine("Support status: " + status);
        Console.WriteLine("Missing required extensions: " + ArmNGNSSDevice.GetMissingRequiredExtensionMask());

        IntPtr dispatch, destroy;
        // The check short-circuits, so callbacks are only requested once the device is Supported.
        // Either failure ends the run with exit code 1.
        if (status != ArmNGNSSSupportStatus.Supported || !ArmNGNSSDevice.TryGetCallbacks(out dispatch, out destroy))
            return 1;

        // The render size is half the display size in each dimension: 960x540 is shown at
        // 1920x1080. Flags and quality mode are stored as their raw uint values.
        var p = new NSSDispatchParams
        {
            ContextId = 1,
            RenderWidth = 960,
            RenderHeight = 540,
            DisplayWidth = 1920,
            DisplayHeight = 1080,
            ContextFlags = (uint)(NSSContextFlags.HighDynamicRange | NSSContextFlags.DepthInverted),
            QualityMode = (uint)ArmNGNSSQualityMode.Balanced,
            JitterX = 0.25f,
            JitterY = -0.25f,
            Reset = 1,
        };
        IssueOnRenderThread(dispatch, 1, ArmNGNSSDevice.CreateDispatchPayload(ref p));

        IntPtr renderBufferDispatch;
        // This callback is optional, and the pass is skipped when none is handed out.
        if (ArmNGNSSDevice.TryGetRenderBufferDispatchCallback(out renderBufferDispatch))
            IssueOnRenderThread(renderBufferDispatch, 2, ArmNGNSSDevice.CreateDispatchPayload(ref p));

        // The destroy runs last, with the same ContextId that both dispatches used.
        IssueOnRenderThread(destroy, 3, ArmNGNSSDevice.CreateDestroyPayload(p.ContextId));
        return 0;
    }
}
