// Namespaces that the files import but take nothing from; each needs one type to exist.

namespace telvaTro.Geometry3D { internal static class NamespaceAnchor { } }
namespace telvaTro.Shaders { internal static class NamespaceAnchor { } }
namespace telvaTro.Tools { internal static class NamespaceAnchor { } }
namespace telvaTro.Utils { internal static class NamespaceAnchor { } }
namespace telvaTro.Server { internal static class NamespaceAnchor { } }
namespace telvaTro.Geom { internal static class NamespaceAnchor { } }
namespace telvaTro.Locale { internal static class NamespaceAnchor { } }
namespace telvaTro.Processes.General { internal static class NamespaceAnchor { } }
namespace syder { internal static class NamespaceAnchor { } }
namespace SyderThings { internal static class NamespaceAnchor { } }
namespace SyderRetro.AttributeModifierDefEffect { internal static class NamespaceAnchor { } }
