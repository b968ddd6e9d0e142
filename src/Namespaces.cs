// Namespaces that game files import but from which they use nothing. A using directive needs the
// namespace to exist, and a namespace exists in C# only when it holds a type, so each holds one
// internal placeholder.

namespace NetAS { internal static class NamespacePlaceholder { } }
namespace CinderellaTools { internal static class NamespacePlaceholder { } }
namespace QTFramework { internal static class NamespacePlaceholder { } }
namespace Globals { internal static class NamespacePlaceholder { } }
namespace Game.Common.data { internal static class NamespacePlaceholder { } }
namespace Game.Module.TreasureBox { internal static class NamespacePlaceholder { } }
namespace JZWLEngine.Utilities { internal static class NamespacePlaceholder { } }
namespace dataTypeManager.dataStruct { internal static class NamespacePlaceholder { } }
namespace cb { internal static class NamespacePlaceholder { } }
namespace Common.Base { internal static class NamespacePlaceholder { } }
namespace Assets.Scripts.UI.ComponentData { internal static class NamespacePlaceholder { } }
namespace Assets.Scripts.Net.Commands { internal static class NamespacePlaceholder { } }
namespace Assets.Scripts.Managers.ModuleData { internal static class NamespacePlaceholder { } }
