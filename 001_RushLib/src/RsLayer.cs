using Sce.PlayStation.Core;
using Sce.PlayStation.Core.Graphics;

using System.Collections.Generic;

namespace RushLib
{
	/// <summary>
	/// A layer holds entities in a list where null marks a reusable slot; every pass skips nulls.
	/// </summary>
	public class RsLayer : RsEntity
	{
		private List<RsEntity> entities = new List<RsEntity>();

		public RsLayer () : base(0,0)
		{
		}
		
		/**
		 * Use this to add a new entity to the first available dead entitiy
		 * slot on layer. This is faster than the other add entity method.
		 */
		public void AddEntity(RsEntity entity)
		{
			// The first null slot found is reused; the list grows only when none is free.
			bool foundDeadSlot = false;
			
			for(int i=0; i<entities.Count; i++)
			{
				if(entities[i] == null && foundDeadSlot == false)
				{
					foundDeadSlot = true;
					entities[i] = entity;
					break;
				}
			}

			if(!foundDeadSlot)
			{
				entities.Add(entity);
			}
		}
		
		/**
		 * Will clear out (remove) all entitiy refereces out of the list. The memory
		 * consumption will be dramatizly improved but the dead slot search stops
		 * working.
		 */
		public void Clear()
		{
			// Clear removes the slots too, so later adds append instead of reusing slots.
			entities.Clear();
		}
		
		/**
		 * Will iterate over the entitiy collection and search for dead slots.
		 * If the Entity is not alive, the element will be set to null. This
		 * will empty the slot. Will boost performance in the add entity method
		 * to 0(1) in the best case. The worst case scenario it is still O(N).
		 */
		public void ClearDeadSlots()
		{
			// Dead entities are only nulled here, never removed, so list indices stay stable and
			// slots can be reused by AddEntity.
			for(int i=0; i<entities.Count; i++)
			{
				if(entities[i] != null)
				{
					if(!entities[i].Alive)
					{
						entities[i] = null;
					}
				}
			}
		}
		
		protected override void Update (int milliseconds)
		{
			for(int i=0; i<entities.Count; i++)
			{
				if(entities[i] != null)
				{
					entities[i].ExecuteUpdate(milliseconds);
				}
			}
		}
		
		protected override void Render ()
		{
			for(int i=0; i<entities.Count; i++)
			{
				if(entities[i] != null)
				{
					entities[i].ExecuteRender();
				}
			}
		}
		
		/// <summary>
		/// The live list is returned, not a copy; edits made through it change what the layer
		/// updates and draws.
		/// </summary>
		public List<RsEntity> GetCollection()
		{
			return entities;
		}
		
		protected override void PostUpdate()
		{
			for(int i=0; i<entities.Count; i++)
			{
				if(entities[i] != null)
				{
					entities[i].ExecutePostUpdate();
				}
			}
		}
	}
}
