// Library stand-in (Spine runtime): SkeletonGraphic as a plain UI graphic; no skeleton is animated.
namespace Spine
{
    // Placeholder so `using Spine;` compiles; src uses nothing from this namespace.
    internal static class SpineRuntime { }
}

namespace Spine.Unity
{
    public class SkeletonGraphic : UnityEngine.UI.MaskableGraphic { }
}
