/* Stand-in for the native upscaler plugin, which drives the upscaler on a Vulkan device.
 * It exports the seven entry points that ArmNGNSSDevice.cs imports. The device's extensions
 * come from NSS_DEVICE_EXTENSIONS (names separated by spaces; unset means all are present),
 * and the render-thread callbacks print what their payload holds instead of upscaling.
 * Build: cc -shared -fPIC -o libArmNGUnityPlugin.so ArmNGUnityPlugin.c */
#include <stdint.h>
#include <stdio.h>
#include <stdlib.h>
#include <string.h>

/* Mirrors NSSDispatchParams field by field, in its declared order. */
typedef struct {
    uint64_t ContextId, ColorImage, DepthImage, MotionVecImage, OutputImage;
    uint32_t RenderWidth, RenderHeight, DisplayWidth, DisplayHeight;
    uint32_t ContextFlags, QualityMode;
    float JitterX, JitterY;
    float CameraNear, CameraFar, CameraFovAngleVertical, Exposure;
    float MotionVectorScaleX, MotionVectorScaleY, FrameTimeDelta;
    int32_t Reset;
    int32_t EnableDebugView;
    uint32_t DebugViewMode;
} NSSDispatchParams;

typedef void (*RenderEventCallback)(int eventId, void *data);

/* In the bit order of ArmNGNSSRequiredExtensionMask. */
static const char *const k_RequiredExtensions[] = {
    "VK_KHR_dynamic_rendering", "VK_KHR_maintenance5", "VK_KHR_deferred_host_operations",
    "VK_ARM_data_graph", "VK_ARM_tensors",
};

static int HasExtension(const char *list, const char *name)
{
    size_t len = strlen(name);
    for (const char *p = list; (p = strstr(p, name)) != NULL; p += len) {
        int startsWord = p == list || p[-1] == ' ';
        int endsWord = p[len] == '\0' || p[len] == ' ';
        if (startsWord && endsWord)
            return 1;
    }
    return 0;
}

uint32_t ArmNGUnityPlugin_GetNSSMissingRequiredExtensionMask(void)
{
    const char *list = getenv("NSS_DEVICE_EXTENSIONS");
    uint32_t mask = 0;
    if (list == NULL)
        return 0;
    for (uint32_t i = 0; i < sizeof k_RequiredExtensions / sizeof k_RequiredExtensions[0]; i++)
        if (!HasExtension(list, k_RequiredExtensions[i]))
            mask |= 1u << i;
    return mask;
}

int ArmNGUnityPlugin_GetNSSSupportStatus(void)
{
    return ArmNGUnityPlugin_GetNSSMissingRequiredExtensionMask() == 0 ? 1 /* Supported */
                                                                      : 5 /* MissingRequiredExtensions */;
}

void *ArmNGUnityPlugin_CreateNSSDispatchPayload(const NSSDispatchParams *p)
{
    NSSDispatchParams *copy = malloc(sizeof *copy);
    if (copy != NULL)
        *copy = *p;
    return copy;
}

void *ArmNGUnityPlugin_CreateNSSDestroyPayload(uint64_t contextId)
{
    uint64_t *copy = malloc(sizeof *copy);
    if (copy != NULL)
        *copy = contextId;
    return copy;
}

static void Dispatch(const char *which, int eventId, void *data)
{
    const NSSDispatchParams *p = data;
    printf("%s: event %d, context %llu, %ux%u -> %ux%u, quality mode %u, context flags %u, jitter (%g, %g), reset %d\n",
           which, eventId, (unsigned long long)p->ContextId, p->RenderWidth, p->RenderHeight,
           p->DisplayWidth, p->DisplayHeight, p->QualityMode, p->ContextFlags, p->JitterX, p->JitterY,
           p->Reset);
    fflush(stdout);
    free(data);
}

static void OnDispatch(int eventId, void *data)
{
    Dispatch("dispatch", eventId, data);
}

static void OnRenderBufferDispatch(int eventId, void *data)
{
    Dispatch("render-buffer dispatch", eventId, data);
}

static void OnDestroy(int eventId, void *data)
{
    printf("destroy: event %d, context %llu\n", eventId, (unsigned long long)*(uint64_t *)data);
    fflush(stdout);
    free(data);
}

RenderEventCallback ArmNGUnityPlugin_GetNSSDispatchCallback(void)
{
    return OnDispatch;
}

RenderEventCallback ArmNGUnityPlugin_GetNSSRenderBufferDispatchCallback(void)
{
    return OnRenderBufferDispatch;
}

RenderEventCallback ArmNGUnityPlugin_GetNSSDestroyCallback(void)
{
    return OnDestroy;
}
