/*
 * Detail view for one message-board entry. Open shows it and OnClose hides it without destroying
 * it. Open stores the MsgBoradData, chooses which action buttons show from the author's user id,
 * and fills the labels. It then sets a default head image and requests the real one; the
 * GetHeadImg callback swaps in the result if it is a Texture2D. The action handlers hide the
 * dialog and pass the stored entry to NewsAndBoradUI.i, or pass the author's id to UserMgr.i and
 * FrdMgr.i.
 */
using UnityEngine;

using Com.Zalsafen.Game.Logic;
using Com.Zalsafen.Game.Tool;
using Com.Zalsafen.Game.Data;
using Com.Zalsafen.Game.Manager;

//留言板信息查看界面
public class MsgViewDialog:YxBaseUI
{
	MsgBoradData msgBoradData;
	public GameObject btns;
	public GameObject btnVisit;
	public GameObject btnReply;
	public GameObject btnBlacked;
    public GameObject btnAddFrd;
	public UILabel labContent;
	public UILabel lbTime;
	public UILabel lbName;
	public UILabel lbLvHint;
	public UILabel lbLvValue;
	public UITexture icon;
	
	public void Open(MsgBoradData msgBoradData)
	{
		// A null entry returns at once. The dialog is not shown and keeps any earlier entry.
		if (msgBoradData == null) return;
		this.msgBoradData = msgBoradData;
		GameTool.SetActive (gameObject,true);

		// The blacklist button shows only in your own room and only when the author is not on the
		// blacklist yet.
		if(UserMgr.i.IsMyRoom)
		{
			GameTool.SetActive(btnBlacked,!FrdMgr.i.ContainsBlack(msgBoradData.userData.userId));
		}
		else
		{
			GameTool.SetActive(false,btnBlacked);
		}

		// This runs after the blacklist check, so for the player's own message it hides btnBlacked
		// again, together with visit and reply.
		if(msgBoradData.userData.userId==UserMgr.i.MyUserId)
		{
			GameTool.SetActive(false,btnVisit,btnReply,btnBlacked);
		}
		else
		{
			GameTool.SetActive(true,btnReply);
			GameTool.SetActive(btnVisit,UserMgr.i.ShowVisitBtn(msgBoradData.userData.userId));
		}

        // The add-friend button is hidden for the player's own message and for authors
        // FrdMgr.i.ContainsFrd reports. It is shown for everyone else.
        if (msgBoradData.userData.userId == UserMgr.i.MyUserId || FrdMgr.i.ContainsFrd(msgBoradData.userData.userId))
        {
            GameTool.SetActive(btnAddFrd, false);
        }
        else
        {
            GameTool.SetActive(btnAddFrd, true);
        }

		FreshLanguage ();
		InitTxt ();

		// The default image is set first so the icon is not empty before the callback arrives. If
		// the download gives no Texture2D, the default stays.
		GameTool.InitDefaultUserHeadImg (msgBoradData.userData,icon); 
		GameTool.GetHeadImg (msgBoradData.userData, GetHeadImg, null);
	}

	public void GetHeadImg (Com.Zalsafen.Common.Data.DownLoadData data)
	{
		if(data.obj != null && data.obj is Texture2D)
		{
			icon.mainTexture = data.obj as Texture2D;
		}
	}
	
	public override void FreshLanguage()
	{
		base.FreshLanguage ();

		// Only the reply and blacklist buttons get the button font; visit and add-friend are not
		// touched.
		GameTool.SetBtnFont (btnReply,btnBlacked);

		GameTool.SetUILabelFont (labContent,lbTime,lbName,lbLvHint,lbLvValue);
	}
	
	void InitTxt()
	{
       lbName.text=msgBoradData.userData.m_NickName;
       lbLvHint.text="Lv";
       lbLvValue.text=msgBoradData.userData.m_nLv.ToString();
       
       GameTool.SetBtnText(btnReply, LocalLang.REPLY);
       GameTool.SetBtnText(btnBlacked, LocalLang.TO_BLACKED);

       GameTool.SetUILabelText(labContent, msgBoradData.Content);
	   lbTime.text=msgBoradData.DisplayPublishTime;
	}

	void Start () 
	{
	
	}
	
	void Update () {
	
	}

	public void OnClose()
	{
		GameTool.SetActive (gameObject,false);
	}

	public void OnVisit()
	{
        if (UserMgr.i.CanVisitAndHint(msgBoradData.userData.userId))
        {
            UserMgr.i.VisitByUserId(msgBoradData.userData.userId);
            NewsAndBoradUI.i.OnClickClose();
        }
	}

	public void OnReply()
	{
		OnClose ();
        // Prefills the leave-message dialog with the REPLY text, the author's nickname and a
        // full-width colon.
        NewsAndBoradUI.i.OpenLeaveMsgDialog(LocalLang.REPLY + msgBoradData.userData.m_NickName+"：");
	}

	public void OnDel()
	{
		OnClose ();
		NewsAndBoradUI.i.DelMsg(msgBoradData);
	}

	public void OnBlacked()
	{
		OnClose ();
		NewsAndBoradUI.i.AddToBlackList(msgBoradData);
	}

    public void OnClickAddFrd()
    {
        // The button is hidden at once, so this opening of the dialog sends at most one request.
        GameTool.SetActive(btnAddFrd,false);
        FrdMgr.i.SendAdd(msgBoradData.userData.userId);
    }
}
