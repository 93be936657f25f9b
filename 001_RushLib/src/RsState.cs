/*
 * Groups entities into layers for one game state: AddEntity fills a built-in default layer, and
 * AddLayer appends more layers that update, post-update and render after it in the order they were
 * added.
 */
using Sce.PlayStation.Core;
using Sce.PlayStation.Core.Graphics;

using System.Collections.Generic;

namespace RushLib
{
	public class RsState : RsEntity
	{
		private RsLayer defaultLayer = new RsLayer();
		private List<RsLayer> layers = new List<RsLayer>();

		public RsState () : base(0,0)
		{
		}
		
		public void AddEntity(RsEntity entity)
		{
			defaultLayer.AddEntity(entity);
		}
		
		public void ClearEntities()
		{
			// Only the default layer is emptied; layers given to AddLayer keep their entities.
			defaultLayer.Clear();
		}
		
		public void AddLayer(RsLayer layer)
		{
			layers.Add(layer);
		}
		
		protected override void Update (int milliseconds)
		{
			base.Update (milliseconds);
			defaultLayer.ExecuteUpdate(milliseconds);
			for(int i=0; i<layers.Count; i++)
			{
				layers[i].ExecuteUpdate(milliseconds);	
			}
		}
		
		protected override void PostUpdate()
		{
			base.PostUpdate();
			defaultLayer.ExecutePostUpdate();
			for(int i=0; i<layers.Count; i++)
			{
				layers[i].ExecutePostUpdate();	
			}
		}

		protected override void Render ()
		{
			base.Render();
			// Drawing the default layer first puts every added layer later in the pass.
			defaultLayer.ExecuteRender();
			for(int i=0; i<layers.Count; i++)
			{
				layers[i].ExecuteRender();	
			}
		}

		protected override void Init ()
		{
			base.Init ();
		}

	}
}
