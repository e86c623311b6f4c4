// Stand-in for Mono.Android's Android.Runtime (GeneratedEnum, ResourceIdManager, ResourceDesigner), Android.Util
// (ComplexUnitType) and the namespaces Android.Provider / Android.Telephony that PlattformSpecific.Android names in using lines only.
using System;
using System.Reflection;

namespace Android.Runtime
{
    [AttributeUsage(AttributeTargets.Parameter | AttributeTargets.ReturnValue | AttributeTargets.Property)]
    public sealed class GeneratedEnumAttribute : Attribute
    {
    }

    /// <summary>Names the application's generated Resource class (assembly attribute of the app head).</summary>
    [AttributeUsage(AttributeTargets.Assembly)]
    public sealed class ResourceDesignerAttribute : Attribute
    {
        public ResourceDesignerAttribute(string fullName) { FullName = fullName; }
        public string FullName { get; }
        public bool IsApplication { get; set; }
    }

    /// <summary>
    /// Once per process, calls UpdateIdValues() of the application's Resource class, which copies the app's
    /// resource ids into the library Resource classes.
    /// </summary>
    public static class ResourceIdManager
    {
        static bool s_Done;

        public static void UpdateIdValues()
        {
            if (s_Done)
                return;
            s_Done = true;
            foreach (var asm in AppDomain.CurrentDomain.GetAssemblies())
                foreach (var attr in asm.GetCustomAttributes<ResourceDesignerAttribute>())
                    if (attr.IsApplication)
                        asm.GetType(attr.FullName)?.GetMethod("UpdateIdValues", BindingFlags.Public | BindingFlags.Static)?.Invoke(null, null);
        }
    }
}

namespace Android.Util
{
    public enum ComplexUnitType
    {
        Sp = 2
    }
}

namespace Android.Provider
{
    // Only named in using lines of PlattformSpecific.Android (no type of it is used); the placeholder makes the namespace exist.
    internal static class NamespacePlaceholder { }
}

namespace Android.Telephony
{
    // Only named in using lines of PlattformSpecific.Android (no type of it is used); the placeholder makes the namespace exist.
    internal static class NamespacePlaceholder { }
}
