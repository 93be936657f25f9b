using System.Collections.Generic;

namespace RushLib
{
	public delegate void RushLoadingTask();

	internal class RushTaskNamePair
	{
		public RushLoadingTask Task;
		public string Name;

		public RushTaskNamePair (RushLoadingTask task, string name)
		{
			this.Task = task;
			this.Name = name;
		}
	}

	/// <summary>
	/// Runs queued loading steps one at a time and reports how far the queue has got.
	/// </summary>
	public class RsTaskLoader
	{
		private Queue<RushTaskNamePair> tasks = new Queue<RushTaskNamePair>();
		private int maxTasks = 0;
		
		public RsTaskLoader ()
		{
		}
		
		public void AddTask(RushLoadingTask newTask, string taskName = "task")
		{
			RushTaskNamePair pair = new RushTaskNamePair (newTask, taskName);
			if (tasks.Count == 0)
				maxTasks = 0;
			tasks.Enqueue (pair);
			maxTasks++;
		}
		
		public bool HasTasks()
		{
			return tasks.Count > 0 ? true : false;
		}
		
		public string GetNextTaskName()
		{
			// Throws if the queue is empty; check HasTasks first.
			return tasks.Peek ().Name;
		}
			
		public void ExecuteNextTask()
		{
			tasks.Dequeue ().Task();
		}
		
		public float GetPercentageComplete()
		{
			// maxTasks counts the tasks added since the queue was last empty, so with none added
			// this divides 0 by 0. With 4 added and 1 left it gives 0.75.
			return 1.0f - (float) tasks.Count / (float) maxTasks;
		}
	}
}
