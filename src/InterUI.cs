using System.Collections.Generic;
using Com.Zalsafen.Game.Data;
using Com.Zalsafen.Game.Dto;
using Com.Zalsafen.Game.Logic;
using Com.Zalsafen.Game.Manager;
using Com.Zalsafen.Game.Tool;
using UnityEngine;

/// <summary>
/// An interaction between the player's pet and another player's pet (opened in the park by a tap on
/// the other pet, ParkFG): the two pets, whether the player asks for it, and a row for each
/// interaction of cfg_inter (InterMgr); a row chosen sends it (a question with the words typed), or
/// opens the baby's request (RequestBabyUI), and the screen closes.
/// </summary>
public class InterUI : YxBaseUI
{
    public NNPetAI myPetAI;
    public NNPetAI otherPetAI;

    /// <summary>
    /// The player asks for the interaction (not asked by the other).
    /// </summary>
    public bool isInviter;

    /// <summary>
    /// The words of a question.
    /// </summary>
    public UIInput inputWord;

    private List<GameObject> rows = new List<GameObject>();

    public static InterUI Open(NNPetAI myPetAI, NNPetAI otherPetAI, bool isInviter)
    {
        InterUI ui = UIParent.AddUIToLayer<InterUI>(UILayerDef.MiddleLayer);
        ui.myPetAI = myPetAI;
        ui.otherPetAI = otherPetAI;
        ui.isInviter = isInviter;
        return ui;
    }

    /// <summary>
    /// The rows of the interactions, in the order of cfg_inter.
    /// </summary>
    public List<GameObject> Rows
    {
        get { return rows; }
    }

    void Start()
    {
        foreach (InterItem inter in InterMgr.i.Inters)
        {
            GameObject row = new GameObject("inter_" + inter.id);
            row.transform.parent = transform;
            row.AddComponent<UILabel>().text = inter.name;
            GameTool.InitEvent(OnClickInter, row);
            rows.Add(row);
        }
    }

    /// <summary>
    /// A row chosen: its interaction between the two pets is sent as InterDto says; asking for a
    /// baby opens its own screen, whose other side is the other player (UserMgr.VisitData).
    /// </summary>
    public void OnClickInter(GameObject row)
    {
        int index = rows.IndexOf(row);
        if (index < 0 || myPetAI == null || otherPetAI == null)
        {
            return;
        }
        InterItem inter = InterMgr.i.Inters[index];
        InterData interData = new InterData();
        interData.petId = myPetAI.mPetData.m_PetId;
        interData.tPetId = otherPetAI.mPetData.m_PetId;
        interData.tPetData = otherPetAI.mPetData;
        if (inter.cmd == "10")
        {
            UserMgr.i.VisitData = Park.ins.GetUserData(otherPetAI.mPetData.m_UserId);
            RequestBabyUI babyUI = UIParent.AddUIToLayer<RequestBabyUI>(UILayerDef.MiddleLayer);
            babyUI.gameObject.SetActive(true);
            babyUI.Init(interData);
        }
        else
        {
            InterDto dto = GameTool.GetDto<InterDto>();
            dto.cmd = inter.cmd;
            dto.interData = interData;
            dto.itemId = inter.id.ToString();
            dto.sendWord = inputWord.value;
            GetLogic<InterLogic>().Inter(dto);
        }
        OnClickClose();
    }

    public void OnClickClose()
    {
        UIParent.RemoveUI<InterUI>();
    }
}
