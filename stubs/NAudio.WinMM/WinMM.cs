// Stand-in for NAudio's Windows-only part (NAudio.WinMM), which calls winmm.dll and msacm32.dll and
// cannot run here. MP3 decoding is handed on to the managed decoder NLayer; WaveOut stands for the
// sound device: it consumes the stream at its real-time byte rate and prints one line per sound.
using System;
using System.Diagnostics;
using System.IO;
using System.Threading;
using NLayer;

namespace NAudio.Wave
{
    /// <summary>Decodes an MP3 into 16-bit PCM through NLayer.</summary>
    public class Mp3FileReader : WaveStream
    {
        private MpegFile mpeg;
        private readonly WaveFormat waveFormat;
        private float[] samples = new float[0];

        public Mp3FileReader(string mp3FileName) : this(new MpegFile(mp3FileName))
        {
        }

        public Mp3FileReader(Stream inputStream) : this(new MpegFile(inputStream))
        {
        }

        private Mp3FileReader(MpegFile mpegFile)
        {
            mpeg = mpegFile;
            waveFormat = new WaveFormat(mpeg.SampleRate, 16, mpeg.Channels);
        }

        public override WaveFormat WaveFormat => waveFormat;

        // NLayer counts positions in bytes of 32-bit float samples; this stream gives 16-bit ones.
        public override long Length => mpeg.Length / 2;

        public override long Position
        {
            get { return mpeg.Position / 2; }
            set { mpeg.Position = value * 2; }
        }

        public override int Read(byte[] buffer, int offset, int count)
        {
            int wanted = count / 2;
            if (samples.Length < wanted)
            {
                samples = new float[wanted];
            }
            int read = mpeg.ReadSamples(samples, 0, wanted);
            for (int i = 0; i < read; i++)
            {
                short sample = (short)(Math.Max(-1f, Math.Min(1f, samples[i])) * short.MaxValue);
                buffer[offset + 2 * i] = (byte)sample;
                buffer[offset + 2 * i + 1] = (byte)(sample >> 8);
            }
            return read * 2;
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing && mpeg != null)
            {
                mpeg.Dispose();
                mpeg = null;
            }
            base.Dispose(disposing);
        }
    }

    public static class WaveFormatConversionStream
    {
        /// <summary>The decoder already gives PCM, so the stream passes through.</summary>
        public static WaveStream CreatePcmStream(WaveStream sourceStream)
        {
            return sourceStream;
        }
    }

    public class WaveCallbackInfo
    {
        public static WaveCallbackInfo FunctionCallback()
        {
            return new WaveCallbackInfo();
        }
    }

    /// <summary>Stands for the sound device.</summary>
    public class WaveOut : IDisposable
    {
        private IWaveProvider source;
        private Thread worker;
        private volatile bool stopping;

        public PlaybackState PlaybackState { get; private set; } = PlaybackState.Stopped;

        public WaveOut(WaveCallbackInfo callbackInfo)
        {
        }

        public void Init(IWaveProvider waveProvider)
        {
            source = waveProvider;
        }

        public void Play()
        {
            PlaybackState = PlaybackState.Playing;
            worker = new Thread(Pump) { IsBackground = true };
            worker.Start();
        }

        private void Pump()
        {
            int bytesPerSecond = source.WaveFormat.AverageBytesPerSecond;
            int blockAlign = source.WaveFormat.BlockAlign;
            byte[] buffer = new byte[Math.Max(blockAlign, bytesPerSecond / 10 / blockAlign * blockAlign)];
            Stopwatch clock = Stopwatch.StartNew();
            long played = 0;
            int read;
            while (!stopping && (read = source.Read(buffer, 0, buffer.Length)) > 0)
            {
                played += read;
                long ahead = played * 1000 / bytesPerSecond - clock.ElapsedMilliseconds;
                if (ahead > 0)
                {
                    Thread.Sleep((int)ahead);
                }
            }
            Console.WriteLine("WaveOut: played " + (played / (double)bytesPerSecond).ToString("0.00") + " s");
            PlaybackState = PlaybackState.Stopped;
        }

        public void Dispose()
        {
            stopping = true;
            worker?.Join();
            PlaybackState = PlaybackState.Stopped;
        }
    }
}
