// Small working replacement for the AudioController plug-in: there is no speaker here, so each call
// prints what would be played or stopped.
using System;

public static class AudioController
{
    public static void Play(string audioID)
    {
        Console.WriteLine("[audio] play " + audioID);
    }

    public static void Stop(string audioID)
    {
        Console.WriteLine("[audio] stop " + audioID);
    }

    public static void PlayMusic(string audioID)
    {
        Console.WriteLine("[audio] music " + audioID);
    }

    public static void StopMusic()
    {
        Console.WriteLine("[audio] music stops");
    }
}
