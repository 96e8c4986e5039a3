/*
 * LoadDto declares no members of its own, so it behaves exactly as BaseDto.
 */
using UnityEngine;
using Com.Zalsafen.Common;
using Com.Zalsafen.Game.Manager;
using Com.Zalsafen.Common.JSON;
using Com.Zalsafen.Common.Dto;
using Com.Zalsafen.Common.Tool;

namespace Com.Zalsafen.Game.Dto
{
    public class LoadDto : BaseDto
    {

    }
}
