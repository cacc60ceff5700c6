// Stand-in for the engine's UnityEngine.Bindings.NativeHeaderAttribute, which names the native
// header that declares a class's internal calls. It takes the path and does nothing with it.
using System;

namespace UnityEngine.Bindings
{
    [AttributeUsage(AttributeTargets.Class)]
    public sealed class NativeHeaderAttribute : Attribute
    {
        public NativeHeaderAttribute(string header)
        {
        }
    }
}
