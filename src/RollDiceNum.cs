/*
 * Shows a die roll: PlayAnim activates the object, shifts the die texture to the face for the
 * given side, plays the dice sound and the Animation, and arms the callback. Update then polls
 * each frame and, once the animation has stopped, calls the callback with that side. Awake hides
 * the object until the first roll. A PlayAnim call made during a running roll overwrites the
 * pending side and callback, so only the latest caller is notified.
 */
using UnityEngine;
using Com.Zalsafen.Game.Const;
using Com.Zalsafen.Game.UI;
using Com.Zalsafen.Common.UI;
using Com.Zalsafen.Common.Tool;

public class RollDiceNum : MonoBehaviour
{
    public Transform m_Texture;

    private CallFunc playAnimCallFunc = null;

    private int m_nSide;
    
    private bool  bIsInRollState = false;
	// Use this for initialization
	void Awake () {
        // Hidden until PlayAnim turns it on; nothing in this class hides it again.
        gameObject.SetActive(false);
	}
    void Update()
    {
        // Polled each frame; the state and callback are cleared before the callback fires once, so
        // a later stop does not repeat it and a roll the callback starts keeps its own.
        if (bIsInRollState && !GetComponent<Animation>().isPlaying)
        {
            bIsInRollState = false;
            CallFunc callFunc = playAnimCallFunc;
            playAnimCallFunc = null;
            if (callFunc != null)
            {
                int nSide = m_nSide;
                m_nSide = 0;
                callFunc(nSide);
            }
        }
    }


    public void PlayAnim(int nSide, CallFunc callFunc)
    {
        gameObject.SetActive(true);
        Vector2 vOffset = Vector2.zero;
        this.m_nSide = nSide;
        // A side outside 1 to 6 leaves the offset at zero, so the texture shows its unshifted
        // region. The roll still plays and the callback still receives that side.
        switch (nSide)
        {
            case 1:
                vOffset = TravelConst.V_SIDE_1;
                break;
            case 2:
                vOffset = TravelConst.V_SIDE_2;
                break;
            case 3:
                vOffset = TravelConst.V_SIDE_3;
                break;
            case 4:
                vOffset = TravelConst.V_SIDE_4;
                break;
            case 5:
                vOffset = TravelConst.V_SIDE_5;
                break;
            case 6:
                vOffset = TravelConst.V_SIDE_6;
                break;
        }
        AudioFactory.i.PlaySound("Audio/Sound/dice");

        GetComponent<Animation>().Play();

        m_Texture.transform.GetComponent<Renderer>().material.SetTextureOffset("_MainTex",vOffset);
        // The flag is raised only after Play, so Update's isPlaying check sees the new animation
        // running.
        bIsInRollState = true;
        this.playAnimCallFunc = callFunc;
    }
  
}
