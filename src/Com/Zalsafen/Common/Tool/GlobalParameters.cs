namespace Com.Zalsafen.Common.Tool
{
    using UnityEngine;

    /// <summary>
    /// State shared across the game: where the player is, the active camera, and what the
    /// platform handed over at login.
    /// </summary>
    public class GlobalParameters
    {
        private static GlobalParameters _instance;

        public static Location CurLocation = Location.None;

        /// <summary>
        /// Told the place the player goes to when it changes.
        /// </summary>
        public static event System.Action<Location> ChangeLocationEvent;

        /// <summary>
        /// The player is now in that place: CurLocation is set and ChangeLocationEvent told.
        /// </summary>
        public static void SetCurLocation(Location location)
        {
            CurLocation = location;
            if (ChangeLocationEvent != null)
            {
                ChangeLocationEvent(location);
            }
        }

        /// <summary>
        /// A pet is being trained (PracticeUI): taps on the scene's items are not taken.
        /// </summary>
        public static bool IsTrainMode;

        /// <summary>
        /// The player is invited to an interaction in the park.
        /// </summary>
        public static bool IsInterMode;

        /// <summary>
        /// A ball game is going on (Ball): a pet heads the ball the player throws.
        /// </summary>
        public static bool IsPlayingBall;

        /// <summary>
        /// The droppings being dragged; a finger lifted over the UI ends its drag.
        /// </summary>
        public static ItemBaseFG curDragShitController;

        /// <summary>
        /// None of the player's pets is where the player is.
        /// </summary>
        public static bool NoMyPetInCurLoc
        {
            get { return PetAICtrl.i == null || PetAICtrl.i.CurrPetAI == null; }
        }

        public static string platToken;
        public static string fcmUrl;
        public static string payUrl;

        /// <summary>
        /// The platform asks for the online-time reminders.
        /// </summary>
        public static bool cmFlag;

        /// <summary>
        /// The scene the level loading panel loads (RequestLoadSceneByID, LevelLoadingUI).
        /// </summary>
        public static string EnterScenePath;

        public Transform ActCamera;

        /// <summary>
        /// Where the scene's items (and the pets' footprints) are placed, and where the UI that
        /// follows a pet over its head is; the scene sets them (none: the scene's root).
        /// </summary>
        public Transform itemTier;
        public Transform itemToFollow;

        /// <summary>
        /// The height of the floor of the room the player is in.
        /// </summary>
        public static float CurFloorPositionY;

        /// <summary>
        /// The player's pet chosen now (UserData.CurSelPetData).
        /// </summary>
        public static PetData CurSelectedMyPetData
        {
            get
            {
                return Com.Zalsafen.Game.Manager.UserMgr.i.MyUserData.CurSelPetData;
            }
        }

        public static GlobalParameters Instance
        {
            get
            {
                if (_instance == null)
                {
                    _instance = new GlobalParameters();
                }
                return _instance;
            }
        }
    }
}
