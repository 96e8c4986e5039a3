/*
 * A callback type taking one untyped argument, returning nothing.
 */
namespace Com.Zalsafen.Common.Tool
{
    public delegate void CallFunc(object param);
}
