// Stand-in for the console runtime's Sce.PlayStation.Core.Audio: it plays no audio, and prints a
// "sound" or "music" line where the console would play one.
using System;

namespace Sce.PlayStation.Core.Audio
{
	public class Bgm
	{
		private readonly string path;

		public Bgm(string path)
		{
			ConsoleFiles.Open(path);
			this.path = path;
		}

		public BgmPlayer CreatePlayer()
		{
			return new BgmPlayer(path);
		}
	}

	public class BgmPlayer : IDisposable
	{
		private readonly string path;

		internal BgmPlayer(string path)
		{
			this.path = path;
		}

		public bool Loop { get; set; }

		public void Play()
		{
			Console.WriteLine("music " + path);
		}

		public void Stop()
		{
			Console.WriteLine("music stopped");
		}

		public void Dispose() { }
	}

	public class Sound
	{
		private readonly string path;

		public Sound(string path)
		{
			ConsoleFiles.Open(path);
			this.path = path;
		}

		public SoundPlayer CreatePlayer()
		{
			return new SoundPlayer(path);
		}
	}

	public class SoundPlayer
	{
		private readonly string path;

		internal SoundPlayer(string path)
		{
			this.path = path;
		}

		public void Play()
		{
			Console.WriteLine("sound " + path);
		}
	}
}
