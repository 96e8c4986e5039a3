/*
 * Plain list-entry data with home and pet data, vote count, apply number, rank, update time and a
 * vote-info flag.
 */
using UnityEngine;
using System;

public class BeautyData: Com.Zalsafen.Common.UI.YxWrapItemData {

    public HomeInfoData m_data;
    public PetData m_petdata;
    public Int32 m_nVote;
    public Int32 m_nApplyNO;
    public String m_Clothes;

    public int rankId;

    public string updateTime;

    public bool isVoteInfo;

}
