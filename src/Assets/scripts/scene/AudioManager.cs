/*
 * Loads game sound clips from Resources into a table keyed by GameSound, each with its own volume,
 * and plays them on the AudioSource components of the GameManager object or on a source the caller
 * passes in. Component 0 carries music: tracks 1 to 6 play in a shuffled order, and Update starts
 * the next track once the current one stops. Sound effects rotate round components 1 to 6, so
 * several can overlap. Sources registered through addAudioSources are faded in and out step by
 * step by repeated calls from outside. fadeState records the fade phase and decides whether
 * PlaySound sets the volume itself. Start must run before any sound is played or looked up.
 */
using UnityEngine;
using System.Collections.Generic;
using model;
using scene;

namespace scene
{
    public class AudioManager
    {
        /// <summary>
        /// Highest component index used for effects; PlaySound cycles soundSourceId through 1 to 6
        /// and leaves index 0 for music.
        /// </summary>
        private static readonly int MAX_SOUND_ID = 6;
        /// <summary>
        /// Number of music tracks; with the path prefix in PlayMusic the clip names run from
        /// music01 to music06.
        /// </summary>
        private static readonly int MAX_MUSIC_ID = 6;

		/// <summary>
		/// Volume change per fade call: a source goes from 0 to 1 in 48 calls.
		/// </summary>
		private static readonly float FADE_DELTA = 1F / 48F;
		private static readonly float MUSIC_VOLUME = 0.8f;

        /// <summary>
        /// Next component index for an effect when no source is given; it starts at 1 because index
        /// 0 is the music source.
        /// </summary>
        private int soundSourceId = 1;
        /// <summary>
        /// 1-based position in musicIds of the selected track; 0 until PlayMusic first runs.
        /// </summary>
        private int musicId;

		private Dictionary<GameSound,AudioData> sounds;
        private List<AudioSource> audioSources = new List<AudioSource>();
		/// <summary>
		/// Last sound started on each source; fadeInAudioSources reads it to find each source's
		/// target volume.
		/// </summary>
		private Dictionary<AudioSource,GameSound> audioSourcesGameSound = new Dictionary<AudioSource,GameSound>();

        /// <summary>
        /// 1-based position in audioSources of the music source taken from addAudioSources; below 1
        /// means none is registered, and then Update and StopMusic do nothing.
        /// </summary>
        private int musicAudioSourceId;
        private List<int> musicIds = new List<int>();
        /// <summary>
        /// Fade phase: 1 while fading in, 2 once the fade-in has ended, 3 while fading out, 0 after
        /// fadeOutAudioSourcesEnded resets everything.
        /// </summary>
        private int fadeState;
        /// <summary>
        /// Source of the current track; StopMusic sets it to null so that Update stops advancing
        /// tracks.
        /// </summary>
        private AudioSource musicAS;

        public AudioManager()
        {
        }

