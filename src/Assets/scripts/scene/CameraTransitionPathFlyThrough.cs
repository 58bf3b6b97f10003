/*
 * Adds no members; it only inherits steps, animationDelta and createPath.
 */
namespace scene {
    class CameraTransitionPathFlyThrough : CameraTransitionPathBuilder {
    }
}
