/*
 * Holds voice settings as three integers: type, volume and speed.
 */
namespace 抖音弹幕姬.Comm
{
    public class TVoice
    {
        public int VoiceType;
        public int Volume;
        public int Speed;
    }
}
