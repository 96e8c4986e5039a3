using System;
using System.Collections;
using System.Collections.Generic;
using Com.Zalsafen.Common.Tool;
using Com.Zalsafen.Common.UI;
using Com.Zalsafen.Game.Manager;
using UnityEngine;

/// <summary>
/// A pet's record, from a table of a reply's "pets_data" (PetDataMgr.ParsePetData): who it is and
/// whose, its looks (type, skins, masks, signs, particles, clothes, growth stage) and its care
/// values (food, water, cleanliness, emotion, health) with its sickness and pregnancy.
/// </summary>
public class PetData : YxWrapItemData
{
    /// <summary>
    /// The model's scale of a pet that stays a baby (m_bGrow false), and of a growing pet by its
    /// growth stage (mFbxScaleStage: 0 young, 1 grown up).
    /// </summary>
    public const float BABY_FBX_SCALE = 0.6f;
    public static readonly float[] FBX_SCALE_BY_STAGE = new float[] { 0.8f, 1f };

    /// <summary>
    /// The pet's id (the bag's items worn by it carry it as pets_id).
    /// </summary>
    public int m_PetId;

    /// <summary>
    /// The owner's user id, as a number and as text.
    /// </summary>
    public int userId;
    public string m_UserId = string.Empty;

    /// <summary>
    /// The pet is the player's own.
    /// </summary>
    public bool IsMy
    {
        get { return userId == UserMgr.i.MyUserId; }
    }

    /// <summary>
    /// The gesture the pet has been taught to answer (gesture_data), empty for none.
    /// </summary>
    public string gestureData = string.Empty;

    /// <summary>
    /// The pet has been taught a gesture.
    /// </summary>
    public bool HasActiveGestureData
    {
        get { return !string.IsNullOrEmpty(gestureData); }
    }

    /// <summary>
    /// The pet's type (cfg_pettype), its name and its gender code ("1" male, "2" female).
    /// </summary>
    public int m_PetType;
    public string m_NickName = string.Empty;
    public string m_Gender = string.Empty;
    public int level;
    /// <summary>
    /// The experience the pet has toward its next level (exp); picked-up experience adds to it
    /// (PetCareMgr.AddPickedExp).
    /// </summary>
    public int exp;

    /// <summary>
    /// The blood: its degree of mixing (hunXue), or its purity (chunZhong) when pure-bred.
    /// </summary>
    public int hunXue;
    public int chunZhong;

    public string skinBase = string.Empty;
    public string skinBlend = string.Empty;
    public int alpha;
    public string mask = string.Empty;
    public string sign = string.Empty;
    public string particle = string.Empty;
    public string particleColor;
    public string footPrintColor = string.Empty;

    /// <summary>
    /// The item ids of the clothes the pet wears, joined by '_' (PetDressMgr.HandleDressEvent).
    /// </summary>
    public string cloths = string.Empty;

    /// <summary>
    /// Where the pet is: 200 in the family storage, otherwise carried (1); tempStore is where a
    /// storage screen has put it until saved.
    /// </summary>
    public int store = 1;
    public int tempStore = 1;

    public bool IsInStorage()
    {
        return store == 200;
    }

    /// <summary>
    /// The pet's particle effects are shown (PetFactory); the objects of the effects it wears now
    /// (PetEffectMgr.AddEffect, ClearParticleObj).
    /// </summary>
    public bool m_IsShowParticle = true;
    public List<GameObject> particleObjs = new List<GameObject>();

    /// <summary>
    /// The pet grows (false: it was turned back into a baby and stays one) and its growth stage.
    /// </summary>
    public bool m_bGrow = true;
    public int mFbxScaleStage;

    /// <summary>
    /// The care values.
    /// </summary>
    public PetAttrValue m_eat = new PetAttrValue(0, 100);
    public PetAttrValue m_drink = new PetAttrValue(0, 100);
    public PetAttrValue m_clean = new PetAttrValue(0, 100);
    public PetAttrValue m_emotion = new PetAttrValue(0, 100);
    public PetAttrValue m_health = new PetAttrValue(100, 100);

    /// <summary>
    /// The pet is sick; once its needs are all met it sleeps the sickness off for an hour from
    /// sickSleepTime ("yyyy-MM-dd HH:mm:ss", empty while it is not sleeping).
    /// </summary>
    public bool m_IsSick;
    public string sickSleepTime = string.Empty;

    /// <summary>
    /// The pet is blown up (dressed in the bomb skin, BasePetScript.SetToBomed).
    /// </summary>
    public bool IsBomed;

    private System.DateTime _boonExpire;

    /// <summary>
    /// When the bomb the pet was blown up with wears off; setting it to a time past (a bomb
    /// cleaning item sets System.DateTime.MinValue) clears IsBomed.
    /// </summary>
    public System.DateTime boonExpire
    {
        get { return _boonExpire; }
        set
        {
            _boonExpire = value;
            if (value <= System.DateTime.Now)
            {
                IsBomed = false;
            }
        }
    }

    /// <summary>
    /// The pet has relieved itself today already.
    /// </summary>
    public bool IsShitToday;

    /// <summary>
    /// The pet is pregnant; babyTime is the minutes left until the birth, partner the father's or
    /// mother's record.
    /// </summary>
    public bool IsConceive;
    public int babyTime;
    public PetData partner;

    /// <summary>
    /// The pet's key (its id as text): the name of its object and of its AI's binding.
    /// </summary>
    public string PetKey
    {
        get { return m_PetId.ToString(); }
    }

