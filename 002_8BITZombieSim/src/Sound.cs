/*
 * Wraps the XNA XACT audio engine in static state: load opens the engine, one wave bank and two
 * sound banks, and every other method does nothing until that has run. Music and looping effects
 * are kept as Cue fields that start methods fetch fresh and stop methods halt only when they are
 * non-null and playing. Game music runs as several cues at once whose loudness is set through each
 * cue's "Vol" variable. traderVol and musicVol hold the target mix, which SolutionUpdate,
 * LastStandUpdate and triggerAlarm set and switchMusic moves toward and applies. update must run
 * regularly so the engine advances and muting takes effect.
 */
using Microsoft.Xna;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Audio;
using Microsoft.Xna.Framework.Content;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework.Input;

namespace _8_BIT_Zombie_Sim
{
    static class Sound
    {
        #region load content
        static AudioEngine audioEngine;
        static WaveBank waveBank;
        static SoundBank sounds;
        static SoundBank music;
        static Cue zombieLoop;
        static Cue traderMusic;
        static Cue gameMusic;
        static Cue menuMusic;
        static Cue dying;
        static Cue death;
        static Cue featureMusic;
        static Cue rain;
        static Cue alarmCue;
        static Cue triggerAlarmCue;
        static Cue introMusic;
        static Cue intermission;

        /// <summary>
        /// Set only by load; every other method checks it first.
        /// </summary>
        static bool loaded;
        /// <summary>
        /// A new alarm cue is fetched only when none is playing, so calling this every frame with
        /// true keeps one cue going instead of stacking copies.
        /// </summary>
        public static void alarm(bool on)
        {
            if (loaded == false) { return; }
            if (on)
            {
                if (alarmCue == null || alarmCue.IsPlaying == false)
                {
                    alarmCue = sounds.GetCue("alarm");
                    alarmCue.Play();
                }
            }
            else
            {
                if (alarmCue != null && alarmCue.IsPlaying)
                {
                    alarmCue.Stop(AudioStopOptions.Immediate);
                }
            }
        }
        static void triggerAlarm(bool on)
        {
            if (loaded == false) { return; }
            if (on)
            {
                if (triggerAlarmCue == null || triggerAlarmCue.IsPlaying == false)
                {
                    triggerAlarmCue = sounds.GetCue("triggerAlarm");
                    triggerAlarmCue.Play();
                }
                // Cuts the main music target to zero for as long as the alarm is requested;
                // SolutionUpdate relies on this running after it sets the mix.
                musicVol = 0;
            }
            else
            {
                if (triggerAlarmCue != null && triggerAlarmCue.IsPlaying)
                {
                    triggerAlarmCue.Stop(AudioStopOptions.Immediate);
                }
            }
        }
        public static void startRain(bool outdoors)
        {
            if (loaded == false) { return; }
            // Stops any earlier rain first, so at most one rain cue plays, and turning sound
            // effects off still silences existing rain.
            stopRain();
            if (Option.soundEffects == false)
            {
                return;
            }

            if (outdoors)
            {
                rain = sounds.GetCue("rainOutside");
                rain.Play();
            }
            else
            {
                rain = sounds.GetCue("rainIndoors");
                rain.Play();
            }
        }
        public static void stopRain()
        {
            if (loaded == false) { return; }
            if (rain != null && rain.IsPlaying)
            {
                rain.Stop(AudioStopOptions.Immediate);
            }
        }
        public static void load()
        {
            // Must be called before any other method; the banks load from these content paths.
            audioEngine = new AudioEngine(@"Content/SoundBox.xgs");
            waveBank = new WaveBank(audioEngine, @"Content/Wave Bank.xwb");
            sounds = new SoundBank(audioEngine, @"Content/Sound.xsb");
            music = new SoundBank(audioEngine, @"Content/Music.xsb");
            loaded = true;
        }
        
        #endregion
        /// <summary>
        /// Starts true but is overwritten from Option.music on every update call.
        /// </summary>
        public static bool mutedMusic = true;

