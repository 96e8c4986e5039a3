using UnityEngine;

/// <summary>
/// "follow_ball": the pet runs after the ball the player let go (Ball) and, once it reaches the
/// ball, noses it and goes back to its own AI.
/// </summary>
public class NAICmdFollowBall : NAICmdBase
{
    /// <summary>
    /// How near the pet must be to reach the ball.
    /// </summary>
    private const float REACH = 30f;

    /// <summary>
    /// The pet has reached the ball.
    /// </summary>
    public bool isCatched;

    protected override void Start()
    {
        isCatched = false;
    }

    protected override void Update()
    {
        if (targetTf == null)
        {
            NAIUtils.SetState(pet, "ai", string.Empty);
            return;
        }
        Vector3 pos = TargetOnFloor();
        if (Vector3.Distance(pos, pet.transform.position) <= REACH)
        {
            isCatched = true;
            NAIUtils.PlayAction(pet, "zl_playball");
            NAIUtils.SetState(pet, "ai", string.Empty);
            return;
        }
        pet.SetTarget(pos);
        pet.DoMove(PetMoveType.Run, null);
    }
}
