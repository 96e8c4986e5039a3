using Com.Zalsafen.Game.Tool;
using UnityEngine;

/// <summary>
/// The bath screen: a bath has three steps, soaping (wash), rinsing (water) and brushing. Each step's
/// tool is offered once the step before it is done, and the hint names the step to do now. The wash
/// item put out from the bag opens it (WashItem); the finger moving over the pet with a tool held
/// does the step (RoomFG, NNPetAI).
/// </summary>
public class BatheUI : YxBaseUI
{
    public static BatheUI i;

    public UILabel lbHint;
    public GameObject btnWash;
    public GameObject btnWater;
    public GameObject btnBrush;

    /// <summary>
    /// The soaping (step 1) and the rinsing (step 2) are done.
    /// </summary>
    public bool IsWashDone;
    public bool IsWaterDone;

    /// <summary>
    /// The tool the player holds: the soap (wash), the shower (water) or the brush.
    /// </summary>
    public bool isWash;
    public bool isWater;
    public bool isBrush;

    /// <summary>
    /// The sparks of the brush, the shower's water, the soap's foam and its bubbles.
    /// </summary>
    public ParticleSystem particleSpark;
    public ParticleEmitter particleWater;
    public ParticleSystem partcle;
    public ParticleSystem partclePao;

    /// <summary>
    /// The pet is being bathed at the step of the tool held.
    /// </summary>
    private int bathingStep;

    /// <summary>
    /// The wash item put out for the bath (WashItem): the soap.
    /// </summary>
    private WashItem washItem;

    /// <summary>
    /// Opens the bath for the wash item's pet (the player's pet of the moment): the dirt to wash off
    /// is the cleanliness the pet lacks (BasePetScript.SetReducedClean). Without a pet the item goes.
    /// </summary>
    public static void OpenUI(WashItem wash)
    {
        if (wash.tarPet == null || wash.tarPet.mPetData == null)
        {
            wash.CallGC();
            return;
        }
        UIParent.AddUIToLayer<BatheUI>(UILayerDef.MiddleLayer).washItem = wash;
        PetAICtrl.i.mIsInBath = true;
        wash.tarPet.basePetScript.SetReducedClean();
    }

    /// <summary>
    /// The bath ends: the pet's dirt and dress are as they were before it, and the wash item goes.
    /// </summary>
    public void OnClickClose()
    {
        StopBathe();
        PetAICtrl.i.mIsInBath = false;
        if (washItem != null)
        {
            washItem.tarPet.basePetScript.RecoverClean();
            washItem.CallGC();
        }
        UIParent.RemoveUI<BatheUI>();
    }

    /// <summary>
    /// Takes the tool of the button (btnWash, btnWater or btnBrush).
    /// </summary>
    public void OnClickTool(GameObject btn)
    {
        StopBathe();
        isWash = btn == btnWash;
        isWater = btn == btnWater;
        isBrush = btn == btnBrush;
    }

    /// <summary>
    /// The tool held reaches the pet: the current pet is bathed at its step (soap 1, shower 2,
    /// brush 3) until the finger lifts (StopBathe).
    /// </summary>
    public void CallToBathe()
    {
        int step = isWash ? 1 : isWater ? 2 : isBrush ? 3 : 0;
        if (step == 0 || bathingStep != 0 || PetAICtrl.i == null || PetAICtrl.i.CurrPetAI == null)
        {
            return;
        }
        bathingStep = step;
        // The soaping is the wash item's (its care value a second); water and brush add 10.
        PetAICtrl.i.CurrPetAI.basePetScript.StartBathing(step, step == 1 && washItem != null ? washItem.mData : null);
    }

    /// <summary>
    /// The finger lifts: the bathing of the step ends.
    /// </summary>
    public void StopBathe()
    {
        if (bathingStep == 0)
        {
            return;
        }
        int step = bathingStep;
        bathingStep = 0;
        if (PetAICtrl.i != null && PetAICtrl.i.CurrPetAI != null)
        {
            PetAICtrl.i.CurrPetAI.basePetScript.EndBathing(step, true);
        }
    }

    /// <summary>
    /// The shower's water goes where the finger is.
    /// </summary>
    public void UpdateBathWaterPosition(Vector2 screenPos)
    {
        Camera camera = Camera.main;
        if (camera == null || particleWater == null)
        {
            return;
        }
        Vector3 petPos = PetAICtrl.i != null && PetAICtrl.i.CurrPetAI != null ? PetAICtrl.i.CurrPetAI.transform.position : Vector3.zero;
        float depth = camera.WorldToScreenPoint(petPos).z;
        particleWater.transform.position = camera.ScreenToWorldPoint(new Vector3(screenPos.x, screenPos.y, depth));
    }

    void Awake()
    {
        i = this;
    }

    /// <summary>
    /// The soap is offered first.
    /// </summary>
    void Start()
    {
        UpdateWaterState(null);
        UpdateBrushState(null);
        ChangeLabel();
    }

    void OnDestroy()
    {
        if (i == this)
        {
            i = null;
        }
    }

    /// <summary>
    /// Offers the rinsing once the pet is soaped.
    /// </summary>
    public void UpdateWaterState(PetData petData)
    {
        GameTool.SetActive(btnWash, !IsWashDone);
        GameTool.SetActive(btnWater, IsWashDone && !IsWaterDone);
    }

    /// <summary>
    /// Offers the brushing once the pet is rinsed.
    /// </summary>
    public void UpdateBrushState(PetData petData)
    {
        GameTool.SetActive(btnWater, IsWashDone && !IsWaterDone);
        GameTool.SetActive(btnBrush, IsWaterDone);
    }

    /// <summary>
    /// The hint of the step to do now.
    /// </summary>
    public void ChangeLabel()
    {
        if (IsWaterDone)
        {
            lbHint.text = LocalLang.BATH.BATH_STEP3_HINT;
        }
        else if (IsWashDone)
        {
            lbHint.text = LocalLang.BATH.BATH_STEP2_HINT;
        }
        else
        {
            lbHint.text = LocalLang.BATH.BATH_STEP1_HINT;
        }
    }
}
