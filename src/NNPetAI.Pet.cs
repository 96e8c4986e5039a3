using UnityEngine;

/// <summary>
/// The members of the pet's AI that use the pet's script and its sick bar.
/// </summary>
public partial class NNPetAI
{
    private BasePetScript petScript;

    /// <summary>
    /// The pet's care states and what it does with them (a component of the same object).
    /// </summary>
    public BasePetScript basePetScript
    {
        get
        {
            if (petScript == null)
            {
                petScript = GetComponent<BasePetScript>();
            }
            return petScript;
        }
    }

    /// <summary>
    /// A sick pet without its sick bar gets it (SickUI.Open shows it only while the pet sleeps its
    /// sickness off).
    /// </summary>
    partial void OnCheckState()
    {
        if (mPetData == null)
        {
            return;
        }
        GoToPot();
        if (mPetData.m_IsSick && GetFollowItem(SickUI.GetName(mPetData)) == null)
        {
            SickUI.Open(this);
        }
    }

    /// <summary>
    /// The pet's record, kept by its script (PetFactory gives it there).
    /// </summary>
    public PetData mPetData
    {
        get { return basePetScript == null ? null : basePetScript.mPetData; }
        set { basePetScript.mPetData = value; }
    }

    /// <summary>
    /// The pet's place in PetAICtrl.mPetList.
    /// </summary>
    public int idx;

    /// <summary>
    /// The pot the pet goes to (or eats or drinks from), and the care it gets now.
    /// </summary>
    private ItemBase targetPot;
    private bool isEating;
    private bool isDrinking;
    private bool isTouching;

    /// <summary>
    /// A hungry pet (food at stage 1 or lower), or else a thirsty one, that is not busy runs to a
    /// food (or water) pot with food in the scene and eats (drinks) there until it is full.
    /// </summary>
    private void GoToPot()
    {
        if (isEating || isDrinking || isTouching || targetPot != null || IsPlayInYard)
        {
            return;
        }
        if (mPetData.m_eat.GetStage() <= 1)
        {
            targetPot = FindPot<FoodPot>();
        }
        if (targetPot == null && mPetData.m_drink.GetStage() <= 1)
        {
            targetPot = FindPot<WaterPot>();
        }
        if (targetPot == null)
        {
            return;
        }
        NAIUtils.SetState(this, "humer", "goto_pot");
        SetTarget(targetPot.transform.position);
        DoMove(PetMoveType.Run, ArriveAtPot);
    }

    private ItemBase FindPot<T>() where T : ItemBase
    {
        foreach (T pot in FindObjectsOfType<T>())
        {
            if (pot.mData != null && pot.gameObject.activeInHierarchy)
            {
                return pot;
            }
        }
        return null;
    }

    private void ArriveAtPot(object param)
    {
        if (targetPot == null)
        {
            // The pot was taken away on the way.
            targetPot = null;
            NAIUtils.SetState(this, "ai", string.Empty);
            return;
        }
        if (targetPot is FoodPot)
        {
            isEating = true;
            NAIUtils.SetState(this, "humer", "zl_eat");
            basePetScript.StartEating(targetPot.transform);
        }
        else
        {
            isDrinking = true;
            NAIUtils.SetState(this, "humer", "zl_drink");
            basePetScript.StartDrinking(targetPot.transform);
        }
    }

    /// <summary>
    /// Stops eating (the pet is full, or something calls it away); a pet that does not eat is left
    /// as it is.
    /// </summary>
    public void EndEat()
    {
        if (!isEating)
        {
            return;
        }
        isEating = false;
        targetPot = null;
        NAIUtils.SetState(this, "ai", string.Empty);
        basePetScript.EndEat();
    }

    public void EndDrink()
    {
        if (!isDrinking)
        {
            return;
        }
        isDrinking = false;
        targetPot = null;
        NAIUtils.SetState(this, "ai", string.Empty);
        basePetScript.EndDrink();
    }

    /// <summary>
    /// The pet is being touched (or washed): it stays where it is and enjoys it.
    /// </summary>
    public void StartTouch()
    {
        isTouching = true;
        NAIUtils.SetState(this, "humer", "zl_touch");
    }

    public void EndTouch()
    {
        if (!isTouching)
        {
            return;
        }
        isTouching = false;
        NAIUtils.SetState(this, "ai", string.Empty);
    }

    /// <summary>
    /// A tap on one of the player's pets makes it the pet of the moment (as a tap in the park does),
    /// the one the bag's items and the bath are for.
    /// </summary>
    public override bool CallOnTap()
    {
        if (mPetData != null && mPetData.IsMy)
        {
            PetAICtrl.i.CurrPetAI = this;
            Com.Zalsafen.Game.Manager.UserMgr.i.MyUserData.CurSelPetData = mPetData;
        }
        return false;
    }

    /// <summary>
    /// The finger is stroking the pet (a drag begun on it).
    /// </summary>
    private bool isStroked;

    /// <summary>
    /// A drag on the pet strokes it until the finger lifts (BasePetScript.StartTouch, EndTouch);
    /// during a bath the finger is the bath's (CallOnFingerMove). The camera stays.
    /// </summary>
    public override bool CallOnDragStart(DragGesture gesture)
    {
        if (BatheUI.i == null && mPetData != null)
        {
            isStroked = true;
            StartTouch();
            basePetScript.StartTouch();
        }
        return true;
    }

    public override bool CallOnDrag(DragGesture gesture, Vector3 position)
    {
        return true;
    }

    public override bool CallOnDragEnd()
    {
        if (isStroked)
        {
            isStroked = false;
            basePetScript.EndTouch();
            EndTouch();
        }
        return true;
    }

    /// <summary>
    /// In the bath, the finger moving over the pet bathes it with the tool held (BatheUI); the end of
    /// the motion (the finger lifts) does not.
    /// </summary>
    public override bool CallOnFingerMove(FingerMotionEvent e, Vector3 position)
    {
        if (BatheUI.i == null || e.Phase == FingerMotionPhase.Ended)
        {
            return false;
        }
        BatheUI.i.CallToBathe();
        return true;
    }
}
