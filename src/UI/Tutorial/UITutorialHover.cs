/*
 * Builds a screen-sized texture filled red with a transparent circle cut into it, and uses it as
 * the sprite of the assigned Image. All drawing happens in Start with per-pixel SetPixel calls,
 * followed by one Apply.
 */
using Game.Managers;
using UnityEngine;
using UnityEngine.UI;

namespace Game.UI.Tutorial
{
	public class UITutorialHover : MonoBehaviour
	{
		public Image imageComponent;

		private void Fill(Texture2D texture, Color color)
		{
			for (var x = 0; x < texture.width; x++)
			{
				for (var y = 0; y < texture.height; y++)
				{
					texture.SetPixel(x, y, color);
				}
			}
		}
		
		/// <summary>
		/// Fills the disc row by row. For each row offset i below radius, the half-width is
		/// ceil(sqrt(radius²−i²)), and four mirrored quadrants are painted. For example, with
		/// radius 50 and i 30 the half-width is 40. Rows are flipped through texture.height, so y
		/// is measured from the top edge.
		/// </summary>
		private void DrawCircle(Texture2D texture, int x, int y, int radius, Color color)
		{
			for (var i = 0; i < radius; i++) 
			{
				int countPixel = (int)Mathf.Ceil(Mathf.Sqrt(radius * radius - i * i));
				for (int j = 0; j < countPixel; j++)
				{
					texture.SetPixel(x + j, texture.height - (y + i), color);
					texture.SetPixel(x - j, texture.height - (y + i), color);
					texture.SetPixel(x + j, texture.height - (y - i), color);
					texture.SetPixel(x - j, texture.height - (y - i), color);
				}
			}
		}

		private void Start()
		{
			// ARGB4444 is used so Color.clear pixels are truly transparent.
			var texture = new Texture2D(Screen.width, Screen.height, TextureFormat.ARGB4444, false);
			Fill(texture, Color.red);
			DrawCircle(texture, 100, 100, 50, Color.clear);
			// Apply uploads the SetPixel changes; without it the sprite would show the texture's
			// prior contents.
			texture.Apply();

			imageComponent.sprite = Sprite.Create(texture, new Rect(0, 0, texture.width, texture.height), Vector2.zero);
		}
	}
}
