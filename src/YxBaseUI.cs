using UnityEngine;
using Com.Zalsafen.Game.Tool;
using Com.Zalsafen.Common.Manager;
using Com.Zalsafen.Common.Dto;

/// <summary>
/// UI基类
/// </summary>
public abstract class YxBaseUI : MonoBehaviour
{
    #region 操作接口
    public bool IsAwaked = false;
    public bool IsStarted = false;

    /// <summary>
    /// Both managers are read through GameBridge on every access, so a UI asks for them only after
    /// GameBridge has been set up.
    /// </summary>
    private LogicMgr logicMgr { get { return GameBridge.logicMgr; } }
    protected DtoMgr dtoMgr { get { return GameBridge.dtoMgr; } }

    /// <summary>
    /// 获取逻辑类
    /// </summary>
    /// <typeparam name="T"></typeparam>
    /// <returns></returns>
    public T GetLogic<T>() where T : Com.Zalsafen.Common.Logic.IBaseLogic
    {
        // Every screen resolves logic classes through the one shared manager, never holding its
        // own copy.
        return logicMgr.GetLogic<T>();
    }
    /// <summary>
    /// UI刷新接口
    /// </summary>
    public virtual void FreshUI(BaseDto dto)
    {
    }

    /// <summary>
    /// 数据缓存接口
    /// </summary>
    public virtual void GC()
    {
    }

    /// <summary>
    /// 多语言刷新接口
    /// </summary>
    public virtual void FreshLanguage()
    {
    }
    #endregion
}
