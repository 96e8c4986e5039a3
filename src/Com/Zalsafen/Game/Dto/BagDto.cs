/*
 * Builds the JSON for bag requests, with cmd choosing which fields go out, and BagIdxDto handles
 * the bag_idx query. Item lists are flattened into delimited strings: deletions become sId_idx
 * pairs joined by commas, and placed paints become five underscore-separated parts joined by
 * semicolons. Building the placed-paint message also changes local state. For each paint moved
 * back into the bag, it clears the bag item's findId and passes DispatchToMainThread a callback
 * that removes the item from House. Each call to GetSendJSONObject with cmd "6" repeats those side
 * effects.
 */
using Com.Zalsafen.Common.JSON;
using Com.Zalsafen.Common.Dto;
using Com.Zalsafen.Common.Tool;
using Com.Zalsafen.Common.UI;
using System.Collections.Generic;
using Com.Zalsafen.Common;
using Com.Zalsafen.Game.Manager;
using Com.Zalsafen.Game.Tool;

namespace Com.Zalsafen.Game.Dto
{
    public class BagDto : BaseDto
    {
        public List<BagItem> changedPaints = new List<BagItem>();
        public string tUserId;
        public string clothMsg;
        public int bagType;
        public int bagSub;
        public List<BagItem> retData;
        public BagMgr.VoidListBagItemDelegate callBack = null;
        public List<BagItem> delData;
        public string paintKey;
        public int findLevel;
        public string itemId;
        public ulong idx;
        public int interLevel = -1;
        public BagItem item;
        public int petsId;
        public string requiredItem;
        public string requiredItemIdx;

        //取得可以发的对像
        public override JSONObject GetSendJSONObject()
        {
            //sendDto 服务器接受数据过程
            JSONObject sendDto = CommonTool.GenJSONObject(msg, cmd);
            switch (cmd)
            {
                case "1":   //get bag 
                    sendDto.Add("t_user_id", tUserId);
                    break;
                case "4":   //use cloths
                    sendDto.Add("cloth_msg", clothMsg);
                    break;
                //delete item
                case "3":
                    {
                        string itemStr = string.Empty;
                        int i = 0;
                        // Example: two items with sId "101", idx 1 and sId "102", idx 2 give
                        // "101_1,102_2," before the trailing comma is cut.
                        for (i = 0; i < delData.Count; i++)
                        {
                            itemStr += (delData[i].sId + "_" + delData[i].idx + ",");
                        }
                        // The guard keeps Remove from getting -1 on an empty string, which would
                        // throw; an empty delData sends item_id as an empty string.
                        if (delData.Count > 0)
                        {
                            itemStr = itemStr.Remove(itemStr.Length - 1);
                        }
                        sendDto.Add("item_id", itemStr);
                        break;
                    }
                //use item
                case "5":
                    {
                        sendDto.Add("item_id", itemId);
                        sendDto.Add("idx", idx);
                        sendDto.Add("bag_type", bagType);
                        sendDto.Add("bag_sub", bagSub);
                        sendDto.Add("pets_id", petsId);
                        sendDto.Add("need_item_id", requiredItem);
                        sendDto.Add("need_item_idx", requiredItemIdx);
                        break;
                    }
                //place paint
                case "6":
                    {
                        string paintsStr = string.Empty;
                        for (int i = 0; i < changedPaints.Count; i++)
                        {
                            DebugTool.Log("[BagDto.GetSendJSONObject] " + changedPaints[i].location);
                            
                            // Only paints whose new location is InBag touch local state; the rest
                            // are just written into the string.
                            if (changedPaints[i].location==EPaintLocation.InBag)
                            {
                                BagItem bagItem = BagMgr.i.GetItemByKey(changedPaints[i].key);
                                if (bagItem != null)
                                {
                                    bagItem.findId = 0;
                                    // bagItem is declared inside the loop, so each callback
                                    // captures its own item; the House null check happens when the
                                    // callback runs, not now.
                                    GameBridge.yxClient.DispatchToMainThread((dto) =>
                                    {
                                        if (null != House.i)
                                        {
                                            House.i.RemovePaintFromSpaceDic(bagItem);
                                        }

                                    }, null);
                                }
                            }
                            // Each segment is sId_idx_position_euler_location, with the position
                            // and angles in their default string form and the location as its
                            // enum's int value; every segment ends with ';'.
                            paintsStr += (changedPaints[i].sId + "_" + changedPaints[i].idx + "_" + changedPaints[i].paintItemLocalPosition + "_" + changedPaints[i].paintItemLocalEulerAngles + "_" + (int)(changedPaints[i].location) + ";");
                        }
                        // This trims the trailing separator as the delete case does; an empty list
                        // sends an empty changed_paints.
                        if (changedPaints.Count >= 1)
                        {
                            paintsStr = paintsStr.Remove(paintsStr.Length - 1);
                        }
                        DebugTool.Log("[BagDto.GetSendJSONObject] send place paint txt:", paintsStr);
                        sendDto.Add("changed_paints", paintsStr);
                        // The current location is sent alongside the paints as an int.
                        sendDto.Add("location", (int)GlobalParameters.CurLocation);
                        break;
                    }
                //change findLevel
                case "7":
                    {
                        sendDto.Add("t_user_id", tUserId);
                        sendDto.Add("paint_key", paintKey);
                        sendDto.Add("find_level", findLevel);
                        break;
                    }
                case "8":  //query a paint whether is in house using or not
                    {
                        sendDto.Add("paint_key", paintKey);
                        // The target user is read from UserMgr at build time, not from tUserId as
                        // in cmds "1" and "7".
                        sendDto.Add("t_user_id", UserMgr.i.curVisitUserId.ToString());
                        // interLevel defaults to -1, which leaves inter_level out of the message.
                        if (interLevel != -1)
                            sendDto.Add("inter_level", interLevel);
                        break;
                    }
                case "9":  //query pet's bag use item
                    {
                        sendDto.Add("item_id", itemId);
                        sendDto.Add("idx", idx);
                        break;
                    }
                case "10":  //check pet dress who
                    {
                        sendDto.Add("bag_type", bagType);
                        sendDto.Add("bag_sub", bagSub);
                        break;
                    }
                // Cmd "11" sends the same item_id and idx pair as cmd "9".
                case "11":
                    {

                        sendDto.Add("item_id", itemId);
                        sendDto.Add("idx", idx);
                        break;
                    }
            }
            return sendDto;
        }



    }

    public class BagIdxDto : BaseDto
    {

        public BagIdxDto()
        {
            // msg is fixed here, so callers only need to set cmd.
            msg = "bag_idx";
        }
        //取得可以发的对像
        public override JSONObject GetSendJSONObject()
        {
            JSONObject sendDto = null;
            // Only cmd "1" builds an object; any other cmd returns null.
            switch (cmd)
            {
                case "1":   //get bag 
                    sendDto = CommonTool.GenJSONObject(msg, cmd);
                    break;

            }
            return sendDto;
        }
    }

}
