// Stand-in for UnityEngine.UI and UnityEngine.EventSystems: the game imports these namespaces and
// uses nothing from them.
namespace UnityEngine.UI { internal static class Imported { } }
namespace UnityEngine.EventSystems { internal static class Imported { } }
