/*
 * Delegate type for callbacks that receive a DownLoadData.
 */
namespace Com.Zalsafen.Common.Data
{
    public delegate void DownLoadCallBack(DownLoadData data);
}
