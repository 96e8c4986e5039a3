namespace Com.Zalsafen.Game.Tool
{
    using Com.Zalsafen.Common.Dto;
    using Com.Zalsafen.Common.Tool;
    using UnityEngine;
    using UnityEngine.SceneManagement;

    /// <summary>
    /// Game-wide helpers.
    /// </summary>
    public class GameTool
    {
        public static T GetDto<T>() where T : BaseDto
        {
            return GameBridge.dtoMgr.GetDto<T>();
        }

        public static void LoadLevel(string name)
        {
            SceneManager.LoadScene(name);
            // Level scenes are not written: the screen the Preload level holds is opened here.
            if (name == "Preload")
            {
                UIParent.AddUIToLayer<PreLoadUI>(UILayerDef.TopLayer);
            }
        }

        /// <summary>
        /// Whether it is day by the server's clock: from 6 o'clock to 18 o'clock.
        /// </summary>
        public static bool IsDay()
        {
            int hour = Com.Zalsafen.Common.Data.BaseData.nowServerDateTime.Hour;
            return hour >= 6 && hour < 18;
        }

        /// <summary>
        /// The point in the world under the gesture, at the depth of tf seen through the camera.
        /// </summary>
        public static Vector3 CovertToVector3(Gesture gesture, Transform tf, Camera camera)
        {
            Vector3 screenPos = camera.WorldToScreenPoint(tf.position);
            return camera.ScreenToWorldPoint(new Vector3(gesture.Position.x, gesture.Position.y, screenPos.z));
        }

        public static void Pause()
        {
            Time.timeScale = 0;
        }

        /// <summary>
        /// Undoes Pause.
        /// </summary>
        public static void Resume()
        {
            Time.timeScale = 1;
        }

        /// <summary>
        /// Uploads a local file as the form part paramName, with the dto's request in the address's
        /// "data"; the reply comes to the dto's callbacks.
        /// </summary>
        public static void UploadFile(string paramName, string file, BaseDto dto)
        {
            Com.Zalsafen.Common.JSON.JSONObject json = dto.GetSendJSONObject();
            dto.resposeJSON = json;
            string url = GameBridge.yxClient.yxCfgData.httpServer + "?data=" + System.Uri.EscapeDataString(json.SendDataJosn);
            GameBridge.yxClient.httpManager.UploadFile(url, paramName, file, "application/octet-stream", dto);
        }

        public static void Exit()
        {
            Application.Quit();
        }

        /// <summary>
        /// A 1x1 texture of the colour.
        /// </summary>
        public static Texture2D Bld1PxTt(Color color)
        {
            Texture2D texture = new Texture2D(1, 1);
            texture.SetPixel(0, 0, color);
            texture.Apply();
            return texture;
        }

        /// <summary>
        /// The path of an item's icon among the resources.
        /// </summary>
        public static string GetIcon(string iconId)
        {
            return "icon/" + iconId;
        }

        public static void SetActive(GameObject go, bool active)
        {
            if (go != null)
            {
                go.SetActive(active);
            }
        }

        /// <summary>
        /// Shows or hides each object (a missing one is skipped).
        /// </summary>
        public static void SetActive(bool active, params GameObject[] gos)
        {
            foreach (GameObject go in gos)
            {
                SetActive(go, active);
            }
        }

        public static void SetActive(bool active, params Transform[] tfs)
        {
            foreach (Transform tf in tfs)
            {
                if (tf != null)
                {
                    tf.gameObject.SetActive(active);
                }
            }
        }

        /// <summary>
        /// The labels take the language's font (Global.dftFont). The NGUI stand-in's labels carry no
        /// font, so there is nothing to set.
        /// </summary>
        public static void SetUILabelFont(params UILabel[] labels)
        {
        }

        /// <summary>
        /// The buttons' labels take the language's font (SetUILabelFont).
        /// </summary>
        public static void SetBtnFont(params GameObject[] btns)
        {
            foreach (GameObject btn in btns)
            {
                if (btn != null)
                {
                    SetUILabelFont(btn.GetComponentsInChildren<UILabel>(true));
                }
            }
        }

        /// <summary>
        /// The labels under the object (a button's) take the language's font (SetUILabelFont).
        /// </summary>
        public static void SetBtnChildrenFont(GameObject go)
        {
            if (go != null)
            {
                SetUILabelFont(go.GetComponentsInChildren<UILabel>(true));
            }
        }

        /// <summary>
        /// The sprite inside a button (its icon): the first UISprite of its children, the button's
        /// own sprite aside; null when it has none.
        /// </summary>
        public static UISprite GetBtnSpriteInChild(GameObject btn)
        {
            foreach (UISprite sprite in btn.GetComponentsInChildren<UISprite>(true))
            {
                if (sprite.gameObject != btn)
                {
                    return sprite;
                }
            }
            return null;
        }

        /// <summary>
        /// Whether the object is shown in the scene (UnityTools.IsActive).
        /// </summary>
        public static bool IsActive(GameObject go)
        {
            return UnityTools.IsActive(go);
        }

        public static bool isEmpty(string str)
        {
            return CommonUtils.IsEmpty(str);
        }

        /// <summary>
        /// The default head of the player's gender (Resources "head/dft_head_" + gender) on the
        /// texture, shown until the player's own head image has come.
        /// </summary>
        public static void InitDefaultUserHeadImg(UserData userData, UITexture texture)
        {
            if (userData != null && texture != null)
            {
                texture.mainTexture = UnityTools.GetResources<Texture>("head/dft_head_" + userData.m_nGender);
            }
        }

        public static void GetHeadImg(UserData userData, Com.Zalsafen.Common.Data.DownLoadCallBack callback)
        {
            GetHeadImg(userData, callback, null);
        }

        /// <summary>
        /// Downloads the player's head image (m_strHeadImg, in its version m_nHeadImgVer) for the
        /// callback, with param as the data's param; a player without one keeps the default head.
        /// </summary>
        public static void GetHeadImg(UserData userData, Com.Zalsafen.Common.Data.DownLoadCallBack callback, object param)
        {
            if (userData == null || CommonUtils.IsEmpty(userData.m_strHeadImg))
            {
                return;
            }
            UnityTools.GetWWW<Texture>(userData.m_strHeadImg, userData.m_nHeadImgVer, delegate(Com.Zalsafen.Common.Data.DownLoadData data)
            {
                data.param = param;
                if (callback != null)
                {
                    callback(data);
                }
            });
        }

        /// <summary>
        /// Shows the text on the label (none: nothing happens).
        /// </summary>
        public static void SetUILabelText(UILabel label, string text)
        {
            if (label != null)
            {
                label.text = text;
            }
        }

        /// <summary>
        /// The inputs' text takes the language's font, as labels do (SetUILabelFont).
        /// </summary>
        public static void SetInputFont(params UIInput[] inputs)
        {
            foreach (UIInput input in inputs)
            {
                if (input != null)
                {
                    SetUILabelFont(input.label);
                }
            }
        }

        /// <summary>
        /// The item's icon (Resources "icon/" + id) on the texture.
        /// </summary>
        public static void LoadAndSetIconTexure(string iconId, UITexture texture)
        {
            if (texture != null)
            {
                texture.mainTexture = UnityTools.GetResources<Texture>("icon/" + iconId);
            }
        }

        /// <summary>
        /// The sprite that shows a button: its UIButton's target's, its own or its first child's.
        /// </summary>
        public static UISprite GetBtnSprite(GameObject btn)
        {
            UIButton button = btn.GetComponent<UIButton>();
            if (button != null && button.tweenTarget != null && button.tweenTarget.GetComponent<UISprite>() != null)
            {
                return button.tweenTarget.GetComponent<UISprite>();
            }
            UISprite sprite = btn.GetComponent<UISprite>();
            return sprite != null ? sprite : btn.GetComponentInChildren<UISprite>();
        }

        /// <summary>
        /// A button shows the sprite in each of its states (normal, hover, pressed).
        /// </summary>
        public static void InitBtnSprName(GameObject btn, string sprName)
        {
            if (CommonUtils.IsEmpty(sprName))
            {
                return;
            }
            UIButton button = btn.GetComponent<UIButton>();
            if (button != null)
            {
                button.hoverSprite = sprName;
                button.pressedSprite = sprName;
                button.normalSprite = sprName;
            }
            UISprite sprite = GetBtnSprite(btn);
            if (sprite != null)
            {
                sprite.spriteName = sprName;
            }
        }

        /// <summary>
        /// The text of the button's label.
        /// </summary>
        public static void SetBtnText(GameObject btn, string text)
        {
            UILabel label = btn.GetComponentInChildren<UILabel>();
            if (label != null && text != null)
            {
                label.text = text;
            }
        }

        /// <summary>
        /// An account name is 5 to 16 characters (a new one, isNew, starts with a letter); a wrong one
        /// is told through TipMgr.
        /// </summary>
        public static bool ValidAccount(bool isNew, UIInput inputAccount)
        {
            string account = inputAccount.value;
            if (account.Length < 5 || account.Length > 16)
            {
                TipMgr.i.Alert(LocalLang.LIMIT_ACCOUNT);
                return false;
            }
            if (isNew && !char.IsLetter(account[0]))
            {
                TipMgr.i.Alert(LocalLang.LIMIT_ACCOUNT);
                return false;
            }
            return true;
        }

        /// <summary>
        /// A password is 6 to 16 letters and digits; a wrong one is told through TipMgr.
        /// </summary>
        public static bool ValidPsw(UIInput inputPsw)
        {
            string psw = inputPsw.value;
            if (psw.Length < 6 || psw.Length > 16)
            {
                TipMgr.i.Alert(LocalLang.LIMIT_PSW);
                return false;
            }
            foreach (char c in psw)
            {
                if (!(c < 128 && char.IsLetterOrDigit(c)))
                {
                    TipMgr.i.Alert(LocalLang.LIMIT_PSW);
                    return false;
                }
            }
            return true;
        }

        /// <summary>
        /// The account and password typed to log in or bind (a new account, isNew): neither empty,
        /// the account of the allowed characters, then the password and the account valid as above;
        /// the first fault is told through TipMgr.
        /// </summary>
        public static bool ValidLogin(bool isNew, UIInput inputAccount, UIInput inputPsw)
        {
            if (CommonUtils.IsEmpty(inputAccount.value))
            {
                TipMgr.i.Alert(LocalLang.INPUT_ACCOUNT);
                return false;
            }
            if (!CommonUtils.IsAccount(inputAccount.value))
            {
                TipMgr.i.Alert(LocalLang.LIMIT_ACCOUNT);
                return false;
            }
            if (CommonUtils.IsEmpty(inputPsw.value))
            {
                TipMgr.i.Alert(LocalLang.INPUT_PSW);
                return false;
            }
            return ValidPsw(inputPsw) && ValidAccount(isNew, inputAccount);
        }

        /// <summary>
        /// A new password typed twice: valid and the same both times.
        /// </summary>
        public static bool ValidPsw(UIInput inputPsw, UIInput inputPswRepeat)
        {
            if (!ValidPsw(inputPsw))
            {
                return false;
            }
            if (inputPsw.value != inputPswRepeat.value)
            {
                TipMgr.i.Alert(LocalLang.PSW_DIAGREE);
                return false;
            }
            return true;
        }

        /// <summary>
        /// The transform of that name among tf's descendants (tf itself included), searched depth
        /// first; null when there is none.
        /// </summary>
        public static Transform FindTransformInChildren(Transform tf, string name)
        {
            if (tf == null)
            {
                return null;
            }
            if (tf.name == name)
            {
                return tf;
            }
            foreach (Transform child in tf)
            {
                Transform found = FindTransformInChildren(child, name);
                if (found != null)
                {
                    return found;
                }
            }
            return null;
        }

        /// <summary>
        /// Shows the item's texture on the renderer of tf.
        /// </summary>
        public static void LoadAndSetTextureByItemId(string itemId, Transform tf)
        {
            LoadAndSetTextureByPath(GetTexturePathByItemId(itemId), tf);
        }

        /// <summary>
        /// Shows the texture at the resource path on the renderer of tf.
        /// </summary>
        public static void LoadAndSetTextureByPath(string path, Transform tf)
        {
            if (tf == null || tf.GetComponent<Renderer>() == null)
            {
                return;
            }
            tf.GetComponent<Renderer>().material.mainTexture = UnityTools.GetResources<Texture>(path, true);
        }

        /// <summary>
        /// The resource path of an item's texture (a pet's skin, mask or sign is an item too).
        /// </summary>
        public static string GetTexturePathByItemId(string itemId)
        {
            return "ItemRes/Texture/" + itemId;
        }

        /// <summary>
        /// The resource path of an item's model: the model its standard item names (fbx), or the
        /// item's own id.
        /// </summary>
        public static string GetFbxPathByItemId(string itemId)
        {
            StdItem std = Com.Zalsafen.Game.Manager.ItemMgr.i.GetStdItem(itemId);
            string fbxId = std != null && !CommonUtils.IsEmpty(std.fbxId) ? std.fbxId : itemId;
            return "ItemRes/Fbx/" + fbxId;
        }

        /// <summary>
        /// The textures laid over each other in their order, each pixel blended over the ones below
        /// by its alpha, at the size of the first.
        /// </summary>
        public static Texture2D CombineTexture(Texture2D[] textures)
        {
            if (textures == null || textures.Length == 0)
            {
                return null;
            }
            int width = textures[0].width;
            int height = textures[0].height;
            Texture2D combined = new Texture2D(width, height, TextureFormat.ARGB32, false);
            Color[] pixels = textures[0].GetPixels();
            for (int n = 1; n < textures.Length; n++)
            {
                if (textures[n] == null || textures[n].width != width || textures[n].height != height)
                {
                    continue;
                }
                Color[] over = textures[n].GetPixels();
                for (int p = 0; p < pixels.Length; p++)
                {
                    pixels[p] = Color.Lerp(pixels[p], over[p], over[p].a);
                }
            }
            combined.SetPixels(pixels);
            combined.Apply();
            return combined;
        }

        /// <summary>
        /// A texture of that size in one colour.
        /// </summary>
        public static Texture2D GenTextureWithColor(int width, int height, Color color)
        {
            Texture2D texture = new Texture2D(width, height, TextureFormat.ARGB32, false);
            Color[] pixels = new Color[width * height];
            for (int p = 0; p < pixels.Length; p++)
            {
                pixels[p] = color;
            }
            texture.SetPixels(pixels);
            texture.Apply();
            return texture;
        }

        /// <summary>
        /// The pet's blood on the labels: its purity for a pure-bred pet, else its degree of mixing.
        /// </summary>
        public static void SetPetBlood(PetData petData, UILabel lbTitle, UILabel lbValue)
        {
            if (petData == null)
            {
                return;
            }
            bool isPure = petData.chunZhong > 0;
            SetUILabelText(lbTitle, isPure ? LocalLang.PURE_BLOOD : LocalLang.MIXED_DEGREE);
            SetUILabelText(lbValue, (isPure ? petData.chunZhong : petData.hunXue).ToString());
        }

        /// <summary>
        /// The sprite of the pet type's icon.
        /// </summary>
        public static string GetPetIconSpriteName(int petType)
        {
            return "pet_icon_" + petType;
        }

        public static string GetPetIconSpriteName(PetData petData)
        {
            return GetPetIconSpriteName(petData == null ? PetTypeCfgMgr.DftTypeId : petData.m_PetType);
        }

        /// <summary>
        /// Whether the player has the gold, the bones (the bound ones counted when useBindBone) and
        /// the energy (power) a thing costs.
        /// </summary>
        public static bool CheckMyOptionLimit(int gold, int bone, bool useBindBone, int power)
        {
            UserData userData = Com.Zalsafen.Game.Manager.UserMgr.i.MyUserData;
            MoneyData money = userData.moneyData;
            int bones = useBindBone ? money.TotalBone : money.Bone;
            return money.Gold >= gold && bones >= bone && userData.Power >= power;
        }

        /// <summary>
        /// Takes the gold and the bones (the bound ones first when useBindBone) off the player's
        /// money.
        /// </summary>
        public static void SubMyMoney(int gold, int bone, bool useBindBone)
        {
            MoneyData money = Com.Zalsafen.Game.Manager.UserMgr.i.MyUserData.moneyData;
            money.Gold -= gold;
            if (useBindBone)
            {
                SubMyBone(bone);
            }
            else
            {
                money.Bone -= bone;
            }
        }

        /// <summary>
        /// The text of the button's label.
        /// </summary>
        public static void SetBtnLabelTxt(GameObject btn, string txt)
        {
            UILabel label = btn == null ? null : btn.GetComponentInChildren<UILabel>(true);
            if (label != null)
            {
                label.text = txt;
            }
        }

        /// <summary>
        /// A click on each of the buttons calls onClick with that button.
        /// </summary>
        public static void InitEvent(System.Action<GameObject> onClick, params GameObject[] btns)
        {
            foreach (GameObject btn in btns)
            {
                if (btn == null)
                {
                    continue;
                }
                UIButton button = btn.GetComponent<UIButton>();
                if (button == null)
                {
                    button = btn.AddComponent<UIButton>();
                }
                GameObject go = btn;
                button.onClick.Add(new EventDelegate(() => onClick(go)));
            }
        }

        /// <summary>
        /// The logic of type T (GameBridge.logicMgr).
        /// </summary>
        public static T GetLogic<T>() where T : Com.Zalsafen.Common.Logic.IBaseLogic
        {
            return GameBridge.logicMgr.GetLogic<T>();
        }

        /// <summary>
        /// The question whether to buy the item of the shop: its price after the VIP discount, its
        /// currency and its name (BUY_MONEY_CONFIRM).
        /// </summary>
        public static string GetBuySomeMoneyHint(string itemId)
        {
            ShopItem shopItem = Com.Zalsafen.Game.Manager.ShopMgr.i.GetData(itemId);
            StdItem stdItem = Com.Zalsafen.Game.Manager.ItemMgr.i.GetStdItem(itemId);
            string name = stdItem != null ? stdItem.name : itemId;
            if (shopItem == null)
            {
                return CommonUtils.Format(LocalLang.BUY_MONEY_CONFIRM, 0, LocalLang.BONE, name);
            }
            string currency = shopItem.currencyType == CurrencyType.Gold ? LocalLang.GOLD : LocalLang.BONE;
            return CommonUtils.Format(LocalLang.BUY_MONEY_CONFIRM, shopItem.priceAfterOff, currency, name);
        }

        /// <summary>
        /// Takes the bones off the player's money: the bound ones first, then the paid ones.
        /// </summary>
        public static void SubMyBone(int bone)
        {
            MoneyData money = Com.Zalsafen.Game.Manager.UserMgr.i.MyUserData.moneyData;
            int fromBind = Mathf.Min(bone, money.BindBone);
            money.BindBone -= fromBind;
            money.Bone -= bone - fromBind;
        }

        /// <summary>
        /// Destroys the object; a component is destroyed with its object (a screen closing itself).
        /// </summary>
        public static void Destroy(Object obj)
        {
            Component component = obj as Component;
            if (component != null)
            {
                Object.Destroy(component.gameObject);
            }
            else if (obj != null)
            {
                Object.Destroy(obj);
            }
        }
    }
}
