/*
 * Plays music on one dedicated AudioSource and sound events on pooled AudioSources added to the
 * same object. Each played event moves a source from the idle pool into a busy list kept sorted by
 * remaining time. Update counts those times down, returns expired sources to the idle pool, and
 * disables the component when none are busy, until PlayEvent enables it again. The mute flag is
 * kept in PlayerPrefs. Muting stops the music and destroys all pooled sources. Play and stop calls
 * by id, Pause and Resume all return early while muted.
 */
using System.Collections.Generic;
using UnityEngine;

public class SoundManager : MonoBehaviour {

    private bool mute;
    private AudioSource music;
    /// <summary>
    /// Id of the music last assigned. PlayMusic skips an equal id so repeated calls do not restart
    /// the track; -1 means none has been assigned yet.
    /// </summary>
    private int lastMusicId;

    private LinkedList<AudioSource> idleAudios;
    private LinkedList<BusyAudioSource> busyAudios;
    private class BusyAudioSource {
        public AudioSource source;
        /// <summary>
        /// Seconds until the source can be reused: the clip length plus the event delay, reduced by
        /// Update every frame.
        /// </summary>
        public float timeToEnd;

        public BusyAudioSource(AudioSource source, float delay = 0f) {
            this.source = source;
            timeToEnd = source.clip.length + delay;
        }
    }

    public static SoundManager instance;

    void Awake() {
        // Only the first instance becomes the static instance, but every instance still builds its
        // own sources and pools.
        if (instance == null) {
            instance = this;
            lastMusicId = -1;
        }

        music = gameObject.AddComponent<AudioSource>();
        idleAudios = new LinkedList<AudioSource>();
        busyAudios = new LinkedList<BusyAudioSource>();

        // The stored key holds the mute state and defaults to false, meaning sound on, when
        // absent. Toggle writes it back.
        mute = PlayerPrefsX.GetBool(PlayerPrefsKey.SOUND, false);
    }

    public void Toggle() {
        mute = !mute;
        if (mute) {
            Mute();
        } else {
            Unmute();
        }
        PlayerPrefsX.SetBool(PlayerPrefsKey.SOUND, mute);
    }

    public void PlayMusic(int musicEventId) {
        var musicEvent = Sound.GetSoundEvent(musicEventId);
        if (musicEvent != null) {
            if (lastMusicId == musicEventId)
                return;
            if (music.isPlaying)
                music.Stop();
            music.SetEvent(musicEvent);
            lastMusicId = musicEventId;
            // While muted the event is still assigned, so Unmute can start it later with Play.
            if (!mute)
                music.Play();
        }
    }

    public void PlayEvent(string soundIdStr) {
        if (mute)
            return;
        PlayEvent(soundIdStr.GetHashCode());
    }

    public void PlayEvent(int soundId) {
        if (mute)
            return;
        var sEvent = Sound.GetSoundEvent(soundId);
        if (sEvent != null) {
            PlayEvent(sEvent);
        }
    }

    public void PlayEvent(SoundEvent sEvent) {
        if (mute)
            return;
        AudioSource source = GetIdleAudioSource();
        source.PlayEvent(sEvent);
        InsertBusyAudio(new BusyAudioSource(source, sEvent.delay));
        if (!enabled) {
            enabled = true;
        }
    }

    public void StopEvent(string soundIdStr) {
        if (mute)
            return;
        StopEvent(soundIdStr.GetHashCode());
    }
    public void StopEvent(int soundId) {
        if (mute)
            return;
        var sEvent = Sound.GetSoundEvent(soundId);
        if (sEvent != null) {
            StopEvent(sEvent);
        }
    }
    public void StopEvent(SoundEvent sEvent) {
        foreach (var soundClip in sEvent.soundClips) {
            foreach (var busyAudioSource in busyAudios) {
                if (soundClip.audioClip.name.Equals(busyAudioSource.source.clip.name)) {
                    busyAudioSource.source.Stop();
                }
            }
            foreach (var idleAudioSource in idleAudios) {
                if (soundClip.audioClip.name.Equals(idleAudioSource.clip.name)) {
                    idleAudioSource.Stop();
                }
            }
        }
    }

    void Update() {
        foreach (var busyAudio in busyAudios) {
            busyAudio.timeToEnd -= Time.deltaTime;
        }
        RecycleBusyAudio();
    }

    private AudioSource GetIdleAudioSource() {
        if (idleAudios.Count == 0)
            return gameObject.AddComponent<AudioSource>();

        // Reuses the most recently returned idle source. A new AudioSource is added only when the
        // pool is empty.
        var source = idleAudios.Last.Value;
        idleAudios.RemoveLast();
        return source;
    }
    private void InsertBusyAudio(BusyAudioSource busyAudio) {
        // Insertion keeps the list ordered by timeToEnd, with ties placed first. For example,
        // inserting 1.0 into [0.5, 2.0] gives [0.5, 1.0, 2.0].
        for (var current = busyAudios.First; current != null; current = current.Next) {
            if (busyAudio.timeToEnd <= current.Value.timeToEnd) {
                busyAudios.AddBefore(current, busyAudio);
                return;
            }
        }
        busyAudios.AddLast(busyAudio);
    }

    private void RecycleBusyAudio() {
        // Because the list is sorted, only the front needs checking, and the loop stops at the
        // first source with time left.
        while (busyAudios.First != null && busyAudios.First.Value.timeToEnd < 0) {
            idleAudios.AddLast(busyAudios.First.Value.source);
            busyAudios.RemoveFirst();
        }
        if (busyAudios.Count == 0) {
            enabled = false;
        }
    }

    private void Mute() {
        music.Stop();
        foreach (var busyAudio in busyAudios) {
            busyAudio.source.Stop();
            Destroy(busyAudio.source);
        }
        foreach (var idleAudio in idleAudios) {
            Destroy(idleAudio);
        }
        // Both pools are dropped with their sources, so after unmuting new sources are created on
        // demand.
        busyAudios.Clear();
        idleAudios.Clear();
    }

    private void Unmute() {
        music.Play();
    }

    public void Pause() {
        if (mute)
            return;
        music.Pause();
        // Busy sources are stopped and returned to the idle pool at once. Resume restarts only the
        // music, not these effects.
        foreach (var busyAudio in busyAudios) {
            busyAudio.source.Stop();
            idleAudios.AddLast(busyAudio.source);
        }
        busyAudios.Clear();
    }
    public void Resume() {
        if (mute)
            return;
        music.Play();
    }

    public bool IsMute { get { return mute; } }

}