        public void Start()
        {
			sounds = new Dictionary<GameSound,AudioData>();

			// Each call adds a new key, so registering the same sound twice makes Dictionary.Add
			// throw.
			addSound(GameSound.BUTTON_NORMAL, 1F);
			addSound(GameSound.BUTTON_TRANSITION, 1F);
			
			addSound(GameSound.LEVEL_BOMB_EXPLOSION, 1F);
			addSound(GameSound.LEVEL_BOMB_FAIL, 1F);
			addSound(GameSound.LEVEL_END_SUCCESS, 1F);
			addSound(GameSound.LEVEL_END_FAIL, 1F);
			addSound(GameSound.LEVEL_CHANGE_DIRECTION, 1F);
			addSound(GameSound.LEVEL_ARROW_ROTATING, 1F);
			addSound(GameSound.LEVEL_TELEPORT, 1F);
			addSound(GameSound.LEVEL_REMOVER_ON, 1F);
			addSound(GameSound.LEVEL_REMOVER_OFF, 1F);
			addSound(GameSound.LEVEL_SWITCH, 1F);
			addSound(GameSound.LEVEL_DOOR, 1F);
			addSound(GameSound.LEVEL_SHIELD_ACTIVATED, 1F);
			addSound(GameSound.LEVEL_NEW_OBJECT_PICKED, 1F);
			addSound(GameSound.LEVEL_STARS, 1F);
			addSound(GameSound.LEVEL_GEMS, 1F);
			addSound(GameSound.LEVEL_BLOCK_ENERGY_REDUCED, 1F);
			addSound(GameSound.LEVEL_BLOCK_ENERGY_DISAPEAR, 1F);
			addSound(GameSound.LEVEL_FAN_EFFECT, 1F);
			addSound(GameSound.LEVEL_STAR_GRABBER_EFFECT, 1F);
			addSound(GameSound.LEVEL_DIRECTION_INVERTER_ACTIVATED, 1F);
			addSound(GameSound.LEVEL_REFILL, 1F);
			addSound(GameSound.LEVEL_SPOT_ENABLER_EFFECT, 1F);
			// The second argument is the sound's own playback level; PlaySound applies it once
			// fading has ended, and fadeInAudioSources moves toward it step by step.
			addSound(GameSound.LEVEL_TUTORIAL, 0.5F);
			addSound(GameSound.LEVEL_FIRE, 0.5F);
			addSound(GameSound.LEVEL_ICE, 0.5F);
			addSound(GameSound.LEVEL_LIGHTNING, 0.35F);
			addSound(GameSound.LEVEL_WATER, 0.5F);

			addSound(GameSound.LEVEL_BOMB_APEAR, 1F);
			
			addSound(GameSound.LEVEL_DAMAGE, 1F);
			addSound(GameSound.LEVEL_TOOLBAR_ITEM, 1F);
			addSound(GameSound.LEVEL_TOOLBAR_ITEM_MOVING_1, 1F);
			addSound(GameSound.LEVEL_TOOLBAR_ITEM_MOVING_2, 1F);
			addSound(GameSound.LEVEL_TELEPORT_NEAR, 0.65F);
			addSound(GameSound.LEVEL_BOMB_START_FIRE, 0.3F);
			addSound(GameSound.LEVEL_TIP, 1F);
			addSound(GameSound.LEVEL_START, 1F);
			addSound(GameSound.PACK_UNLOCKED, 1F);
        }

        public void Update(GameManager gm)
        {
            // No music source is registered, so there is no track to watch.
            if (musicAudioSourceId < 1)
            {
                return;
            }

			if (!Configs.isSoundOn()){
				return;
			}

			// The current track is no longer playing, so the next one in the shuffled order is
			// started.
			if (musicAS!=null && !musicAS.isPlaying) 
			{
				PlayNewMusic (gm);
			}
        }

		private void addSound(GameSound sound, float volume){		
			// Sounds with no file name in getSound stay out of the table, and a later lookup of
			// them throws KeyNotFoundException.
			string fileName = getSound(sound);
			if (fileName!=null){		
				// If the asset is missing, the cast yields null and the entry is still added with
				// a null clip.
				sounds.Add(sound, new AudioData(Resources.Load("Audio/Sounds/" + fileName, typeof(AudioClip)) as AudioClip, volume));
			}

		}

        public void Destroy()
        {
            // Frees loaded assets that nothing references any more.
            Resources.UnloadUnusedAssets();
        }

        public void PlayMusic(GameManager gm)
        {
			if (!Configs.isSoundOn()){
				return;
			}

            // Stops the previous track and clears musicAS before the new clip is assigned.
            StopMusic(gm);

            // The first AudioSource component on the GameManager object is the music channel.
            AudioSource aSource = gm.GetComponents<AudioSource>()[0];

            if (musicId == 0)
            {
                //set the first music
                musicId = 1;
            }

            // The list is built only when empty, so the same shuffled order holds for every later
            // track; for example, musicIds [4,1,6,2,5,3] with musicId 2 loads music01.
            if (musicIds.Count == 0)
            {
                for (int i = 1; i <= MAX_MUSIC_ID; i++)
                {
                    musicIds.Add(i);
                }
                Utils.shuffleList(musicIds);
            }

            aSource.clip = Resources.Load("Audio/Musics/music0" + musicIds[musicId - 1], typeof(AudioClip)) as AudioClip;
            aSource.volume = MUSIC_VOLUME;
            aSource.Play();
            musicAS = aSource;
        }

        public void PlayNewMusic(GameManager gm)
        {
			if (!Configs.isSoundOn()){
				return;
			}

            // Wraps after the last track: musicId 6 goes back to 1 and the same shuffled order
            // plays again.
            if (musicId < MAX_MUSIC_ID)
            {
                musicId++;
            }
            else
            {
                musicId = 1;
            }
            PlayMusic(gm);
        }

