/*
 * Entity created at position (0,0) that owns a private list of RsButton references.
 */
using System.Collections.Generic;

namespace RushLib
{
	public class RsButtonGroup : RsEntity
	{
		List<RsButton> buttons = new List<RsButton>();
		
		public RsButtonGroup() : base(0,0)
		{
			
		}
		
		protected override void Init ()
		{
			base.Init ();
		}
		
		public void AddButton(RsButton button)
		{
		}
	}
}
