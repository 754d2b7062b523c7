/*
 * Declares camera extension hooks and mode enums. Each hook interface pairs one per-frame method
 * that takes deltaTime with an integer order property. The delta changers return an adjusted
 * change, the overriders return a replacement position or size, and the pre and post movers return
 * nothing. Every order property has its own name, so one class can implement several hooks with a
 * separate order for each.
 */
using UnityEngine;

namespace Com.LuisPedroFonseca.ProCamera2D
{
    public interface IPositionDeltaChanger
    {
        Vector3 AdjustDelta(float deltaTime, Vector3 originalDelta);
        int PDCOrder { get; set; }
    }

    public interface ISizeDeltaChanger
    {
        float AdjustSize(float deltaTime, float originalDelta);
        int SDCOrder { get; set; }
    }

    public interface IPreMover
    {
        void PreMove(float deltaTime);
        int PrMOrder { get; set; }
    }

    public interface IPostMover
    {
        void PostMove(float deltaTime);
        int PMOrder { get; set; }
    }

    public interface IPositionOverrider
    {
        Vector3 OverridePosition(float deltaTime, Vector3 originalPosition);
        int POOrder { get; set; }
    }

    public interface ISizeOverrider
    {
        float OverrideSize(float deltaTime, float originalSize);
        int SOOrder { get; set; }
    }

    public enum ContentFitterMode
    {
        AspectRatio,
        FixedWidth,
        FixedHeight
    }

    /// <summary>
    /// BothAxis comes first, so it is 0 and the default for an unset FollowMode field.
    /// </summary>
    public enum FollowMode
    {
        BothAxis,
        HorizontalAxis,
        VerticalAxis,
    }

    /// <summary>
    /// None is 0, so an unset AutoScaleMode field means no scaling mode.
    /// </summary>
    public enum AutoScaleMode
    {
        None,
        Floor,
        Ceil,
        Round,
    }

    public enum EaseType
    {
        EaseInOut,
        EaseOut,
        EaseIn,
        Linear
    }

    public enum MovementAxis
    {
        XY,
        XZ,
        YZ
    }
}
