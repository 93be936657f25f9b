// Stand-in for the console runtime's Sce.PlayStation.Core.Input: the buttons and the touch screen
// are read from standard input, one command a line, and handed out one command per poll.
using System;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.Threading;

namespace Sce.PlayStation.Core.Input
{
	[Flags]
	public enum GamePadButtons
	{
		Left = 1 << 0,
		Up = 1 << 1,
		Right = 1 << 2,
		Down = 1 << 3,
		Square = 1 << 4,
		Cross = 1 << 5,
		Circle = 1 << 6,
		Triangle = 1 << 7,
		L = 1 << 8,
		R = 1 << 9,
		Start = 1 << 10,
	}

	public struct GamePadData
	{
		public GamePadButtons Buttons;
		public GamePadButtons ButtonsDown;
		public GamePadButtons ButtonsUp;
	}

	public enum TouchStatus { None, Down, Up }

	/// <summary>
	/// X and Y run from -0.5 at the left and top edges to 0.5 at the right and bottom edges.
	/// </summary>
	public struct TouchData
	{
		public TouchStatus Status;
		public float X;
		public float Y;
	}

	public static class GamePad
	{
		public static GamePadData GetData(int port)
		{
			return ConsoleInput.Poll();
		}
	}

	public static class Touch
	{
		public static List<TouchData> GetData(int port)
		{
			return ConsoleInput.CurrentTouches();
		}
	}

	/// <summary>
	/// Commands: cross, circle, square, triangle, l, r, start, up, down, left, right (pressed on one
	/// poll, released on the next; with a count N, as in "cross 18", held for N polls and released on
	/// the poll after); "touch X Y" in screen pixels (down on one poll, up on the next);
	/// "wait N" (the next N polls bring nothing new); "quit".
	/// </summary>
	public static class ConsoleInput
	{
		private const float SCREEN_WIDTH = 960f;
		private const float SCREEN_HEIGHT = 544f;

		private static readonly ConcurrentQueue<string> commands = new ConcurrentQueue<string>();
		private static GamePadButtons held;
		private static TouchData? heldTouch;
		private static List<TouchData> touches = new List<TouchData>();
		private static int waitPolls;
		private static int holdPolls;

		internal static bool QuitRequested { get; private set; }

		static ConsoleInput()
		{
			Thread reader = new Thread(() =>
			{
				string line;
				while ((line = Console.In.ReadLine()) != null)
				{
					Enqueue(line);
				}
			});
			reader.IsBackground = true;
			reader.Start();
		}

		/// <summary>
		/// Queues one command line, as if it had been read from standard input.
		/// </summary>
		public static void Enqueue(string command)
		{
			commands.Enqueue(command);
		}

		internal static GamePadData Poll()
		{
			touches = new List<TouchData>();
			if (holdPolls > 0)
			{
				holdPolls--;
				return new GamePadData { Buttons = held };
			}

			GamePadData data = new GamePadData { ButtonsUp = held };
			held = 0;
			if (heldTouch.HasValue)
			{
				TouchData up = heldTouch.Value;
				up.Status = TouchStatus.Up;
				touches.Add(up);
				heldTouch = null;
			}

			if (waitPolls > 0)
			{
				waitPolls--;
				return data;
			}

			string command;
			if (!commands.TryDequeue(out command))
			{
				return data;
			}

			string[] words = command.Trim().ToLowerInvariant().Split(' ', StringSplitOptions.RemoveEmptyEntries);
			if (words.Length == 0)
			{
				return data;
			}

			GamePadButtons button;
			int polls = 1;
			if (words[0] == "quit")
			{
				QuitRequested = true;
			}
			else if (words[0] == "wait" && words.Length == 2 && int.TryParse(words[1], out waitPolls))
			{
				// This poll is the first of the N.
				waitPolls--;
			}
			else if (words[0] == "touch" && words.Length == 3 && float.TryParse(words[1], out float x) && float.TryParse(words[2], out float y))
			{
				TouchData down = new TouchData { Status = TouchStatus.Down, X = x / SCREEN_WIDTH - 0.5f, Y = y / SCREEN_HEIGHT - 0.5f };
				heldTouch = down;
				touches.Add(down);
			}
			else if (Enum.TryParse(words[0], true, out button) && char.IsLetter(words[0][0])
				&& (words.Length == 1 || (words.Length == 2 && int.TryParse(words[1], out polls))))
			{
				// This poll is the first of the N.
				holdPolls = polls - 1;
				held = button;
				data.Buttons = button;
				data.ButtonsDown = button;
			}
			else
			{
				Console.WriteLine("unknown command: " + command);
			}
			return data;
		}

		internal static List<TouchData> CurrentTouches()
		{
			return touches;
		}
	}
}
