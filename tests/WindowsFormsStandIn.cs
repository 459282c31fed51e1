using System.IO;
using System.Reflection;
using System.Reflection.Emit;
using System.Runtime.CompilerServices;
using System.Runtime.Loader;

namespace BELLATIX.Tests
{
    /// <summary>
    /// The static constructor of PileGroupAnalysisDocuments stores null into its
    /// System.Windows.Forms.Panel field, which loads that type, and Windows Forms is not on Linux.
    /// This hands the runtime an empty Panel type in its place; no test calls Windows Forms.
    /// </summary>
    internal static class WindowsFormsStandIn
    {
        private static Assembly standIn;

        [ModuleInitializer]
        internal static void Register()
        {
            AssemblyLoadContext.Default.Resolving += (context, name) =>
            {
                if (name.Name != "System.Windows.Forms") return null;
                if (standIn == null)
                {
                    PersistedAssemblyBuilder assembly = new PersistedAssemblyBuilder(name, typeof(object).Assembly);
                    assembly.DefineDynamicModule(name.Name).DefineType("System.Windows.Forms.Panel", TypeAttributes.Public).CreateType();
                    MemoryStream image = new MemoryStream();
                    assembly.Save(image);
                    image.Position = 0;
                    standIn = context.LoadFromStream(image);
                }
                return standIn;
            };
        }
    }
}
