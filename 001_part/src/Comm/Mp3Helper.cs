/*
 * Plays MP3 files without blocking the caller. PlayMp3 stores the path in a shared static field
 * and starts a new thread that runs BackPlay with that path. BackPlay opens the file, decodes it
 * to PCM through NAudio and plays it, then holds its own thread until playback stops. Errors are
 * written to the console.
 */
using NAudio.Wave;
using System;
using System.IO;
using System.Threading;

namespace 抖音倒计时.Comm
{
    public static class Mp3Helper
    {
        /// <summary>
        /// Holds the most recent path passed to PlayMp3; BackPlay takes its path from the thread
        /// argument instead.
        /// </summary>
        public static string mp3Path = "";

        public static void BackPlay(object path)

        {
            try
            {
                using (FileStream stream = File.OpenRead((string)path))
                using (Mp3FileReader reader = new Mp3FileReader(stream))
                using (WaveStream pcmStream = WaveFormatConversionStream.CreatePcmStream(reader))
                using (BlockAlignReductionStream blockAlignedStream = new BlockAlignReductionStream(pcmStream))
                using (WaveOut waveOut = new WaveOut(WaveCallbackInfo.FunctionCallback()))

                {
                    waveOut.Init(blockAlignedStream);
                    waveOut.Play();

                    // Polling every 10 ms keeps the using blocks open; leaving earlier would
                    // dispose the output device and streams and cut the sound off.
                    while (waveOut.PlaybackState == PlaybackState.Playing)

                    {
                        System.Threading.Thread.Sleep(10);
                    }
                }
            }
            catch (Exception ex)
            {
                // A missing or unreadable sound is reported, not left to end the program.
                Console.WriteLine("播放：" + ex.Message);
            }
        }

        public static void PlayMp3(string path)
        {
            // Each thread is handed its own path, so two quick calls play both sounds.
            mp3Path = path;
            Thread thread = new Thread(BackPlay);

            thread.Start(path);
        }
    }
}