        public void StopMusic(GameManager gm)
        {
            if (musicAudioSourceId < 1)
            {
                return;
            }

            // This is the same first component that PlayMusic uses.
            AudioSource aSource = gm.GetComponents<AudioSource>()[0];
            if (aSource.isPlaying)
            {
                aSource.Stop();
            }

            if (aSource.clip != null)
            {
                // Unloading runs only when a clip had been assigned.
                Resources.UnloadUnusedAssets();
            }
            musicAS = null;
        }

        public void PlaySound(GameManager gm, GameSound sound, AudioSource aSrc)
        {
			if (!Configs.isSoundOn()){
				return;
			}

			if (sound==GameSound.NONE){
				return;
			}

			// With no source given, the next effect channel in the rotation is used; the Stop
			// below cuts off whatever that channel was still playing.
			AudioSource aSource = aSrc!=null? aSrc:gm.GetComponents<AudioSource>()[soundSourceId];
			if (aSource.isPlaying){
				aSource.Stop();
			}

			if (aSource.clip!=null){
			}

			// Replaces the previous record, so the map keeps one sound per source.
			if (audioSourcesGameSound.ContainsKey(aSource)){
				audioSourcesGameSound.Remove(aSource);
			}
			audioSourcesGameSound.Add(aSource, sound);

			// Throws KeyNotFoundException if Start did not register the sound.
			AudioData soundObj = sounds[sound];
			aSource.clip= soundObj.getClip();
			// The sound's own volume is set directly only after the fade-in has ended; in other
			// phases the source keeps its current level, and fadeInAudioSources raises it toward
			// that volume during phase 1.
			if (fadeState==2){
				aSource.volume = soundObj.getVolume();
			}

			aSource.Play();

			// The rotation advances only when a shared channel was used; after index 6 it returns
			// to 1.
			if (aSrc==null){					
				if (soundSourceId < MAX_SOUND_ID){
					soundSourceId++;
				} else {
					soundSourceId = 1;
				}
			}
        }

		/// <summary>
		/// Returns null for NONE; any other unregistered sound throws instead.
		/// </summary>
		public AudioData getAudioData(GameSound sound){
			if (sound == GameSound.NONE){
				return null;
			}

			return sounds[sound];
		}

