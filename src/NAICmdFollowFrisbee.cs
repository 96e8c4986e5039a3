/// <summary>
/// "follow_frisbee": the pet runs under the thrown frisbee (Frisbee) until it has caught it
/// (isCatched); the frisbee then sends the pet on with it.
/// </summary>
public class NAICmdFollowFrisbee : NAICmdBase
{
    public bool isCatched;

    protected override void Start()
    {
        isCatched = false;
    }

    protected override void Update()
    {
        if (isCatched || targetTf == null)
        {
            return;
        }
        pet.SetTarget(TargetOnFloor());
        pet.DoMove(PetMoveType.Run, null);
    }
}
