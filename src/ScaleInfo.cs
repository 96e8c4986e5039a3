/*
 * Plain data pairing a grow-or-shrink direction with its amount.
 */
using UnityEngine;
public class ScaleInfo
{
    public enum ScaleType { Magnify, Shrink};           //放大，缩小
    public ScaleType type;
    public float value;
    public const float PerfectScale = 0.8f;
}