    public SexDef Sex
    {
        get
        {
            if (m_Gender == "1")
            {
                return SexDef.Male;
            }
            if (m_Gender == "2")
            {
                return SexDef.Female;
            }
            return SexDef.None;
        }
    }

    /// <summary>
    /// The model's scale: BABY_FBX_SCALE while the pet stays a baby, else the scale of its growth
    /// stage.
    /// </summary>
    public float FbxScale
    {
        get
        {
            if (!m_bGrow)
            {
                return BABY_FBX_SCALE;
            }
            int stage = Mathf.Clamp(mFbxScaleStage, 0, FBX_SCALE_BY_STAGE.Length - 1);
            return FBX_SCALE_BY_STAGE[stage];
        }
    }

    /// <summary>
    /// The minutes the pet has slept its sickness off, by the clock sickSleepTime is set by (the
    /// device's, BasePetScript); -1 while it does not sleep.
    /// </summary>
    public int sickSleepMinute
    {
        get
        {
            if (CommonUtils.IsEmpty(sickSleepTime))
            {
                return -1;
            }
            DateTime start = CommonUtils.DateParse(sickSleepTime);
            if (start == DateTime.MinValue)
            {
                return -1;
            }
            return (int)(DateTime.Now - start).TotalMinutes;
        }
    }

    /// <summary>
    /// The pet sleeps its sickness off now.
    /// </summary>
    public bool IsSleepTime
    {
        get { return m_IsSick && sickSleepMinute >= 0; }
    }

    /// <summary>
    /// A sick pet whose food, water, cleanliness and emotion are all full: it can start to sleep
    /// the sickness off (BasePetScript.EndDo). A healthy pet never is.
    /// </summary>
    public bool IsAllStateGood()
    {
        return m_IsSick
            && m_eat.mValue >= m_eat.mMax
            && m_drink.mValue >= m_drink.mMax
            && m_clean.mValue >= m_clean.mMax
            && m_emotion.mValue >= m_emotion.mMax;
    }

    /// <summary>
    /// Removes the particle effects the pet wears (before PetFactory puts on its current ones).
    /// </summary>
    public void ClearParticleObj()
    {
        for (int i = 0; i < particleObjs.Count; i++)
        {
            if (particleObjs[i] != null)
            {
                UnityEngine.Object.Destroy(particleObjs[i]);
            }
        }
        particleObjs.Clear();
    }

    /// <summary>
    /// The record's fields from its table; the name comes Base64-encoded. The maxima of the care
    /// values are those of the pet's level (PetGrowMgr).
    /// </summary>
    public void Parse(Hashtable table)
    {
        m_PetId = table.GetVal<int>("pets_id");
        userId = table.GetVal<int>("user_id");
        m_UserId = userId.ToString();
        gestureData = table.GetVal<string>("gesture_data", string.Empty);
        m_PetType = table.GetVal<int>("pets_type");
        m_NickName = table.GetVal<string>("pets_name", string.Empty).Base64Decode();
        m_Gender = table.GetVal<string>("gender", string.Empty);
        level = table.GetVal<int>("lv", 1);
        exp = table.GetVal<int>("exp");
        hunXue = table.GetVal<int>("hun_xue");
        chunZhong = table.GetVal<int>("chun_zhong");

        skinBase = table.GetVal<string>("skin_base", string.Empty);
        skinBlend = table.GetVal<string>("skin_blend", string.Empty);
        alpha = table.GetVal<int>("alpha");
        mask = table.GetVal<string>("mask", string.Empty);
        sign = table.GetVal<string>("sign", string.Empty);
        particle = table.GetVal<string>("particle", string.Empty);
        particleColor = table.GetVal<string>("particle_color", null);
        footPrintColor = table.GetVal<string>("foot_print_color", string.Empty);
        cloths = table.GetVal<string>("cloths", string.Empty);
        store = table.GetVal<int>("store", 1);

        m_bGrow = table.GetVal<int>("is_grow", 1) != 0;
        mFbxScaleStage = table.GetVal<int>("grow_stage", 1);

        PetGrowData growData = PetGrowMgr.i.GetDataByLv(level);
        m_eat = new PetAttrValue(table.GetVal<int>("eat"), growData.m_nEatMax);
        m_drink = new PetAttrValue(table.GetVal<int>("drink"), growData.m_nDrinkMax);
        m_clean = new PetAttrValue(table.GetVal<int>("clean"), growData.m_nCleanMax);
        m_emotion = new PetAttrValue(table.GetVal<int>("emotion"), growData.m_nEmotionMax);
        m_health = new PetAttrValue(table.GetVal<int>("health", 100), 100);

        m_IsSick = table.GetVal<int>("is_sick") != 0;
        sickSleepTime = table.GetVal<string>("sick_sleep_time", string.Empty);
        IsBomed = table.GetVal<int>("is_bomed") != 0;
        IsShitToday = table.GetVal<int>("is_shit_today") != 0;

        IsConceive = table.GetVal<int>("is_conceive") != 0;
        babyTime = table.GetVal<int>("baby_time");
        Hashtable partnerTable = table.GetVal<Hashtable>("partner");
        if (partnerTable != null)
        {
            partner = new PetData();
            partner.Parse(partnerTable);
        }
    }

    public override string ToString()
    {
        return "[PetData id:" + m_PetId + " user:" + userId + " type:" + m_PetType + " name:" + m_NickName
            + " eat:" + m_eat + " drink:" + m_drink + " clean:" + m_clean + " emotion:" + m_emotion
            + " health:" + m_health + " sick:" + m_IsSick + "]";
    }
}
