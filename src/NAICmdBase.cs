using System.Collections;
using UnityEngine;

/// <summary>
/// A command of a pet's AI (NAICmdMgr.GetAICmd): what the pet does about a target while its
/// behaviour is the command's name (NAIUtils.SetState). The base command has the pet watch its
/// target ("view_play_ball": the other pets look on while one plays ball).
/// </summary>
public class NAICmdBase
{
    public string name;
    public NNPetAI pet;

    /// <summary>
    /// What the command is about (the ball, the frisbee's object) and where it is.
    /// </summary>
    public object target;
    public Transform targetTf;

    /// <summary>
    /// Counts the runs, so that a run ends when the command is started again.
    /// </summary>
    private int runs;

    /// <summary>
    /// The pet's behaviour is still this command.
    /// </summary>
    public bool IsRunning
    {
        get { return pet != null && pet.curPetAIParam.curPlayBehavior.name == name; }
    }

    /// <summary>
    /// Runs the command on the pet (NAIUtils.SetState starts it): Start, then Update each frame
    /// for as long as the pet keeps this behaviour.
    /// </summary>
    public IEnumerator Run()
    {
        int run = ++runs;
        Start();
        while (run == runs && IsRunning)
        {
            Update();
            yield return null;
        }
    }

    protected virtual void Start()
    {
    }

    /// <summary>
    /// The pet turns to face its target.
    /// </summary>
    protected virtual void Update()
    {
        if (targetTf == null)
        {
            return;
        }
        Vector3 dir = targetTf.position - pet.transform.position;
        dir.y = 0;
        if (dir.sqrMagnitude > 0.01f)
        {
            pet.transform.rotation = Quaternion.LookRotation(dir);
        }
    }

    /// <summary>
    /// The target's place on the pet's floor.
    /// </summary>
    protected Vector3 TargetOnFloor()
    {
        Vector3 pos = targetTf.position;
        pos.y = pet.transform.position.y;
        return pos;
    }
}
