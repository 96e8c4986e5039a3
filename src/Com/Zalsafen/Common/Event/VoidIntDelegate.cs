/*
 * Callback taking one int, queued by EventManager for FixedUpdate.
 */
namespace Com.Zalsafen.Common.Event
{
    public delegate void VoidIntDelegate(int param);
}
