// Stand-in for outside namespaces that src only names in `using` lines (SmartLocalization, CrossPlatformInput, UnityEngine.AI).
namespace SmartLocalization { }
namespace UnitySampleAssets.CrossPlatformInput { }
namespace UnityEngine.AI { }
