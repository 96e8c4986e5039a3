using Com.Zalsafen.Common.Data;

/// <summary>
/// The practice screen: the pet learns by voice; the native recogniser's results arrive in
/// OnSoundResult.
/// </summary>
public class PracticeUI : YxBaseUI
{
    private static PracticeUI _i;

    /// <summary>
    /// The last thing the recogniser heard.
    /// </summary>
    public SoundResult soundResult;

    public static PracticeUI i
    {
        get { return _i; }
    }

    /// <summary>
    /// The pet chosen to practise (OpenSelectUI).
    /// </summary>
    public PetData selPetData;

    /// <summary>
    /// The pet is being taught a gesture: the player's drags draw it.
    /// </summary>
    public bool isTrainGesture;

    /// <summary>
    /// The points of the gesture drawn, and the last gesture recognised.
    /// </summary>
    public System.Collections.Generic.List<UnityEngine.Vector2> gesturePoints = new System.Collections.Generic.List<UnityEngine.Vector2>();
    public PointCloudGesture lastGesture;

    public bool IsTrainGesture()
    {
        return isTrainGesture;
    }

    /// <summary>
    /// A drag while a gesture is taught: its points make the gesture drawn.
    /// </summary>
    public void OnDrag2(DragGesture gesture)
    {
        if (gesture.Phase == ContinuousGesturePhase.Started)
        {
            gesturePoints.Clear();
        }
        gesturePoints.Add(gesture.Position);
    }

    /// <summary>
    /// A gesture recognised over the pet: it is the one the pet answers.
    /// </summary>
    public void OnCustomGesture2(PointCloudGesture gesture)
    {
        lastGesture = gesture;
    }

    public static void OpenUI()
    {
        UIParent.AddUIToLayer<PracticeUI>(UILayerDef.MiddleLayer);
    }

    /// <summary>
    /// Opens the choice of what the pet practises.
    /// </summary>
    public void OpenSelectUI(PetData petData)
    {
        selPetData = petData;
    }

    public void Awake()
    {
        _i = this;
    }

    public void OnDestroy()
    {
        if (_i == this)
        {
            _i = null;
        }
    }

    public void OnSoundResult(SoundResult result)
    {
        soundResult = result;
    }
}
