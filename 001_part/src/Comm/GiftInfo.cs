namespace 抖音倒计时.Comm
{
    /// <summary>
    /// A gift of the live room: its image address, name, image id and price.
    /// </summary>
    public class GiftInfo
    {
        public string Url;
        public string Name;
        public string String64;
        public int Price;
    }
}