		/// <summary>
		/// Maps each sound to its clip name under Audio/Sounds and returns null for any sound with
		/// no entry, which addSound then skips.
		/// </summary>
		private string getSound(GameSound sound){

			if (sound==GameSound.BUTTON_NORMAL)
			{
				return "POP_Mouth_Darker_mono";
			} 
			else if (sound == GameSound.LEVEL_START)
			{
				return "MAGIC_SPELL_Morphing_Synth_Harp_Scales_Subtle_stereo";
			}
			else if (sound == GameSound.LEVEL_BOMB_EXPLOSION)
			{
				return "EXPLOSION_Distorted_08_Long_stereo";
			}
			else if (sound == GameSound.LEVEL_BOMB_FAIL)
			{
				return "SPACE_WARP_Type_03_Warp_B_stereo";
			} 
			else if (sound == GameSound.LEVEL_END_SUCCESS) 
			{
				return "MUSIC_EFFECT_Platform_Positive_02_stereo";
			}
			else if (sound == GameSound.LEVEL_END_FAIL) 
			{
				return "MUSIC_EFFECT_Solo_Warm_Synth_Negative_07_stereo";
			}
			else if (sound == GameSound.LEVEL_CHANGE_DIRECTION) 
			{
				return "WHOOSH_Short_02_mono";
			}
			else if (sound == GameSound.LEVEL_ARROW_ROTATING) 
			{
				return "ROBOTIC_Servo_Large_Dual_Servos_Open_mono";
			}
			else if (sound == GameSound.LEVEL_TELEPORT) 
			{
				return "MAGIC_SPELL_Distinct_Thrust_Bright_Pad_Subtle_stereo";
			}
			else if (sound == GameSound.LEVEL_REMOVER_ON) 
			{
				return "LIGHT_Button_Fluorescent_02_On_mono";
			}
			else if (sound == GameSound.LEVEL_REMOVER_OFF) 
			{
				return "LIGHT_Button_Fluorescent_02_Off_mono";
			}
			else if (sound == GameSound.LEVEL_SWITCH) 
			{
				return "ROBOTIC_Servo_Large_Slow_mono";
			}
			else if (sound == GameSound.LEVEL_DOOR) 
			{
				return "MAGIC_SPELL_Fast_Bolt_Metallic_Dirty_Tail_stereo";
			}
			else if (sound == GameSound.LEVEL_SHIELD_ACTIVATED) 
			{
				return "MAGIC_SPELL_Teleport_mono";
			}
			else if (sound == GameSound.LEVEL_NEW_OBJECT_PICKED) 
			{
				return "FIREWORKS_Rocket_Launch_Long_RR1_mono";
			}
			else if (sound == GameSound.LEVEL_STARS) 
			{
				return "PUZZLE_Success_Keys_Four_Note_Fast_Wet_Delay_stereo";
			}
			else if (sound == GameSound.LEVEL_GEMS) 
			{
				return "MAGIC_SPELL_Attacking_Climbing_Bells_stereo";
			}
			else if (sound == GameSound.LEVEL_BLOCK_ENERGY_REDUCED) 
			{
				return "IMPACT_Metal_Hit_Large_Metal_01_mono";
			}
			else if (sound == GameSound.LEVEL_BLOCK_ENERGY_DISAPEAR) 
			{
				return "MAGIC_SPELL_Fast_Bolt_Metallic_Dirty_Tail_stereo";
			}
			else if (sound == GameSound.LEVEL_FAN_EFFECT) 
			{
				return "APPLIANCE_Fan_Stove_Max_loop_mono";
			}
			else if (sound == GameSound.LEVEL_STAR_GRABBER_EFFECT) 
			{
				return "ROBOTIC_Mech_Movement_01_Leg_stereo";
			}
			else if (sound == GameSound.LEVEL_DIRECTION_INVERTER_ACTIVATED) 
			{
				return "MAGIC_SPELL_Bending_Synth_Climb_stereo";
			}
			else if (sound == GameSound.LEVEL_REFILL) 
			{
				return "MAGIC_SPELL_Morphing_Synth_Harp_Scales_Deep_stereo";
			}
			else if (sound == GameSound.LEVEL_SPOT_ENABLER_EFFECT) 
			{
				return "MAGIC_SPELL_Metallic_Fusion_Fast_Fade_In_Out_stereo";
			}
			else if (sound == GameSound.LEVEL_TUTORIAL) 
			{
				return "SPACECRAFT_Tone_01_Deep_Overdrive_loop_mono";
			}
			else if (sound == GameSound.LEVEL_FIRE) 
			{
				return "FIRE_Campfire_Active_02_loop_mono";
			}
			else if (sound == GameSound.LEVEL_ICE) 
			{
				return "ICE_Cracking_Deep_loop_mono";
			}
			else if (sound == GameSound.LEVEL_LIGHTNING) 
			{
				return "WEAPON_Energy_Beam_04_loop_mono";
			}
			else if (sound == GameSound.LEVEL_WATER) 
			{
				return "RAIN_Suburban_Heavy_loop_stereo";
			}
			else if (sound == GameSound.LEVEL_BOMB_APEAR) 
			{
				return "WHOOSH_Short_02_mono";
			}
			else if (sound == GameSound.LEVEL_DAMAGE) 
			{
				return "GORE_Splat_Hit_Short_mono";
			}
			else if (sound == GameSound.LEVEL_TOOLBAR_ITEM) 
			{
				return "MAGIC_SPELL_Deep_Tone_Bubbling_Zaps_Subtle_stereo";
			}
			else if (sound == GameSound.LEVEL_TOOLBAR_ITEM_MOVING_1) 
			{
				return "WHOOSH_Air_Very_Slow_RR5_mono";
			}
			else if (sound == GameSound.LEVEL_TOOLBAR_ITEM_MOVING_2) 
			{
				return "WHOOSH_Whistle_Fast_01_mono";
			}
			else if (sound == GameSound.LEVEL_TELEPORT_NEAR) 
			{
				return "COMPUTER_Sci-Fi_Processing_02_loop_mono";
			}
			else if (sound == GameSound.LEVEL_BOMB_START_FIRE) 
			{
				return "THRUSTER_Deep_Powerful_Burning_Air_Big_Flames_loop_mono";
			}
			else if (sound == GameSound.BUTTON_TRANSITION) 
			{
				return "MAGIC_SPELL_Metallic_Rain_Down_Subtle_stereo";
			}		
			else if (sound == GameSound.LEVEL_TIP) 
			{
				return "PUZZLE_Success_Digital_Three_Note_Climb_Dry_stereo";
			}
			else if (sound == GameSound.PACK_UNLOCKED) 
			{
				return "MAGIC_SPELL_Metallic_Rain_Up_Subtle_stereo";
			} else
			{
				return null;
			}
		}		

