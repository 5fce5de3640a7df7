/*
 * Loads sound events from a CSV resource and plays them on AudioSources. Sound parses the table
 * into a static map keyed by each event name's GetHashCode, and consecutive rows with the same
 * name become one SoundEvent with several weighted clips. The AudioSource extensions copy an
 * event's volume, pitch and loop onto the source, pick a clip by weight, and play it, delayed when
 * the event's delay is positive.
 */
using System.Collections.Generic;
using UnityEngine;

public static class AudioSourceEventExtension {

    public static void SetEvent(this AudioSource self, SoundEvent soundEvent) {
        self.volume = soundEvent.volume;
        self.pitch = soundEvent.pitch;
        self.loop = soundEvent.loop;
        self.clip = soundEvent.GetRandomAudioClip();
    }

    public static void PlayEvent(this AudioSource self, SoundEvent soundEvent) {
        SetEvent(self,soundEvent);
        if(soundEvent.delay > 0.0f) {
            self.PlayDelayed(soundEvent.delay);
        } else {
            self.Play();
        }
    }
}

public class Sound {

    static Dictionary<int,SoundEvent> soundEvents = new Dictionary<int, SoundEvent>();
    static List<SoundClip> soundClips = new List<SoundClip>();

    /// <summary>
    /// The table is read once; a later call, from a reloaded scene or another component, keeps it.
    /// </summary>
    public static void Init() {
        if (soundEvents.Count == 0)
            ReadFile();
    }

    static void ReadFile() {
        TextAsset file = Resources.Load("CsvFiles/Sounds") as TextAsset;
        // Resources.Load returns null for a missing asset, so a missing Sounds file throws here.
        ParseEvents(file.text);
    }

    static void ParseEvents(string eventsCsv) {
        // Columns: 0 event name, 1 loop, 2 delay, 3 volume, 4 pitch, 5 clip name under Sounds/, 6
        // weight; fields are split on commas with no quoting.
        string[] lines = eventsCsv.Split("\n"[0]);
        for(int i = 0, size = lines.Length; i < size; i++) {
            string[] values = lines[i].Split(","[0]);
            string[] nextValues = values;
            if(i < size - 1)
                nextValues = lines[i + 1].Split(","[0]);
            else
                return;

            // soundClips is a static buffer collecting the current group's clips until the name
            // changes.
            soundClips.Add(ParseSoundClip(values));

            if(values[0] == nextValues[0]) //this means we have to add more scEs to this SE
                continue;

            // Settings come from the last row of the group; ParseEvent copies the buffer, so
            // clearing it next leaves the event's list intact.
            SoundEvent se = ParseEvent(values);
            soundClips.Clear();
            // A name reappearing in non-adjacent rows throws here, as its key already exists.
            soundEvents.Add(values[0].GetHashCode(), se);
        }
    }

    static SoundEvent ParseEvent(string[] values) {
        return new SoundEvent(bool.Parse(values[1]),float.Parse(values[2]),float.Parse(values[3]),float.Parse(values[4])){
                soundClips = new List<SoundClip>(soundClips)
        };
    }

    static SoundClip ParseSoundClip(string[] values) {
        return new SoundClip() { audioClip = Resources.Load("Sounds/"+values[5]) as AudioClip, chances = int.Parse(values[6]) };
    }

    public static SoundEvent GetSoundEvent(string id) {
        return GetSoundEvent(id.GetHashCode());
    }

    public static SoundEvent GetSoundEvent(int hash) {
        // Unknown ids give null.
        if(!soundEvents.ContainsKey(hash))
            return null;

        return soundEvents[hash];
    }
}

public class SoundClip {
    public AudioClip audioClip;
    public int chances;

    public SoundClip(AudioClip audio, int chances) {
        this.audioClip = audio;
        this.chances = chances;
    }

    public SoundClip() {
    }
}

public class SoundEvent {

    public bool loop;
    public string condition;
    public float delay;
    public float volume;
    public float pitch;

    public List<SoundClip> soundClips = new List<SoundClip>();

    public SoundEvent(bool loop, float delay, float volume, float pitch) {
        this.loop = loop;
        this.delay = delay;
        this.volume = volume;
        this.pitch = pitch;
    }

    public AudioClip GetRandomAudioClip() {
        int totalchance = 0;
        foreach(SoundClip sc in soundClips)
            totalchance += sc.chances;

        // Random.Range with ints excludes the maximum, so with chances 1 and 3 the total is 4: 0
        // picks the first clip, 1 to 3 the second.
        int randomNumber = Random.Range(0,totalchance);
        foreach(SoundClip sc in soundClips) {
            if(randomNumber < sc.chances)
                return sc.audioClip;
            randomNumber -= sc.chances;
        }
        // Reached when the total weight is zero, e.g. all chances 0; then a clip is picked
        // uniformly, and an empty list throws.
        return soundClips[Random.Range(0, soundClips.Count)].audioClip;
    }

    public override string ToString() {
        return "SoundEvent " + soundClips.Count.ToString();
    }
}
