/*
 * Keeps the player's trail of follower cats in a queue, and cats knocked off the trail in a
 * separate set, and forwards update, post-update and render to both. AddCat appends a cat, or
 * turns it into a 15-point treat bonus once 25 are held, and plays one of two meows at random.
 * RemoveCats takes cats from the front of the queue, marks them damaged and moves them into the
 * set; it ends the level through the game state when the queue is already empty. Each Update lines
 * the queued cats up behind the player and drops damaged cats that are no longer Alive.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using RushLib;
using Sce.PlayStation.Core;
using Sce.PlayStation.Core.Input;
using Sce.PlayStation.Core.Environment;
using Sce.PlayStation.Core.Graphics;

namespace NekoRush
{
	public class FollowCatManager : RsIObject
	{
		private const int CAT_SPACING = 35;

		public const int MAX_CATS = 25;

		private Queue<FollowCat> followCats = new Queue<FollowCat>();

		private HashSet<FollowCat> damageCats = new HashSet<FollowCat>();

		private Player playerRef;

		private ContinuousGameLevel gameStateRef;

		public FollowCatManager(Player player, ContinuousGameLevel gameState)
		{
			this.playerRef = player;
			this.gameStateRef = gameState;
		}

		public int GetCatCount()
		{
			return this.followCats.Count;
		}

		public void AddCat(FollowCat cat)
		{
			// At capacity the cat is not kept: it is not enqueued, gets no PlayerRef, and the HUD
			// count stays unchanged.
			if (this.followCats.Count >= FollowCatManager.MAX_CATS)
			{
				this.gameStateRef.TreatMgr.AddTreatBonusToPlayer(15);
			}
			else
			{
				cat.PlayerRef = this.playerRef;
				this.followCats.Enqueue(cat);
				this.gameStateRef.HUD.SetCatCount(this.followCats.Count);
			}

			// The meow plays whether the cat was kept or turned into a bonus.
			if (RsMath.ProbabilityRoll(0.5f))
			{
				RsEngine.Get().Sound.SFX.PlaySound("/Application/gameart/sound/meow_01.wav");
			}
			else
			{
				RsEngine.Get().Sound.SFX.PlaySound("/Application/gameart/sound/meow_02.wav");
			}
		}

		public void RemoveDamagedCat(FollowCat cat)
		{
			this.damageCats.Remove(cat);
		}

		public void RemoveCats(int val)
		{
			for (int i = 0 ; i < val ; i++)
			{
				if (this.followCats.Count > 0)
				{
					FollowCat catHit = this.followCats.Dequeue();
					catHit.ChangeStateToDamaged();
					this.damageCats.Add(catHit);
				}
				else
				{
					// Called once for each cat that could not be taken: with 2 cats and val 4, two
					// cats are removed and EndLevelOnNoCats is called twice.
					this.gameStateRef.EndLevelOnNoCats();
				}
			}
			this.gameStateRef.HUD.SetCatCount(this.followCats.Count);
		}

		/// <summary>
		/// Hands out the live queue itself, so any change a caller makes alters the trail.
		/// </summary>
		public Queue<FollowCat> GetCollection()
		{
			return this.followCats;
		}

		protected override void Init()
		{
			base.Init();
		}

		protected override void Update(int milliseconds)
		{
			base.Update(milliseconds);
			int i = 1;
			foreach (var item in this.followCats)
			{
				// Queue order sets the slot: the front cat aims 35 pixels behind the player, the
				// next 70, the third 105, all at the player's Y.
				item.FollowTarget.X = this.playerRef.X - FollowCatManager.CAT_SPACING * i;
				item.FollowTarget.Y = this.playerRef.Y;
				item.ExecuteUpdate(milliseconds);
				i++;
			}

			foreach (var item in this.damageCats)
			{
				item.ExecuteUpdate(milliseconds);
			}

			// Pruned after the loop because a HashSet cannot be changed while it is being
			// enumerated.
			this.damageCats.RemoveWhere(s => !s.Alive);

		}

		protected override void PostUpdate()
		{
			base.PostUpdate();
			foreach (var item in this.followCats)
			{
				item.ExecutePostUpdate();
			}
			foreach (var item in this.damageCats)
			{
				item.ExecutePostUpdate();
			}
		}

		protected override void Render()
		{
			base.Render();
			foreach (var item in this.followCats)
			{
				item.ExecuteRender();
			}
			foreach (var item in this.damageCats)
			{
				item.ExecuteRender();
			}
		}
	}
}
