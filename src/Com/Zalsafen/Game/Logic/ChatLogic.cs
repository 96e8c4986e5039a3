/*
 * Sends chat actions over the socket and turns voice recordings into uploaded files. UseFace and
 * Chat set msg "chat" with cmd "2" or "1" and send at once. Record hands the dto to a worker
 * thread, which joins the recorded float chunks, Speex-compresses them, writes them to a local
 * file and queues the upload on the main thread. When the upload replies, UploadRecodeEnd takes
 * the ChatDto from the FileDto's paramObj and sends it as chat cmd "3".
 */
using System.Threading;
using Com.Zalsafen.Common.Dto;
using Com.Zalsafen.Common.Logic;
using Com.Zalsafen.Common.Manager;
using Com.Zalsafen.Common.Plat;
using Com.Zalsafen.Common.Tool;
using Com.Zalsafen.Game.Dto;
using Com.Zalsafen.Game.Manager;
using Com.Zalsafen.Game.Tool;

namespace Com.Zalsafen.Game.Logic
{
    public class ChatLogic : ABaseLogic
    {
        /// <summary>
        /// The next record id; taken atomically, as recordings are numbered on worker threads.
        /// </summary>
        private int gIdx = 0;

        /// <summary>
        /// 使用表情
        /// </summary>
        /// <param name="faceIdx"></param>
        public void UseFace(BaseDto dto)
        {
            dto.msg = "chat";
            dto.cmd = "2";
            SendSocketRequest(dto);
        }

        public void Chat(BaseDto dto)
        {
            dto.msg = "chat";
            dto.cmd = "1";
            SendSocketRequest(dto);
        }

        public void Record(BaseDto baseDto)
        {
            // Compression and the file write run on a new thread; calls that must run on the main
            // thread go back through DispatchToMainThread.
            Thread thread = new Thread(new ParameterizedThreadStart(SendRecordCor));
            thread.Start(baseDto);
        }

        private void SendRecordCor(object baseDto)
        {
            ChatDto dto = ((BaseDto)baseDto).ParseDto<ChatDto>();
            dto.msg = "file";
            dto.cmd = "1";
            // Interlocked.Increment returns the new value, so subtracting 1 numbers successive
            // recordings 0, 1, 2.
            dto.recordId = Interlocked.Increment(ref gIdx) - 1;
            dto.totalSendCount = 1;

            for (int i = 0; i < dto.recordList.Count; i++)
            {
                dto.dataTotalLen += dto.recordList[i].Length;
            }

            dto.data = new float[dto.dataTotalLen];
            for (int i = 0; i < dto.recordList.Count; i++)
            {
                // Chunks are placed end to end at i times the chunk's length. For example, three
                // 160-float chunks land at offsets 0, 160 and 320 of a 480-float buffer.
                System.Array.Copy(dto.recordList[i], 0, dto.data, i * dto.recordList[i].Length, dto.recordList[i].Length);

            }

            client.DispatchToMainThread(param =>
                {
                    DebugTool.Log("[ChatLogic.SendRecordCor] dto.recodeList.Count : " + dto.recordList.Count);
                }, null);

            int oneLen = 0;
            // The chunk count goes in with the samples, and oneLen comes back as the compressed
            // length kept on the dto.
            byte[] speexData = GameUtils.SpeexCompress(dto.data, dto.recordList.Count, out oneLen);

            dto.speexCompressedLength = oneLen;
            dto.cnt = dto.recordList.Count;
            FileDto fileDto = dtoMgr.GetDto<FileDto>();
            fileDto.msg = "file";
            fileDto.cmd = "1";
            fileDto.userId = UserMgr.i.MyUserId;
            // Builds the server path per user and record, such as record/<userId>/record_0 for the
            // first recording. The local copy uses the same path under YxPlat.rwPath.
            fileDto.file = string.Format("record/{0}/record_{1}", UserMgr.i.MyUserId, dto.recordId);
            fileDto.paramObj = dto;   //参数
            fileDto.netResponseCallback = UploadRecodeEnd;

            string fileName = YxPlat.rwPath + fileDto.file;
            string fileKey = "record_" + dto.recordId;
            SimpleFileMgr.i.AddFile(fileKey, fileName, false);
            SimpleFileMgr.i.SetVal(fileKey, speexData);

            SimpleFileMgr.i.Close(fileKey);

            // dto.file is set before the upload is queued, so UploadRecodeEnd sends this same
            // ChatDto through paramObj with it.
            dto.file = fileDto.file;

            client.DispatchToMainThread(param =>
            {
                GameTool.UploadFile("file_key", SimpleFileMgr.i.GetFile(fileKey), fileDto);
            }, null);
        }

        private void UploadRecodeEnd(BaseDto dto)
        {
            DebugTool.Log("[ChatLogic.UploadRecodeEnd]");
            FileDto fileDto = dto.ParseDto<FileDto>();
            ChatDto chatDto = fileDto.paramObj as ChatDto;
            chatDto.msg = "chat";
            chatDto.cmd = "3";
            SendSocketRequest(chatDto);
        }
    }
}
