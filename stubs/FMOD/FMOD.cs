// Stand-in for the audio package FMOD (FMOD.Studio, FMODUnity): no sound is made; events and buses
// print what a listener would hear; buses keep their volume, mute and pause.
using System.Collections.Generic;
using UnityEngine;

namespace FMOD.Studio
{
    public enum STOP_MODE
    {
        IMMEDIATE
    }

    public class EventInstance
    {
        public readonly string path;

        internal EventInstance(string path) => this.path = path;

        public void start() => Engine.Print("event " + path + " start");

        public void stop(STOP_MODE mode) => Engine.Print("event " + path + " stop " + mode);

        public void setParameterByName(string name, float value) => Engine.Print("event " + path + " " + name + " = " + value);
    }

    public class Bus
    {
        public readonly string path;
        public float volume { get; private set; } = 1;
        public bool mute { get; private set; }
        public bool paused { get; private set; }

        internal Bus(string path) => this.path = path;

        public void setVolume(float value)
        {
            if (value != volume)
            {
                volume = value;
                Engine.Print("bus " + path + " volume " + value);
            }
        }

        public void setMute(bool value)
        {
            if (value != mute)
            {
                mute = value;
                Engine.Print("bus " + path + " mute " + value);
            }
        }

        public void setPaused(bool value)
        {
            if (value != paused)
            {
                paused = value;
                Engine.Print("bus " + path + " paused " + value);
            }
        }
    }
}

namespace FMODUnity
{
    public struct EventReference
    {
        public string Path;
    }

    public static class RuntimeManager
    {
        internal static readonly Dictionary<string, FMOD.Studio.Bus> buses = new Dictionary<string, FMOD.Studio.Bus>();

        public static FMOD.Studio.Bus GetBus(string path)
        {
            if (!buses.TryGetValue(path, out FMOD.Studio.Bus bus))
            {
                buses[path] = bus = new FMOD.Studio.Bus(path);
            }
            return bus;
        }

        public static FMOD.Studio.EventInstance CreateInstance(EventReference eventReference) => new FMOD.Studio.EventInstance(eventReference.Path);

        public static void PlayOneShot(string path) => Engine.Print("sound " + path);
    }

    public class StudioEventEmitter : MonoBehaviour
    {
        public EventReference EventReference;

        public void Stop() => Engine.Print("event " + EventReference.Path + " stop");
    }
}
