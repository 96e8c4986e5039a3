/*
 * Builds LoginDto requests from key/value pairs passed to GenJSONObject after msg and cmd. Cmd "1"
 * sends credentials with device, platform and version data, "2" auto-registers with empty
 * credentials, and "3" and "5" carry an email. sendDto starts null, so any other cmd returns null.
 */
using UnityEngine;
using Com.Zalsafen.Common;
using Com.Zalsafen.Common.JSON;
using Com.Zalsafen.Common.Dto;
using Com.Zalsafen.Common.Tool;
using Com.Zalsafen.Common.Plat;
using Com.Zalsafen.Game.Data;
using Com.Zalsafen.Game.Manager;
namespace Com.Zalsafen.Game.Dto
{
    public class LoginDto : BaseDto
    {
        public string userName;
        public string pwd;
        public string nickName;
        public int sex;
        public string petsName;
        public int petsSex;
        public int petsType;
        public string email;
        public int plate;

        public override JSONObject GetSendJSONObject()
        {
            JSONObject sendDto = null;

            switch (cmd)
            {
                case "1":  //login
                    // The url comes from client.yxCfgData while the version comes from
                    // YxPlat.yxClient.yxCfgData; they are read through different references.
                    sendDto = CommonTool.GenJSONObject(msg, cmd,
                        "user_name", userName,
                        "pwd", pwd,
                        "miei",  YxPlat.GetMIEI(),
                        "plat", YxPlat.GetPlat(),
                        "system_info", YxPlat.GetSystemInfo(),
                        "url", client.yxCfgData.loginServer,
                        "ver", YxPlat.yxClient.yxCfgData.intVer
                        );

                    // state is added only when GetPlat returns "2100", and the platform is queried
                    // again here rather than reused.
                    if (YxPlat.GetPlat() == "2100")
                        sendDto.Add("state", 1);

                    break;
                case "2":  //register
                    // user_name, pwd and plat_miei are sent empty and auto_register is 1. nickName
                    // and petsName are Base64-encoded, while the user gender, pet gender and pet
                    // type go out as ints.
                    sendDto = CommonTool.GenJSONObject(msg, cmd,
                        "user_name", "",
                        "pwd", "",
                        "nick_name", CommonUtils.Base64Encode(nickName),
                        "pets_name", CommonUtils.Base64Encode(petsName),
                        "user_gender", sex,
                        "pets_sex", petsSex,
                        "type", petsType,
                        "plat_miei", "",
                        "miei", YxPlat.GetMIEI(),
                        "plat", YxPlat.GetPlat(),
                        "system_info", YxPlat.GetSystemInfo(),
                        "url", client.yxCfgData.loginServer,
                        "auto_register", 1
                        );
                    // The current platform adds its own parameters after the fixed ones, into the
                    // same object.
                    YxPlat.GetCurrentPlatform().AddPlatParam(sendDto);
                    break;
                case "3":
                    sendDto = CommonTool.GenJSONObject(msg, cmd,
                        "user_name", userName,
                        "pwd", pwd,
                        "find_pwd_email", email
                        );
                    break;
                case "5":  //verify a email is existed or not existed
                    sendDto = CommonTool.GenJSONObject(msg, cmd,
                        "find_pwd_email", email,
                        "miei", YxPlat.GetMIEI()
                        );
                    break;
            }
            return sendDto;
        }
    }
}
