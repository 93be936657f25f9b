/*
 * RsSound owns one RsMusic and one RsSFX, both built with a link back to it. Both check its shared
 * Mute flag before playing. Music caches one Bgm per filename and keeps a single player. Sound
 * effects cache one SoundPlayer per name.
 */
using System.Collections.Generic;
using Sce.PlayStation.Core.Audio;

namespace RushLib
{
	public class RsSound
	{
		private RsMusic music = null;
		private RsSFX sfx = null;
		
		public RsMusic Music { get { return music; } private set { music = value; } }
		public RsSFX SFX { get { return sfx; } private set { sfx = value; } }
		
		private bool mute = false;
		public bool Mute { get { return mute; } set { mute = value; } }
		
		public RsSound()
		{
			Music = new RsMusic(this);
			SFX = new RsSFX(this);
		}
	}
	
	public class RsMusic
	{
		private BgmPlayer player;
		private Dictionary<string, Sce.PlayStation.Core.Audio.Bgm> bgms = new Dictionary<string, Bgm>();
		private RsSound parent;
		private bool loop;
		
		public bool Loop {
			get { return loop; }
			set { loop = value; }
		}
		
		private string currentSongName = "None";
		
		public RsMusic (RsSound parent)
		{
			this.parent = parent;
		}
		
		/// <summary>
		/// Load disposes any current player and resets the song name, so it stops the music even
		/// when the file is already cached.
		/// </summary>
		public void Load(string filename)
		{
			if (player != null)
			{
				player.Stop ();
				player.Dispose ();
				player = null;
				currentSongName = "None";
			}
			
			if (!bgms.ContainsKey(filename))
			{
				bgms.Add (filename, new Bgm (filename));
			}
		}
		
		public void Play(string filename, bool loop = true, bool forceRestart = false)
		{
			// Asking for the song already playing does nothing unless forceRestart is set. While
			// muted nothing starts and the current name is left as it was.
			if (currentSongName == filename && !forceRestart)
				return;
			
			if (!parent.Mute)
			{
				Loop = loop;
				
				if (!bgms.ContainsKey(filename))
				{
					Load (filename);
				}
				
				if (player != null)
				{
					player.Stop ();
					player.Dispose ();
					player = null;
				}
				
				player = bgms[filename].CreatePlayer ();
				player.Loop = Loop;
				player.Play ();
				
				currentSongName = filename;
			}
		}
		
		/// <summary>
		/// Stop keeps the player object; the next Play or Load disposes it.
		/// </summary>
		public void Stop()
		{
			if (player != null)
			{
				player.Stop ();
				currentSongName = "None";
			}
		}
	}
	
	public class RsSFX
	{
		private RsSound parent;
		private Dictionary<string, SoundPlayer> sounds = new Dictionary<string, SoundPlayer>();
		
		public RsSFX (RsSound parent)
		{
			this.parent = parent;
		}
		
		public void LoadSound(string sound)
		{
			if (!sounds.ContainsKey(sound))
			{
				sounds.Add (sound, new Sound(sound).CreatePlayer());
			}
		}
		
		public void PlaySound(string sound)
		{
			if (!parent.Mute)
			{
				if (!sounds.ContainsKey(sound))
				{
					LoadSound (sound);
				}
				
				// Each name has one player, so replaying a sound reuses that same player.
				sounds[sound].Play ();
			}
		}
	}
}