        static float traderVol = 0;
        static float musicVol=0;
        /// <summary>
        /// When music is muted or isActive is false, every music cue is set to volume 0. Otherwise
        /// only the menu and intro music are put back to 100; trader, game and zombie cues regain
        /// their volume at the next switchMusic call.
        /// </summary>
        public static void update(bool isActive)
        {
            if (loaded == false) { return; }
            mutedMusic = !Option.music;
            if (mutedMusic || isActive == false)
            {
                if (traderMusic != null)
                { traderMusic.SetVariable("Vol", 0); }
                if (gameMusic != null)
                { gameMusic.SetVariable("Vol", 0); }
                if (menuMusic != null)
                { menuMusic.SetVariable("Vol", 0); }
                if (zombieLoop != null)
                { zombieLoop.SetVariable("Vol", 0); }
                if (introMusic != null)
                { introMusic.SetVariable("Vol", 0); }
                if (dying != null)
                { dying.SetVariable("Vol", 0); }
            }
            else
            {
                if (menuMusic != null) { menuMusic.SetVariable("Vol", 100); }
                if (introMusic != null) { introMusic.SetVariable("Vol", 100); }
            }
            // Reached only after the loaded check, so it never runs on an engine that was never
            // created.
            audioEngine.Update();
        }
        /// <summary>
        /// Mode 2 picks "lastmall", mode 1 picks "ordering", any other value keeps "Sonata". The
        /// trader track, main music, zombie loop and dying cue all start together; the trader and
        /// dying cues are muted at once, while the main music and zombie loop play at their default
        /// level until switchMusic sets them.
        /// </summary>
        public static void startMusic(int gamemode)
        {
            if (loaded == false) { return; }
            string trackName="Sonata";
            if (gamemode == 2)
            {
                trackName = "lastmall";
            }
            if (gamemode == 1)
            {
                trackName = "ordering";
            }
            stopMenuMusic();
            dying= sounds.GetCue("dying");
            dying.Play();
                traderMusic = music.GetCue(trackName);
                traderMusic.Play();
                gameMusic = music.GetCue("Music");
                gameMusic.Play();
                zombieLoop = sounds.GetCue("zombie loop");
                zombieLoop.Play();
                traderMusic.SetVariable("Vol", 0);
                dying.SetVariable("Vol", 0);
        }
        /// <summary>
        /// Stops the game music set, both alarms and rain, but not the menu, intro, feature, death
        /// or intermission cues.
        /// </summary>
        public static void stopMusic()
        {
            if (loaded == false) { return; }
            if (zombieLoop != null && zombieLoop.IsPlaying)
            {
                zombieLoop.Stop(AudioStopOptions.Immediate);
            }

            if (gameMusic != null && gameMusic.IsPlaying)
            {
                gameMusic.Stop(AudioStopOptions.Immediate);
            }

            if (traderMusic != null && traderMusic.IsPlaying)
            {
                traderMusic.Stop(AudioStopOptions.Immediate);
            }

            if (dying != null && dying.IsPlaying)
            {
                dying.Stop(AudioStopOptions.Immediate);
            }
            if (alarmCue != null && alarmCue.IsPlaying)
            {
                alarmCue.Stop(AudioStopOptions.Immediate);
            }
            if (triggerAlarmCue != null && triggerAlarmCue.IsPlaying)
            {
                triggerAlarmCue.Stop(AudioStopOptions.Immediate);
            }
            stopRain();
        }
        public static void startIntermission()
        {
            if (loaded == false) { return; }
            intermission = sounds.GetCue("refresh");
            intermission.Play();
        }
        public static void stopIntermission()
        {
            if (loaded == false) { return; }
            if (intermission != null && intermission.IsPlaying)
            {
                intermission.Stop(AudioStopOptions.Immediate);
            }
            // Ending the intermission always restarts game music with mode 0, the "Sonata" track.
            startMusic(0);
        }
        public static void startdeath()
        {
            if (loaded == false) { return; }
            death = sounds.GetCue("die");
            death.Play();
        }
        public static void stopDeath()
        {
            if (loaded == false) { return; }
            if (death != null && death.IsPlaying)
            {
                death.Stop(AudioStopOptions.Immediate);
            }
        }
        public static void startIntroMusic(int gamemode)
        {
            if (loaded == false) { return; }
            string trackName="StalkingTheDead";
            switch (gamemode)
            {
                // Same as the default, so only modes 1 and 2 change the track.
                case 0: trackName = "StalkingTheDead"; break;
                case 1: trackName = "intro"; break;
                case 2: trackName = "intro"; break;
            }
            stopMenuMusic();
            introMusic = music.GetCue(trackName);
            introMusic.Play();
            introMusic.SetVariable("Vol", 100);
            // The cue still plays while music is off, only at volume 0, so later changes to the
            // music option can raise it again.
            if (Option.music == false)
            {
                introMusic.SetVariable("Vol", 0);
            }
        }
        public static void stopintroMusicMusic()
        {
            if (loaded == false) { return; }
            if (introMusic != null && introMusic.IsPlaying)
            {
                introMusic.Stop(AudioStopOptions.Immediate);
            }
        }
        /// <summary>
        /// Moves the mix 3 points per call toward the trader track or the main music and clamps
        /// both targets to 0 to 100. Example: from trader 0 and music 100, ten calls with trader
        /// true give trader 30 and music 70. Does nothing while music is muted.
        /// </summary>
        public static void switchMusic(bool trader, bool iDying)
        {
            if (loaded == false) { return; }
            if (mutedMusic == true) { return; }
            if (trader)
            {
                traderVol += 3;
                musicVol -= 3;
            }
            else
            {
                traderVol -= 3;
                musicVol += 3;
            }
            traderVol = MathHelper.Clamp(traderVol,0,100);
            musicVol = MathHelper.Clamp(musicVol, 0, 100);

            // While dying, both tracks are set 45 below their targets with no clamp, so trader 30
            // gives -15, and the dying cue plays at full volume. The zombie loop keeps its last
            // volume here.
            if (iDying)
            {
                traderMusic.SetVariable("Vol", traderVol-45);
                gameMusic.SetVariable("Vol", musicVol - 45);
                dying.SetVariable("Vol", 100);
            }
            else
            {
                traderMusic.SetVariable("Vol", traderVol);
                gameMusic.SetVariable("Vol", musicVol);
                zombieLoop.SetVariable("Vol", musicVol);
                dying.SetVariable("Vol", 0);
            }
        }
        /// <summary>
        /// Only sets the targets; they reach the cues at the next switchMusic call, after its
        /// 3-point step. With silence false the mix is left unchanged.
        /// </summary>
        public static void LastStandUpdate(bool silence)
        {
            if(loaded==false){return;}
            if (silence)
            {
                musicVol = 0;
                traderVol = 100;
            }
        }
        /// <summary>
        /// Ordering sets the mix fully to the trader track, otherwise fully to the main music.
        /// triggerAlarm runs last, so an active alarm forces the main music target back to 0 even
        /// when ordering is false.
        /// </summary>
        public static void SolutionUpdate(bool alarm, bool ordering)
        {
            if (loaded == false) { return; }
            if (ordering)
            {
                musicVol = 0;
                traderVol = 100;
            }
            else
            {
                musicVol = 100;
                traderVol = 0;
            }
            triggerAlarm(alarm);
        }

