using Com.Zalsafen.Common.Action;
using Com.Zalsafen.Common.Dto;
using Com.Zalsafen.Common.Tool;
using Com.Zalsafen.Game.Tool;

namespace Com.Zalsafen.Game.Action
{
    /// <summary>
    /// Handles the replies of msg "chat" (Global.BindActions); the reply reaches the dto's
    /// callbacks through AbstractBaseAction.
    /// </summary>
    public class ChatAction : AbstractBaseAction
    {
        /// <summary>
        /// A chat message that comes back over the socket is shown in the notice bar: a line of
        /// text (cmd "1"), a face by its name in faceCfg (cmd "2") or a voice message with its
        /// length (cmd "3").
        /// </summary>
        public override void DoSuccess(BaseDto dto)
        {
            base.DoSuccess(dto);
            string text = null;
            switch (dto.cmd)
            {
                case "1":
                    text = dto.GetRecd<string>("chat_content");
                    break;
                case "2":
                    FaceData face = FacePrototypeTable.i.GetPrototype(dto.GetRecd<int>("face_id"));
                    if (face != null)
                    {
                        text = string.Format(LocalLang.CHAT_FACE, face.name);
                    }
                    break;
                case "3":
                    text = string.Format(LocalLang.CHAT_VOICE, System.Math.Ceiling(dto.GetRecd<float>("record_clip_duration")));
                    break;
            }
            if (CommonUtils.IsEmpty(text))
            {
                return;
            }
            // Socket replies are handled off the main thread; the notice bar is shown on it.
            client.DispatchToMainThread(param => NoticeUI.INote(text), null);
        }
    }
}
