/*
 * YxBaseUI subclass holding one inspector reference, petsParent, with no behaviour of its own.
 */
using Com.Zalsafen.Common.Data;
using Com.Zalsafen.Common.Tool;
using Com.Zalsafen.Common.UI;
using Com.Zalsafen.Game.Logic;
using Com.Zalsafen.Game.Manager;
using Com.Zalsafen.Game.Tool;
using UnityEngine;

public class PetsChooseItem : YxBaseUI
{
    //=============================== define UI and params ============================
    //pet prefab
    public Transform petsParent;
}
