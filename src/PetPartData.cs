/// <summary>
/// The body parts of one pet type, an entry of xml/cfg_petpart (PetPartCfgMgr).
/// </summary>
public class PetPartData
{
    public int m_nID;
    public string m_strName;
    public PetModelType m_eye_ball_lid;
    public PetModelType m_ear;
    public PetModelType m_head;
    public PetModelType m_tongue;
    public PetModelType m_chest_bottom;
    public PetModelType m_arm_leg_foot;
    public PetModelType m_tail;
    public PetModelType m_fur;
    public string eyeball;
}
