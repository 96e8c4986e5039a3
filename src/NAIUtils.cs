using System.Collections;
using UnityEngine;

/// <summary>
/// Drives a pet's AI: its state and behaviour (SetState), an action (PlayAction) or an animation
/// (PlayAnim) of its model, with a callback when it ends.
/// </summary>
public class NAIUtils
{
    /// <summary>
    /// How long an animation plays when its model has none of that name.
    /// </summary>
    private const float DEFAULT_ANIM_TIME = 1f;

    public static void SetState(NNPetAI pet, string state, string behavior)
    {
        SetState(pet, state, behavior, null, null);
    }

    public static void SetState(NNPetAI pet, string state, string behavior, NAICallbackDelegate callback)
    {
        SetState(pet, state, behavior, callback, null);
    }

    /// <summary>
    /// The pet's AI goes to state ("ai": its own, "humer": a behaviour the player or the game gave
    /// it, "stand": it stands for a game) with that behaviour. A behaviour with a command
    /// (NAICmdMgr) runs the command until the behaviour changes, and callback is told then; any
    /// other behaviour is played as the animation of its name, and callback is told when it ends.
    /// </summary>
    public static void SetState(NNPetAI pet, string state, string behavior, NAICallbackDelegate callback, object param)
    {
        if (pet == null)
        {
            return;
        }
        NAIBehaviorData data = pet.curPetAIParam.curPlayBehavior;
        data.stateType = state;
        data.name = behavior ?? string.Empty;
        if (!pet.gameObject.activeInHierarchy)
        {
            return;
        }
        NAICmdBase cmd = NAICmdMgr.i.FindAICmd(pet, data.name);
        if (cmd != null)
        {
            pet.StartCoroutine(RunCmd(cmd, callback, param));
        }
        else if (data.name.Length > 0)
        {
            PlayAnim(pet, data.name, AnimTime(pet, data.name), callback, param);
        }
    }

    private static IEnumerator RunCmd(NAICmdBase cmd, NAICallbackDelegate callback, object param)
    {
        yield return cmd.Run();
        Call(cmd.pet, cmd.name, callback, param);
    }

    public static void PlayAction(NNPetAI pet, string action)
    {
        PlayAction(pet, action, null, null);
    }

    /// <summary>
    /// The pet shows the action (the animation of its name); callback is told when it ends.
    /// </summary>
    public static void PlayAction(NNPetAI pet, string action, NAICallbackDelegate callback, object param)
    {
        if (pet == null)
        {
            return;
        }
        pet.curPetAIParam.curAction = action;
        PlayAnim(pet, action, AnimTime(pet, action), callback, param);
    }

    public static void PlayAnim(NNPetAI pet, string anim)
    {
        PlayAnim(pet, anim, AnimTime(pet, anim), null, null);
    }

    public static void PlayAnim(NNPetAI pet, string anim, float time)
    {
        PlayAnim(pet, anim, time, null, null);
    }

    public static void PlayAnim(NNPetAI pet, string anim, float time, NAICallbackDelegate callback)
    {
        PlayAnim(pet, anim, time, callback, null);
    }

    /// <summary>
    /// The pet's model plays the animation for time seconds; then callback is told.
    /// </summary>
    private static void PlayAnim(NNPetAI pet, string anim, float time, NAICallbackDelegate callback, object param)
    {
        if (pet == null)
        {
            return;
        }
        Animation animation = pet.GetComponentInChildren<Animation>();
        if (animation != null && animation[anim] != null)
        {
            animation.Play(anim);
        }
        if (callback != null && pet.gameObject.activeInHierarchy)
        {
            pet.StartCoroutine(WaitAnim(pet, anim, time, callback, param));
        }
    }

    private static IEnumerator WaitAnim(NNPetAI pet, string anim, float time, NAICallbackDelegate callback, object param)
    {
        yield return new WaitForSeconds(time);
        Call(pet, anim, callback, param);
    }

    /// <summary>
    /// How long the animation of the pet's model lasts.
    /// </summary>
    private static float AnimTime(NNPetAI pet, string anim)
    {
        Animation animation = pet != null ? pet.GetComponentInChildren<Animation>() : null;
        if (animation != null && animation[anim] != null && animation[anim].length > 0)
        {
            return animation[anim].length;
        }
        return DEFAULT_ANIM_TIME;
    }

    private static void Call(NNPetAI pet, string name, NAICallbackDelegate callback, object param)
    {
        if (callback == null)
        {
            return;
        }
        NAICallbackDelegateParam callbackParam = new NAICallbackDelegateParam();
        callbackParam.petAI = pet;
        callbackParam.name = name;
        callbackParam.param = param;
        callback(callbackParam);
    }
}
