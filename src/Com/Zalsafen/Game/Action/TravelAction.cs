using Com.Zalsafen.Common.Action;

namespace Com.Zalsafen.Game.Action
{
    /// <summary>
    /// Handles the replies of msg "travel" (Global.BindActions); the reply reaches the dto's
    /// callbacks through AbstractBaseAction.
    /// </summary>
    public class TravelAction : AbstractBaseAction
    {
    }
}
