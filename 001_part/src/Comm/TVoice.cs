/*
 * Holds three public ints, VoiceType, Volume and Speed, with no logic.
 */
namespace 抖音倒计时.Comm
{
    public class TVoice
    {
        public int VoiceType;
        public int Volume;
        public int Speed;


    }
}
