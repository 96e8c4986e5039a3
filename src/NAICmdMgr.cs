using System.Collections.Generic;

/// <summary>
/// The commands of the pets' AIs, one of each name for a pet, made when first asked for
/// (GetAICmd); NAIUtils.SetState runs the pet's command of the behaviour it sets.
/// </summary>
public class NAICmdMgr
{
    private static NAICmdMgr _i;

    public static NAICmdMgr i
    {
        get
        {
            if (_i == null)
            {
                _i = new NAICmdMgr();
            }
            return _i;
        }
    }

    private Dictionary<NNPetAI, Dictionary<string, NAICmdBase>> cmdDict = new Dictionary<NNPetAI, Dictionary<string, NAICmdBase>>();

    /// <summary>
    /// The pet's command of that name; one is made (of the class of that name) when the pet has
    /// none. A command for no pet is made and not kept.
    /// </summary>
    public NAICmdBase GetAICmd(NNPetAI pet, string name)
    {
        NAICmdBase cmd = FindAICmd(pet, name);
        if (cmd != null)
        {
            return cmd;
        }
        cmd = NewAICmd(name);
        cmd.name = name;
        cmd.pet = pet;
        if (pet != null)
        {
            Dictionary<string, NAICmdBase> cmds;
            if (!cmdDict.TryGetValue(pet, out cmds))
            {
                cmds = new Dictionary<string, NAICmdBase>();
                cmdDict[pet] = cmds;
            }
            cmds[name] = cmd;
        }
        return cmd;
    }

    /// <summary>
    /// The pet's command of that name, or null when none was made.
    /// </summary>
    public NAICmdBase FindAICmd(NNPetAI pet, string name)
    {
        Dictionary<string, NAICmdBase> cmds;
        NAICmdBase cmd;
        if (pet != null && name != null && cmdDict.TryGetValue(pet, out cmds) && cmds.TryGetValue(name, out cmd))
        {
            return cmd;
        }
        return null;
    }

    private static NAICmdBase NewAICmd(string name)
    {
        switch (name)
        {
            case "follow_ball":
                return new NAICmdFollowBall();
            case "follow_frisbee":
                return new NAICmdFollowFrisbee();
            default:
                return new NAICmdBase();
        }
    }
}
