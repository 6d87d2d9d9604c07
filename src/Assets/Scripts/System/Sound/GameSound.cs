/*
 * Keeps the game's audio sources in a static table filled from the AudioSources on one persistent
 * object. Each named property maps a cue to a fixed index, so component order on that object must
 * match those indices. Play starts an intro with its loop muted and unmutes the loop just before
 * the intro ends. Limit caps music volume for the length of another cue, and restoreLimit lifts
 * the cap. Update ramps fadeIn up and fadeOut down.
 */
using UnityEngine;

/// <summary>
/// Класс GameSound
/// Управляет механизмом воспроизведения звука
/// </summary>
public class GameSound : MonoBehaviour
{
    private static AudioSource[] SOUND;
    /// <summary>
    /// Volume a loop gets when unmuted; it is below 1 only while a Limit is in effect.
    /// </summary>
    private static float limit = 1f;
    private static AudioSource currentLoop, currentSound;

    public static AudioSource fadeIn, fadeOut;

    public static AudioSource ClickShort { get { return SOUND[0]; } }

    public static AudioSource ClickLong { get { return SOUND[1]; } }

    public static AudioSource Cancel { get { return SOUND[2]; } }

    public static AudioSource Install { get { return SOUND[3]; } }

    public static AudioSource Scroll { get { return SOUND[4]; } }

    public static AudioSource LoadoutTheme { get { return SOUND[5]; } }

    public static AudioSource LoadoutThemeLoop { get { return SOUND[6]; } }

    /// <summary>
    /// Unlike the other getters, this one also records the source as currentSound, so Limit and
    /// restoreLimit will adjust it.
    /// </summary>
    public static AudioSource Silva { get { currentSound = SOUND[7]; return currentSound; } }

    public static AudioSource SilvaLoop { get { return SOUND[8]; } }

    public static AudioSource Explosion { get { return SOUND[9]; } }

    public static AudioSource Impact { get { return SOUND[10]; } }

    public static AudioSource Pulse { get { return SOUND[11]; } }

    public static AudioSource Laser { get { return SOUND[12]; } }

    public static AudioSource Arc { get { return SOUND[13]; } }

    public static AudioSource FlyOut { get { return SOUND[14]; } }

    public static AudioSource Launch { get { return SOUND[15]; } }

    public static AudioSource Win { get { return SOUND[16]; } }

    public static AudioSource Defeat { get { return SOUND[17]; } }

    public static AudioSource Texture { get { return SOUND[18]; } }

    public static AudioSource CollectHP { get { return SOUND[19]; } }

    public static AudioSource CollectParticle { get { return SOUND[20]; } }

    public static AudioSource CollectParticleRed { get { return SOUND[21]; } }

    public static AudioSource Engine { get { return SOUND[22]; } }

    public static AudioSource FlyOutHeavy { get { return SOUND[23]; } }

    public static AudioSource FlyBy { get { return SOUND[24]; } }

    public static AudioSource GunShot { get { return SOUND[25]; } }

    public static AudioSource Step { get { return SOUND[26]; } }

    public static AudioSource AAA { get { return SOUND[27]; } }

    public static AudioSource BeamCharge { get { return SOUND[28]; } }

    public static AudioSource BeamPulse { get { return SOUND[29]; } }

    public static AudioSource BeamShot { get { return SOUND[30]; } }

    public static AudioSource Counter { get { return SOUND[31]; } }

    public static AudioSource WelcomeBack { get { return SOUND[32]; } }

    public static AudioSource GroundDefences { get { return SOUND[33]; } }

    public static AudioSource CriticalDamage { get { return SOUND[34]; } }

    public static AudioSource RepairCompleted { get { return SOUND[35]; } }

    public static AudioSource WeaponsDisabled { get { return SOUND[36]; } }

    private void Awake()
    {
        // SOUND is static and outlives scene loads, so any later instance removes itself and the
        // first set of sources stays in use.
        if (SOUND != null)
        {
            DestroyImmediate(this.gameObject);
        }
        else
        {
            SOUND = this.GetComponents<AudioSource>();
            DontDestroyOnLoad(this.gameObject);
        }
    }
    
    private void Update()
    {
        // Volume changes by 0.01 per frame, so a full fade takes 100 frames, about 1.7 s at 60
        // fps; AudioSource clamps volume to 0..1, which lets the equality checks be reached.
        if (fadeIn != null)
        {
            fadeIn.volume += 0.01f;
            if (fadeIn.volume == 1) fadeIn = null;
        }
        if (fadeOut != null)
        {
            fadeOut.volume -= 0.01f;
            if (fadeOut.volume == 0) 
            {
                fadeOut.Stop();
                fadeOut = null;
            }
        }
    }

    public void Play(AudioSource sound, AudioSource loop)
    {
        // The loop starts silently alongside the intro. unmuteLoop raises it 0.1 s before the
        // intro clip ends (at 4.9 s for a 5 s intro), so the music runs on without a gap.
        loop.volume = 0;

        currentLoop = loop;
        currentSound = sound;

        if (!sound.isPlaying) sound.Play();

        if (!loop.isPlaying)
        {
            loop.Play();
            Invoke("unmuteLoop", sound.clip.length - 0.1f);
        }
    }

    /// <summary>
    /// Drops a pending unmute and stops the loop if it is still silent, that is, if the intro was
    /// cut before the loop became audible.
    /// </summary>
    public void cancelInvoke()
    {
        CancelInvoke("unmuteLoop");
        if (currentLoop.volume == 0) currentLoop.Stop();
    }

    public void Limit(AudioSource ongoing, float val)
    {
        // Until restoreLimit runs after the ongoing clip's length, a loop unmuted in the meantime
        // gets this capped value.
        limit = val;

        // Ending any fade-in keeps it from raising the volume past the cap.
        if (fadeIn != null) fadeIn = null;
        if (currentSound.isPlaying) currentSound.volume = val;
        // A loop still at 0 is left muted; unmuteLoop gives it the capped value later.
        if (currentLoop.volume == 1) currentLoop.volume = val;

        Invoke("restoreLimit", ongoing.clip.length);
    }

    private void unmuteLoop()
    {
        currentLoop.volume = limit;
    }

    private void restoreLimit()
    {
        limit = 1f;

        if (currentSound.isPlaying) currentSound.volume = 1f;
        // Only a loop that is already audible goes back to full volume.
        if (currentLoop.volume != 0) currentLoop.volume = 1f;
    }

    public static void MusicBox(int id)
    {
        // Plays a source by raw table index without restarting it if it is already playing.
        if (!SOUND[id].isPlaying) SOUND[id].Play();
    }
}
