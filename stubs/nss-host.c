/* Stand-in for the engine's native side: it embeds the Mono runtime, gives the internal calls
 * ArmNGUnityPlugin.Load and ArmNGUnityPlugin.IsLoaded their native side, and runs an assembly.
 * Usage: nss-host ASSEMBLY [ARGS...]; exits with the assembly's exit code.
 * Build: cc -o nss-host nss-host.c `pkg-config --cflags --libs mono-2` -ldl */
#include <dlfcn.h>
#include <stdio.h>
#include <mono/jit/jit.h>
#include <mono/metadata/assembly.h>
#include <mono/metadata/mono-config.h>

static void *plugin;

/* Loads the plugin once, by name, so that LD_LIBRARY_PATH finds it. */
static MonoBoolean Load(void)
{
    if (plugin == NULL)
        plugin = dlopen("libArmNGUnityPlugin.so", RTLD_NOW);
    return plugin != NULL;
}

static MonoBoolean IsLoaded(void)
{
    return plugin != NULL;
}

int main(int argc, char **argv)
{
    if (argc < 2) {
        fprintf(stderr, "usage: %s ASSEMBLY [ARGS...]\n", argv[0]);
        return 2;
    }
    mono_config_parse(NULL);
    MonoDomain *domain = mono_jit_init(argv[1]);
    MonoAssembly *assembly = mono_domain_assembly_open(domain, argv[1]);
    if (assembly == NULL) {
        fprintf(stderr, "%s: cannot open %s\n", argv[0], argv[1]);
        return 2;
    }
    mono_add_internal_call("UnityEngine.Arm.NG.ArmNGUnityPlugin::Load", Load);
    mono_add_internal_call("UnityEngine.Arm.NG.ArmNGUnityPlugin::IsLoaded", IsLoaded);
    int exitCode = mono_jit_exec(domain, assembly, argc - 1, argv + 1);
    mono_jit_cleanup(domain);
    return exitCode;
}
