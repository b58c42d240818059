using TelneVo.Extensions;

// TelneVo loads this extension for the products this pattern matches.
[assembly: ExtensionAssemblyAttributes("PRODUCT=MQ81")]

// Namespaces UICProcessor.cs names that hold no type of their own.
namespace TelneVo.Builtin { }
namespace TelneVo.Data.GUI { }
namespace TelneVo.Library.GUI.AlraVio { }
namespace TelneVo.UIData.GUI { }
