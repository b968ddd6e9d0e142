// Namespaces of the in-house framework that game files import without using anything from them;
// C# needs a type in a namespace for its using directive to compile, hence one placeholder each.

namespace ZALMERIOEngine.Utils { internal static class NamespacePlaceholder { } }
namespace ZALMERIOEngine.Utilities { internal static class NamespacePlaceholder { } }
namespace ZALMERIOEngine.Collections { internal static class NamespacePlaceholder { } }
namespace ZALMERIOEngine.Data { internal static class NamespacePlaceholder { } }
namespace ZALMERIOEngine.Data.Dungeon { internal static class NamespacePlaceholder { } }
namespace ZALMERIOEngine.Data.KFHD { internal static class NamespacePlaceholder { } }
namespace ZALMERIOEngine.DynamicLoad { internal static class NamespacePlaceholder { } }
namespace ZALMERIOEngine.Component { internal static class NamespacePlaceholder { } }
namespace ZALMERIOEngine.Assets { internal static class NamespacePlaceholder { } }
namespace ZALMERIOEngine.Coroutine { internal static class NamespacePlaceholder { } }