		/// <summary>
		/// Added sources start silent so that a later fade-in can raise them; they never become the
		/// music source.
		/// </summary>
		public void addAudioSource(AudioSource audioSource){
			if (audioSource != null){
				audioSource.volume = 0F;
				audioSources.Add(audioSource);
			}
		}

		/// <summary>
		/// The array's first element becomes the music source and keeps its volume, and the rest
		/// are muted for fade-in; musicAudioSourceId stores its 1-based position, for example 3 if
		/// two sources were registered before.
		/// </summary>
		public void addAudioSources(AudioSource[] aSrcs){
			if (aSrcs != null){
				for (int i=0;i<aSrcs.Length;i++)
				{
					audioSources.Add(aSrcs[i]);
					if (i>0){
						aSrcs[i].volume=0F;
					}
					else
					{
						musicAudioSourceId = audioSources.Count;
					}
				}
			}
		}

		/// <summary>
		/// Meant to be called repeatedly: each call raises every source with a recorded sound by
		/// FADE_DELTA and snaps it to the target once within one step; for example, a target of
		/// 0.35 is reached on the 17th call from 0.
		/// </summary>
		public void fadeInAudioSources(){

			fadeState = 1;

			for (int i=0;i<audioSources.Count;i++){
				AudioSource aSrc = audioSources[i];

				GameSound sound;
				// Sources with no recorded sound are left untouched.
				if (!audioSourcesGameSound.TryGetValue(aSrc, out sound)){
					continue;
				}

				float val = sounds[sound].getVolume();

				// Any exception raised while setting a volume is swallowed, so the other sources
				// still fade.
				try {
					if (aSrc.volume < val - FADE_DELTA){
						aSrc.volume += FADE_DELTA;
					} else {
						aSrc.volume = val;
					}
				} catch  {}
			}
		}

		public void fadeInAudioSourcesEnded(){
			fadeState = 2;
		}

		/// <summary>
		/// Called repeatedly: each call lowers every registered source by FADE_DELTA, clamps at 0
		/// and skips the music source unless fadeMusic is true; from full volume it takes 48 calls.
		/// </summary>
		public void fadeOutAudioSources(bool fadeMusic){

			fadeState = 3;

			for (int i=0;i<audioSources.Count;i++){
				if (fadeMusic || i != musicAudioSourceId-1)
				{
					AudioSource aSrc = audioSources[i];
					if (aSrc.volume > FADE_DELTA){
						aSrc.volume -= FADE_DELTA;
					} else {
						aSrc.volume = 0F;
					}
				}
			}
		}

		/// <summary>
		/// Stops the sources and forgets them, including the music source position, so a new scene
		/// must register its sources again before fading or music checks work.
		/// </summary>
		public void fadeOutAudioSourcesEnded(bool stopMusic)
		{
			stopAudioSources(stopMusic);
			audioSources.Clear();
			audioSourcesGameSound.Clear();
			musicAudioSourceId = 0;
			fadeState = 0;	
		}

		public void stopAudioSources(bool stopMusic){
			for (int i=0;i<audioSources.Count;i++){		
				// musicAudioSourceId-1 turns the stored 1-based position into a list index.
				if (stopMusic || i != musicAudioSourceId-1)
				{
					AudioSource aSrc = audioSources[i];
					aSrc.Stop();
				}
			}
		}

		/// <summary>
		/// Number of the selected track; valid only after PlayMusic has filled musicIds and set
		/// musicId.
		/// </summary>
		public int getMusicId(){
			return musicIds[musicId - 1];
		}

    }
}
