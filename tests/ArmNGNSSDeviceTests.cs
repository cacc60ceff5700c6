/*
 * Tests the device wrapper from the managed side. They check the support queries, that the
 * callbacks are handed out, and that the payloads hold their data byte for byte. Each payload test
 * ends by passing its payload to the matching native callback, the same way the render thread
 * would.
 */
using System;
using System.Runtime.InteropServices;
using UnityEngine.Arm.NG;
using Xunit;

public class ArmNGNSSDeviceTests
{
    // The shape in which the render thread calls a plugin callback with its payload.
    [UnmanagedFunctionPointer(CallingConvention.Cdecl)]
    private delegate void RenderEventCallback(int eventId, IntPtr data);

    /// <summary>
    /// Turns a handed-out pointer into a callable delegate with the render-thread signature.
    /// </summary>
    private static RenderEventCallback Callback(IntPtr pointer) =>
        Marshal.GetDelegateForFunctionPointer<RenderEventCallback>(pointer);

    [Fact]
    public void DeviceWithEveryExtensionIsSupportedAndMissesNone()
    {
        // This only holds when the native side reports every required extension as present.
        Assert.Equal(ArmNGNSSSupportStatus.Supported, ArmNGNSSDevice.GetSupportStatus());
        Assert.Equal(ArmNGNSSRequiredExtensionMask.None, ArmNGNSSDevice.GetMissingRequiredExtensionMask());
    }

    [Fact]
    public void CallbacksAreHandedOut()
    {
        Assert.True(ArmNGNSSDevice.TryGetCallbacks(out IntPtr dispatch, out IntPtr destroy));
        Assert.NotEqual(IntPtr.Zero, dispatch);
        Assert.NotEqual(IntPtr.Zero, destroy);
        // Dispatch and destroy must be different entry points.
        Assert.NotEqual(dispatch, destroy);

        Assert.True(ArmNGNSSDevice.TryGetRenderBufferDispatchCallback(out IntPtr renderBufferDispatch));
        Assert.NotEqual(IntPtr.Zero, renderBufferDispatch);
    }

    [Fact]
    public void DispatchPayloadHoldsTheParamsInTheDeclaredLayout()
    {
        var p = new NSSDispatchParams
        {
            ContextId = 7,
            OutputImage = 0x1234,
            RenderWidth = 960,
            RenderHeight = 540,
            DisplayWidth = 1920,
            DisplayHeight = 1080,
            ContextFlags = (uint)(NSSContextFlags.HighDynamicRange | NSSContextFlags.DepthInverted),
            QualityMode = (uint)ArmNGNSSQualityMode.Performance,
            JitterX = 0.25f,
            JitterY = -0.5f,
            Reset = 1,
            DebugViewMode = 3,
        };

        IntPtr payload = ArmNGNSSDevice.CreateDispatchPayload(ref p);

        // Reads the unmanaged bytes back into a struct. Value equality then requires every field
        // to survive the copy.
        Assert.Equal(p, Marshal.PtrToStructure<NSSDispatchParams>(payload));
        // These numbers pin the marshalled layout. Reordering, retyping or repacking fields moves
        // them and fails the test.
        Assert.Equal(112, Marshal.SizeOf<NSSDispatchParams>());
        Assert.Equal(100, (int)Marshal.OffsetOf<NSSDispatchParams>(nameof(NSSDispatchParams.Reset)));
        Assert.True(ArmNGNSSDevice.TryGetCallbacks(out IntPtr dispatch, out _));
        // The test passes if the native dispatch returns normally on this payload.
        Callback(dispatch)(1, payload);
    }

    [Fact]
    public void DestroyPayloadHoldsTheContextId()
    {
        // Each byte of this id is distinct, so a shortened or misplaced write reads back
        // differently.
        IntPtr payload = ArmNGNSSDevice.CreateDestroyPayload(0x0102030405060708);

        // The context id takes up the payload's first eight bytes.
        Assert.Equal(0x0102030405060708, Marshal.ReadInt64(payload));
        Assert.True(ArmNGNSSDevice.TryGetCallbacks(out _, out IntPtr destroy));
        Callback(destroy)(2, payload);
    }
}
