namespace Com.Zalsafen.Game.Data
{
    /// <summary>
    /// An interaction between the player's pet (petId) and another pet (tPetId, tPetData); baby is
    /// who has first choice of the puppies when a baby is asked for (RequestBabyUI: 2 oneself, 3 the
    /// other player).
    /// </summary>
    public class InterData
    {
        public int petId;
        public int tPetId;
        public PetData tPetData;
        public int baby;
    }
}
