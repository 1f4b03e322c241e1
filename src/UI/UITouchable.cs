/*
 * Graphic that builds no mesh and serves only as an area that receives pointer events.
 */
using UnityEngine.UI;

namespace Game.UI
{
	public class UITouchable : MaskableGraphic
	{
		protected override void UpdateGeometry()
		{
			
		}
	}
}
