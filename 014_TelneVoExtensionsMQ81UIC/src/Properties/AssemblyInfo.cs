using System.Runtime.CompilerServices;
using TelneVo.Extensions;

// TelneVo loads this extension for the products this pattern matches.
[assembly: ExtensionAssemblyAttributes("PRODUCT=MQ81")]
[assembly: InternalsVisibleTo("Tests")]

// Namespaces MQ81_UIC.cs names that hold no type of their own.
namespace ExtensionBase.UIData { }
