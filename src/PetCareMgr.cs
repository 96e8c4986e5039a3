using System.Collections;
using UnityEngine;

/// <summary>
/// Pet care: Global.Start runs its once-a-second update for as long as the game runs.
/// </summary>
public class PetCareMgr
{
    private static PetCareMgr _i;

    public static PetCareMgr i
    {
        get
        {
            if (_i == null)
            {
                _i = new PetCareMgr();
            }
            return _i;
        }
    }

    /// <summary>
    /// Wakes once a second for as long as the game runs; a tick changes nothing by itself.
    /// </summary>
    public IEnumerator UpdateEverySec()
    {
        while (true)
        {
            yield return new WaitForSeconds(1f);
        }
    }

    /// <summary>
    /// Experience picked up (PickedExp) for the pet of petId: it adds to the pet's.
    /// </summary>
    public void AddPickedExp(int petId, int exp)
    {
        PetData petData = Com.Zalsafen.Game.Manager.PetDataMgr.i.GetPetData(petId);
        if (petData != null)
        {
            petData.exp += exp;
        }
    }

    /// <summary>
    /// Experience picked up (PickedExp) for the player of userId: it adds to the player's.
    /// </summary>
    public void AddUserExp(int userId, int exp)
    {
        Com.Zalsafen.Game.Manager.UserMgr userMgr = Com.Zalsafen.Game.Manager.UserMgr.i;
        if (userMgr.MyUserData != null && userMgr.MyUserData.userId == userId)
        {
            userMgr.MyUserData.exp += exp;
        }
        else if (userMgr.VisitData != null && userMgr.VisitData.userId == userId)
        {
            userMgr.VisitData.exp += exp;
        }
    }

    /// <summary>
    /// A pet has played with the toy (Ball, Frisbee), playCount times in a ball game: the player's
    /// best ball game is kept, and the pet's new care values (its mood) go to the server.
    /// </summary>
    public void SendPetPlayMsg(PetData petData, BagItem item, int playCount)
    {
        UserData user = Com.Zalsafen.Game.Manager.UserMgr.i.MyUserData;
        if (user != null && playCount > user.MaxBallPlayCount)
        {
            user.MaxBallPlayCount = playCount;
        }
        Com.Zalsafen.Game.Tool.GameBridge.logicMgr.GetLogic<Com.Zalsafen.Game.Logic.PetLogic>().Fresh(petData);
    }

    /// <summary>
    /// The other players' pets being touched whose emotion was not full when the touch started:
    /// filling it gives the player a care reward once (BasePetScript.DoCare).
    /// </summary>
    public System.Collections.Generic.Dictionary<int, bool> petEmotionFlag = new System.Collections.Generic.Dictionary<int, bool>();

    /// <summary>
    /// A care (eating or drinking from a pot, being touched, a step of the bath) gives the pet's
    /// script its carePet: each second of the care (BasePetScript.DoCare, DoBathe) it raises the
    /// values the care is for by addedVal. The care's end takes carePet away, which ends those
    /// loops, and tells the server the pet's new values (PetLogic.Fresh).
    /// </summary>
    private void CarePetValues(PetData pet, AttributeType behaviour, int addedVal)
    {
        if (pet == null)
        {
            return;
        }
        if ((behaviour & AttributeType.Hanger) != 0)
        {
            pet.m_eat.AddValue(addedVal);
        }
        if ((behaviour & AttributeType.Thirsty) != 0)
        {
            pet.m_drink.AddValue(addedVal);
        }
        if ((behaviour & AttributeType.Cleanliness) != 0)
        {
            pet.m_clean.AddValue(addedVal);
        }
        if ((behaviour & AttributeType.Mood) != 0)
        {
            pet.m_emotion.AddValue(addedVal);
        }
    }

    /// <summary>
    /// Eating or drinking from a pot with the food of the item.
    /// </summary>
    public void StartAction(BasePetScript petScript, BagItem item)
    {
        if (petScript == null || petScript.mPetData == null || item == null)
        {
            return;
        }
        petScript.carePet = CarePetValues;
    }

    public void EndAction(BasePetScript petScript)
    {
        EndCare(petScript, true);
    }

    /// <summary>
    /// Touching: the emotion rises. Touching another player's pet whose emotion is not full marks
    /// it for the reward of filling it.
    /// </summary>
    public void StartTouchAction(BasePetScript petScript)
    {
        if (petScript == null || petScript.mPetData == null)
        {
            return;
        }
        PetData pet = petScript.mPetData;
        if (pet.userId != Com.Zalsafen.Game.Manager.UserMgr.i.MyUserId && pet.m_emotion.mValue < pet.m_emotion.mMax)
        {
            petEmotionFlag[pet.m_PetId] = true;
        }
        petScript.carePet = CarePetValues;
    }

    /// <summary>
    /// The touch's end tells the server only after a full group of touching
    /// (BasePetScript.isCanSendTouchMsg).
    /// </summary>
    public void EndTouchAction(BasePetScript petScript)
    {
        if (petScript != null)
        {
            EndCare(petScript, petScript.isCanSendTouchMsg);
        }
    }

    /// <summary>
    /// A step of the bath (with the item used, or none).
    /// </summary>
    public void StartBathAction(BasePetScript petScript, BagItem item)
    {
        if (petScript == null || petScript.mPetData == null)
        {
            return;
        }
        petScript.carePet = CarePetValues;
    }

    public void EndBathAction(BasePetScript petScript, bool isSendMsg)
    {
        EndCare(petScript, isSendMsg);
    }

    private void EndCare(BasePetScript petScript, bool isSendMsg)
    {
        if (petScript == null)
        {
            return;
        }
        petScript.carePet = null;
        if (isSendMsg && petScript.mPetData != null)
        {
            Com.Zalsafen.Game.Tool.GameBridge.logicMgr.GetLogic<Com.Zalsafen.Game.Logic.PetLogic>().Fresh(petScript.mPetData);
        }
    }
}
