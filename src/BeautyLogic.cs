/*
 * Sends beauty requests over HTTP. Each of the five methods takes a BeautyDto filled by the
 * caller, sets msg "bty" and its own cmd, and sends it. The cmds are "1" get, "2" apply, "3" vote,
 * "4" rank info and "5" vote info. None of them sets a callback.
 */
using UnityEngine;
using Com.Zalsafen.Common.Logic;
using Com.Zalsafen.Common.JSON;
using Com.Zalsafen.Game.Dto;

public class BeautyLogic : ABaseLogic
{
    public void SendBeautyApplyMsg(BeautyDto dto)
    {
        dto.msg = "bty";
        dto.cmd = "2";
        this.SendHTTPRequest(dto);
    }

    public void SendBeautyGetMsg(BeautyDto dto)
    {
        dto.msg = "bty";
        dto.cmd = "1";
        this.SendHTTPRequest(dto);
    }

    public void SendBeautyVoteMsg(BeautyDto dto)
    {
        dto.msg = "bty";
        dto.cmd = "3";
        this.SendHTTPRequest(dto);
    }

      public void SendGetRankInfoMsg(BeautyDto dto)
    {
        dto.msg = "bty";
        dto.cmd = "4";
        this.SendHTTPRequest(dto);
    }

      public void SendGetVoteInfoMsg(BeautyDto dto)
      {
          dto.msg = "bty";
          dto.cmd = "5";
          this.SendHTTPRequest(dto);
      }
}
