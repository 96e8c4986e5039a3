namespace Com.Zalsafen.Common.Data
{
    /// <summary>
    /// A speech recognition result from the native layer.
    /// </summary>
    public class SoundResult
    {
        public string recognizedStatus;
        public string recognizedWord;
        public int avgVolume;
        public string requestStamp;
    }
}