        public static void startMenuMusic()
        {
            if (loaded == false) { return; }
            // Stops the game music set and alarms first, so menu music does not play over them.
            stopMusic();
            menuMusic = music.GetCue("MenuMusic");
            menuMusic.Play();
            menuMusic.SetVariable("Vol", 100);
        }
        public static void stopMenuMusic()
        {
            if (loaded == false) { return; }
            if (menuMusic != null && menuMusic.IsPlaying)
            {
                menuMusic.Stop(AudioStopOptions.Immediate);
            }
        }
        public static void startFeatureMusic()
        {
            if (loaded == false) { return; }
            featureMusic = sounds.GetCue("feature");
            featureMusic.Play();
        }
        public static void stopFeatureMusic()
        {
            if (loaded == false) { return; }
            if (featureMusic != null && featureMusic.IsPlaying)
            {
                featureMusic.Stop(AudioStopOptions.Immediate);
            }
        }

        public static void playSound(string SoundName)
        {
            if (loaded == false) { return; }
            // The name "n/a" means no sound and is skipped, as are all effects when sound effects
            // are off.
            if (SoundName == "n/a" || Option.soundEffects==false) { return; }

            sounds.PlayCue(SoundName);
        }

        /// <summary>
        /// Sets the cue variable right after Play, for example to change a sound's volume; the cue
        /// is not stored, so it cannot be stopped later.
        /// </summary>
        public static void playSound(string SoundName, string variable, float value)
        {
            if (loaded == false) { return; }
            if (SoundName == "n/a" || Option.soundEffects==false) { return; }

            Cue Sound = sounds.GetCue(SoundName);
            Sound.Play();
            Sound.SetVariable(variable, value);
        }
    }
}
