using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using NekoRush;
using RushLib;
using Sce.PlayStation.Core.Input;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace NekoRush.Tests
{
	/// <summary>
	/// Drives the engine frame by frame as RsEngine.Start does, with button presses queued through
	/// the console stand-in's input.
	/// </summary>
	public static class Game
	{
		public static RsEngine Engine { get { return RsEngine.Get(); } }

		public static void Frames(int count)
		{
			for (int i = 0; i < count; i++)
			{
				Engine.Input.PollInput();
				Engine.Update(16);
				Engine.Render();
			}
		}

		/// <summary>
		/// Queues a command and runs the frames of its press and its release.
		/// </summary>
		public static void Press(string command)
		{
			ConsoleInput.Enqueue(command);
			Frames(2);
		}

		public static List<RsState> States()
		{
			return (List<RsState>)Private(typeof(RsStateManager), "states", Engine.State);
		}

		public static RsState Top()
		{
			List<RsState> states = States();
			return states[states.Count - 1];
		}

		/// <summary>
		/// Runs frames until the top state is a T, at most the given number.
		/// </summary>
		public static T RunUntil<T>(int maxFrames) where T : RsState
		{
			for (int i = 0; i < maxFrames && !(Top() is T); i++)
			{
				Frames(1);
			}
			return Assert.IsType<T>(Top());
		}

		/// <summary>
		/// The entities a state was given with AddEntity, of type T.
		/// </summary>
		public static List<T> Entities<T>(RsState state)
		{
			RsLayer layer = (RsLayer)Private(typeof(RsState), "defaultLayer", state);
			return layer.GetCollection().OfType<T>().ToList();
		}

		public static string Text(RsString text)
		{
			return (string)Private(typeof(RsString), "text", text);
		}

		/// <summary>
		/// The segments that scroll past the player now.
		/// </summary>
		public static Queue<LevelSegment> Segments(ContinuousGameLevel level)
		{
			return (Queue<LevelSegment>)Private(typeof(ContinuousGameLevel), "currentSegmentQueue", level);
		}

		public static object Private(System.Type type, string field, object owner)
		{
			return type.GetField(field, BindingFlags.NonPublic | BindingFlags.Instance).GetValue(owner);
		}

		/// <summary>
		/// Replaces whatever runs with the given state.
		/// </summary>
		public static T Open<T>(T state) where T : RsState
		{
			Engine.State.ChangeState(state);
			Frames(1);
			return state;
		}
	}
}
