/*
 * Carries host, zone, port, room id, login value and join type, with preset defaults callers may
 * overwrite.
 */
namespace Com.Zalsafen.Common.Dto.Impl
{
    public class SmartDto : BaseDto
    {
        public string ip = "192.168.1.204";
        public string zone = "101";
        public int port = 9933;
        public string roomId = "1";
        public int loginRand;
        public JoinRoomType joinRoomType;
    }
}
