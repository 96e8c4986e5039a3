/*
 * Logic types implementing this receive their LogicMgr through SetLogicMgr.
 */
namespace Com.Zalsafen.Common.Logic
{
    using Com.Zalsafen.Common.Manager;

    public interface IBaseLogic
    {
        void SetLogicMgr(LogicMgr logicMgr);
    }
}
